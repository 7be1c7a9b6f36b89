/*
 * COM-visible user control with an empty constructor and a protected Setup hook that does nothing.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;

[ComVisible(true)]
public class BaseUserControl : System.Windows.Forms.UserControl
{

	protected void Setup()
	{
	}

	public BaseUserControl()
	{
	}
}
