/*
 * Node that links a parent group record to its registered servers; Children starts as an empty
 * list.
 */
using System.Collections.Generic;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;

internal sealed partial class ServerGroupNode
{
    public ServerGroupInfo Parent;
    public string Name;
    public string ServerName;
    public UIConnectionInfo ConnectionInfo;
    public IList<ServerRegistrationNode> Children = new List<ServerRegistrationNode>();
}
