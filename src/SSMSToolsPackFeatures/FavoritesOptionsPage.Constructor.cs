using EnvDTE;
using EnvDTE80;

public partial class FavoritesOptionsPage
{
    /// <summary>
    /// The tool window's place in the host's window layout.
    /// </summary>
    private const string ToolWindowGuid = "{5B1E3F27-9C4D-4A8E-B2F6-7D0C1A3E9F48}";

    /// <summary>
    /// The connector creates the feature at its start: the feature creates its tool window, gives
    /// its cards the core's Object Explorer navigator and query windows, fills it from the
    /// settings, shows it as the settings ask and puts its commands on the add-in's bars.
    /// </summary>
    public FavoritesOptionsPage(AddInConnector owner) : base(owner)
    {
        object control = null;
        this.toolWindow = (Window2)((Windows2)this.Owner.Dte.Windows).CreateToolWindow2(this.Owner.CurrentAddIn, typeof(FavoritesView).Assembly.Location, typeof(FavoritesView).FullName, "Favorite Connections", ToolWindowGuid, ref control);
        this.view = control;
        ObjectExplorerHelper.Navigator = new ObjectExplorerConnector(owner);
        ConnectionBarControl.QueryWindows = owner.ScriptWindows;
        this.LoadSettings();
        this.toolWindow.Visible = global::SSMSToolsPackFeatures.FavoriteConnections.FavoriteConnectionsSettings.GetInstance().IsVisibleOnStartup;
        this.AddMenuCommands();
    }
}
