/*
 * A RichTextBox that converts between 1-based line/column positions and character indexes, for
 * moving the caret and reporting where the selection ends.
 */
using System.Windows.Forms;

public class LineColumnTextBox : RichTextBox
{
    public LineColumnTextBox()
    {
    }

    /// <summary>
    /// Places the caret with nothing selected; an r or c below 1, or beyond the line count, leaves
    /// the selection unchanged. Example: r 2, c 3 puts the caret two characters after the start of
    /// the second line.
    /// </summary>
    public void SelectLineColumn(int r, int c)
    {
        if (r < 1)
            return;

        if (c < 1)
            return;

        if (Lines.Length < r)
            return;

        SelectionStart = GetFirstCharIndexFromLine(r - 1) + c - 1;
        SelectionLength = 0;
    }

    /// <summary>
    /// 1-based column of the selection end on the line where the selection stops.
    /// </summary>
    public int SelectionColumn
    {
        get
        {
            return SelectionStart + SelectionLength - GetFirstCharIndexFromLine(GetLineFromCharIndex(SelectionStart + SelectionLength)) + 1;
        }
    }

    public int SelectionLine
    {
        get
        {
            return GetLineFromCharIndex(SelectionStart + SelectionLength) + 1;
        }
    }
}
