using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;


namespace SSMSToolsPackFeatures.ToolWindows
{
	/// <summary>
	/// This class implements the tool window exposed by this package and hosts a user control.
	///
	/// In Visual Studio tool windows are composed of a frame (implemented by the shell) and a pane,
	/// usually implemented by the package implementer.
	///
	/// This class derives from ToolWindowPane, which provides the implementation of the
    /// window frame.
    /// </summary>
    [Guid("EBB903B6-B990-4CC6-94E6-9713B36F6D72")]
    public class PrimaryToolWindow : ToolWindowPane
    {

	    private Panel _panel;
	    private ExplorerPanel minimapControl;

		/// <summary>
		/// Initializes a new instance of the <see cref="PrimaryToolWindow"/> class.
		/// </summary>
		public PrimaryToolWindow() : base(null)
		{
            _panel = new Panel
            {
                Dock = DockStyle.Fill
            };

            this.Caption = "Minimap";

        }



	    /// <summary>
	    /// Gets the tool window UI.
	    /// </summary>
	    public override IWin32Window Window
	    {
		    get
		    {
			    // The shell hosts this fill-docked panel as the pane's UI; it is built in the
			    // constructor, so this never returns null.
			    return _panel;
		    }
	    }

        public ExplorerPanel ComponentHost
        {
            get 
            {
                return this.minimapControl;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the tool window is visible or not.
        /// </summary>
        public bool WindowVisible
        {
            get
            {
                // Frame stays null until the shell creates the frame, so reading this earlier
                // returns false rather than throwing.
                if (this.Frame != null)
                {
                    var windowFrame = this.Frame as IVsWindowFrame;

                    if (windowFrame != null)
                    {
                        // Only S_OK counts as visible; any other HRESULT returned by IsVisible,
                        // such as S_FALSE, reads as hidden.
                        return windowFrame.IsVisible() == VSConstants.S_OK;
                    }
                }

                return false;
            }

            set
            {
                var windowFrame = this.Frame as IVsWindowFrame;

                if (value == true)
                {
                    // With no frame yet, setting either value does nothing instead of throwing.
                    windowFrame?.Show();
                }
                else
                {
                    windowFrame?.Hide();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Managed members are released only on an explicit Dispose, not from a finalizer, and
            // before the base pane is torn down.
            if (disposing)
            {
                if (this.minimapControl != null)
                {
                    this.minimapControl.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
