/*
 * Sits in a text view's command chain so that registered handlers see each standard editor command
 * before the editor does. The constructor hooks in and keeps the next target, which Exec and
 * QueryStatus forward to.
 */
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using System;

public class TextViewCommandFilter : IOleCommandTarget
{
    IOleCommandTarget m_nextCommandHandler;

    IVsTextView m_textView;

    public TextViewCommandFilter(IVsTextView pTextVw)
    {
        m_textView = pTextVw;
        m_textView.AddCommandFilter(this, out m_nextCommandHandler);
    }

    public void Detach()
    {
        try
        {
            if (m_nextCommandHandler != null)
            {
                // Clearing the next target after removal makes repeated Detach calls no-ops, and
                // exceptions from removal are swallowed.
                m_textView.RemoveCommandFilter(this);
                m_nextCommandHandler = null;
            }
        }
        catch
        {
        }
    }

    public int Exec(ref Guid pguidCmdGroup, uint nCmdId, uint nCmdExecOpt, IntPtr pvaIn, IntPtr pvaOut)
    {
        if (pguidCmdGroup == VSConstants.VSStd2K)
        {
            VSConstants.VSStd2KCmdID commandId = (VSConstants.VSStd2KCmdID)nCmdId;
            var commandHandlers = HandlerService.GetCommandDelegatesByCommandID(commandId);
            if (commandHandlers.Count > 0)
            {
                bool HandlerCancelled = false;

                // All handlers run even after one cancels, and a single true result is enough to
                // stop the command from reaching the editor.
                foreach (var handler in commandHandlers)
                {
                    if (handler(commandId, m_textView, pvaIn))
                        HandlerCancelled = true;
                }

                if (HandlerCancelled)
                    return VSConstants.S_OK;
            }
        }

        //make sure the input is passed to the editor.
        try
        {
            return m_nextCommandHandler.Exec(ref pguidCmdGroup, nCmdId, nCmdExecOpt, pvaIn, pvaOut);
        }
        catch
        {
            // Failures in the rest of the chain, including a null next target after Detach, are
            // reported as success instead of propagating.
            return VSConstants.S_OK;
        }
    }

    public int QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
    {
        return m_nextCommandHandler.QueryStatus(ref pguidCmdGroup, cCmds, prgCmds, pCmdText);
    }
}
