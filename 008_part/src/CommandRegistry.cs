/*
 * Registers named commands with the host through the proffer-commands service, wraps each in a
 * MenuCommandItem kept by name, and adds popup and combo box controls to command bars.
 * CreateCommand builds the full name from the add-in's ProgID, removes any command of that name,
 * adds it again and applies a key binding. The shorter Create overloads fill in defaults and
 * funnel into it. ReleaseCommands undoes the registrations by removing each tracked item and
 * emptying the map. The AtEnd control helpers compute a position after the last existing control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

/// <summary>
/// Creates named commands and command bar controls and keeps track of the created commands.
/// </summary>
public sealed class CommandRegistry
{
	/// <summary>
	/// Keyed by the host's command name; creating the same name twice overwrites the entry, so
	/// ReleaseCommands removes only the latest item.
	/// </summary>
	private Dictionary<string, MenuCommandItem> _Commands;
	private AddInConnector _Connector;

	public CommandRegistry(AddInConnector connector)
	{
		_Connector = connector;
		_Commands = new Dictionary<string, MenuCommandItem>();
	}

	/// <summary>
	/// Creates a named command, replacing an existing one with the same name, and applies its key binding.
	/// </summary>
	public MenuCommandItem CreateCommand(vsCommandControlType controlType, string name, string buttonText, string tooltip, int bitmapId, string binding, vsCommandStyle style)
	{
		// The full name is the ProgID, a separator from StringVault and the short name; the
		// lookup, removal and add below all use it.
		string commandName = _Connector.AddInInstance2.ProgID + StringVault.LookupString(9574) + name;
		Commands2 commands = (Commands2)_Connector.AddInState.DTE.Commands;
		IVsProfferCommands3 profferCommands = _Connector.GetService<IVsProfferCommands3>(typeof(SVsProfferCommands));

		Command command = null;
		// If Item finds the command and removal succeeds, command is reset to null so a fresh one
		// is added; if Item throws, the catch also leaves it null. Only a failing
		// RemoveNamedCommand keeps the old command, skipping creation and binding.
		try
		{
			command = commands.Item(commandName, -1);
			profferCommands.RemoveNamedCommand(commandName);
			command = null;
		}
		catch
		{
		}

		if (command == null)
		{
			Guid packageGuid = new Guid(StringVault.LookupString(9572));
			uint commandId = 0;
			Guid groupGuid = new Guid(StringVault.LookupString(9609));
			profferCommands.AddNamedCommand(ref packageGuid, ref groupGuid, commandName, out commandId, commandName, buttonText, tooltip, "", 0, 0, 0, 0, null);
			// AddNamedCommand yields only an id, so the command object is fetched again for its
			// Bindings and Name.
			command = commands.Item(commandName, -1);
			try
			{
				// Empty bindings, and those ending with the looked-up suffix, are not applied;
				// otherwise one binding replaces all existing ones, and only when the host returns
				// a non-null array.
				if (binding != string.Empty && !binding.EndsWith(StringVault.LookupString(9682)))
				{
					object[] bindings = (object[])command.Bindings;
					if (bindings != null)
					{
						bindings = new object[] { binding };
						command.Bindings = bindings;
					}
				}
			}
			catch (Exception ex)
			{
				// A binding failure is logged with every argument and does not stop registration;
				// the item is still wrapped and returned.
				ErrorLogger.LogError(StringVault.LookupString(9681), ArgumentFormatter.Format(new object[] { controlType, name, buttonText, tooltip, bitmapId, binding, style }), ex);
			}
		}

		OleMenuCommandService menuService = _Connector.GetService<OleMenuCommandService>(typeof(IMenuCommandService));
		MenuCommandItem item = new MenuCommandItem(command, profferCommands, menuService);
		_Commands[command.Name] = item;
		return item;
	}

	public MenuCommandItem CreateCommandWithDefaultStyle(vsCommandControlType controlType, string name, string buttonText, string tooltip, int bitmapId, string binding)
	{
		return this.CreateCommand(controlType, name, buttonText, tooltip, bitmapId, binding, vsCommandStyle.vsCommandStylePictAndText);
	}

	public MenuCommandItem CreateCommandWithoutOptions(vsCommandControlType controlType, string name, string buttonText, string tooltip)
	{
		return this.CreateCommandWithDefaultStyle(controlType, name, buttonText, tooltip, 0, "");
	}

	public MenuCommandItem CreateCommandWithoutBinding(vsCommandControlType controlType, string name, string buttonText)
	{
		return this.CreateCommandWithDefaultStyle(controlType, name, buttonText, "", 0, "");
	}

	public vsCommandStatus QueryStatus(string commandName)
	{
		return vsCommandStatus.vsCommandStatusUnsupported;
	}

	public bool CanExecute(string commandName)
	{
		return false;
	}

	public void ReleaseCommands()
	{
		foreach (MenuCommandItem item in _Commands.Values)
		{
			item.RemoveCommand();
		}
		_Commands.Clear();
	}

	public CommandBarPopup AddPopup(CommandBar commandBar, string caption, int position, bool beginGroup)
	{
		// The final true adds the control as temporary.
		CommandBarPopup popup = (CommandBarPopup)commandBar.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, position, true);
		popup.Caption = caption;
		popup.BeginGroup = beginGroup;
		return popup;
	}

	public CommandBarPopup AddPopupWithoutGroup(CommandBar commandBar, string caption, int position)
	{
		return this.AddPopup(commandBar, caption, position, false);
	}

	public CommandBarPopup AddPopupAtEnd(CommandBar commandBar, string caption)
	{
		// Position is the index to insert before; with 3 controls, 4 places the popup after the
		// last one.
		return this.AddPopupWithoutGroup(commandBar, caption, commandBar.Controls.Count + 1);
	}

	public CommandBarComboBox AddComboBox(CommandBar commandBar, string caption, int position, bool beginGroup, MsoControlType controlType)
	{
		CommandBarComboBox comboBox = (CommandBarComboBox)commandBar.Controls.Add(controlType, Type.Missing, Type.Missing, position, true);
		comboBox.Caption = caption;
		comboBox.BeginGroup = beginGroup;
		return comboBox;
	}

	public CommandBarComboBox AddComboBoxWithoutGroup(CommandBar commandBar, string caption, int position)
	{
		return this.AddComboBox(commandBar, caption, position, false, MsoControlType.msoControlDropdown);
	}

	public CommandBarComboBox AddComboBoxAtEnd(CommandBar commandBar, string caption)
	{
		return this.AddComboBoxWithoutGroup(commandBar, caption, commandBar.Controls.Count + 1);
	}
}
