using System;

public partial class SearchGridController
{
    /// <summary>
    /// The connector creates the feature at its start; the feature puts its search command on the
    /// query editor's toolbar.
    /// </summary>
    public SearchGridController(AddInConnector owner) : base(owner)
    {
        this.RegisterCommand();
    }

    /// <summary>
    /// The search form's previous button: selects the match before the current one.
    /// </summary>
    private void ShowPreviousResult(object sender, EventArgs e)
    {
        this.ShowResult(sender as SearchForm, this.currentResultIndex - 1);
    }

    /// <summary>
    /// The search form's next button: selects the match after the current one.
    /// </summary>
    private void ShowNextResult(object sender, EventArgs e)
    {
        this.ShowResult(sender as SearchForm, this.currentResultIndex + 1);
    }

    /// <summary>
    /// Selects the match at the index (0-based) in its grid and shows its 1-based position on the
    /// form; before the first match or after the last one nothing changes.
    /// </summary>
    private void ShowResult(SearchForm searchForm, int index)
    {
        if (this.searchResults == null || index < 0 || index >= this.searchResults.Count)
        {
            return;
        }
        this.currentResultIndex = index;
        base.Owner.TabLocator.SelectedTab.GridTabHost.SelectBlockInGrid(this.searchResults[index].Key, this.searchResults[index].Value);
        searchForm.SetCurrentPage(index + 1);
    }
}
