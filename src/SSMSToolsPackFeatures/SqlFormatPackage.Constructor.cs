using System.Collections.Generic;

public partial class SqlFormatPackage
{
    /// <summary>
    /// The connector creates the feature at its start; the feature puts its commands on the
    /// add-in's menu and on the editor's menu.
    /// </summary>
    public SqlFormatPackage(AddInConnector owner) : base(owner)
    {
        this.skippedRanges = new SortedList<int, int>();
        this.batchSeparatorRanges = new SortedList<int, int>();
        this.AddFormatMenuCommand();
        this.AddFormatKeywordsCommand();
    }

    /// <summary>
    /// BuildDatabaseObjectList collects no database objects in this copy, so there is no object
    /// name to format the word as.
    /// </summary>
    private bool FormatDatabaseObject(char[] chars, string word, int end)
    {
        return false;
    }
}
