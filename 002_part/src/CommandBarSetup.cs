/*
 * Builds the command bars the add-in places its commands on, then exposes them and the factory
 * that made them through read-only properties. The constructor does all the work, so every field
 * is assigned once construction returns.
 */
using Microsoft.VisualStudio.CommandBars;

public class CommandBarSetup
{
    private HostContext host;
    private CommandBarFactory factory;
    private CommandBar menuBar;
    private CommandBar toolBar;
    private CommandBar contextBar;
    private CommandBar subMenuBar;

    public CommandBarSetup(HostContext host, bool packageExists)
    {
        this.host = host;
        factory = new CommandBarFactory(this.host);

        // If the bar is created, we need to get a reference and not re-create it
        menuBar = packageExists ? factory.GetCommandBarPopup(factory.ActiveMenuBar, StringConstants.Get(21044), IntConstants.Get(8)).CommandBar
            : factory.CreateCommandBarPopup(factory.MainMenuBar, StringConstants.Get(21044), IntConstants.Get(8), true).CommandBar;

        toolBar = factory.GetCommandBar(StringConstants.Get(21049), 1);
        contextBar = factory.ContextCommandBar;
        // Position Count + 1 puts the popup after the last existing control; with 5 controls it
        // goes at position 6.
        subMenuBar = factory.CreateCommandBarPopup(factory.ObjectExplorerContextBar, StringConstants.Get(21044), factory.ObjectExplorerContextBar.Controls.Count + 1, true).CommandBar;
    }

    #region Get Command Bars
    public CommandBar MenuBar
    {
        get { return menuBar; }
    }

    public CommandBar ToolBar
    {
        get { return toolBar; }
    }

    public CommandBar ContextBar
    {
        get { return contextBar; }
    }

    public CommandBar SubMenuBar
    {
        get { return subMenuBar; }
    }
    #endregion

    public CommandBarFactory Factory
    {
        get { return factory; }
    }
}
