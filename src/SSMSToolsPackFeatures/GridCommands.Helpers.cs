using System.Linq;

// The grid commands are created with the connector (CommandBarManager: new X(Host)).
internal sealed partial class InsertStatementsCommand
{
    public InsertStatementsCommand(AddInConnector host) : base(host) { }
}

internal sealed partial class ScriptStatementsCommand
{
    public ScriptStatementsCommand(AddInConnector host) : base(host) { }
}

internal sealed partial class GridCopyCommand
{
    public GridCopyCommand(AddInConnector host) : base(host) { }
}

internal sealed partial class GridRowCopyCommand
{
    public GridRowCopyCommand(AddInConnector host) : base(host) { }
}

/// <summary>The bulk-insert scripter's slot (CommandBarManager.OpenStatementEditor, on the node menu): it runs 015's InsertScriptGenerator.</summary>
internal sealed class StatementEditor : GridCommandBase
{
    public StatementEditor(AddInConnector host) : base(host) { }

    public override void Execute(int arg)
    {
        new InsertScriptGenerator(this.ExplorerContext).Execute(arg);
    }
}

/// <summary>The destinations the insert-statements commands pass: the primary command's (editor) and the secondary's (clipboard).</summary>
internal static class Global
{
    public static readonly int CopyRowToEditor = IntConstants.Get(18);
    public static readonly int CopyRowToClipboard = IntConstants.Get(19);
}

/// <summary>Moves the keyboard focus to the active query window's first result grid, or to the grid after the focused one.</summary>
internal sealed class GridFocusHelpers
{
    private readonly AddInConnector host;

    public GridFocusHelpers(AddInConnector host)
    {
        this.host = host;
    }

    public void FocusGrid()
    {
        this.host.TabLocator.Refresh();
        this.host.TabLocator.SelectedTab.Results.Grids.FirstOrDefault()?.Focus();
    }

    public void FocusNextGrid()
    {
        this.host.TabLocator.Refresh();
        var grids = this.host.TabLocator.SelectedTab.Results.Grids;
        if (grids.Count > 0)
            grids[(grids.IndexOf(grids.FirstOrDefault(grid => grid.Focused)) + 1) % grids.Count].Focus();
    }
}

/// <summary>The help dialog (its text is not in the first commit).</summary>
internal sealed class HelpForm : System.Windows.Forms.Form
{
}
