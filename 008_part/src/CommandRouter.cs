/*
 * Keeps a static, process-wide registry mapping each VSStd2KCmdID editor command to a list of
 * handler delegates, in the order they were registered.
 */
#region using...

using System;
using System.Collections.Generic;

#endregion


public class CommandRouter
{
	public delegate bool CommandHandler(Microsoft.VisualStudio.VSConstants.VSStd2KCmdID nCmdID, Microsoft.VisualStudio.TextManager.Interop.IVsTextView pvaIn, IntPtr pvaOut);

	static Dictionary<Microsoft.VisualStudio.VSConstants.VSStd2KCmdID, IList<CommandHandler>> m_dict_2K_CallBack = new Dictionary<Microsoft.VisualStudio.VSConstants.VSStd2KCmdID, IList<CommandHandler>>();

	public static void RegisterAll(Microsoft.VisualStudio.VSConstants.VSStd2KCmdID[] arrnVSStd2KCmdID, CommandHandler pDele)
	{
		foreach (Microsoft.VisualStudio.VSConstants.VSStd2KCmdID nVSStd2KCmdID in arrnVSStd2KCmdID)
			Register(nVSStd2KCmdID, pDele);
	}

	public static void Register(Microsoft.VisualStudio.VSConstants.VSStd2KCmdID nVSStd2KCmdID, CommandHandler pDele)
	{
		// The list is created on first use; adding the same delegate twice stores it twice.
		if (!m_dict_2K_CallBack.ContainsKey(nVSStd2KCmdID))
			m_dict_2K_CallBack.Add(nVSStd2KCmdID, new List<CommandHandler>());
		m_dict_2K_CallBack[nVSStd2KCmdID].Add(pDele);
	}

	public static void Unregister(Microsoft.VisualStudio.VSConstants.VSStd2KCmdID nVSStd2KCmdID, CommandHandler pDele)
	{
		// Unknown IDs are ignored, and Remove drops only one occurrence. An emptied list stays in
		// the dictionary.
		if (m_dict_2K_CallBack.ContainsKey(nVSStd2KCmdID))
			m_dict_2K_CallBack[nVSStd2KCmdID].Remove(pDele);
	}

	public static IList<CommandHandler> GetHandlers(Microsoft.VisualStudio.VSConstants.VSStd2KCmdID nVSStd2KCmdID)
	{
		// Returns the stored list itself, so changes to it affect the registry. Unknown IDs get a
		// fresh empty list, so callers can iterate without a null check.
		if (m_dict_2K_CallBack.ContainsKey(nVSStd2KCmdID))
			return m_dict_2K_CallBack[nVSStd2KCmdID];
		return new List<CommandHandler>();
	}
}
