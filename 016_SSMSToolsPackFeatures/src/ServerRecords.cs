/*
 * Plain data holders for a server tree: a node links to a group, which points back to its parent
 * node and holds connection info and records that point back to it.
 */
using System.Collections.Generic;
using System.Data;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;

internal sealed class ServerNode
{
    public string Name;
    public string Description;
    public bool IsExpanded;
    public ServerGroup Group;
    public int Level;
    public bool IsSelected;
    public bool IsLoaded;
}

internal sealed class ServerGroup
{
    public ServerNode Parent;
    public string Name;
    public UIConnectionInfo ConnectionInfo;
    public IList<ServerRecord> Items;

    public ServerGroup()
    {
        // Items starts as an empty list, so records can be added without a null check.
        this.Items = new List<ServerRecord>();
    }
}

internal sealed class ServerRecord
{
    public ServerGroup Group;
    public string Name;
    public string Server;
    public string Login;
    public DataSet Data;
}
