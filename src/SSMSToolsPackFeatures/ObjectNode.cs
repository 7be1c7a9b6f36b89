/*
 * A tree node bound to a FilterSet, taking its label, icon keys and tooltip from that set;
 * RefreshText hands the set back.
 */
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using PostSharp;

internal sealed class ObjectNode : ObjectTreeNode, IExplorerNode
{
	private FilterSet _directoryAttachment;

	public ObjectNode ()
	{

	}

	public ObjectNode ( FilterSet directoryAttachment )
		: base( directoryAttachment.GetLabel() )
	{
		SetDirectoryAttachment( directoryAttachment );

		// The normal and selected icons share one key: the custom-folders prefix followed by the
		// set's sort order.
		ImageKey = CustomFoldersTree.CustomFoldersKey + _directoryAttachment.GetSortOrder();
		SelectedImageKey = CustomFoldersTree.CustomFoldersKey + _directoryAttachment.GetSortOrder();
		ToolTipText = directoryAttachment.JoinNames();
	}

	/// <summary>
	/// This hides the base RefreshText, so a call through an ObjectNode reference returns the set
	/// instead of recounting the caption.
	/// </summary>
	public new FilterSet RefreshText ()
	{
		return _directoryAttachment;
	}

	private void SetDirectoryAttachment ( FilterSet directoryAttachment )
	{
		_directoryAttachment = directoryAttachment;
	}
}
