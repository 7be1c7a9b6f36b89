/*
 * Hooks add-in callbacks onto named DTE commands and reads the scope prefix of the add-in's key
 * binding. On construction it reads the binding of the add-in's own command and falls back to the
 * default prefix when that fails. BindCommand looks a command up by name and, if it exists,
 * SubscribeCommandEvents attaches before and after handlers through the shared CommandEventBridge.
 * ExportCommandList writes every command's name, GUID and ID to a text file.
 */
using System;
using System.IO;
using ECommand = EnvDTE.Command;

public partial class CommandEventBinder
{
    private CommandEventBridge commandEvents;
    private AddInConnector connector;

    public CommandEventBinder(AddInConnector connector)
    {
        this.connector = connector;
        this.commandEvents = new CommandEventBridge();

        this.ReadBindingScope();
    }

    /// <summary>
    /// Default prefix, kept when the add-in command is missing or has other than exactly one
    /// binding.
    /// </summary>
    private string keyBindingShortCutPrefix = "Global.Refresh";

    public string KeyBindingShortCutPrefix
    {
        get { return keyBindingShortCutPrefix; }
        private set { keyBindingShortCutPrefix = value; }
    }

    /// <summary>
    /// An unknown name or a failed lookup is swallowed and leaves the command null, so nothing gets
    /// subscribed and no error is raised.
    /// </summary>
    public void BindCommand(string commandName, CommandEventBridge.BeforeExecuteHandler handler, CommandEventBridge.AfterExecuteHandler callback)
    {
        ECommand command = null;
        try
        {
            command = this.connector.Dte.Commands.Item(commandName, -1);
        }
        catch { }

        if (command != null) this.SubscribeCommandEvents(command, handler, callback);
    }

    private void ReadBindingScope()
    {
        ECommand command = null;
        try
        {
            command = this.connector.Dte.Commands.Item("Global.SSMSTools", 47);
        }
        catch { }
        if (command == null) return;

        // Each binding is a string such as "Global :: Ctrl+Shift+F", with the scope before " :: "
        // and the keys after it.
        var bindings = (object[])command.Bindings;
        if (bindings == null) return;

        // The prefix is taken only when there is exactly one binding. With "Global ::
        // Ctrl+Shift+F" it becomes "Global :: ".
        if (bindings.Length == 1)
        {
            var parts = bindings[0].ToString().Split(new string[] { " :: " }, StringSplitOptions.RemoveEmptyEntries);
            this.KeyBindingShortCutPrefix = parts[0] + " :: ";
        }
    }

    /// <summary>
    /// Any failure while getting the events object or subscribing is rethrown as a new Exception,
    /// with the original kept as its inner exception.
    /// </summary>
    public void SubscribeCommandEvents(ECommand command, CommandEventBridge.BeforeExecuteHandler handler, CommandEventBridge.AfterExecuteHandler callback)
    {
        try
        {
            var events = this.connector.Dte.Events.CommandEvents[command.Guid, command.ID];
            this.commandEvents.Subscribe(events, handler, callback);
        }
        catch (Exception ex)
        {
            if (command != null)
            {
                ex.Data.Add("Command_ID", command.Guid);
                ex.Data.Add("Command_Name", command.ID);
                ex.Data.Add("Command_Guid", command.Name);
            }
            throw new Exception("Error listening to command events.", ex);
        }
    }

    /// <summary>
    /// File.CreateText replaces any existing file at fileName.
    /// </summary>
    public void ExportCommandList(string fileName)
    {
        using (var writer = File.CreateText(fileName))
        {
            var commands = this.connector.Dte.Commands;
            foreach (ECommand command in (commands))
            {
                string line = "";
                string name = "";

                // One command whose properties can't be read does not stop the export. Its entry
                // keeps the name if it was read, adds the error message, and the loop goes on.
                try
                {
                    name = command.Name;
                    var guid = command.Guid;
                    var id = command.ID;

                    line = string.Format("Name: {0}\r\nGuid: {1}\r\nID: {2}\r\n", name, guid, id);
                }
                catch (Exception ex)
                {
                    line = "Name: " + name + "\r\nError: " + ex.Message;
                    Console.WriteLine("Error: " + ex.Message);
                }

                writer.WriteLine(line);
            }
        }
    }
}
