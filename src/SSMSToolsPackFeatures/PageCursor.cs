/// <summary>
/// Stores a page index, a title and a label, set once by the constructor through private setters
/// and read back through getters. The string form places the title, then the label, between three
/// fragments looked up from StringTable.fh.
/// </summary>
internal sealed class PageCursor {
    private int pageIndex;
    private string label;
    private string title;

    public PageCursor(int pageIndex, string title, string label) {
        this.SetPageIndex(pageIndex);
        this.SetTitle(title);
        this.SetLabel(label);
    }

    public int GetPageIndex() {
        return pageIndex;
    }

    private void SetPageIndex(int value) {
        pageIndex = value;
    }

    public string GetLabel() {
        return label;
    }

    private void SetLabel(string value) {
        label = value;
    }

    public string GetTitle() {
        return title;
    }

    private void SetTitle(string value) {
        title = value;
    }

    public override string ToString() {
        // The slots alternate fragment and value, so the title always comes before the label.
        string[] parts = new string[5];
        parts[0] = StringTable.fh(60548);
        parts[1] = this.GetTitle();
        parts[2] = StringTable.fh(60554);
        parts[3] = this.GetLabel();
        parts[4] = StringTable.fh(60558);
        return string.Concat(parts);
    }
}
