/*
 * Sets and reads the caret as a one-based line and column, both measured at the end of any
 * selection.
 */
using System.Windows.Forms;

public class CursorRichTextBox : RichTextBox
{
    public CursorRichTextBox()
    {
    }

    public void SetSelectionToPosition(int lin, int col)
    {
        if (lin < 1 || col < 1)
        {
            return;
        }
        if (Lines.Length < lin)
        {
            return;
        }
        SelectionStart = GetFirstCharIndexFromLine(lin - 1) + col - 1;
        SelectionLength = 0;
    }

    public int CurrentColumn
    {
        get
        {
            return SelectionStart + SelectionLength - GetFirstCharIndexFromLine(GetLineFromCharIndex(SelectionStart + SelectionLength)) + 1;
        }
    }

    public int CurrentLine
    {
        get
        {
            return GetLineFromCharIndex(SelectionStart + SelectionLength) + 1;
        }
    }
}
