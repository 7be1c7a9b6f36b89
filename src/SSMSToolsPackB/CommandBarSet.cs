/// <summary>
/// Creates the add-in's popups and toolbar on the studio command bars when it is constructed.
/// </summary>
public partial class CommandBarSet
{
    private AddInConnector connector;
    private CommandRegistry builder;

    public CommandBarSet(AddInConnector connector, bool withoutGroup)
    {
        this.connector = connector;
        this.builder = new CommandRegistry(this.connector);

        // withoutGroup picks which registry call and parent bar hold the main "Tools" popup.
        if (withoutGroup)
        {
            this.mainBar = this.builder.AddPopupWithoutGroup(this.builder.c, "Tools", 12).CommandBar;
        }
        else
        {
            this.mainBar = this.builder.AddPopup(this.builder.d, "Tools", 12, true).CommandBar;
        }
        // Gets the toolbar from the registry by id.
        this.toolBar = (builder.a("SSMSToolsPackExtBarId", 1));
        // Count + 1 places each popup after the controls already on that bar, so it is appended at
        // the end.
        this.debugBar = (this.builder.AddPopup(this.builder.i, "Proc[0] Intellisense", this.builder.i.Controls.Count + 1, true)).CommandBar;
        this.projectBar = (this.builder.AddPopup(this.builder.f, "Tools", this.builder.f.Controls.Count + 1, true)).CommandBar;
        this.editBar = (this.builder.AddPopup(this.builder.h, "Tools", this.builder.h.Controls.Count + 1, true)).CommandBar;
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

    private Microsoft.VisualStudio.CommandBars.CommandBar projectBar;

    public Microsoft.VisualStudio.CommandBars.CommandBar ProjectBar
    {
        get { return projectBar; }
    }

    private Microsoft.VisualStudio.CommandBars.CommandBar editBar;

    public Microsoft.VisualStudio.CommandBars.CommandBar EditBar
    {
        get { return editBar; }
    }

    private Microsoft.VisualStudio.CommandBars.CommandBar debugBar;

    public Microsoft.VisualStudio.CommandBars.CommandBar DebugBar
    {
        get { return debugBar; }
    }

    /// <summary>
    /// The registry created here, exposed so callers can add more controls to the same bars.
    /// </summary>
    public CommandRegistry Builder
    {
        get { return builder; }
    }
}
