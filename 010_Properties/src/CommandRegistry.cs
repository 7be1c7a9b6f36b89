using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.Collections.Generic;

/// <summary>
/// Registry of the commands we post, execute and hook
/// </summary>
public class CommandRegistry
{

    #region Constructors ////////////////////////////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// Initializes a new instance of the <see cref="CommandRegistry"/> class.
    /// Adds our command handlers for menu (commands must exist in the command table file)
    /// </summary>
    /// <param name="Vsh">The VSH.</param>
    public CommandRegistry(PackageHost Vsh)
    {
        // The host must be set first, because both steps below read the command table through it.
        _vsh = Vsh;

        // One bridge holds every before and after subscription made through this registry.
        _CmdService =
            new CommandEventBridge();

        // The name lookup must be filled before the binding is read, since PKG_Read_Binding looks
        // up "FakePaste".
        PKG_Add_Menus();
        PKG_Read_Binding();
    }

    #endregion Constructors /////////////////////////////////////////////////////////////////////////////////////////////////


    #region Properties //////////////////////////////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// Gets the label read from the command binding.
    /// </summary>
    public string Label
    {
        get
        {
            return
                _commandString;
        }
        private set
        {
            _commandString = value;
        }
    }

    #endregion Properties ///////////////////////////////////////////////////////////////////////////////////////////////////


    #region Methods /////////////////////////////////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// Registers the command ids by name
    /// </summary>
    private void PKG_Add_Menus()
    {
        // Both package commands share one command set GUID and differ only by their ID.
        CommandID duplicateLine_BeforeQCommand =
            new CommandID(
                new Guid("EA5CC5AA-097E-4DC0-BFF7-036CBD29D247"),
                (int)PkgCmdIDList.DuplicateLine_BeforeQ);

        _commandIDs["DuplicateLine_BeforeQ"] =
            duplicateLine_BeforeQCommand;

        CommandID fakePaste =
            new CommandID(
            new Guid("EA5CC5AA-097E-4DC0-BFF7-036CBD29D247"),
                (int)PkgCmdIDList.FakePaste);

        _commandIDs["FakePaste"] =
            fakePaste;

        // paste & execute
        _commandIDs["PasteAndExecute"] =
            new CommandID(Microsoft.VisualStudio.VSConstants.GUID_VSStandardCommandSet97, (int)Microsoft.VisualStudio.VSConstants.VSStd97CmdID.Paste);

    }

    /// <summary>
    /// Reads the label from the single binding of a registered command.
    /// </summary>
    private void PKG_Read_Binding()
    {
        CommandID _cmdId =
            _commandIDs["FakePaste"];

        EnvDTE.Command _command = null;

        try
        {
            _command =
                _vsh.Application.Commands.Item(_cmdId.Guid, _cmdId.ID);
        }
        catch { }

        // Label stays empty when the command or its binding cannot be found.
        if (_command == null)
            return;

        object[] _bindings =
            (object[])_command.Bindings;

        // Only a command with exactly one binding sets Label, so zero or several bindings leave it
        // empty.
        if (_bindings == null ||
            _bindings.Length != 1)
            return;

        // Keeps the text before the first "<-->" and adds the separator back on. If the binding
        // text is only separators the list is empty and indexing throws.
        string[] _args =
            _bindings[0].ToString().Split(new string[] { "<-->" }, System.StringSplitOptions.RemoveEmptyEntries);

        this.Label =
            _args[0] + "<-->";
    }

    /// <summary>
    ///
    /// </summary>
    /// <param name="commandName"></param>
    /// <param name="Before"></param>
    /// <param name="After"></param>
    public void BindCommandEvents(
        string commandName,
        CommandEventBridge.BeforeExecuteHandler Before,
        CommandEventBridge.AfterExecuteHandler After
    )
    {

        EnvDTE.Command command = null;

        // A name that is unknown makes Item throw, and that is swallowed so the call does nothing.
        try
        {

            command =
                _vsh.Application.Commands.Item(commandName, -1);

        }
        catch { }

        if (command != null)
        {

            AttachCommandEvents(
                command,
                Before,
                After
            );
        }

    }

    /// <summary>
    /// Hooks the command.
    /// </summary>
    /// <param name="command">The command.</param>
    /// <param name="Before">The before.</param>
    /// <param name="After">The after.</param>
    /// <exception cref="System.Exception">
    /// </exception>
    public void AttachCommandEvents(EnvDTE.Command command, CommandEventBridge.BeforeExecuteHandler Before, CommandEventBridge.AfterExecuteHandler After)
    {
        // Any failure is wrapped with the command's GUID, ID and name in Data, then thrown again.
        try
        {
            //Get the command events
            EnvDTE.CommandEvents _ce =
                _vsh.Application.Events.get_CommandEvents(command.Guid, command.ID);

            _CmdService.Subscribe(_ce, Before, After);
        }
        catch (Exception _ex)
        {

            if (command != null)
            {

                // Data.Add throws if the key is already there, for example when the caught
                // exception already carries these keys.
                _ex.Data.Add("command,Guid", command.Guid);

                _ex.Data.Add("command.ID", command.ID);

                _ex.Data.Add("command.Nmame", command.Name);

            }

            //Always rethrow to the caller
            throw new
                Exception(
                   "error within public void HookCommand(EnvDTE.Command command, ", _ex);
        }
    }

