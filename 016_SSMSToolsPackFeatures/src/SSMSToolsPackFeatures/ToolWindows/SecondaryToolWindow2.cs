/*
 * Provides a tool window pane whose window is a panel filling the shell's frame, captioned for a
 * hierarchy view. Visibility is read and set through the frame once the shell assigns one, and
 * disposal releases the hosted view component before the base pane.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace SSMSToolsPackFeatures.ToolWindows
{
    [Guid("6A106B96-02A7-4BB7-AFF0-B0870E8667CC")]
    public class SecondaryToolWindow2 : ToolWindowPane
    {
        private Panel _panel;
        private ViewComponent _hierarchyControl;

        /// <summary>
        /// Passing null gives the base pane no service provider at construction.
        /// </summary>
        public SecondaryToolWindow2() : base(null)
        {
            _panel = new Panel
            {
                Dock = DockStyle.Fill
            };
            Caption = "HierarchyControl";
        }

        public override IWin32Window Window
        {
            get
            {
                return _panel;
            }
        }

        public ViewComponent ComponentHost
        {
            get 
            {
                return this._hierarchyControl;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the tool window is visible or not.
        /// </summary>
        public bool WindowVisible
        {
            get
            {
                if (this.Frame != null)
                {
                    var windowFrame = this.Frame as IVsWindowFrame;

                    if (windowFrame != null)
                    {
                        // IsVisible returns S_OK when the frame is shown; any other result reads
                        // as hidden.
                        return windowFrame.IsVisible() == VSConstants.S_OK;
                    }
                }

                return false;
            }

            set
            {
                // Before the shell assigns a frame the cast yields null, so setting the value does
                // nothing.
                var windowFrame = this.Frame as IVsWindowFrame;

                if (value == true)
                {
                    windowFrame?.Show();
                }
                else
                {
                    windowFrame?.Hide();
                }
            }
        }
        /// <summary>
        /// The hosted component is released only when disposing is true; the base pane is disposed
        /// either way.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this._hierarchyControl != null)
                {
                    this._hierarchyControl.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
