/*
 * Hooks itself into a text view's editor command chain when constructed and keeps the next target
 * that the view hands back. Exec sends standard VSStd2K editor commands to the handlers that
 * CommandRouter holds for that command ID. If any handler returns false, the command is consumed;
 * otherwise it goes on down the chain. QueryStatus always forwards. Detach unhooks the filter.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Command filter
/// </summary>
public class CommandFilter : Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget
{
	/// <summary>
	/// IVsTextView object
	/// </summary>
	private readonly Microsoft.VisualStudio.TextManager.Interop.IVsTextView textView;

	/// <summary>
	/// Next command target in the chain
	/// </summary>
	private Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget nextTarget;

	/// <summary>
	/// Constructor
	/// </summary>
	public CommandFilter(Microsoft.VisualStudio.TextManager.Interop.IVsTextView view)
	{
		textView = view;
		// The view returns the previous head of the chain through the out parameter, and Exec and
		// QueryStatus forward to it.
		textView.AddCommandFilter(this, out nextTarget);
	}

	/// <summary>
	/// Remove filter
	/// </summary>
	public void Detach()
	{
		try
		{
			// A null nextTarget marks the filter as already detached, so a second Detach call does
			// nothing.
			if (nextTarget != null)
			{
				textView.RemoveCommandFilter(this);
				nextTarget = null;
			}
		}
		catch { }
	}

	/// <summary>
	/// Execute the command
	/// </summary>
	public int Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
	{
		IList<CommandRouter.CommandFilterHandler> lCmd;
		bool lHandled = false;
		int lResult;
		if (pguidCmdGroup == Microsoft.VisualStudio.VSConstants.VSStd2K)
		{
			Microsoft.VisualStudio.VSConstants.VSStd2KCmdID lCommand = (Microsoft.VisualStudio.VSConstants.VSStd2KCmdID)(int)nCmdID;
			lCmd = CommandRouter.GetHandlers(lCommand);
			if (lCmd.Count > 0)
			{
				// Every handler runs, even after an earlier one has returned false.
				foreach (CommandRouter.CommandFilterHandler lCmd_ in lCmd)
				{
					if (lCmd_(lCommand, textView, pvaIn) == false)
					{
						lHandled = true;
					}
				}

				// A single false from any handler is enough to keep the command from the rest of
				// the chain.
				if (lHandled == true)
				{
					return Microsoft.VisualStudio.VSConstants.S_OK;
				}
			}
		}

		// Exceptions from later targets are swallowed and reported as S_OK.
		try
		{
			lResult = nextTarget.Exec(ref pguidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);
		}
		catch
		{
			lResult = Microsoft.VisualStudio.VSConstants.S_OK;
		}

		return lResult;
	}

	/// <summary>
	/// Query status
	/// </summary>
	public int QueryStatus(ref Guid pguidCmdGroup, uint cCmds, Microsoft.VisualStudio.OLE.Interop.OLECMD[] prgCmds, IntPtr pCmdText)
	{
		return nextTarget.QueryStatus(ref pguidCmdGroup, cCmds, prgCmds, pCmdText);
	}

}