    /// <summary>
    /// Executes a command using its CommandID (from repo)
    /// e.g. PostCommand("PasteAndExecute")
    /// </summary>
    /// <param name="command">Name of the command.</param>
    public bool PostCommand(string command)
    {
        //Get the command from our dictionary
        CommandID cmd =
            _commandIDs[command];

        // A name that is not registered throws KeyNotFoundException rather than returning false.
        return
            PostCommandById(cmd.Guid, (uint)cmd.ID);
    }

    /// <summary>
    /// Executes a command using its CommandID (from repo)
    /// Paste to a second arg: e.g. PostCommandWithArgument("PasteAndExecute", "Hello!")
    /// </summary>
    /// <param name="command">Name of the command.</param>
    /// <param name="varValue">The variable value.</param>
    public bool PostCommandWithArgument(string command, object varValue)
    {

        //Get the command from our dictionary
        CommandID cmd =
            _commandIDs[command];

        return
            PostExecCommand(cmd.Guid, (uint)cmd.ID, varValue);
    }

    /// <summary>
    ///
    /// </summary>
    /// <param name="guid"></param>
    /// <param name="cmdId"></param>
    /// <returns></returns>
    public bool PostCommandById(Guid guid, uint cmdId)
    {
        return
            PostExecCommand(guid, cmdId, null);
    }


    /// <summary>
    ///
    /// </summary>
    /// <param name="guid"></param>
    /// <param name="cmdId"></param>
    /// <returns></returns>
    public bool PostExecCommand(Guid guid, uint cmdId, object varValue)
    {

        // Post queues the command on the shell and returns once it is queued, before it runs, so
        // true only means it was queued.
        var shell =
            _vsh.GetService<IVsUIShell>(typeof(SVsUIShell));

        if ((shell == null))
        {
            return false;
        }

        // The value goes in by reference as the command's argument, and null means no argument.
        return
            Microsoft.VisualStudio.ErrorHandler.Succeeded(
                shell.PostExecCommand(ref guid, cmdId, 0, ref varValue));

    }

    /// <summary>
    /// Executes a raw command (build command text, call dte.executecommand)
    /// </summary>
    /// <param name="rawCmd">The raw command.</param>
    public bool TryExecuteCommand(string rawCmd)
    {
        return TryExecuteCommandWith(rawCmd, "");

    }

    /// <summary>
    /// Executes a raw command (build command text, call dte.executecommand)
    /// </summary>
    /// <param name="rawCmd">The raw command.</param>
    public bool TryExecuteCommandWith(string rawCmd, string cmdArgs)
    {
        try
        {
            // An unknown name throws inside Item and ends in the catch, so the method returns
            // false.
            if (_vsh.Application.DTE.Commands.Item(rawCmd, -1).IsAvailable)
            {
                _vsh.Application.DTE.ExecuteCommand(rawCmd, cmdArgs);

                return true;
            }

        }

        catch
        {
            return false;
        }

        // Reached when the command exists but is not available right now.
        return false;
    }

    /// <summary>
    /// Writes the commands.
    /// </summary>
    public void ExportCommandList(string fileName)
    {
        EnvDTE.Commands comms = _vsh.Application.Commands;

        // CreateText overwrites any file already at fileName.
        using (System.IO.StreamWriter oSWriter =
            System.IO.File.CreateText(fileName))
        {
            foreach (EnvDTE.Command command in comms)
            {
                string commandLines;

                string cGuid;

                int cId;
                string cName = "";

                // Reading a property can throw for some commands, and one line is still written
                // for each of them so the list stays complete.
                try
                {
                    cName =
                        command.Name;

                    cId =
                        command.ID;

                    cGuid =
                        command.Guid;

                    commandLines =
                        String.Format(
                            "CmdName: {0}, {1},{2}", cName, cGuid, cId);
                }
                catch (Exception _ex)
                {
                    commandLines =
                        "Cmd: #" +
                        cName +
                        ", skipped with message: " +
                        _ex.Message;

                    System.Console.WriteLine(
                        "Issue with getting command: " +
                        _ex.Message);
                }

                // Write the contents of the string to the file.
                oSWriter.WriteLine(commandLines);

            }

        }
    }

    #endregion //Methods //////////////////////////////////////////////////////////////////////////////////////////////////////


    #region Variables ///////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// The vs h
    /// </summary>
    private PackageHost _vsh;

    /// <summary>
    /// The _cmd service
    /// </summary>
    private CommandEventBridge _CmdService;

    /// <summary>
    /// The _command ids
    /// </summary>
    private Dictionary<string, CommandID> _commandIDs =
        new Dictionary<string, CommandID>();

    /// <summary>
    /// The _command string
    /// </summary>
    private string _commandString =
        "";

    #endregion Variables ////////////////////////////////////////////////////////////////////////////////////////////////////
}
