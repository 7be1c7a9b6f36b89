/*
 * Groups servers under a name, with connection information and a tree node.
 */
using System.Collections;
using System.Collections.Generic;
using System.Resources;

internal sealed class ServerGroup {
    public RegisteredServerNode Node;
    public string Name;
    public Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo ConnectionInfo;
    /// <summary>
    /// Starts empty, so callers can add without a null check.
    /// </summary>
    public System.Collections.Generic.IList<ServerEntry> Servers = new System.Collections.Generic.List<ServerEntry>();

}
