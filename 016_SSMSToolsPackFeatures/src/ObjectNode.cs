/*
 * Builds a tree node from a SearchScope, with its image keys showing the scope's count and its
 * tooltip listing the scope's item names.
 */
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;


internal sealed class ObjectNode : ContainerNode, IExplorerNode
{
    private SearchScope scope;

    public ObjectNode()
    {
    }

    public ObjectNode(SearchScope searchScope)
        : base(searchScope.GetTitle())
    {
        // This must come first, because RefreshText here hides the base method and only returns
        // the stored scope.
        SetScope(searchScope);
        ImageKey = FolderTreeOperations.bat + RefreshText().GetCount();
        SelectedImageKey = FolderTreeOperations.bat + RefreshText().GetCount();
        ToolTipText = RefreshText().JoinItemNames();
    }

    public new SearchScope RefreshText()
    {
        return scope;
    }

    private void SetScope(SearchScope searchScope)
    {
        scope = searchScope;
    }
}
