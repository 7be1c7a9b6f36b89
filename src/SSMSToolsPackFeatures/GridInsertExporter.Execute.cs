using System.Collections.Generic;
using System.Linq;
using LinqToVS.Settings;
using Microsoft.SqlServer.Management.UI.Grid;
using SSMSToolsPackFeatures.InsertStatements;

/// <summary>
/// The other half: the grid menu's export commands (012 CommandBarManager) run it with their destination; it scripts
/// the active query window's grids on a worker (005's progress window) and then writes the script out.
/// </summary>
internal sealed partial class GridInsertExporter
{
    public GridInsertExporter(AddInConnector host) : base(host)
    {
    }

    public override void Execute(int target)
    {
        OutputTargetSettings = (eOutputTargetSettings)target;
        EditorAccessor.TabLocator.Refresh();
        // The job's own list: the output clears it when done.
        Grids = new List<GridControl>(EditorAccessor.TabLocator.SelectedTab.Results.Grids);
        var progress = new ProgressForm(GenerateInsertStatements, OutputInsertStatements, "Insert Statements", InsertStatementsSettings.GetInstance().ClosePleaseWait);
        progress.SetPayload(Grids.Sum(grid => grid.GridStorage.NumRows()));
        progress.Start();
    }
}
