using System;
using System.ComponentModel.Design;
using EnvDTE;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

/// <summary>
/// Puts a named host command into the menu command service, under the command's own Guid and ID,
/// so the host routes it to the add-in.
/// </summary>
public sealed partial class CommandBinder
{
    public delegate bool ClickHandler();

    private Command command;
    private IVsProfferCommands3 profferCommands;
    private OleMenuCommandService menuCommandService;
    private ClickHandler clickHandler;

    public CommandBinder(Command command, IVsProfferCommands3 profferCommands, OleMenuCommandService menuCommandService)
    {
        this.command = command;
        this.profferCommands = profferCommands;
        this.menuCommandService = menuCommandService;
        if (menuCommandService != null)
            menuCommandService.AddCommand(new OleMenuCommand(this.OnInvoke, this.CommandId));
    }

    private CommandID CommandId
    {
        get { return new CommandID(new Guid(command.Guid), command.ID); }
    }

    public void SetClickHandler(ClickHandler handler)
    {
        this.clickHandler = handler;
    }

    /// <summary>
    /// A command without a click handler does nothing when the host runs it.
    /// </summary>
    private void OnInvoke(object sender, EventArgs e)
    {
        if (this.clickHandler != null)
            this.clickHandler();
    }

    public CommandBarControl AddButton(CommandBar commandBar)
    {
        // Office command bar positions are 1-based, so Count + 1 appends after the last control.
        return this.AddButtonAt(commandBar, commandBar.Controls.Count + 1, false);
    }

    public CommandBarControl AddButtonAt(CommandBar commandBar, int position, bool beginGroup)
    {
        CommandBarControl control = (CommandBarControl)this.command.AddControl(commandBar, position);
        control.BeginGroup = beginGroup;
        return control;
    }

    /// <summary>
    /// Takes the command out of the menu command service and removes the named command from the
    /// host.
    /// </summary>
    public void Unregister()
    {
        if (menuCommandService != null)
            menuCommandService.RemoveCommand(menuCommandService.FindCommand(this.CommandId));
        profferCommands.RemoveNamedCommand(command.Name);
        command = null;
    }
}
