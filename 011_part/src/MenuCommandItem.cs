/*
 * Wraps one OLE menu command. The constructor builds its ID in the package command set and
 * registers it with the given command service. It optionally hooks the status query so a callback
 * decides whether the command is enabled. Running the command calls a callback supplied later
 * through SetExecuteHandler, so that handler has to be set before the command is invoked.
 */
using System;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Shell;

public sealed class MenuCommandItem
{
    private OleMenuCommand _menuCommand;
    private CommandCallback _invoke;
    private IMenuCommandService _mcs;
    private Func<bool> _canExecuteMethod;

    public MenuCommandItem(int cmdID, IMenuCommandService mcs, Func<bool> canExecuteMethod)
    {
        _mcs = mcs;
        CommandID commandID = new CommandID(AppInfo.CommandSetGuid, cmdID);
        _menuCommand = new OleMenuCommand(new EventHandler(menuItem_Invoke), commandID);
        // The status handler is attached only when a callback is given; otherwise the command
        // keeps its default enabled state.
        if (canExecuteMethod != null)
        {
            _canExecuteMethod = canExecuteMethod;
            _menuCommand.BeforeQueryStatus += new EventHandler(menuItem_BeforeQueryStatus);
        }
        _mcs.AddCommand(_menuCommand);
    }

    public OleMenuCommand MenuCommand
    {
        get
        {
            return _menuCommand;
        }
    }

    public void SetExecuteHandler(CommandCallback invoke)
    {
        _invoke = invoke;
    }

    public delegate bool CommandCallback();

    void menuItem_BeforeQueryStatus(object sender, EventArgs e)
    {
        if (_canExecuteMethod != null)
        {
            OleMenuCommand cmd = sender as OleMenuCommand;
            if (cmd != null)
            {
                // Evaluated again on every status query, so the enabled state follows current
                // conditions each time the menu is shown.
                cmd.Enabled = this._canExecuteMethod();
            }
        }
    }

    void menuItem_Invoke(object sender, EventArgs e)
    {
        // The callback's boolean result is discarded.
        _invoke();
    }
}
