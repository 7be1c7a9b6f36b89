/*
 * Plain data holders for a tree of registered servers. Items carry a depth and can point to a
 * group, and groups own their registrations and refer back to their item.
 */
using System.Collections.Generic;
using System.Data;
using System.Text;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;

internal sealed class ServerItem
{
    public string Label;
    public string Text;
    public bool IsSelected;
    public ServerGroup Group;
    public int Depth;
    public bool IsExpanded;
    public bool IsHidden;


    public ServerItem()
    {
    }
}

internal sealed class ServerGroup
{
    public ServerItem ParentItem;
    public string Name;
    public UIConnectionInfo ConnectionInfo;
    /// <summary>
    /// The constructor sets this to an empty list, so it is never null on a new group.
    /// </summary>
    public IList<ServerRegistration> Servers;

    public ServerGroup()
    {
        Servers = new List<ServerRegistration>();
    }
}

internal sealed class ServerRegistration
{
    public ServerGroup Group;
    public string Name;
    public string Alias;
    public string Description;
    public DataSet Data;
}

internal sealed class ConnectionTextBuilder
{
    public StringBuilder Builder;
    public UIConnectionInfo ConnectionInfo;
}
