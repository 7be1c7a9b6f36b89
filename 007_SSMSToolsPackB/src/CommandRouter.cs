/*
 * Keeps one static, process-wide table mapping editor command ids to lists of filter handlers.
 * Register and RegisterAll add to it, and Unregister removes a handler. GetHandlers returns the
 * live list for an id. Registering the same handler twice stores it twice, and each Unregister
 * call removes only one occurrence.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using IOleCommandTarget = Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget;
using VsConstants = Microsoft.VisualStudio.VSConstants;
using Microsoft.VisualStudio;

public class CommandRouter {
	private static Dictionary<VsConstants.VSStd2KCmdID, IList<CommandFilterHandler>> handlers = new Dictionary<VsConstants.VSStd2KCmdID, IList<CommandFilterHandler>>();

	public static void RegisterAll(VsConstants.VSStd2KCmdID[] commandIds, CommandFilterHandler handler) {
		var array = commandIds;
		for (var i = 0; i < array.Length; i++) {
			Register(array[i], handler);
		}
	}

	public static void Register(VsConstants.VSStd2KCmdID commandId, CommandFilterHandler handler) {
		if (!handlers.ContainsKey(commandId)) {
			handlers.Add(commandId, new List<CommandFilterHandler>());
		}
		handlers[commandId].Add(handler);
	}

	public static void Unregister(VsConstants.VSStd2KCmdID commandId, CommandFilterHandler handler) {
		if (handlers.ContainsKey(commandId)) {
			handlers[commandId].Remove(handler);
		}
	}

	public static IList<CommandFilterHandler> GetHandlers(VsConstants.VSStd2KCmdID commandId) {
		if (handlers.ContainsKey(commandId)) {
			return handlers[commandId];
		}
		// An id never registered gets a fresh empty list, so callers can iterate without a null
		// check. Anything added to that list is not stored in the table.
		return new List<CommandFilterHandler>();
	}

	public delegate bool CommandFilterHandler(VsConstants.VSStd2KCmdID commandId, IVsTextView p1, IntPtr p2);
}
