/*
 * Looks up add-in commands and hooks their DTE command events into one shared CommandEventSink,
 * with a filter and callback supplied per command. The constructor reads the bindings of one fixed
 * command to set Label, so Label is settled before any Bind call. Advise adds the command's Guid,
 * ID and Name to a failure before rethrowing it as the inner exception of a new one. DumpCommands
 * writes one text line per command to a file.
 */
using System;
using System.IO;
using EnvDTE;

public class CommandBinder
{
	private CommandEventSink m_Sink;

	private DteConnector m_Connector;

	private string m_Label = StringTable.fe(3827);

	public CommandBinder(DteConnector connector)
	{
		m_Connector = connector;
		m_Sink = new CommandEventSink();
		ReadBindingScope();
	}

	public string Label
	{
		get
		{
			return m_Label;
		}
		private set
		{
			m_Label = value;
		}
	}

	/// <summary>
	/// Any exception from the lookup is swallowed and leaves command null, so a name that cannot be
	/// resolved binds nothing and raises no error.
	/// </summary>
	public void Bind(string commandName, CommandEventSink.CommandFilter filter, CommandEventSink.CommandCallback callback)
	{
		Command command = null;
		try
		{
			command = m_Connector.AddInState.Commands.Item(commandName, -1);
		}
		catch
		{
		}
		if (command != null)
		{
			Advise(command, filter, callback);
		}
	}

	private void ReadBindingScope()
	{
		Command command = null;
		try
		{
			command = m_Connector.AddInState.Commands.Item(StringTable.fe(3722), ConstantTable.fi(47));
		}
		catch
		{
		}
		if (command == null)
		{
			return;
		}
		object[] bindings = (object[])command.Bindings;
		// Label keeps its default unless the command has exactly one binding.
		if (bindings == null || bindings.Length != 1)
		{
			return;
		}
		// Empty pieces are dropped, so parts[0] is the first non-empty piece. For a binding
		// "A<sep>B", Label becomes "A<sep>".
		string[] parts = bindings[0].ToString().Split(new string[] { StringTable.fe(3747) }, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length > 0)
		{
			Label = parts[0] + StringTable.fe(3747);
		}
	}

	public void Advise(Command command, CommandEventSink.CommandFilter filter, CommandEventSink.CommandCallback callback)
	{
		try
		{
			CommandEvents events = m_Connector.AddInState.Events.get_CommandEvents(command.Guid, command.ID);
			m_Sink.Advise(events, filter, callback);
		}
		catch (Exception ex)
		{
			if (command != null)
			{
				ex.Data.Add(StringTable.fe(3766), command.Guid);
				ex.Data.Add(StringTable.fe(3772), command.ID);
				ex.Data.Add(StringTable.fe(3914), command.Name);
			}
			// The caught exception becomes the inner exception, so the Data entries added above
			// travel with it to the caller.
			throw new Exception(StringTable.fe(3934), ex);
		}
	}

	public void DumpCommands(string filePath)
	{
		Commands commands = m_Connector.AddInState.Commands;
		using (StreamWriter writer = File.CreateText(filePath))
		{
			foreach (Command command in commands)
			{
				// Each command produces exactly one line. If a property read throws, the line
				// holds whatever name was read so far (empty if Name failed) plus the message, and
				// the message is also printed to the console.
				string line = "";
				string name = "";
				try
				{
					name = command.Name;
					string guid = command.Guid;
					int id = command.ID;
					line = string.Format(StringTable.fe(3952), name, guid, id);
				}
				catch (Exception ex)
				{
					line = StringTable.fe(3859) + name + StringTable.fe(3898) + ex.Message;
					Console.WriteLine(StringTable.fe(3895) + ex.Message);
				}
				writer.WriteLine(line);
			}
		}
	}
}
