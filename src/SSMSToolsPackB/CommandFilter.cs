/*
 * Inserts itself into a text view's command chain, so that CommandDispatcher handlers can
 * intercept standard editor commands before they reach the next target. The constructor registers
 * the filter and receives the next target; RemoveFilter detaches it.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

public class CommandFilter : IOleCommandTarget
{
    private IOleCommandTarget nextTarget;

    private IVsTextView textView;

    public CommandFilter(IVsTextView view)
    {
        textView = view;
        textView.AddCommandFilter(this, out nextTarget);
    }

    public void RemoveFilter()
    {
        try
        {
            // Calling this again after a successful removal does nothing, because nextTarget is
            // cleared.
            if (nextTarget != null)
            {
                textView.RemoveCommandFilter(this);
                nextTarget = null;
            }
        }
        catch
        {
        }
    }

    public int Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdExecOpt, IntPtr pvaIn, IntPtr pvaOut)
    {
        if (pguidCmdGroup == VSConstants.VSStd2K)
        {
            VSConstants.VSStd2KCmdID commandId = (VSConstants.VSStd2KCmdID)nCmdID;
            IList<CommandDispatcher.CommandHandler> handlers = CommandDispatcher.GetHandlers(commandId);
            if (handlers.Count > 0)
            {
                bool handled = false;
                // Every handler runs, even after one has succeeded. If any returns true, the
                // command counts as handled and 0 (S_OK) is returned without forwarding.
                foreach (CommandDispatcher.CommandHandler handler in handlers)
                {
                    if (handler(commandId, textView, pvaIn))
                        handled = true;
                }
                if (handled)
                    return 0;
            }
        }

        // Exceptions from the next target are swallowed and reported as 0.
        try
        {
            return nextTarget.Exec(ref pguidCmdGroup, nCmdID, nCmdExecOpt, pvaIn, pvaOut);
        }
        catch
        {
            return 0;
        }
    }

    public int QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
    {
        return nextTarget.QueryStatus(ref pguidCmdGroup, cCmds, prgCmds, pCmdText);
    }
}
