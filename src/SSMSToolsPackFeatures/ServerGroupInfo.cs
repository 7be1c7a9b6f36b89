/// <summary>
/// Plain data record for a server group: display settings, ordering, and its node.
/// </summary>
internal sealed class ServerGroupInfo
{
    public string Name;
    public string Description;
    public bool IsDefault;
    public ServerGroupNode Group;
    public int SortOrder;
    public bool IsExpanded;
    public bool IsHidden;
}
