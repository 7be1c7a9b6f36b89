/*
 * Keeps one table for the whole process that maps editor command IDs to lists of handler
 * delegates, shared through static members. Callers register one handler for several commands at
 * once or one command at a time, and a dispatcher later fetches the list for a command with
 * GetHandlers.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.TextManager.Interop;

public class CommandRouter
{
    public delegate bool CommandHandler(
        VSConstants.VSStd2KCmdID inCmd,
        IVsTextView inView,
        IntPtr argsIn);

    /// <summary>
    /// Created once in the static constructor, so every registration shares it; each list keeps
    /// handlers in the order they were added, and the same delegate can be added twice.
    /// </summary>
    private static Dictionary<VSConstants.VSStd2KCmdID, IList<CommandHandler>> _actions;

    static CommandRouter()
    {
        _actions =
            new Dictionary<VSConstants.VSStd2KCmdID, IList<CommandHandler>>();
    }

    public static void RegisterCommands(
        VSConstants.VSStd2KCmdID[] inCmds,
        CommandHandler inAction)
    {
        foreach (var inCmd in inCmds)
            AddHandler(inCmd, inAction);
    }

    public static void AddHandler(
        VSConstants.VSStd2KCmdID inCmd,
        CommandHandler inAction)
    {
        // A command's list is created on its first registration, so each key in the table maps to
        // a non-null list.
        if (!_actions.ContainsKey(inCmd))
        {
            _actions.Add(inCmd, new List<CommandHandler>());
        }
        _actions[inCmd].Add(inAction);
    }

    public static void RemoveHandler(
        VSConstants.VSStd2KCmdID inCmd,
        CommandHandler inAction)
    {
        if (_actions.ContainsKey(inCmd))
        {
            // List.Remove drops only the first equal delegate, and an emptied list stays in the
            // table.
            _actions[inCmd].Remove(inAction);
        }
    }

    public static IList<CommandHandler> GetHandlers(VSConstants.VSStd2KCmdID inCmd)
    {
        if (_actions.ContainsKey(inCmd))
        {
            return _actions[inCmd];
        }
        // An unknown command yields a fresh empty list, so callers can loop without a null check,
        // but adding to that list registers nothing.
        return new List<CommandHandler>();
    }
}
