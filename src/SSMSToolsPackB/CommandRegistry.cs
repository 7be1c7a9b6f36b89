/*
 * Creates and tracks the add-in's named commands and adds popup and combo-box controls to command
 * bars. CreateCommandWithStyle builds the full name from the add-in's ProgID and clears any
 * existing command of that name. It then registers a new command through IVsProfferCommands3,
 * optionally sets a key binding, and wraps the command in a CommandBinder cached by command name.
 * ReleaseCommands later unregisters every cached binder and empties the cache. The shorter Create
 * and Add methods only supply default arguments and positions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;


public sealed partial class CommandRegistry {
    /// <summary>
    /// Keyed by Command.Name. Creating a command whose name is already cached replaces the earlier
    /// binder, and ReleaseCommands then no longer reaches that earlier binder.
    /// </summary>
    private Dictionary<string, CommandBinder> cachedCommands;
    private AddInConnector service;
    public CommandRegistry( AddInConnector connector) {
        service = connector;
        cachedCommands = new Dictionary<string, CommandBinder>();
    }

    public CommandBinder CreateCommandWithStyle(vsCommandControlType type, string name, string caption
    , string toolTip, int bitmapId , string defaultBind, vsCommandStyle style) {
        IVsProfferCommands3 proffer = service.GetManagedService<IVsProfferCommands3>(typeof(SVsProfferCommands));
        Commands2 cmds  = (Commands2)service.Dte.DTE.Commands;
        // For example, ProgID "X.Connect" with name "Run" gives "X.Connect.Run", the name used for
        // lookup, removal and registration.
        string fullName = service.CurrentAddIn.ProgID + "." + name;

        //
        // Remove any old command that's already in the environment so that we
        // don't end up with an exception.
        //
        Command command = null;
        // Item throws when no command has this name, and the empty catch turns that into the
        // create path. command stays non-null only when Item found a command but
        // RemoveNamedCommand threw; that existing command is then reused without re-registering it
        // or binding keys.
        try {
            command = cmds.Item( fullName, -1 );
            proffer.RemoveNamedCommand( fullName );
            command = null;
        }
        catch {
        }

        if( command == null )  {
            Guid commandsGuid = new Guid("{4A43D33C-E6C4-489d-ADC8-40597DBE05F0}");
            Guid cmdGuid = new Guid("{00000000-0000-0000-0000-000000000000}");
            uint dwCmdId = 0u;

            // Registers fullName as both the command name and the canonical name, then fetches the
            // DTE Command object again by that name.
            proffer.AddNamedCommand(  ref commandsGuid, ref cmdGuid, fullName, out dwCmdId
                , fullName, caption, toolTip, "", 0, 0, 0, 0, null);

            command = cmds.Item( fullName, -1 );
            try {
                // A binding is applied only when defaultBind is non-empty, does not end with
                // "Editor", and the command reports a non-null Bindings array. That array is then
                // replaced by a one-element array holding defaultBind. A null defaultBind fails at
                // EndsWith and is logged like the other failures.
                if( defaultBind != String.Empty ) {
                    if( !defaultBind.EndsWith("Editor")) {
                        object[] bindingsObject = (object[]) command.Bindings;
                        if( bindingsObject != null) {
                            bindingsObject = new object[1];
                            bindingsObject[0] = defaultBind;
                            command.Bindings = bindingsObject;
                        }
                    }
                }
            }
            catch( Exception ex) {
                // Binding failures are logged together with all arguments and then swallowed, so
                // the command is still cached and returned.
                const string log = "Addin Exception \r\n";
                ErrorLogger.LogException( log, ArgumentPacker.DescribeObjects( new object[] { type, name, caption, toolTip, bitmapId, defaultBind, style }), ex);
            }
        }

        var menuCommands = service.GetManagedService<OleMenuCommandService>(typeof(IMenuCommandService));
        var result = new CommandBinder(command, proffer, menuCommands);
        cachedCommands[command.Name] = result;
        return result;
    }

    /// <summary>
    /// Overload with default style
    /// </summary>
    public CommandBinder  CreateCommand(
        vsCommandControlType type, 
        string name, 
        string caption, string toolTip, int bitmapId , string defaultBind  ) {
        return CreateCommandWithStyle( type, name, caption, toolTip, bitmapId , defaultBind, vsCommandStyle.vsCommandStylePictAndText) ;
    }

    public CommandBinder CreateBasicCommand( vsCommandControlType type, string name, string caption, string toolTip ) {
     return CreateCommand( type, name, caption,  toolTip,  0 ,"" );
    }

    public CommandBinder CreateMinimalCommand( vsCommandControlType type, string name, string caption ) {
     return CreateCommand( type, name, caption, "", 0, "" );
    }

    public vsCommandStatus GetCommandStatus(string commandName) {
        return vsCommandStatus.vsCommandStatusUnsupported;
    }

    public bool IsCommandSupported(string commandName) {
        return false;
    }

    /// <summary>
    /// Each cached binder is unregistered once, and the cache is then emptied, so a second call
    /// does nothing.
    /// </summary>
    public void ReleaseCommands() {
        foreach( var command in cachedCommands.Values )
            command.Unregister();
        cachedCommands.Clear();
    }

    public CommandBarPopup AddPopup( CommandBar menuCommands, string caption, int index, bool beginGroup) {
    // index is the Before position for Controls.Add, and the final true adds the popup as a
    // temporary control.
    var menuItem = (CommandBarPopup) menuCommands.Controls.Add(
            MsoControlType.msoControlPopup, Type.Missing, Type.Missing, index, true);
        menuItem.Caption = caption;
        menuItem.BeginGroup = beginGroup;

        return menuItem;
    }

    public CommandBarPopup AddPopupWithoutGroup( CommandBar menuCommands, string caption, int index) {
        return AddPopup(menuCommands, caption, index, false);
    }

    public CommandBarPopup AddPopupAtEnd( CommandBar menuCommands, string caption ) {
        // Count + 1 places the popup after the last control; for example, with five controls it is
        // added before position 6.
        return AddPopupWithoutGroup( menuCommands, caption, menuCommands.Controls.Count + 1 ); 
    }

    public CommandBarComboBox AddComboBox( CommandBar menuCommands,
        string caption, int index, bool beginGroup, MsoControlType dropDownType) {
        // Positions the control the same way as AddPopup. dropDownType picks the combo style;
        // AddComboBoxWithoutGroup passes msoControlDropdown.
        var combo = (CommandBarComboBox) menuCommands.Controls.Add( dropDownType, 
            Type.Missing, Type.Missing, index, true);

        combo.Caption = caption;
        combo.BeginGroup = beginGroup;

        return combo;
    }

    public CommandBarComboBox AddComboBoxWithoutGroup( CommandBar menuCommands, string caption, int index) {
        return AddComboBox( menuCommands, caption, index, false, MsoControlType.msoControlDropdown);
    }

    public CommandBarComboBox AddComboBoxAtEnd( CommandBar menuCommands, string caption) {
        return AddComboBoxWithoutGroup( menuCommands, caption,
            menuCommands.Controls.Count + 1);
    }
}
