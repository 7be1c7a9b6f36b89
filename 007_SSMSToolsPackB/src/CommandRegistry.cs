/*
 * Registers named commands with the Visual Studio shell through IVsProfferCommands3, wraps each
 * one in a CommandBinding together with the shell's OleMenuCommandService, and keeps them in a
 * dictionary until DisposeCommands unregisters them. The shorter Create overloads all pass into
 * CreateNamedCommand with default bitmap, binding and style values. A separate set of helpers adds
 * temporary popup and combo-box controls to a CommandBar, and the AtEnd variants compute the
 * position from the bar's current control count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

public sealed class CommandRegistry
{

	#region fields
	/// <summary>
	/// Keyed by the shell's command name, so registering the same name again replaces the earlier
	/// entry in the map.
	/// </summary>
	Dictionary<string, CommandBinding> commands;
	readonly VsAddIn2 addIn;
	#endregion


	#region constructors
	public CommandRegistry (VsAddIn2 owner)
	{
		addIn = owner;
		commands = new Dictionary<string, CommandBinding>();
	}
	#endregion


	#region methods
	/// <summary>
	/// Builds the full name from the add-in ProgID, a separator value and name. It drops any
	/// command already registered under that name, proffers a new one, and then tries to attach the
	/// key binding.
	/// </summary>
	public CommandBinding CreateNamedCommand (vsCommandControlType controlType, string name, string buttonText, string tooltip, int bitmapId, string binding, vsCommandStyle style)
	{
		string fullName = addIn.AddInDescriptor.ProgID + EmbeddedResourceLoader.GetDataValue (9866) + name;
		Commands2 dteCommands = (Commands2)addIn.AddInGlobals.DTE.Commands;
		IVsProfferCommands3 profferCommands = addIn.GetManagedService<IVsProfferCommands3> (typeof (SVsProfferCommands));
		Command command = null;
		// Item throws when no command has this name, and the empty catch turns that into the
		// create path. If the lookup succeeds but removal throws, command stays set, the creation
		// block is skipped, and the existing command is wrapped unchanged.
		try {
			command = dteCommands.Item (fullName, -1);
			profferCommands.RemoveNamedCommand (fullName);
			command = null;
		} catch {
		}
		if (command == null) {
			Guid packageGuid = new Guid (EmbeddedResourceLoader.GetDataValue (9860));
			Guid groupGuid = new Guid (EmbeddedResourceLoader.GetDataValue (9955));
			uint commandId = 0;
			// Proffers the command under fixed package and group GUIDs, using fullName as both the
			// canonical and the localized name.
			profferCommands.AddNamedCommand (ref packageGuid, ref groupGuid, fullName, out commandId, fullName, buttonText, tooltip, "", 0, 0, 0, 0, null);
			command = dteCommands.Item (fullName, -1);
			try {
				// A binding is only set for a non-empty string that does not end in a particular
				// suffix. The convenience overloads pass "", so they never reach this step.
				if (binding != string.Empty) {
					if (!binding.EndsWith (EmbeddedResourceLoader.GetDataValue (9950))) {
						object[] bindings = (object[])command.Bindings;
						if (bindings != null) {
							bindings = new object[1];
							bindings [0] = binding;
							command.Bindings = bindings;
						}
					}
				}
			} catch (Exception ex) {
				string message = EmbeddedResourceLoader.GetDataValue (9947);
				object[] arguments = new object[7];
				arguments [0] = controlType;
				arguments [1] = name;
				arguments [2] = buttonText;
				arguments [3] = tooltip;
				arguments [4] = bitmapId;
				arguments [5] = binding;
				arguments [6] = style;
				TraceLog.LogException (message, q.k (arguments), ex);
			}
		}
		OleMenuCommandService menuService = addIn.GetManagedService<OleMenuCommandService> (typeof (IMenuCommandService));
		CommandBinding result = new CommandBinding (command, profferCommands, menuService);
		commands [command.Name] = result;
		return result;
	}


	/// <summary>
	/// Fixes the style to picture-and-text; every shorter overload ends up here.
	/// </summary>
	public CommandBinding CreateCommandWithStyle (vsCommandControlType controlType, string name, string buttonText, string tooltip, int bitmapId, string binding)
	{
		return this.CreateNamedCommand (controlType, name, buttonText, tooltip, bitmapId, binding, vsCommandStyle.vsCommandStylePictAndText);
	}


	public CommandBinding CreateCommand (vsCommandControlType controlType, string name, string buttonText, string tooltip)
	{
		// Passes bitmap 0 and an empty binding, so no key binding is applied.
		return this.CreateCommandWithStyle (controlType, name, buttonText, tooltip, 0, "");
	}


	public CommandBinding CreateSimpleCommand (vsCommandControlType controlType, string name, string buttonText)
	{
		return this.CreateCommandWithStyle (controlType, name, buttonText, "", 0, "");
	}


	public vsCommandStatus GetCommandStatus (string commandName)
	{
		return vsCommandStatus.vsCommandStatusUnsupported;
	}


	public bool IsCommandSupported (string commandName)
	{
		return false;
	}


	/// <summary>
	/// Unregisters every wrapped command, then clears the map so a second call does nothing.
	/// </summary>
	public void DisposeCommands ()
	{
		foreach (CommandBinding binding in commands.Values) {
			binding.Unregister ();
		}
		commands.Clear ();
	}


	public CommandBarPopup AddPopup (CommandBar commandBar, string caption, int position, bool beginGroup)
	{
		// Controls.Add takes position as the Before index and true as Temporary. The popup is
		// therefore inserted at that index and is not kept with the bar across sessions.
		CommandBarPopup popup = (CommandBarPopup)commandBar.Controls.Add (MsoControlType.msoControlPopup, Type.Missing, Type.Missing, position, true);
		popup.Caption = caption;
		popup.BeginGroup = beginGroup;
		return popup;
	}


	public CommandBarPopup AddPopupAt (CommandBar commandBar, string caption, int position)
	{
		return this.AddPopup (commandBar, caption, position, false);
	}


	public CommandBarPopup AddPopupAtEnd (CommandBar commandBar, string caption)
	{
		// Count + 1 is one past the last control, so the popup goes at the end; with 4 controls it
		// is added at position 5.
		return this.AddPopupAt (commandBar, caption, commandBar.Controls.Count + 1);
	}


	public CommandBarComboBox AddComboBox (CommandBar commandBar, string caption, int position, bool beginGroup, MsoControlType controlType)
	{
		// controlType chooses which combo variant is created, and the result is cast to
		// CommandBarComboBox. Position and Temporary behave as in AddPopup.
		CommandBarComboBox comboBox = (CommandBarComboBox)commandBar.Controls.Add (controlType, Type.Missing, Type.Missing, position, true);
		comboBox.Caption = caption;
		comboBox.BeginGroup = beginGroup;
		return comboBox;
	}


	public CommandBarComboBox AddComboBoxAt (CommandBar commandBar, string caption, int position)
	{
		return this.AddComboBox (commandBar, caption, position, false, MsoControlType.msoControlDropdown);
	}


	public CommandBarComboBox AddComboBoxAtEnd (CommandBar commandBar, string caption)
	{
		return this.AddComboBoxAt (commandBar, caption, commandBar.Controls.Count + 1);
	}
	#endregion
}
