using System.Collections.Generic;
using EnvDTE;
using EnvDTE80;
using Microsoft.SqlServer.Management.UI.Grid;
using Microsoft.VisualStudio.CommandBars;

/// <summary>The feature's other half, not in the first commit: its constructor creates the tool windows and registers the commands.</summary>
public partial class GridWindowController
{
    private const string OperationsWindowGuid = "{3F9A6C21-5E7B-4D08-9A1C-6B2E8D4F7A10}";

    private const string DetachedWindowGuid = "{8C4E2B17-0D3A-4F6E-B95C-1A7D3E6F2B84}";

    /// <summary>Kept, because the host stops raising its events once the events object is collected.</summary>
    private WindowEvents windowEvents;

    /// <summary>
    /// The connector creates the feature at its start: the feature creates its two tool windows
    /// (hidden), puts its commands on its popup of the add-in's menu and of the results grid's
    /// context menu, and follows the grids of each query window that becomes active.
    /// </summary>
    public GridWindowController(AddInConnector owner) : base(owner)
    {
        this.registeredGridHashCodes = new List<int>();
        Windows2 windows = (Windows2)this.Owner.Dte.Windows;
        string location = typeof(ColumnFilterPanel).Assembly.Location, name = typeof(ColumnFilterPanel).FullName;
        this.gridDataOperationsWindow = (Window2)windows.CreateToolWindow2(this.Owner.CurrentAddIn, location, name, "Grid Data Operations", OperationsWindowGuid, ref this.gridAdapter);
        this.detachedGridWindow = (Window2)windows.CreateToolWindow2(this.Owner.CurrentAddIn, location, name, "Grid Data Operations", DetachedWindowGuid, ref this.gridOperationHelper);
        CommandBar bar = this.Owner.Controller.Builder.GetPopup(this.Owner.Controller.MainBar, "Grid Data Operations").CommandBar;
        // The grid commands also go on a popup of the results grid's context menu, as 013's copy puts them there.
        CommandBar gridContextMenuBar = this.Owner.Controller.Builder.GridContextMenuBar;
        CommandBar contextBar = this.Owner.Controller.Builder.AddPopup(gridContextMenuBar, "Grid Data Operations", gridContextMenuBar.Controls.Count + 1, false).CommandBar;
        this.AddCommand(bar, "GridDataOperationsWindow", "Grid Data Operations window", this.ToggleWindow).AddButtonAt(contextBar, contextBar.Controls.Count + 1, false);
        this.AddCommand(bar, "GridDataOperationsStatistics", "Statistics of the focused grid", this.ShowDetachedGrid).AddButtonAt(contextBar, contextBar.Controls.Count + 1, false);
        this.AddCommand(bar, "GridDataOperationsDetach", "Detach the focused grid", this.DetachGrid).AddButtonAt(contextBar, contextBar.Controls.Count + 1, false);
        this.AddCommand(bar, "GridDataOperationsSettings", "Settings...", this.ShowOptionsDialog);
        this.windowEvents = this.Owner.Dte.Events.get_WindowEvents(null);
        this.windowEvents.WindowActivated += (gotFocus, lostFocus) => this.FollowGrids();
    }

    private CommandBinder AddCommand(CommandBar bar, string name, string caption, CommandBinder.ClickHandler handler)
    {
        CommandBinder command = this.Owner.Controller.Builder.CreateCommandWithStyle(vsCommandControlType.vsCommandControlTypeButton, name, caption, caption, 0, "", vsCommandStyle.vsCommandStyleText);
        command.SetClickHandler(handler);
        command.AddButton(bar);
        return command;
    }

    /// <summary>The grids of the active query window tell the feature when they get the focus and when they go.</summary>
    private void FollowGrids()
    {
        this.Owner.TabLocator.UpdateSelectedTab();
        if (this.Owner.TabLocator.SelectedTab == null)
        {
            return;
        }
        foreach (GridControl grid in this.Owner.TabLocator.SelectedTab.GridTabHost.GridControls)
        {
            grid.GotFocus -= this.OnGridActivated;
            grid.GotFocus += this.OnGridActivated;
            grid.Disposed -= this.OnGridDisposed;
            grid.Disposed += this.OnGridDisposed;
        }
    }
}
