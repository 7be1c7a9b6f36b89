/*
 * Registers menu commands with the shell's menu command service and wraps each one in an entry
 * that sends execution and the optional enable-state query to delegates the caller supplies.
 * InitializeAsync must finish before any command is created or looked up, because it fills the
 * service field that FindMenuCommand and every new entry use. All creation overloads pass through
 * CreateCommandCore, which builds and registers the entry and then may try to set a keyboard
 * binding through the DTE command object, logging any failure instead of throwing.
 */
using System;
using System.ComponentModel.Design;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;
using EnvDTE;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using Microsoft.SqlServer.Management.RegisteredServers;
using Microsoft.VisualStudio.PlatformUI;
using Microsoft.SqlServer.Management.Sdk.Sfc;

public sealed class MenuCommandRegistry
{
    private PackageHost _package;
    private OleMenuCommandService _commandService;

    public MenuCommandRegistry(PackageHost package)
    {
        _package = package;
    }

    public async Task InitializeAsync()
    {
        // The 'as' cast leaves the field null when the returned service is not an
        // OleMenuCommandService.
        _commandService = await _package.r.GetServiceAsync(typeof(IMenuCommandService)) as OleMenuCommandService;
    }

    public MenuCommand FindMenuCommand(int commandId)
    {
        // FindCommand is a shell call, so this throws when it is called off the UI thread.
        ThreadHelper.ThrowIfNotOnUIThread();
        var cmdId = new CommandID(AppInfo.ou, commandId);
        return _commandService.FindCommand(cmdId);
    }

    public MenuCommandEntry CreateCommand(int commandId)
    {
        // An empty chord string makes CreateCommandCore skip the binding step entirely.
        return CreateCommandWithBinding(commandId, "");
    }

    public MenuCommandEntry CreateCommandWithBinding(int commandId, string kbc)
    {
        return CreateCommandCore(commandId, kbc, null);
    }

    public MenuCommandEntry CreateCommandWithCondition(int commandId, Func<bool> visibleIf)
    {
        return CreateCommandCore(commandId, "", visibleIf);
    }

    public MenuCommandEntry CreateCommandCore(int commandId, string kbc, Func<bool> visibleIf)
    {
        EnvDTE.Command TableScriptDteCmd;
        object[] bindings;

        var vsMenuCommand = new MenuCommandEntry(commandId, _commandService, visibleIf);

        try
        {
            // A binding is tried only for a non-empty chord. A chord ending in KeyChords.Modifier
            // is also skipped; the suffix test is case-sensitive and uses the current culture.
            if (kbc != string.Empty)
            {
                if (!kbc.EndsWith(KeyChords.Modifier, false, null))
                {
                    TableScriptDteCmd = _package.t.Commands.Item(Vs.cmdguid_VS11, commandId);
                    bindings = (object[])TableScriptDteCmd.Bindings;
                    // Assigning a one-element array replaces every existing binding on the command
                    // with this chord. This happens only when the DTE command reports a non-null
                    // Bindings array.
                    if (bindings != null)
                    {
                        bindings = new object[1];
                        bindings[0] = kbc;
                        TableScriptDteCmd.Bindings = bindings;
                    }
                }
            }
        }
        catch (Exception x)
        {
            // Errors from the DTE lookup or the binding assignment are logged with the command id
            // and chord. The entry is still returned, so the command stays registered without a
            // shortcut.
            TraceLogger.LogException("..UtilVs.AddMenuItem() failed.", AppInfo.n(new object[] { commandId, kbc }), x);
        }
        return vsMenuCommand;
    }

}

/// <summary>
/// Owns one OleMenuCommand. Execution goes to the callback given to SetCallback, and the optional
/// predicate sets the Enabled state each time the shell queries status.
/// </summary>
public sealed class MenuCommandEntry
{
    public delegate bool CommandCallback();

    Microsoft.VisualStudio.Shell.OleMenuCommand _menuCommand;
    CommandCallback _visibleHandler;
    IMenuCommandService _commandService;
    Func<bool> _visibleIf;

    public MenuCommandEntry(int commandId, IMenuCommandService commandService, Func<bool> visibleIf)
    {
        _commandService = commandService;

        CommandID menuCommandID = new CommandID(AppInfo.ou, commandId);
        _menuCommand = new OleMenuCommand(new EventHandler(this._Execute), menuCommandID);

        if (visibleIf != null)
        {
            _visibleIf = visibleIf;
            // Status queries are hooked only when a predicate is given; otherwise the command
            // keeps its default Enabled state.
            _menuCommand.BeforeQueryStatus += _BeforeQueryStatus;
        }

        commandService.AddCommand(_menuCommand);
    }

    void _BeforeQueryStatus(object sender, EventArgs e)
    {
        var handler = _visibleIf;
        if (handler == null)
        {
            return;
        }

        OleMenuCommand sender_ = sender as OleMenuCommand;

        if (sender_ != null)
        {
            // The predicate's result sets Enabled only; Visible is left unchanged.
            sender_.Enabled = _visibleIf();
        }
    }

    void _Execute(object sender, EventArgs e)
    {
        // SetCallback must be called before the command can run, because a null delegate here
        // throws. The callback's bool result is discarded.
        _visibleHandler();
    }

    public Microsoft.VisualStudio.Shell.OleMenuCommand MenuCommand
    {
        get
        {
            return _menuCommand;
        }
    }

    public void SetCallback(CommandCallback E)
    {
        _visibleHandler = E;
    }
}
