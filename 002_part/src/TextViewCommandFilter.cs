/*
 * Inserts itself into a Visual Studio text view's command chain on construction and keeps the next
 * target that AddCommandFilter returns. Exec passes standard editor (VSStd2K) commands to the
 * handlers CommandRouter lists for that command. It stops with 0 (S_OK) only when at least one
 * handler exists and every handler returns true; otherwise the command goes to the next target.
 * QueryStatus always forwards. Detach clears the next target, so it must come after the last
 * forwarded command.
 */
using System;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio;

public class TextViewCommandFilter : Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget
{
        private Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget nextTarget;
        private Microsoft.VisualStudio.TextManager.Interop.IVsTextView textView;

        public TextViewCommandFilter(Microsoft.VisualStudio.TextManager.Interop.IVsTextView view)
        {
            this.textView = view;
            this.textView.AddCommandFilter(this, out nextTarget);
        }

        public void Detach()
        {
            try
            {
                // Removal is attempted only when attaching produced a next target; the empty catch
                // means Detach never throws.
                if (nextTarget != null)
                {
                    this.textView.RemoveCommandFilter(this);
                }

                nextTarget = null;
            }
            catch
            {
            }
        }

        public int Exec(ref System.Guid commandGroup, uint commandId, uint options, IntPtr input, IntPtr output)
        {
            if (commandGroup == VSConstants.VSStd2K)
            {
                var command = (VSConstants.VSStd2KCmdID)commandId;
                var handlers = CommandRouter.GetHandlers(command);

                if (handlers.Count > 0)
                {
                    var handled = true;

                    // Every handler runs even after one returns false. For example, with handlers
                    // returning true and then false, both run and the command is still forwarded.
                    foreach (CommandRouter.CommandHandler handler in handlers)
                    {
                        if (!handler(command, textView, input))
                        {
                            handled = false;
                        }
                    }

                    if (handled)
                    {
                        return 0;
                    }
                }
            }

            return nextTarget.Exec(ref commandGroup, commandId, options, input, output);
        }

        public int QueryStatus(ref Guid commandGroup, uint commandCount, Microsoft.VisualStudio.OLE.Interop.OLECMD[] commands, IntPtr commandText)
        {
            return nextTarget.QueryStatus(ref commandGroup, commandCount, commands, commandText);
        }
}
