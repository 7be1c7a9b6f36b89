/// <summary>
/// The connector creates the feature at its start; the feature puts the grid commands (export, copy grid, script
/// statements, copy rows, insert statements) on its popup of the menu bar and the grid-focus commands on a second one;
/// the bulk-insert scripter goes on the Object Explorer's node menu.
/// </summary>
public partial class CommandBarManager
{
    public CommandBarManager(AddInConnector owner) : base(owner)
    {
        this.AddCommands();
        owner.ObjectExplorer.CurrentNode.AddChild(new ExplorerMenuNode("Generate Insert Statements", this.OpenStatementEditor));
    }
}
