/*
 * Adds custom folders to the Object Explorer tree, based on an XML string stored in
 * OeCustomFoldersSettings.CustomFolders. Each scriptpart element in that XML becomes an ItemGroup.
 * FindFolder looks up one folder by its partname, while ReloadFolders rebuilds the whole
 * name-keyed folders map and passes the items' distinct sort orders to AddFolderIcons for the
 * explorer tree. The menu dialog and the node form both call ReloadFolders when they close with
 * OK, so the map follows the saved settings. Tree node events regroup a node's children on the
 * control's thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Linq;
using EnvDTE80;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using Microsoft.VisualStudio.CommandBars;
using SSMSToolsPackFeatures;
using SSMSToolsPackFeatures.OeCustomFolders;

[ComVisible(false)]
public partial class CustomFoldersTree : SettingsSerializer
{
    /// <summary>
    /// Maps each folder's GetName() to its ItemGroup. ReloadFolders replaces the whole map, and the
    /// field stays null until that method first runs.
    /// </summary>
    private Dictionary<string, ItemGroup> folders;

    public static string CustomFoldersKey = "Custom folder";

    static CustomFoldersTree()
    {
        // Runs once, before any member of this class is used, so the shared settings object's
        // context already holds this PropertyName value.
        OeCustomFoldersSettings.Default.Context["PropertyName"] = "LocalSchemaView";
    }

    public override System.Configuration.ApplicationSettingsBase Settings
    {
        get
        {
            return OeCustomFoldersSettings.Default;
        }
    }

    private void AddMenuButton()
    {
        // Without a main bar, no popup or button is added.
        if (base.Owner.Controller.MainBar != null)
        {
            CommandBar popupBar = base.Owner.Controller.Builder.AddPopupAtEnd(base.Owner.Controller.MainBar, "Item").CommandBar;

            CommandBinder command = base.Owner.Controller.Builder.CreateCommand(vsCommandControlType.vsCommandControlTypeButton, "3791", 
                "SolutionToggleButton", "Speed up the local schema view process ", 
                    85, "");


            command.AddButton(popupBar);
            // A click runs ShowFolderDialog, and its bool return is the handler's result.
            command.SetClickHandler(new CommandBinder.ClickHandler(this.ShowFolderDialog));
        }
    }

    private bool ShowFolderDialog()
    {
        bool result = false;
        using (FolderDialog dialog = new FolderDialog())
        {
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                ReloadFolders();
            }
        }
        // Returns true whether or not the dialog was confirmed. Only OK triggers a reload.
        result = true;
        return result;
    }

    internal static ItemGroup FindFolder(string name)
    {
        ItemGroup folder = null;

        // Parses the settings XML again on each call, so the lookup sees the current saved value.
        // Only the first scriptpart with a matching partname is used.
        var element = XDocument.Parse(OeCustomFoldersSettings.Default.CustomFolders)
        .Root.Elements("scriptpart").Where(item => 
        {
            var xAttribute = item.Attribute("partname");

            // Elements without a partname attribute compare as null, so they never match a non-null
            // name.
            return ((xAttribute != null) ? xAttribute.Value : null) == name;
        }).FirstOrDefault<XElement>();

        folder = (element != null) ? ItemGroup.FromXml(element.ToString()) : null;
        return folder;
    }

    private void ReloadFolders()
    {
        folders = new Dictionary<string, ItemGroup>();
        foreach (XElement element in XDocument.Parse(OeCustomFoldersSettings.Default.CustomFolders).Root.Elements("scriptpart"))
        {
            ItemGroup folder = ItemGroup.FromXml(element.ToString());
            if (folder != null)
            {
                // A later scriptpart with the same name overwrites an earlier one. Elements for
                // which FromXml returns null are skipped.
                folders[folder.GetName()] = folder;
            }
        }
        // Flattens every folder's items to their sort orders and drops duplicates. For example,
        // folders with orders {1,2} and {2,3} give 1, 2 and 3.
        List<int> list = folders.Values
            .Select(folder => folder.GetItems().Select(entry => entry.GetSortOrder()))
            .SelectMany(ids => ids)
            .Distinct()
            .ToList();
        TreeView treeView = base.Owner.ObjectExplorer.ExplorerTree;
        AddFolderIcons(list, treeView);
    }

    public static bool IsChildOfSameContext(INavigableItem item)
    {
        bool result = false;
        if (item != null && item.Context.Parent != null)
        {
            // True only when the item has a parent that is a different object and whose Context
            // value equals its own. A null item, a missing parent or a self-parented item gives
            // false.
            result = ((item.Context.Parent != item.Context) && (item.Context.Context == item.Context.Parent.Context));
        }
        return result;
    }

    private void ShowCustomFolderForm(string object_name)
    {
        // When the feature is disabled, the user gets a message and no form opens.
        if (!OeCustomFoldersSettings.Default.Enabled)
        {
            MessageBox.Show("Please enable the feature in the options", "Custom folder", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        else
        {
            TreeNode selectedNode = base.Owner.ObjectExplorer.ExplorerTree.SelectedNode;
            if (selectedNode != null)
            {
                using (CustomFoldersForm form = new CustomFoldersForm(base.Owner, "Custom folder", selectedNode))
                {
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        ReloadFolders();

                        // Refresh is non-public on the node's type, so it is reached by
                        // reflection. If the type has no such method, the node is simply not
                        // refreshed.
                        MethodInfo refresh = selectedNode.GetType().GetMethod("Refresh", BindingFlags.NonPublic | BindingFlags.Instance);
                        if (refresh != null)
                        {
                            refresh.Invoke(selectedNode, null);
                        }
                    }
                }
            }
        }
    }

    private void HandleTreeNodeEvent(object sender, TreeViewEventArgs e)
    {
        TreeView treeView = sender as TreeView;

        // Events may arrive off the UI thread. Invoke runs the regrouping on the control's thread
        // and waits until it finishes; otherwise it runs inline.
        if (treeView.InvokeRequired)
        {
            treeView.Invoke(new MethodInvoker(delegate()
            {
                // A node that is not a HierarchyTreeNode is passed on as null.
                GroupChildren(e.Node as HierarchyTreeNode);
                treeView.Refresh();
            }));
        }
        else
        {
            GroupChildren(e.Node as HierarchyTreeNode);
            treeView.Refresh();
        }
    }

    internal static void AddFolderNodes(TreeNode parentNode, List<TreeNode> nodes, ItemGroup folder)
    {
        // Fixes the last argument to "Folder", so callers supply only the parent, its nodes and
        // the folder.
        GroupIntoFolders(parentNode, nodes, folder, "Folder");
    }
}
