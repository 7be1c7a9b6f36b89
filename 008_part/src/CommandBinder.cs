/*
 * Looks up Visual Studio automation commands by name and subscribes a handler to each command's
 * events through a shared event sink. It can also write every command's name, GUID and ID to a
 * text file. Bind ignores lookup failures, so a name that does not resolve binds nothing.
 * HookCommand instead wraps subscription failures in a new exception whose inner exception carries
 * the command's ID, GUID and name in its Data.
 */
#region using...

using System;
using System.IO;

using EnvDTE;

#endregion

public class CommandBinder
{
	private CommandEventSink commandRouterEvents;
	private AddInConnector m_connector;
	private string m_strKeyBinding;

	public string KeyBinding { get => m_strKeyBinding; private set => m_strKeyBinding = value; }

	public void Bind(string sCommandName, CommandEventSink.CommandEventHandler pHandler, CommandEventSink.CommandOptions pOptions)
	{
		Command pCommand = null;

		// Any exception from the lookup is discarded and pCommand stays null, so Bind returns
		// without subscribing.
		try
		{
			pCommand = m_connector.AddInState.Commands.Item(sCommandName, -1);
		}
		catch
		{

		}

		if (pCommand != null)
		{
			HookCommand(pCommand, pHandler, pOptions);
		}
	}

	public void HookCommand(Command pCommand, CommandEventSink.CommandEventHandler pHandler, CommandEventSink.CommandOptions pOptions)
	{
		try
		{
			// Command events are fetched by the command's GUID and ID pair.
			CommandEvents events = m_connector.AddInState.Events.get_CommandEvents(pCommand.Guid, pCommand.ID);
			commandRouterEvents.Subscribe(events, pHandler, pOptions);
		}
		catch (Exception exc)
		{
			// A null pCommand fails with an exception at the first line of the try block; this
			// guard stops the catch block from throwing again while adding details.
			if (pCommand != null)
			{
				exc.Data.Add("pCommand.ID", pCommand.ID);
				exc.Data.Add("pCommand.Guid", pCommand.Guid);
				exc.Data.Add("pCommand.Name", pCommand.Name);
			}
			throw new Exception("attempting to set the command router on a command caused an exception", exc);
		}
	}

	public void DumpCommands(string sFile)
	{
		Commands pCommands = m_connector.AddInState.Commands;
		// File.CreateText replaces any existing file.
		using (StreamWriter writer = File.CreateText(sFile))
		{
			foreach (Command pCommand in pCommands)
			{
				string s = "";
				string sName = "";
				try
				{
					sName = pCommand.Name;
					string sGuid = pCommand.Guid;
					int nID = pCommand.ID;
					s = string.Format("'{0}'  ,@guid = '{1}', @ID = {2}", sName, sGuid, nID);
				}
				catch (Exception exc)
				{
					s = "---- error dumping command to file ==== [" + sName + "][" + exc.Message;
					Console.WriteLine("error command name caused probelm " + exc.Message);
				}
				writer.WriteLine(s);
			}
		}
	}
}
