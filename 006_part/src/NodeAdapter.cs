/*
 * Wraps an Object Explorer INodeInformation and exposes it as both node information and node
 * context, plus its URN path and context strings.
 */
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

public class NodeAdapter
{
    private INodeInformation nodeInformation;

    public NodeAdapter(INodeInformation nodeInformation)
    {
        this.nodeInformation = nodeInformation;
    }

    public INodeInformation NodeInfo
    {
        get
        {
            return this.nodeInformation;
        }
    }

    public INodeContext NodeContext
    {
        get
        {
            // Returns the same object as NodeInfo, typed as its INodeContext interface.
            return this.nodeInformation;
        }
    }

    public string UrnPath
    {
        get
        {
            // A null wrapped node gives empty strings here instead of throwing. NodeInfo and
            // NodeContext still return null.
            if (this.nodeInformation == null)
            {
                return string.Empty;
            }
            return this.nodeInformation.UrnPath;
        }
    }

    public string Context
    {
        get
        {
            if (this.nodeInformation == null)
            {
                return string.Empty;
            }
            return this.nodeInformation.Context;
        }
    }
}
