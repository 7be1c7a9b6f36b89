/*
 * Provides a WinForms user control base class that is exposed to COM.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

[ComVisible(true)]
public class HostedUserControl : System.Windows.Forms.UserControl
{
    protected void ResetLayout() { }
}
