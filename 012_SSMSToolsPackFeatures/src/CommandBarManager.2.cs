/// <summary>
/// The connector creates the feature at its start; the feature puts the grid commands (export, copy grid, script
/// statements, copy rows, insert statements) on its popup of the menu bar and the grid-focus commands on a second one.
/// </summary>
public partial class CommandBarManager
{
    public CommandBarManager(AddInConnector owner) : base(owner)
    {
        this.AddCommands();
    }
}
