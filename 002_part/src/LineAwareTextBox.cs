/// <summary>
/// Adds one-based line and column access to a RichTextBox caret. SetCaretPosition ignores a line or
/// column below 1 and a line past the last one, then places an empty selection. ColumnNumber and
/// LineNumber measure from the selection's end and add 1 to zero-based indices.
/// </summary>
public class LineAwareTextBox : System.Windows.Forms.RichTextBox
{
    public LineAwareTextBox()
    {
    }

    public void SetCaretPosition(int line, int column)
    {
        if (line < 1)
        {
            return;
        }

        if (column < 1)
        {
            return;
        }

        if (this.Lines.Length < line)
        {
            return;
        }

        this.SelectionStart = GetFirstCharIndexFromLine(line - 1) + column - 1;
        this.SelectionLength = 0;
    }

    public int ColumnNumber
    {
        get { return this.SelectionStart + this.SelectionLength - GetFirstCharIndexFromLine(GetLineFromCharIndex(this.SelectionStart + this.SelectionLength)) + 1; }
    }

    public int LineNumber
    {
        get { return GetLineFromCharIndex(this.SelectionStart + this.SelectionLength) + 1; }
    }
}
