/*
 * Static, process-wide registry that maps editor command IDs to ordered lists of handler
 * delegates. Callers register handlers per command ID, remove them, and fetch the list for one ID.
 * The registry only stores handlers; running them is left to whoever calls GetHandlers.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.TextManager.Interop;

public class CommandDispatcher
{
    static CommandDispatcher()
    {
        handlers = new Dictionary<VSConstants.VSStd2KCmdID, IList<CommandHandler>>();
    }

    /// <summary>
    /// Signature for a handler of one editor command; it gets the command ID, the text view and a
    /// raw argument pointer.
    /// </summary>
    public delegate bool CommandHandler(VSConstants.VSStd2KCmdID commandId, IVsTextView view, IntPtr argument);

    private static Dictionary<VSConstants.VSStd2KCmdID, IList<CommandHandler>> handlers;

    public static void AddHandlers(VSConstants.VSStd2KCmdID[] commandIds, CommandHandler handler)
    {
        foreach (var commandId in commandIds) AddHandler(commandId, handler);
    }

    /// <summary>
    /// Creates the list on the first handler for an ID. Handlers keep their registration order, and
    /// adding the same delegate twice stores it twice.
    /// </summary>
    public static void AddHandler(VSConstants.VSStd2KCmdID commandId, CommandHandler handler)
    {
        if (!handlers.ContainsKey(commandId)) handlers.Add(commandId, new List<CommandHandler>());
        handlers[commandId].Add(handler);
    }

    /// <summary>
    /// An unknown ID is ignored. List.Remove drops only the first matching delegate, so a handler
    /// added twice stays once.
    /// </summary>
    public static void RemoveHandler(VSConstants.VSStd2KCmdID commandId, CommandHandler handler)
    {
        if (handlers.ContainsKey(commandId)) handlers[commandId].Remove(handler);
    }

    /// <summary>
    /// For a known ID this returns the stored list itself, so changes to it change the registry.
    /// For an unknown ID it returns a new empty list that is not stored.
    /// </summary>
    public static IList<CommandHandler> GetHandlers(VSConstants.VSStd2KCmdID commandId)
    {
        if (handlers.ContainsKey(commandId)) return handlers[commandId];
        return new List<CommandHandler>();
    }
}
