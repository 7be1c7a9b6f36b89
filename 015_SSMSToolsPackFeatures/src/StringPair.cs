/*
 * Folder filter for one key name and value pair, both set once in the constructor; DisplayName and
 * GetSortKey join them with StringTable fragments.
 */
#region OeCustomNode Conditions subclasses

internal sealed class StringPair : FolderFilter
{
    private string keyName;
    private string value;

    public StringPair(string aKeyName, string aValue)
    {
        keyName = aKeyName;
        value = aValue;
    }

    public override string DisplayName
    {
        get { return StringTable.fh(35775) + keyName + StringTable.fh(35744) + value; }
    }

    public override string GetSortKey()
    {
        // Both parts are XML-escaped here, unlike in DisplayName.
        return StringTable.fh(35758) + System.Security.SecurityElement.Escape(keyName) + StringTable.fh(35743) + System.Security.SecurityElement.Escape(value) + StringTable.fh(35716);
    }
}

#endregion
