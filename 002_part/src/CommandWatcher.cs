using System;
using EnvDTE;

public class CommandWatcher
{
    private CommandEventRouter broker;
    private HostContext host;
    private string _commandName = StringConstants.Get(21065);

    public CommandWatcher(HostContext host)
    {
        this.host = host;
        broker = new CommandEventRouter();
    }

    /// <summary>
    /// Finds the command on the DTE by its name
    /// </summary>
    /// <param name="commandName"></param>
    /// <param name="before"></param>
    /// <param name="after"></param>
    public void HookCommandByName(string commandName, CommandEventRouter.CommandBeforeHandler before,
        CommandEventRouter.CommandAfterHandler after)
    {
        Command comm = null;

        // Because we are using a string to find the command we need a try catch as a guard condition if it doesn't exist
        try
        {
            comm = host.Dte.Commands.Item(commandName, -1);
        }
        catch
        {
            // ignored
        }

        if ((object) comm != null)
            HookCommand(comm, before, after);
    }

    /// <summary>
    /// Attach the command supplied and call either/or the after and before delegates
    /// </summary>
    /// <param name="command"></param>
    /// <param name="before"></param>
    /// <param name="after"></param>
    public void HookCommand(Command command, CommandEventRouter.CommandBeforeHandler before,
        CommandEventRouter.CommandAfterHandler after)
    {
        // The CommandEvents object is handed to the router, which is kept in a field for the life
        // of this watcher.
        try
        {
            CommandEvents events = host.Dte.Events.get_CommandEvents(command.Guid, command.ID);
            broker.AttachEvents(events, before, after);
        }
        catch (Exception ex)
        {
            // Give them information about the command's guid, id and name
            if (command != null)
            {
                ex.Data.Add(StringConstants.Get(21100), command.Guid);
                ex.Data.Add(StringConstants.Get(21094), command.ID);
                ex.Data.Add(StringConstants.Get(21104), command.Name);
            }

            // Rethrow the exception
            throw new Exception(StringConstants.Get(21124), ex);
        }
    }

    public string CommandName
    {
        get { return _commandName; }
    }
}
