using Microsoft.SqlServer.Management.Sdk.Sfc;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

/// <summary>
/// This adds no behavior to Urn and only passes both constructors through.
/// </summary>
public class SfcUrn : Urn
{
    //-----------------------------------------------------------
    // Construction
    // Constructs an Urn with the specified value.
    // Argument: 
    //      value: the XPath string representation of the Urn.
    //---
    public SfcUrn() : base() 
    {
        // do nothing
    } // end of constructor
    
    /// <summary>
    /// The value is the XPath form of the Urn and is handed to the base parser unchanged.
    /// </summary>
    public SfcUrn(string value) : base(value)
    {
        // do nothing
    } // end of constructor
    
} // end of class SfcUrn

//************************************************************
//************************************************************
public class NodeWrapper
{
    //-----------------------------------------------------------
    // Construction
    //-----------------------------------------------------------
    public NodeWrapper(INodeInformation nodeInfo)
    {
        _nodeInfo = nodeInfo;
    } // end of constructor
    
    //-----------------------------------------------------------
    // Input
    //-----------------------------------------------------------
    public INodeInformation Information 
    { 
        get { return _nodeInfo;}
    }
    
    public INodeContext Context 
    { 
        // The same object is returned as INodeContext, so the node information must also implement
        // that interface.
        get { return _nodeInfo;}
    }
    
    public string UrnPath 
    {
        get 
        {
            // A wrapper with no node gives an empty string instead of throwing, so callers cannot
            // tell a missing node from an empty path.
            if (_nodeInfo == null) return "";
            // This cast throws InvalidCastException if the node information does not implement
            // INodeContext.
            return ((INodeContext)_nodeInfo).UrnPath; 
        }
    }
    
    public string ContextText
    {
        get 
        {
            if (_nodeInfo == null) return "";
            return ((INodeContext)_nodeInfo).Context;
        }
    }

    //-----------------------------------------------------------
    // Implementation
    //-----------------------------------------------------------
    private INodeInformation _nodeInfo;
} // end of class NodeWrapper
