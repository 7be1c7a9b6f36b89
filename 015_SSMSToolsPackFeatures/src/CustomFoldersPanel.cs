/*
 * Keeps an in-memory map of custom Object Explorer folders, keyed by name, rebuilt from the XML
 * string in OeCustomFoldersSettings.CustomFolders. Closing the settings dialog or the edit form
 * with OK rebuilds that map and passes the distinct GetRowCount values of all folder items to
 * TrackNodeTypes on the normal tree. Before a node expands, custom folders are added to it on the
 * tree's UI thread.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using SSMSToolsPackFeatures.OeCustomFolders;

[ComVisible(false)]
public partial class CustomFoldersPanel : OeCustomFolders_Base
{
	/// <summary>
	/// Stays null until CacheCustomFolderSettings runs, which replaces it whole, so deleted folders
	/// drop out.
	/// </summary>
	private Dictionary<string, Workspace> _customFolders = null;

	public static string SettingsKey = "OeCustomFoldersSettings";

	static CustomFoldersPanel()
	{
		// Runs once per AppDomain, before any instance or static member is used.
		OeCustomFoldersSettings.Default.Context["FoldersLoc"] = "Folder Item";
	}

	public override ApplicationSettingsBase Settings
	{
		get
		{
			ApplicationSettingsBase result;
			result = OeCustomFoldersSettings.Default;
			return result;
		}
	}

	/// <summary>
	/// Returns true whether the dialog is accepted or cancelled; the cache is rebuilt only on OK.
	/// </summary>
	private bool ShowSettingsDialog()
	{
		bool result;
		using (AddFolderDialog fsCustomFolderSettings = new AddFolderDialog())
		{
			if (fsCustomFolderSettings.ShowDialog() == DialogResult.OK)
			{
				CacheCustomFolderSettings();
			}
		}
		result = true;
		return result;
	}

	internal static Workspace FindFolderByName(string id)
	{
		Workspace result;
		// Parses the whole CustomFolders XML on every call and returns only the first "filter" whose
		// name attribute equals id, or null when none matches.
		using (IEnumerator<XElement> enumerator = XDocument.Parse(OeCustomFoldersSettings.Default.CustomFolders).Root.Elements("filter").Where((XElement item) => (string)item.Attribute("name") == id).GetEnumerator())
		{
			result = (enumerator.MoveNext() ? Workspace.Parse(enumerator.Current.ToString()) : null);
		}
		return result;
	}

	private void CacheCustomFolderSettings()
	{
		_customFolders = new Dictionary<string, Workspace>();
		// Reads the elements Workspace.ToXml writes ("filter"); only elements
		// matching this name are cached.
		foreach (XElement item in XDocument.Parse(OeCustomFoldersSettings.Default.CustomFolders).Root.Elements("filter"))
		{
			Workspace oeCustomFolder = Workspace.Parse(item.ToString());
			if (oeCustomFolder != null)
			{
				// A later filter with the same name overwrites an earlier one; filters that parse
				// to null are skipped.
				_customFolders[oeCustomFolder.GetName()] = oeCustomFolder;
			}
		}
		// Example: items returning 3 and 5 in one folder and 5 and 7 in another give [3, 5, 7].
		List<int> folderIds = _customFolders.Values.Select((Workspace folder) => from detail in folder.GetItems()
			select detail.GetRowCount()).SelectMany((IEnumerable<int> types) => types).Distinct()
			.ToList();
		TreeView tree = Original.OeController._normalOeTree;
		TrackNodeTypes(folderIds, tree);
	}

	public static bool IsSameContextAsParent(INavigableItem item)
	{
		bool result = false;
		// A null item, a missing parent, or a parent equal to the item's own context gives false.
		if (item != null && item.Context.Parent != null && item.Context.Parent != item.Context)
		{
			result = item.Context.Context == item.Context.Parent.Context;
		}
		return result;
	}

	private void OeCustomFolder_Click(string args)
	{
		// When disabled, the method only shows the message and leaves the tree and cache
		// untouched.
		if (!OeCustomFoldersSettings.Default.Enabled)
		{
			MessageBox.Show("Custom Folders not enabled.  Enable custom folders via menu:  \"TOOLS--> Options~Feature Suite--> Object Explorer Custom Folders.\"", "Custom Folders: Object Explorer", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			return;
		}
		TreeNode treeNode = Original.OeController._normalOeTree.SelectedNode;
		if (treeNode != null)
		{
			using (CustomFoldersForm fsAddFolderItem = new CustomFoldersForm(Original, "Edit Folder Item", treeNode))
			{
				if (fsAddFolderItem.ShowDialog() == DialogResult.OK)
				{
					CacheCustomFolderSettings();
					// If the node type has no such non-public method, only the cache is refreshed.
					MethodInfo method = treeNode.GetType().GetMethod("ActualUpdateChildren", BindingFlags.OptionalParamBinding | BindingFlags.NonPublic | BindingFlags.Instance);
					if (method != null)
					{
						method.Invoke(treeNode, null);
					}
				}
			}
		}
	}

	private void OeCustomFolders_BeforeExpand(object sender, TreeViewEventArgs e)
	{
		TreeView treeView = sender as TreeView;
		Action action = delegate
		{
			AddCustomFoldersToTree(e.Node as HierarchyTreeNode);
			treeView.Refresh();
		};
		// Invoke blocks until the UI thread has run the action; on the UI thread the same two
		// calls run directly.
		if (treeView.InvokeRequired)
		{
			treeView.Invoke(new MethodInvoker(action));
			return;
		}
		AddCustomFoldersToTree(e.Node as HierarchyTreeNode);
		treeView.Refresh();
	}

	internal static void AddFolderNodes(TreeNode parent, List<TreeNode> browseChildNodes, Workspace folder)
	{
		// Passes an empty string as the starting value of the last argument.
		FindSubfolders(parent, browseChildNodes, folder, string.Empty);
	}
}
