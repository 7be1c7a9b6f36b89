/*
 * Sets the marker flag that the paint handler reads when the pointer enters and leaves the panel,
 * then repaints at once.
 */
using System;
using System.Windows.Forms;

internal sealed partial class ImageViewer
{
	private void panelWidth_MouseEnter(object sender, EventArgs e)
	{
		this.isDrawingLastDown = ArrayDataAccess.GetIntElement(1) != 0;
		this.Refresh();
	}

	private void panelWidth_MouseLeave(object sender, EventArgs e)
	{
		this.isDrawingLastDown = ArrayDataAccess.GetIntElement(0) != 0;
		this.Refresh();
	}
}
