// Stand-in for the host's private Object Explorer assemblies (ObjectExplorer, SqlStudio.Explorer).
// Only the members that the add-in calls; the host stand-in fills them with its own tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public interface INavigationContext { string Context { get; } INavigationContext Parent { get; } }
    public interface INodeContext : INavigationContext { string UrnPath { get; } }
    public interface INodeInformation : INodeContext, IServiceProvider
    {
        string Name { get; }
        string InvariantName { get; }
        SqlOlapConnectionInfoBase Connection { get; }
        new INodeInformation Parent { get; }
    }
    public interface IObjectExplorerService
    {
        void GetSelectedNodes(out int count, out INodeInformation[] nodes);
        INodeInformation FindNode(string context);
        void SynchronizeTree(INodeInformation node);
        void ConnectToServer(UIConnectionInfo connectionInfo);
    }
    public delegate void NodesChangedEventHandler(object sender, NodesChangedEventArgs args);
    public class NodesChangedEventArgs : EventArgs
    {
        public NodesChangedEventArgs(IList<INodeInformation> changedNodes) { ChangedNodes = changedNodes; }
        public IList<INodeInformation> ChangedNodes { get; }
    }
    public interface IMenuHandler { }
    public interface IWinformsMenuHandler : IMenuHandler
    {
        ToolStripItem[] GetMenuItems();
    }
    public interface INavigableItem { string Name { get; } INavigationContext Context { get; } }
    public interface IExplorerHierarchy { INavigableItem Root { get; } }
    public interface IFilterStorage { }
    /// <summary>A tree node that draws its own icons (part 016's custom folders).</summary>
    public interface INodeWithIcon { System.Drawing.Icon Icon { get; } System.Drawing.Icon SelectedIcon { get; } int State { get; } }
    /// <summary>A node of the explorer's tree: the item it shows (custom folders group the children of one on its expansion).</summary>
    public class HierarchyTreeNode : TreeNode, INavigableItem
    {
        public HierarchyTreeNode(string name, INavigationContext context) : base(name) { Name = name; Context = context; }
        public string Name { get; }
        public INavigationContext Context { get; }
    }
    /// <summary>Used by the add-in only to find this assembly.</summary>
    public class SupportedServerCollection { }
    public class HierarchyObject : IMenuHandler
    {
        // The add-in looks this list up with binding flags from its hidden table; their stand-in (key 123)
        // has no Instance bit, so the stand-in's list is static. It holds the host's own descriptors.
        private static ArrayList _hookDescriptors = new ArrayList();
        public readonly Dictionary<string, object> Children = new Dictionary<string, object>();
        public void AddChild(string name, object child) { Children[name] = child; }
    }
}

namespace Microsoft.SqlServer.Management.SqlStudio.Explorer
{
    using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

    public class ContextService : Component
    {
        public NavigationContextSource ObjectExplorerContext { get; } = new NavigationContextSource();
    }
    public class NavigationContextSource
    {
        public event NodesChangedEventHandler CurrentContextChanged;
        public void RaiseCurrentContextChanged(object sender, NodesChangedEventArgs e) { CurrentContextChanged?.Invoke(sender, e); }
    }
    /// <summary>The Object Explorer window: a tree the host fills, and its components (ContextService).</summary>
    public class ObjectExplorerService : IObjectExplorerService, IServiceProvider
    {
        public ObjectExplorerService(TreeView tree) { Tree = tree; Container.Add(new ContextService()); }
        public Container Container { get; } = new Container();
        public TreeView Tree { get; }
        public List<INodeInformation> Nodes { get; } = new List<INodeInformation>();
        public List<UIConnectionInfo> Connections { get; } = new List<UIConnectionInfo>();
        public void GetSelectedNodes(out int count, out INodeInformation[] nodes)
        {
            var node = Tree.SelectedNode?.Tag as INodeInformation;
            nodes = node == null ? new INodeInformation[0] : new[] { node };
            count = nodes.Length;
        }
        public INodeInformation FindNode(string context) => Nodes.Find(n => n.Context == context);
        public void SynchronizeTree(INodeInformation node)
        {
            foreach (TreeNode t in All(Tree.Nodes)) if (t.Tag == node) Tree.SelectedNode = t;
        }
        public void ConnectToServer(UIConnectionInfo connectionInfo) { Connections.Add(connectionInfo); }
        public object GetService(Type serviceType) => serviceType.IsInstanceOfType(this) ? this : null;
        static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            foreach (TreeNode n in nodes) { yield return n; foreach (var c in All(n.Nodes)) yield return c; }
        }
    }
}

namespace Microsoft.SqlServer.Management.SqlStudio.Explorer
{
    using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
    using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

    /// <summary>Finds the connection of a node (reached by the add-in through reflection).</summary>
    public static class ServiceRegistry
    {
        public static readonly Dictionary<object, UIConnectionInfo> Connections = new Dictionary<object, UIConnectionInfo>();
        public static UIConnectionInfo GetService(object node)
            => node != null && Connections.TryGetValue(node, out var c) ? c : null;
    }
    /// <summary>The explorer's components (reached by the add-in through reflection).</summary>
    public class ServiceContainer { }
}

namespace Microsoft.SqlServer.Management.SqlStudio
{
    // The add-in reaches three more explorer types by reflection under names that it reads from
    // its hidden-string table; the stand-in declares them under the names that the table's
    // stand-in answers (see HiddenValues.cs), with no members.
    public class Explorer7253 { }
    public class Explorer7190 { }
    public class Explorer7284 { }
}
