/*
 * COM-visible Windows Forms user control whose protected Initialize hook does nothing.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

[ComVisible(true)]
public class HostControl : UserControl
{
    protected void Initialize()
    {
    }
}
