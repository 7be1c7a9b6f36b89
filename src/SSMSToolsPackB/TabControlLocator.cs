/*
 * Finds the first TabControl beneath an editor's control tree and wraps it in a GridTabLocator.
 * UpdateSelectedTab does this for the active editor and caches the result in SelectedTab, while
 * the other methods do it on demand for a window or document. A null window, document or root
 * control yields null instead of an exception.
 */
using System.Linq;
using System.Windows.Forms;
using EnvDTE;

public partial class TabControlLocator
{
	private AddInConnector		connector;

	private GridTabLocator		selectedTab;

	public TabControlLocator(AddInConnector connector)
	{
		this.connector = connector;
	}

	public GridTabLocator SelectedTab
	{
		get
		{
			return selectedTab;
		}
		private set
		{
			selectedTab = value;
		}
	}

	public void UpdateSelectedTab()
	{
		Control				root;

		root = connector.ScriptWindows.ActiveEditorControl;
		if (root == null)
		{
			SelectedTab = null;
			return;
		}
		// The order of GetAllChildren decides which tab control is picked, and if none is found
		// SelectedTab becomes null.
		SelectedTab = ControlTree.GetAllChildren(root)
			.Where(control => control is TabControl)
			.Select(control => new GridTabLocator(control as TabControl))
			.FirstOrDefault();
	}

	public GridTabLocator GetTabForWindow(Window window)
	{
		if (window == null)
		{
			return null;
		}
		return GetTabForDocument(window.Document);
	}

	public GridTabLocator GetTabForDocument(Document document)
	{
		Control				root;

		if (document == null)
		{
			return null;
		}
		root = connector.ScriptWindows.GetDocumentControl(document);
		if (root == null)
		{
			return null;
		}
		return ControlTree.GetAllChildren(root)
			.Where(control => control is TabControl)
			.Select(control => new GridTabLocator(control as TabControl))
			.FirstOrDefault();
	}
}
