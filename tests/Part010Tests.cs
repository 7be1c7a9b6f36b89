using Xunit;

public class Part010Tests
{
    // Line and column are 1-based; a line past the end leaves the selection where it was.
    [Fact]
    public void LineColumnTextBoxSelectsOneBasedLineAndColumn()
    {
        using (var box = new LineColumnTextBox { Text = "select 1\nfrom t" })
        {
            box.SelectLineColumn(2, 3);
            Assert.Equal(11, box.SelectionStart);
            Assert.Equal(2, box.SelectionLine);
            Assert.Equal(3, box.SelectionColumn);
            box.SelectLineColumn(3, 1);
            Assert.Equal(11, box.SelectionStart);
        }
    }
}
