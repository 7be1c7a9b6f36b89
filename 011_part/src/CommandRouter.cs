/*
 * Keeps one shared map from editor command IDs to lists of handler delegates, so callers can add,
 * remove and look up handlers per command. The router never invokes handlers itself; callers fetch
 * the list and run it.
 */
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using System;
using System.Collections.Generic;

public class CommandRouter
{
	public delegate bool CommandHandler(VSConstants.VSStd2KCmdID cmd, IVsTextView pView, IntPtr pvaIn);

	/// <summary>
	/// Static, so every caller shares one map; each command's handlers stay in the order they were
	/// added.
	/// </summary>
	private static Dictionary<VSConstants.VSStd2KCmdID, IList<CommandHandler>> _beforeCommandActions;

	static CommandRouter()
	{
		_beforeCommandActions = new Dictionary<VSConstants.VSStd2KCmdID, IList<CommandHandler>>();
	}

	public static void RegisterCommands(VSConstants.VSStd2KCmdID[] cmds, CommandHandler action)
	{
		VSConstants.VSStd2KCmdID[] array = cmds;
		for (int num = 0; num < array.Length; num++)
		{
			RegisterCommand(array[num], action);
		}
	}

	public static void RegisterCommand(VSConstants.VSStd2KCmdID cmd, CommandHandler action)
	{
		if (!_beforeCommandActions.ContainsKey(cmd))
		{
			_beforeCommandActions.Add(cmd, new List<CommandHandler>());
		}
		// Registering the same delegate twice adds a second entry, so it appears twice in the
		// returned list.
		_beforeCommandActions[cmd].Add(action);
	}
	
	public static void UnregisterCommand(VSConstants.VSStd2KCmdID cmd, CommandHandler action)
	{
		if (_beforeCommandActions.ContainsKey(cmd))
		{
			// Removes only the first matching entry; an unknown command or handler is silently
			// ignored.
			_beforeCommandActions[cmd].Remove(action);
		}
	}

	public static IList<CommandHandler> GetCommandHandlers(VSConstants.VSStd2KCmdID cmd)
	{
		if (_beforeCommandActions.ContainsKey(cmd))
		{
			// Returns the stored list itself, so later registrations show up in it.
			return _beforeCommandActions[cmd];
		}
		// The empty list is not stored, so adding to it registers nothing.
		return new List<CommandHandler>();
	}
}
