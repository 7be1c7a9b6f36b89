/*
 * Two Visual Studio shell tool window panes, each giving the shell a docked WinForms panel as its
 * window and reading or toggling visibility through the hosting IVsWindowFrame. The first pane
 * shows its frame with activation. The second shows it without taking focus and treats any
 * exception from the visibility query as hidden. Both dispose their component field only on
 * explicit disposal.
 */
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using SSMSToolsPackFeatures.ToolWindows;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;


namespace SSMSToolsPackFeatures.ToolWindows
{
    [Guid("6C10D547-BD7B-49B6-82D7-74F26059CB9C")]
    public class PrimaryToolWindow2 : ToolWindowPane
    {	
        /// <summary>
        /// The panel fills the pane and is the handle Window returns to the shell, so it must exist
        /// from construction onward.
        /// </summary>
        private Panel _panel = new Panel {Dock = DockStyle.Fill};
        private WindowComponent view;

        /// <summary>
        /// Passing null gives the pane no service provider at construction.
        /// </summary>
        public PrimaryToolWindow2() : base(null)
        {
            Caption = "SQL Server In-Flight Transactions";
        }

        public override IWin32Window Window => _panel;

        public WindowComponent ToolControl  {
            get {
                return view;
            }
        }

        public bool IsShown {
            get {
                // Frame is null until the shell creates the window frame, so the cast yields null
                // and the pane reports hidden.
                var windowFrame = Frame as IVsWindowFrame;
                if (windowFrame == null)
                    return false;
                // IsVisible returns S_OK only when the frame is visible; any other HRESULT counts
                // as hidden.
                return windowFrame.IsVisible() == VSConstants.S_OK;
            }
            set {
                var windowFrame = Frame as IVsWindowFrame;
                // Without a frame, setting either value does nothing.
                if (value) {
                    if (windowFrame != null) {
                        windowFrame.Show();
                    }
                } else
                if (windowFrame != null) {
                    windowFrame.Hide();
                }
            }
        }
        

        protected override void Dispose(bool disposing)
        {
            // Managed members are released only on an explicit Dispose, not on the finalizer path.
            if (disposing) {
                view?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

namespace SSMSToolsPackFeatures.ToolWindows
{
    [Guid("C13D1C2D-906F-4CCE-B49A-1118B4861348")]
    public class SecondaryToolWindow : ToolWindowPane
    {	
        private Panel _panel = new Panel {Dock = DockStyle.Fill};
        private SecondaryWindowComponent view;

        public SecondaryToolWindow() : base(null)
        {
            Caption = "Advanced Clipboard History";
        }

        public override IWin32Window Window => _panel;

        public SecondaryWindowComponent ToolComponent  {
            get {
                return view;
            }
        }

        public bool IsShown {
            get {
                // num starts false, so a throwing frame query falls through to return hidden.
                bool num = false;
                bool result;
                try {
                    IVsWindowFrame val = Frame as IVsWindowFrame;
                    num = (val != null && val.IsVisible() == VSConstants.S_OK) ? true : false;
                    result = num;
                    return result;
                }
                catch (Exception) {
                }
                result = num;
                return result;
            }
            set {
                IVsWindowFrame val = Frame as IVsWindowFrame;
                if (value) {
                    if (val != null) {
                        // ShowNoActivate makes the frame visible without moving focus to it.
                        val.ShowNoActivate();
                    }
                }
                else if (val != null) {
                    val.Hide();
                }
            }
        }
        

        protected override void Dispose(bool disposing)
        {
            if (disposing) {
                view?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
