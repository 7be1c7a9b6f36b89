/*
 * Creates menu commands against the shell's OLE menu command service and can also give them a key
 * binding through DTE. GetMenuCommandServiceAsync must finish before FindMenuCommand or any
 * add/create method is called. Until then the service field is null, and it also stays null if the
 * returned service is not an OleMenuCommandService.
 */
using System;
using System.ComponentModel.Design;
using System.Threading.Tasks;
using Microsoft.VisualStudio.Shell;

public sealed class MenuCommandManager
{
    private HostContext _context;
    private OleMenuCommandService _oleMenuCmdService;

    public MenuCommandManager(HostContext context)
    {
        _context = context;
    }

    public async Task GetMenuCommandServiceAsync()
    {
        _oleMenuCmdService = await _context.Package.GetServiceAsync(typeof(IMenuCommandService)) as OleMenuCommandService;
    }

    public MenuCommand FindMenuCommand(int cmdID)
    {
        // Throws when called off the UI thread.
        ThreadHelper.ThrowIfNotOnUIThread();
        CommandID commandID = new CommandID(AppInfo.CommandSetGuid, cmdID);
        return _oleMenuCmdService.FindCommand(commandID);
    }

    public MenuCommandItem AddMenuItem(int cmdID)
    {
        // An empty expression leaves existing key bindings untouched.
        return AddMenuItemWithBinding(cmdID, "");
    }

    public MenuCommandItem AddMenuItemWithBinding(int cmdID, string expression)
    {
        return CreateMenuItem(cmdID, expression, null);
    }

    public MenuCommandItem AddMenuItemWithQuery(int cmdID, Func<bool> canExecuteMethod)
    {
        return CreateMenuItem(cmdID, "", canExecuteMethod);
    }

    public MenuCommandItem CreateMenuItem(int cmdID, string expression, Func<bool> canExecuteMethod)
    {
        MenuCommandItem uicmd = new MenuCommandItem(cmdID, _oleMenuCmdService, canExecuteMethod);
        try
        {
            // A binding is applied only for a non-empty expression that does not end in
            // "Selected". For example, an expression ending in "Selected" registers the command
            // but skips DTE entirely. A null expression throws at EndsWith, and the catch below
            // logs it.
            if ((expression != string.Empty) &&
                (!expression.EndsWith("Selected")))
            {
                // The "B" format gives the GUID wrapped in braces, which is used here as the
                // command set identifier for the DTE lookup.
                EnvDTE.Command cmd = _context.Dte.Commands.Item(AppInfo.CommandSetGuid.ToString("B"), cmdID);

                object[] currentBindings = (object[])cmd.Bindings;
                if (currentBindings != null)
                {
                    // Any existing bindings are replaced by this single expression, but only when
                    // the command already reports a non-null bindings array.
                    cmd.Bindings = new object[] { expression };
                }
            }
        }
        catch (Exception ex)
        {
            // A failure here is logged with the command ID and expression, but the item created
            // above remains registered and is still returned, just without the binding.
            TraceLogger.LogException("Exception in CommandHandler.AddCommand", AppInfo.FormatValues(new object[] { cmdID, expression }), ex);
        }
        return uicmd;
    }
}
