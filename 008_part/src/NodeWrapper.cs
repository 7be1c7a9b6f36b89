/*
 * Wraps one Object Explorer node information object and exposes it as node information, as node
 * context, and through its URN path and context text.
 */
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

public class NodeWrapper
{
    Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.INodeInformation nodeInfo;
    public NodeWrapper(Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.INodeInformation nodeInfo)
    {
        this.nodeInfo = nodeInfo;
    }
    public Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.INodeInformation NodeInformation
    {
        get
        {
            return nodeInfo;
        }
    }
    public Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.INodeContext NodeContext
    {
        get
        {
            // The same wrapped object is returned, so the node information type must also be
            // usable as a node context.
            return nodeInfo;
        }
    }
    /// <summary>
    /// Gets the URN path of the wrapped node, or an empty string when there is no node
    /// </summary>
    public string UrnPath
    {
        get
        {
            if (nodeInfo == null)
            {
                return "";
            }

            return nodeInfo.UrnPath;
        }
    }
    public string Context
    {
        get
        {
            // Like UrnPath, this returns an empty string when no node is wrapped, while
            // NodeInformation and NodeContext return null in that case; the constructor accepts
            // null without a check.
            if (nodeInfo == null)
            {
                return "";
            }

            return nodeInfo.Context;
        }
    }
}
