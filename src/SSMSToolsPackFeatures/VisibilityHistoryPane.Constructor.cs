using EnvDTE;
using EnvDTE80;
using SSMSToolsPackFeatures.SqlHistory;

internal sealed partial class VisibilityHistoryPane
{
    /// <summary>The tool window's place in the host's window layout.</summary>
    private const string ToolWindowGuid = "{7C2D9E41-3B8A-4F16-A5D0-2E6F9B1C4A73}";

    /// <summary>
    /// The current window's history: a tool window with the grid of the queries run, shown on the
    /// first activated query window when the settings ask for it; each query window's view shows
    /// its own runs.
    /// </summary>
    public VisibilityHistoryPane(AddInConnector owner)
    {
        this.window = (Window2)((Windows2)owner.Dte.Windows).CreateToolWindow2(owner.CurrentAddIn, typeof(FilterableGridControl).Assembly.Location, typeof(FilterableGridControl).FullName, FilterableGridControl.Caption, ToolWindowGuid, ref this._textView);
        this.isFirstLoad = ActionLoggerSettings.GetDefault().ShowOnFirstSQLWindowActivation;
        this.window.Visible = ActionLoggerSettings.GetDefault().CurrentWindowHistoryStartUpVisibility;
    }
}
