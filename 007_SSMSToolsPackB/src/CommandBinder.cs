/*
 * Looks up IDE commands by name and subscribes callbacks to their command events through one
 * shared CommandEventSink. It can also write a listing of every command to a text file. The
 * constructor reads the bindings of one specific command to set BindingText. If that command is
 * missing, or has other than exactly one binding, the initial resource value stays. BindCommand
 * resolves a name and passes the result to SubscribeCommandEvents, which wraps any failure with
 * the command's identifiers attached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using EnvDTE;
using Microsoft.VisualStudio.Shell.Interop;

public class CommandBinder {
	private CommandEventSink eventSink;

	private VsAddIn2 addIn;

	/// <summary>
	/// Default value, kept when LoadBindingPrefix finds no usable binding.
	/// </summary>
	private string bindingText = EmbeddedResourceLoader.GetDataValue(5726);

	public CommandBinder(VsAddIn2 addIn) {
		this.addIn = addIn;
		this.eventSink = new CommandEventSink();
		this.LoadBindingPrefix();
	}

	public string BindingText {
		get { return this.bindingText; }
		private set { this.bindingText = value; }
	}

	public void BindCommand(string commandName, CommandEventSink.CommandCallback callback, CommandEventSink.CommandOptions options) {
		Command command = null;
		try {
			// Item throws for an unknown name; the catch turns that into null, so an unknown name
			// subscribes nothing and raises no error.
			command = this.addIn.AddInGlobals.Commands.Item(commandName, -1);
		} catch { }
		if (command != null) {
			this.SubscribeCommandEvents(command, callback, options);
		}
	}

	private void LoadBindingPrefix() {
		Command command = null;
		try {
			command = this.addIn.AddInGlobals.Commands.Item(EmbeddedResourceLoader.GetDataValue(5713), 47);
		} catch { }
		if (command == null) {
			return;
		}

		object[] bindings = (object[])command.Bindings;
		if (bindings != null && bindings.Length == 1) {
			// The single binding is split on a resource separator, and the text before its first
			// occurrence is kept with the separator re-appended.
			string[] array = bindings[0].ToString().Split(new string[] { EmbeddedResourceLoader.GetDataValue(6030) }, StringSplitOptions.RemoveEmptyEntries);
			this.BindingText = array[0] + EmbeddedResourceLoader.GetDataValue(6030);
		}
	}

	public void SubscribeCommandEvents(Command command, CommandEventSink.CommandCallback callback, CommandEventSink.CommandOptions options)
	{
		try {
			var events = this.addIn.AddInGlobals.Events;
			var commandEvents = events.get_CommandEvents(command.Guid, command.ID);
			this.eventSink.Subscribe(commandEvents, callback, options);
		} catch (Exception ex) {
			if (command != null) {
				// The identifiers go into the inner exception's Data, so callers read them through
				// InnerException.Data.
				ex.Data.Add(EmbeddedResourceLoader.GetDataValue(6027), command.Guid);
				ex.Data.Add(EmbeddedResourceLoader.GetDataValue(6047), command.ID);
				ex.Data.Add(EmbeddedResourceLoader.GetDataValue(6033), command.Name);
			}
			throw new Exception(EmbeddedResourceLoader.GetDataValue(6117), ex);
		}
	}

	public void DumpCommandList(string path) {
		Commands commands = this.addIn.AddInGlobals.Commands;
		// File.CreateText replaces any existing file at the path.
		using (StreamWriter streamWriter = File.CreateText(path)) {
			foreach (Command command in commands as IEnumerable) {
				string line = string.Empty;
				string name = string.Empty;

				try {
					int id = command.ID;
					string guid = command.Guid;
					name = command.Name;
					line = string.Format(EmbeddedResourceLoader.GetDataValue(6111), name, guid, id);
				} catch (Exception e) {
					// A failed property read still writes a line, with whatever name was read
					// before the failure (empty if Name itself threw) and the error message; the
					// loop moves on to the next command.
					line = EmbeddedResourceLoader.GetDataValue(5950) + name + EmbeddedResourceLoader.GetDataValue(5889) + e.Message;

					Console.WriteLine(EmbeddedResourceLoader.GetDataValue(5890) + e.Message);
				}
				streamWriter.WriteLine(line);
			}
		}
	}
}
