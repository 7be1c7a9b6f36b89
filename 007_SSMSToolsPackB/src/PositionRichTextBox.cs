using System.Windows.Forms;

/// <summary>
/// Extended richedit box
/// </summary>
public class PositionRichTextBox : RichTextBox
{
	/// <summary>
	/// Constructor
	/// </summary>
	public PositionRichTextBox()
	{
	}

	/// <summary>
	/// Set selection position
	/// </summary>
	public void SelectLineColumn(int line, int column)
	{
		if (line >= 1)
		{
			if (column >= 1)
			{
				// Positions outside the text (line or column below 1, or line past the last one)
				// leave the selection unchanged; the column is not checked against the line's
				// length.
				if (this.Lines.Length >= line)
				{
					// Line and column are 1-based: line 3, column 5 selects the index of line 3's
					// first character plus 4.
					this.SelectionStart = this.GetFirstCharIndexFromLine(line - 1) + column - 1;
					this.SelectionLength = 0;
				}
			}
		}
	}

	/// <summary>
	/// Get current column (1-n)
	/// </summary>
	public int CurrentColumn
	{
		// Measured from the selection end, so a selection counts its last character's position;
		// the result is 1-based.
		get { return this.SelectionStart + this.SelectionLength - this.GetFirstCharIndexFromLine(this.GetLineFromCharIndex(this.SelectionStart + this.SelectionLength)) + 1; }
	}

	/// <summary>
	/// Get current line (1-n)
	/// </summary>
	public int CurrentLine
	{
		get { return this.GetLineFromCharIndex(this.SelectionStart + this.SelectionLength) + 1; }
	}
}
