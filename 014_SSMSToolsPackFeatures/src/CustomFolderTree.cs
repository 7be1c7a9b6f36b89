/*
 * Keeps Object Explorer custom folders in step with settings. Folder definitions are stored as an
 * XML string in the settings object, parsed into ExplorerGroup objects and cached in a dictionary
 * keyed by name. The add and edit dialogs reload that cache when they return the accepted result.
 * Each reload passes the distinct item ids of all folders, together with the tree view, to f. A
 * tree-node event handler moves to the UI thread before handling the node and repainting.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using SSMSToolsPackFeatures.OeCustomFolders;


[global::System.Runtime.InteropServices.ComVisible(false)]
public partial class CustomFolderTree : c
{
    /// <summary>
    /// LoadFolders replaces this dictionary rather than clearing it, so each reload starts empty.
    /// </summary>
    private Dictionary<string, ExplorerGroup> folders = new Dictionary<string, ExplorerGroup>();
    public static string CustomFoldersKey;
    /// <summary>
    /// Runs once before first use, so the key and the settings context entry exist before any
    /// member reads settings.
    /// </summary>
    static CustomFolderTree()
    {
        CustomFoldersKey = ResourceStringLoader.GetString(35594);
        OeCustomFoldersSettings.a().Context[ResourceStringLoader.GetString(35615)] = ResourceStringLoader.GetString(35617);
    }
    public override ApplicationSettingsBase Settings
    {
        get
        {
            return OeCustomFoldersSettings.a();
        }
    }
    private bool ShowAddFolderDialog()
    {
        using (AddFolderDialog dialog = new AddFolderDialog())
        {
            // The cache is rebuilt only when the dialog result equals the looked-up value;
            // otherwise the cached folders stay as they are.
            if ((int)dialog.ShowDialog() == ResourceLookup.GetIntAt(1))
            {
                this.LoadFolders();
            }
        }
        return ResourceLookup.GetIntAt(1) != 0;
    }
    internal static ExplorerGroup FindFolder(string name)
    {
        // Takes the first matching element; elements without the attribute yield null through ?.
        // and are skipped rather than throwing.
        XElement xElement = XDocument.Parse(OeCustomFoldersSettings.a().CustomFolders).Root.Elements(ResourceStringLoader.GetString(35421)).Where(element => element.Attribute(ResourceStringLoader.GetString(35577))?.Value == name).FirstOrDefault();
        if (xElement == null)
        {
            return null;
        }
        return ExplorerGroup.Parse(xElement.ToString());
    }
    private void LoadFolders()
    {
        this.folders = new Dictionary<string, ExplorerGroup>();
        foreach (XElement element in XDocument.Parse(OeCustomFoldersSettings.a().CustomFolders).Root.Elements(ResourceStringLoader.GetString(35423)))
        {
            ExplorerGroup group = ExplorerGroup.Parse(element.ToString());
            if (group != null)
            {
                // Indexer assignment lets a later group with the same name overwrite an earlier
                // one, so the last definition wins.
                this.folders[group.GetName()] = group;
            }
        }
        // Flattens every folder's items into ids and drops duplicates; folders holding {3,5} and
        // {5,7} give [3,5,7].
        List<int> ids = (from folder in this.folders.Values
                         from id in folder.GetItems().Select((item) => item.c())
                         select id).Distinct().ToList();
        TreeView treeView = base.b.u.n;
        f(ids, treeView);
    }
    public static bool IsSameContextItem(INavigableItem item)
    {
        bool result = ResourceLookup.GetIntAt(0) != 0;
        // Null items, and items whose context is its own parent, keep the looked-up default
        // result.
        if (item != null && item.Context.Parent != null && !ReferenceEquals(item.Context.Parent, item.Context))
        {
            result = item.Context.Context == item.Context.Parent.Context;
        }
        return result;
    }
    private void ShowCustomFoldersForm(string value)
    {
        if (!OeCustomFoldersSettings.a().Enabled)
        {
            MessageBox.Show(ResourceStringLoader.GetString(35417), ResourceStringLoader.GetString(35340), (MessageBoxButtons)ResourceLookup.GetIntAt(0), (MessageBoxIcon)ResourceLookup.GetIntAt(46));
            return;
        }
        TreeNode selectedNode = base.b.u.n.SelectedNode;
        if (selectedNode == null)
        {
            return;
        }
        using (CustomFoldersForm form = new CustomFoldersForm(base.b, ResourceStringLoader.GetString(35389), selectedNode))
        {
            if ((int)form.ShowDialog() == ResourceLookup.GetIntAt(1))
            {
                this.LoadFolders();
                // Calls a method looked up by name on the node's runtime type; if that type lacks
                // it, nothing is invoked.
                System.Reflection.MethodInfo method = selectedNode.GetType().GetMethod(ResourceStringLoader.GetString(35538), (System.Reflection.BindingFlags)ResourceLookup.GetIntAt(22));
                if (method != null)
                {
                    method.Invoke(selectedNode, null);
                }
            }
        }
    }
    private void OnTreeNodeChanged(object sender, TreeViewEventArgs e)
    {
        TreeView treeView = sender as TreeView;
        // Off the UI thread, the work goes through Invoke so that j and Refresh touch the control
        // on its owning thread.
        if (treeView.InvokeRequired)
        {
            treeView.Invoke(new MethodInvoker(() =>
            {
                this.j(e.Node as HierarchyTreeNode);
                treeView.Refresh();
            }));
            return;
        }
        this.j(e.Node as HierarchyTreeNode);
        treeView.Refresh();
    }
    internal static void AddFolderNodes(TreeNode node, List<TreeNode> nodes, ExplorerGroup group)
    {
        // Forwards to l with a fixed resource string as the extra argument.
        CustomFolderTree.l(node, nodes, group, ResourceStringLoader.GetString(35546));
    }
}
