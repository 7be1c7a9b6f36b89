internal sealed partial class SearchForm
{
    /// <summary>
    /// How a cell is compared: the first list's five search types, in the order the grid search
    /// lists them from a whole-cell match (Straight, StartsWith, EndsWith, Contains, RegEx).
    /// </summary>
    public MatchMode GetMatchMode()
    {
        return (MatchMode)(this.scopeComboBox.SelectedIndex + (int)MatchMode.Straight);
    }

    /// <summary>
    /// Where to search: the second list's two entries, the cells or only the column headers.
    /// </summary>
    public TabGridHost.SearchScope GetSearchScope()
    {
        return (TabGridHost.SearchScope)this.searchModeComboBox.SelectedIndex;
    }
}
