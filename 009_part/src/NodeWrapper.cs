/// <summary>
/// Holds an Object Explorer node information object and exposes it three ways: directly, as a node
/// context, and through URN path and context strings that fall back to empty when nothing is
/// wrapped.
/// </summary>
public class NodeWrapper
{

	private Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.INodeInformation nodeInfo;

	public Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.INodeInformation NodeInfo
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
			// Returns the same object as NodeInfo; this implicit conversion compiles only because
			// the information interface extends the context interface.
			return nodeInfo;
		}
	}

	public string UrnPath
	{
		get
		{
			if (nodeInfo != null)
			{
				return ((Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.INodeContext)nodeInfo).UrnPath;
			}
			// A null wrapped node gives an empty string, not null, so callers can use the path
			// without checking.
			return "";
		}
	}

	public string Context
	{
		get
		{
			if (nodeInfo != null)
			{
				return ((Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.INodeContext)nodeInfo).Context;
			}
			return "";
		}
	}

	public NodeWrapper(Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.INodeInformation info)
	{
		nodeInfo = info;
	}

}
