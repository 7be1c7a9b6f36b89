/*
 * Hosts a single panel that lets the user pick a scale value, either by dragging across it or by
 * stepping through a list. The fields hold the marker position, the step list with its index, the
 * mode, and the subscribed handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

internal sealed partial class ImageViewer : UserControl
{
	private bool isMouseDown;
	private int mouseLastDownX;
	private IList<double> lengthSteps;
	private int lengthStepsIndex;
	private bool isDrawingLastDown;
	private EventHandler<RoundedValueEventArgs> scaleChanged;
	private double stringWidthPercent;
	private int currentState;

	private IContainer components;
	private Panel panelWidth;
	private ToolTip tipStringSize;

	internal ImageViewer()
	{
		InitializeComponent();
		// The scale field still holds its default of zero at this point, so the marker position
		// starts at zero.
		mouseLastDownX = Convert.ToInt32(panelWidth.Width * GetScale());
		SetMode(ArrayDataAccess.GetIntElement(1));
		isMouseDown = ArrayDataAccess.GetIntElement(0) != 0;
		InitializeSteps();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
}
