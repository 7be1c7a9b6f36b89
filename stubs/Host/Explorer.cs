// Host stand-in: the nodes of the Object Explorer tree. Each node answers its URN, its connection and its menu
// handler, to which the add-in adds its own menu; the node's context menu shows the handler's items.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.SqlStudio.Explorer;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

namespace Host
{
    public sealed class ExplorerNode : INodeInformation
    {
        readonly UIConnectionInfo connection;
        public ExplorerNode(ExplorerNode parent, string type, string name, UIConnectionInfo connection)
        {
            Parent = parent; Name = InvariantName = name; this.connection = connection;
            Context = (parent == null ? "" : parent.Context + "/") + type + "[@Name='" + name + "']";
            UrnPath = (parent == null ? "" : parent.UrnPath + "/") + type;
            ServiceRegistry.Connections[this] = connection;
        }
        public string Name { get; }
        public string InvariantName { get; }
        public string Context { get; }
        public string UrnPath { get; }
        public INodeInformation Parent { get; }
        INavigationContext INavigationContext.Parent => Parent;
        public NodeMenu Menu { get; } = new NodeMenu();
        /// <summary>The node's connection, on its database when the node is in one (File > New Query takes it).</summary>
        public UIConnectionInfo UIConnection
        {
            get
            {
                var copy = connection.Copy();
                for (var node = this; node != null; node = node.Parent as ExplorerNode)
                    if (node.UrnPath.EndsWith("/Database")) { UIConnectionInfoUtil.SetDatabaseName(copy, node.Name); break; }
                return copy;
            }
        }
        public SqlOlapConnectionInfoBase Connection => UIConnectionInfoUtil.GetCoreConnectionInfo(connection, false);
        public object GetService(Type serviceType) => serviceType == typeof(IMenuHandler) ? Menu : null;
    }

    /// <summary>A node's menu handler: the items of the menus added to it.</summary>
    public sealed class NodeMenu : HierarchyObject, IWinformsMenuHandler
    {
        public ToolStripItem[] GetMenuItems() => Children.Values.OfType<IWinformsMenuHandler>().SelectMany(m => m.GetMenuItems()).ToArray();
    }

    static class ExplorerTree
    {
        /// <summary>Fills the tree with a server, its databases folder, master and a table in it; selecting a node changes the explorer's
        /// context, and the context menu shows the node's menu items above the host's own.</summary>
        public static void Fill(TreeView tree, ObjectExplorerService service)
        {
            var connection = new UIConnectionInfo { ServerName = "(local)", AuthenticationType = 0 };    // Windows authentication
            var server = new ExplorerNode(null, "Server", "(local)", connection);
            var folder = new ExplorerNode(server, "DatabasesFolder", "Databases", connection);
            var master = new ExplorerNode(folder, "Database", "master", connection);
            var table = new ExplorerNode(master, "Table", "Customers", connection);
            TreeNode Add(TreeNodeCollection nodes, ExplorerNode node) { var t = new HierarchyTreeNode(node.Name, node) { Tag = node }; nodes.Add(t); return t; }
            var masterNode = Add(Add(Add(tree.Nodes, server).Nodes, folder).Nodes, master);
            Add(masterNode.Nodes, table);
            // master's Tables folder, whose children the add-in's custom folders group on its expansion
            var tables = new ExplorerNode(master, "TablesFolder", "Tables", connection);
            var tablesNode = Add(masterNode.Nodes, tables);
            foreach (var name in new[] { "dbo.OrderLines", "dbo.Orders", "dbo.Products" }) Add(tablesNode.Nodes, new ExplorerNode(tables, "Table", name, connection));
            var context = service.Container.Components.OfType<ContextService>().Single().ObjectExplorerContext;
            tree.AfterSelect += (s, e) => context.RaiseCurrentContextChanged(service, new NodesChangedEventArgs(new List<INodeInformation> { (INodeInformation)e.Node.Tag }));
            var added = new List<ToolStripItem>();
            tree.ContextMenuStrip.Opening += (s, e) =>
            {
                foreach (var item in added) tree.ContextMenuStrip.Items.Remove(item);
                added.Clear();
                added.AddRange((tree.SelectedNode?.Tag as ExplorerNode)?.Menu.GetMenuItems() ?? new ToolStripItem[0]);
                for (int i = 0; i < added.Count; i++) tree.ContextMenuStrip.Items.Insert(i, added[i]);
            };
        }
    }
}
