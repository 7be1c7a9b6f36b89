/*
 * Keeps a process-wide map from editor command IDs to the lists of handlers that callers add,
 * remove and fetch by ID. The map is static, so every caller shares it. One command can hold
 * several handlers, and AddHandlers adds one handler under many commands.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.TextManager.Interop;

public class CommandRouter
{
    private static Dictionary<VSConstants.VSStd2KCmdID, IList<CommandHandler>> dictionary = new Dictionary<VSConstants.VSStd2KCmdID, IList<CommandHandler>>();

    public delegate bool CommandHandler(VSConstants.VSStd2KCmdID cmd, IVsTextView pTextView, IntPtr pvaIn);

    public static void AddHandlers(VSConstants.VSStd2KCmdID[] cmds, CommandHandler handler)
    {
        foreach (VSConstants.VSStd2KCmdID command in cmds)
        {
            AddHandler(command, handler);
        }
    }

    public static void AddHandler(VSConstants.VSStd2KCmdID cmd, CommandHandler handler)
    {
        if (!dictionary.ContainsKey(cmd))
        {
            dictionary.Add(cmd, new List<CommandHandler>());
        }

        // Adding the same handler twice keeps two entries, and RemoveHandler drops only one of
        // them per call.
        dictionary[cmd].Add(handler);
    }

    public static void RemoveHandler(VSConstants.VSStd2KCmdID cmd, CommandHandler handler)
    {
        if (dictionary.ContainsKey(cmd))
        {
            dictionary[cmd].Remove(handler);
        }
    }

    public static IList<CommandHandler> GetHandlers(VSConstants.VSStd2KCmdID cmd)
    {
        if (dictionary.ContainsKey(cmd))
        {
            // Returns the stored list itself, so later AddHandler or RemoveHandler calls show
            // through it.
            return dictionary[cmd];
        }

        return new List<CommandHandler>();
    }
}
