/// <summary>
/// Plain entry record; SelectionForm shows only Name, Value and Description as grid columns.
/// </summary>
internal sealed class ListEntry
{
    public string Name;
    public string Value;
    public string Description;
    public bool IsHidden;
    public int Priority;
}
