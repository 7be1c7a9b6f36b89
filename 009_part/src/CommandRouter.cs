/*
 * Keeps one static, process-wide map from editor command ids to ordered lists of handler
 * delegates. Subscribe creates a command's list on first use and appends to it. GetHandlers hands
 * back that list so callers can dispatch to it. This class never invokes the handlers itself.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.TextManager.Interop;

public class CommandRouter
{
	private static Dictionary<VSConstants.VSStd2KCmdID, IList<CommandHandler>> m_Handlers = new Dictionary<VSConstants.VSStd2KCmdID, IList<CommandHandler>>();

	public static void SubscribeAll(VSConstants.VSStd2KCmdID[] commandIds, CommandHandler handler)
	{
		foreach (VSConstants.VSStd2KCmdID commandId in commandIds)
		{
			Subscribe(commandId, handler);
		}
	}

	/// <summary>
	/// Duplicates are not checked, so subscribing the same handler twice adds it twice. Unsubscribe
	/// then removes only the first occurrence.
	/// </summary>
	public static void Subscribe(VSConstants.VSStd2KCmdID commandId, CommandHandler handler)
	{
		if (!m_Handlers.ContainsKey(commandId))
		{
			m_Handlers.Add(commandId, new List<CommandHandler>());
		}
		m_Handlers[commandId].Add(handler);
	}

	public static void Unsubscribe(VSConstants.VSStd2KCmdID commandId, CommandHandler handler)
	{
		if (m_Handlers.ContainsKey(commandId))
		{
			m_Handlers[commandId].Remove(handler);
		}
	}

	public static IList<CommandHandler> GetHandlers(VSConstants.VSStd2KCmdID commandId)
	{
		if (m_Handlers.ContainsKey(commandId))
		{
			// This is the live stored list, so changes to it alter the subscriptions.
			return m_Handlers[commandId];
		}
		// A fresh empty list is returned and not stored, so adding to it subscribes nothing.
		return new List<CommandHandler>();
	}

	public delegate bool CommandHandler(VSConstants.VSStd2KCmdID commandId, IVsTextView view, IntPtr args);
}
