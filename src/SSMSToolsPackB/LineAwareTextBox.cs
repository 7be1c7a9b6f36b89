using System.Windows.Forms;

public class LineAwareTextBox : RichTextBox
{
  /// <summary>
  /// Line and column are 1-based; out-of-range line or column below 1 leaves the selection
  /// unchanged. Line 3, column 5 selects index of line 2 start plus 4.
  /// </summary>
  public void SelectLineColumn(int line, int column)
  {
    if (line < 1) return;
    if (column < 1) return;
    if( this.Lines.Length < line )
      return;
    this.SelectionStart = this.GetFirstCharIndexFromLine( line - 1 ) + column - 1;
    this.SelectionLength = 0;
  }

  public int CurrentColumn
  {
    get {
      // Measured at the selection end, from the start of its line (CurrentLine), so a forward
      // selection reports the column after its last character.
      return this.SelectionStart
        + this.SelectionLength
        - this.GetFirstCharIndexFromLine( this.CurrentLine - 1 )
        + 1;
    }
  }
  public int CurrentLine
  {
    get {
      return this.GetLineFromCharIndex( this.SelectionStart
        + this.SelectionLength ) + 1;
    }
  }
}
