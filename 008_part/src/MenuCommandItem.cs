/*
 * Wraps one DTE command shown on Visual Studio command bars and runs a caller-supplied action when
 * it is clicked. InsertControl and AddControl place controls for the command and keep each one in
 * a list. RemoveCommand uses that list to delete every control, then unregisters the command from
 * both the menu command service and the proffer-commands service.
 */
using EnvDTE;
using EnvDTE80;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.Shell.Interop;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Data.SqlClient;
using Microsoft.VisualStudio.Shell;

public sealed class MenuCommandItem {
    private Command command;
    private List<CommandBarControl> controls;
    /// <summary>
    /// Run by the click handler; the bool it returns is discarded.
    /// </summary>
    private CommandAction action;
    private IVsProfferCommands3 profferCommands;
    private IMenuCommandService menuCommandService;

    public Command DteCommand {
        get {
            return command;
        }
    }

    public void SetAction(CommandAction commandAction) {
        action = commandAction;
    }

    private void commandButton_BeforeQueryStatus(object sender, EventArgs e) {
    }

    private void commandButton_Click(object sender, EventArgs e) {
        // If SetAction has not been called, this invokes a null delegate and throws
        // NullReferenceException.
        action();
    }

    public bool IsSupported() {
        return true;
    }

    public CommandBarControl AddControl(CommandBar mainCommandBar) {
        // Command-bar positions are 1-based, so Count + 1 appends: with 3 controls the new one
        // goes at position 4, with no separator.
        return InsertControl(mainCommandBar, mainCommandBar.Controls.Count + 1, false);
    }

    public CommandBarControl InsertControl(CommandBar mainCommandBar, Int32 index, bool hasSeparator) {
        CommandBarControl commandBarControl = (CommandBarControl)command.AddControl(mainCommandBar, index);
        // BeginGroup true draws a separator line before this control.
        commandBarControl.BeginGroup = hasSeparator;
        controls.Add(commandBarControl);
        return commandBarControl;
    }

    public void RemoveCommand() {
        // Walks backward because RemoveControl removes entries from this list while the loop runs;
        // a forward index would skip controls.
        for (Int32 index = controls.Count - 1; index >= 0; --index) {
            CommandBarControl commandBarControl = controls[index];
            RemoveControl(commandBarControl);
        }

        System.ComponentModel.Design.CommandID commandID = new System.ComponentModel.Design.CommandID(
            new Guid(GSMasterConstants.GUID_COMMAND_BAR_GSCRIPT), command.ID);
        MenuCommand menuCommand = menuCommandService.FindCommand(commandID);
        menuCommandService.RemoveCommand(menuCommand);

        profferCommands.RemoveNamedCommand(command.Name);
        // From here DteCommand returns null, and a later InsertControl call would throw.
        command = null;
    }

    public void RemoveControl(CommandBarControl commandBarControl) {
        try {
            // The control leaves the list before Delete runs, so it is untracked even if Delete
            // throws; every exception is swallowed.
            controls.Remove(commandBarControl);
            commandBarControl.Delete(true);
        }
        catch { }
    }

    public delegate bool CommandAction();
}
