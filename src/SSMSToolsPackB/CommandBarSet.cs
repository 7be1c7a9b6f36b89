public partial class CommandBarSet
{
    /// <summary>
    /// Used to build the CommandRegistry, which needs it to reach the host menus.
    /// </summary>
    private AddInConnector connector;
    private CommandRegistry builder;

    public CommandBarSet(AddInConnector connector, bool withoutGroup)
    {
        this.connector = connector;
        // The registry has to exist first, because each bar below is found or created through it.
        this.builder = new CommandRegistry(this.connector);

        // When true, the "Tools" popup goes on the top-level menu bar at position 12. Otherwise it
        // is added at position 12 of the Tools menu.
        if (withoutGroup)
        {
            this.mainBar = this.builder.AddPopupWithoutGroup(this.builder.MenuBar, "Tools", 12).CommandBar;
        }
        else
        {
            this.mainBar = this.builder.AddPopup(this.builder.ToolsMenu, "Tools", 12, true).CommandBar;
        }
        // Reuses the toolbar with this ID if it already exists, and creates it otherwise.
        this.toolBar = (builder.FindOrAddBar("SSMSToolsPackExtBarId", 1));
        // Position Count + 1 puts the new popup after every control already in the menu.
        this.queryBar = (this.builder.AddPopup(this.builder.QueryMenu, "Proc[0] Intellisense", this.builder.QueryMenu.Controls.Count + 1, true)).CommandBar;
        // The object explorer and editor context menus each get their own "Tools" popup, appended
        // last.
        this.objectExplorerBar = (this.builder.AddPopup(this.builder.ObjectExplorerContextMenu, "Tools", this.builder.ObjectExplorerContextMenu.Controls.Count + 1, true)).CommandBar;
        this.editBar = (this.builder.AddPopup(this.builder.EditorContextMenu, "Tools", this.builder.EditorContextMenu.Controls.Count + 1, true)).CommandBar;
    }

    private Microsoft.VisualStudio.CommandBars.CommandBar mainBar;

    public Microsoft.VisualStudio.CommandBars.CommandBar MainBar
    {
        get { return mainBar; }
    }

    private Microsoft.VisualStudio.CommandBars.CommandBar toolBar;

    public Microsoft.VisualStudio.CommandBars.CommandBar ToolBar
    {
        get { return toolBar; }
    }

    private Microsoft.VisualStudio.CommandBars.CommandBar objectExplorerBar;

    public Microsoft.VisualStudio.CommandBars.CommandBar ObjectExplorerBar
    {
        get { return objectExplorerBar; }
    }

    private Microsoft.VisualStudio.CommandBars.CommandBar editBar;

    public Microsoft.VisualStudio.CommandBars.CommandBar EditBar
    {
        get { return editBar; }
    }

    private Microsoft.VisualStudio.CommandBars.CommandBar queryBar;

    public Microsoft.VisualStudio.CommandBars.CommandBar QueryBar
    {
        get { return queryBar; }
    }

    /// <summary>
    /// Exposes the registry so other code can add controls to these bars.
    /// </summary>
    public CommandRegistry Builder
    {
        get { return builder; }
    }
}
