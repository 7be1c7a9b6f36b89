/*
 * Registers named commands with the Visual Studio shell and adds popup and combo-box controls to
 * command bars. Every AddCommand overload ends in AddCommandWithStyle. It deletes any earlier
 * command with the same full name, re-creates it through the proffer-commands service, optionally
 * sets its binding, and keeps a ToolbarCommand wrapper in a dictionary. ReleaseCommands is the
 * teardown step for all wrappers added so far. The popup and combo-box helpers add controls
 * straight to a given CommandBar and keep no record of them.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.CommandBars;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Shell.Interop;

public sealed class CommandRegistry
{
    /// <summary>
    /// Keyed by the shell command's Name, so registering the same name again replaces the earlier
    /// wrapper in this dictionary.
    /// </summary>
    private readonly Dictionary<String, ToolbarCommand> _wrappedCommands;
    private readonly DteConnector _serviceProvider;

    public CommandRegistry(DteConnector serviceProvider)
    {
        _serviceProvider = serviceProvider;

        _wrappedCommands = new Dictionary<String, ToolbarCommand>();
    }

    public ToolbarCommand AddCommandWithStyle(
        vsCommandControlType type, 
        string name, 
        string shortName, 
        string helpMessage, 
        Int32 faceId, 
        String bindings, 
        vsCommandStyle styleFlags)
    {
        // For example, ProgID "A.B" and name "Run" give "A.B.Run". This full name is used to look
        // up, remove and create the command.
        string commandName = _serviceProvider.AddInInfo.ProgID + "." + name;

        EnvDTE80.Commands2 commands2 = (EnvDTE80.Commands2)_serviceProvider.AddInState.DTE.Commands;
        IVsProfferCommands3 vsProfferCommands = _serviceProvider.GetManagedService<IVsProfferCommands3>(typeof(SVsProfferCommands));

        EnvDTE.Command newCommand = null;
        // An existing command with this name is removed, and newCommand is reset so that it is
        // re-created below. Item throws when no such command exists, which leaves newCommand null.
        // If Item succeeds but the removal throws, the existing command is wrapped as it is.
        try
        {
            newCommand = commands2.Item(commandName, -1);
            vsProfferCommands.RemoveNamedCommand(commandName);
            newCommand = null;
        }
        catch
        {
            // Ignore the exceptions
        }

        if (newCommand == null)
        {
            Guid packageGuid = new Guid("00000000-0000-0000-0000-000000000000");
            Guid commandGuid = new Guid("{74D21313-2AEE-11d1-8BFB-00A0C90F26F7}");
            uint commandId;

            vsProfferCommands.AddNamedCommand(
                ref packageGuid,
                ref commandGuid,
                commandName,
                out commandId,
                commandName,
                shortName,
                helpMessage,
                "",
                0,
                0,
                0,
                0,
                null);

            // Looked up again by name because AddNamedCommand hands back only a numeric id through
            // its out parameter.
            newCommand = commands2.Item(commandName, -1);

            try
            {
                // An empty bindings string, or one ending in "Global::", leaves the bindings as
                // created. Otherwise, when the command reports a non-null bindings array, that
                // array is replaced by a one-element array holding this string.
                if (bindings != string.Empty)
                {
                    if (!bindings.EndsWith("Global::", StringComparison.CurrentCulture))
                    {
                        object[] contextBindings = (object[])newCommand.Bindings;
                        if (contextBindings != null)
                        {
                            contextBindings = new object[1];
                            contextBindings[0] = bindings;
                            newCommand.Bindings = contextBindings;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A binding failure is logged together with every argument and is not rethrown, so
                // the command is still wrapped and returned.
                TraceLog.LogException(
                    "AddCommandWithStyle",
                    GarveBexUtil.DescribeObjects(new object[] { type, name, shortName, helpMessage, faceId, bindings, styleFlags }),
                    ex);
            }
        }

        Microsoft.VisualStudio.Shell.OleMenuCommandService mcs = _serviceProvider.GetManagedService<Microsoft.VisualStudio.Shell.OleMenuCommandService>(typeof(System.ComponentModel.Design.IMenuCommandService));

        var newCommandWrapper = new ToolbarCommand(newCommand, vsProfferCommands, mcs);

        _wrappedCommands[newCommand.Name] = newCommandWrapper;

        return newCommandWrapper;
    }

    public ToolbarCommand AddCommand(
        vsCommandControlType type,
        string name,
        string shortName,
        string helpMessage,
        Int32 faceId,
        String bindings)
    {
        return AddCommandWithStyle(type, name, shortName, helpMessage, faceId, bindings, vsCommandStyle.vsCommandStylePictAndText);
    }

    public ToolbarCommand AddCommandWithTooltip(
        vsCommandControlType type,
        string name,
        string shortName,
        string helpMessage)
    {
        return AddCommand(type, name, shortName, helpMessage, 0, "");
    }

    public ToolbarCommand AddSimpleCommand(vsCommandControlType type, string name, string shortName)
    {
        return AddCommand(type, name, shortName, "", 0, "");
    }

    public vsCommandStatus QueryStatus(string shortName)
    {
        return vsCommandStatus.vsCommandStatusUnsupported;
    }

    public bool CanExecute(string shortName)
    {
        return false;
    }

    /// <summary>
    /// Every tracked wrapper removes its controls before the dictionary is cleared.
    /// </summary>
    public void ReleaseCommands()
    {
        foreach (var commandWrapper in _wrappedCommands.Values)
        {
            commandWrapper.RemoveControls();
        }

        _wrappedCommands.Clear();
    }

    public CommandBarPopup AddPopupGrouped(CommandBar parentBar, string caption, int beforeIndex, bool beginGroup)
    {
        // Adds a temporary popup before the 1-based beforeIndex, leaving id and parameter as
        // Type.Missing.
        CommandBarPopup addHostsNow = (CommandBarPopup)parentBar.Controls.Add(
            MsoControlType.msoControlPopup,
            Type.Missing,
            Type.Missing,
            beforeIndex,
            true);

        addHostsNow.Caption = caption;
        addHostsNow.BeginGroup = beginGroup;

        return addHostsNow;
    }

    public CommandBarPopup AddPopup(CommandBar parentBar, string caption, int beforeIndex)
    {
        return AddPopupGrouped(parentBar, caption, beforeIndex, false);
    }

    public CommandBarPopup AddPopupAtEnd(CommandBar parentBar, string caption)
    {
        // Controls.Count + 1 is one past the last 1-based position, so the popup goes at the end.
        // For example, 5 existing controls give index 6.
        return AddPopup(parentBar, caption, parentBar.Controls.Count + 1);
    }

    public CommandBarComboBox AddComboBoxControl(
        CommandBar parentBar, 
        string caption, 
        int beforeIndex, 
        bool beginGroup,
        MsoControlType style)
    {
        // The style must produce a combo-box kind of control, such as the msoControlDropdown that
        // AddComboBox passes. Any other control type fails the cast.
        CommandBarComboBox newComboBox = (CommandBarComboBox)parentBar.Controls.Add(
            style,
            Type.Missing,
            Type.Missing,
            beforeIndex,
            true);

        newComboBox.Caption = caption;
        newComboBox.BeginGroup = beginGroup;

        return newComboBox;
    }

    public CommandBarComboBox AddComboBox(CommandBar parentBar, string caption, int beforeIndex)
    {
        return AddComboBoxControl(parentBar, caption, beforeIndex, false, MsoControlType.msoControlDropdown);
    }

    public CommandBarComboBox AddComboBoxAtEnd(CommandBar parentBar, string caption)
    {
        return AddComboBox(parentBar, caption, parentBar.Controls.Count + 1);
    }
}
