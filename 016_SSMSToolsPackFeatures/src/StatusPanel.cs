/*
 * A user control that shows a title and details in a read-only text box, and colors a side
 * indicator and top strip by the percentage given to the constructor. The constructor builds the
 * child controls first, then fills in the text, color and tooltip.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class StatusPanel : UserControl
{
	private IContainer components;
	private Panel indicatorPanel;
	private ToolTip toolTip;
	private RichTextBox messageTextBox;
	private Panel accentPanel;
	private Panel topSpacerPanel;
	private Panel contentPanel;

	public StatusPanel()
		: this(ConstantProvider.fq(3), "", "")
	{
	}

	public StatusPanel(double coveragePercentage, string coverageTitle, string coverageDetails)
	{
		Color color;
		// Must run first: it creates the controls set below, and its placeholder text is
		// overwritten next.
		InitializeComponent();
		messageTextBox.Text = coverageTitle + Environment.NewLine + Environment.NewLine + coverageDetails;
		color = Color.DarkRed;
		// Below the first threshold is green, from it up to the second is orange, and anything
		// else stays red.
		if (coveragePercentage < ConstantProvider.fq(7))
		{
			color = Color.DarkGreen;
		}
		else if (coveragePercentage >= ConstantProvider.fq(7) && coveragePercentage < ConstantProvider.fq(5))
		{
			color = Color.DarkOrange;
		}
		toolTip.SetToolTip(indicatorPanel, (coveragePercentage * ConstantProvider.fq(9)).ToString() + StringTable.fj(16998));
		accentPanel.BackColor = color;
		indicatorPanel.BackColor = color;
	}

	protected override void Dispose(bool disposing)
	{
		// The tooltip is created inside components, so this disposes it too.
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		components = new Container();
		indicatorPanel = new Panel();
		toolTip = new ToolTip(components);
		messageTextBox = new RichTextBox();
		accentPanel = new Panel();
		topSpacerPanel = new Panel();
		contentPanel = new Panel();
		contentPanel.SuspendLayout();
		SuspendLayout();
		indicatorPanel.BackColor = Color.Black;
		indicatorPanel.Dock = (DockStyle)ConstantProvider.fn(16);
		indicatorPanel.Location = new Point(ConstantProvider.fn(355), ConstantProvider.fn(1));
		indicatorPanel.Name = StringTable.fj(16996);
		indicatorPanel.Size = new Size(ConstantProvider.fn(46), ConstantProvider.fn(211));
		indicatorPanel.TabIndex = ConstantProvider.fn(45);
		toolTip.AutoPopDelay = ConstantProvider.fn(344);
		toolTip.InitialDelay = ConstantProvider.fn(70);
		toolTip.ReshowDelay = ConstantProvider.fn(68);
		messageTextBox.Anchor = (AnchorStyles)ConstantProvider.fn(35);
		messageTextBox.BackColor = Color.White;
		messageTextBox.BorderStyle = (BorderStyle)ConstantProvider.fn(0);
		messageTextBox.DetectUrls = ConstantProvider.fn(0) != 0;
		messageTextBox.Location = new Point(ConstantProvider.fn(0), ConstantProvider.fn(4));
		messageTextBox.Name = StringTable.fj(17014);
		messageTextBox.ReadOnly = ConstantProvider.fn(1) != 0;
		messageTextBox.Size = new Size(ConstantProvider.fn(355), ConstantProvider.fn(143));
		messageTextBox.TabIndex = ConstantProvider.fn(46);
		messageTextBox.Text = StringTable.fj(17089);
		accentPanel.BackColor = Color.Black;
		accentPanel.Dock = (DockStyle)ConstantProvider.fn(1);
		accentPanel.Location = new Point(ConstantProvider.fn(0), ConstantProvider.fn(0));
		accentPanel.Name = StringTable.fj(17070);
		accentPanel.Size = new Size(ConstantProvider.fn(355), ConstantProvider.fn(4));
		accentPanel.TabIndex = ConstantProvider.fn(46);
		topSpacerPanel.BackColor = Color.White;
		topSpacerPanel.Dock = (DockStyle)ConstantProvider.fn(1);
		topSpacerPanel.Location = new Point(ConstantProvider.fn(0), ConstantProvider.fn(0));
		topSpacerPanel.Name = StringTable.fj(17073);
		topSpacerPanel.Size = new Size(ConstantProvider.fn(356), ConstantProvider.fn(1));
		topSpacerPanel.TabIndex = ConstantProvider.fn(38);
		contentPanel.BackColor = SystemColors.Control;
		contentPanel.Controls.Add(messageTextBox);
		contentPanel.Controls.Add(accentPanel);
		contentPanel.Dock = (DockStyle)ConstantProvider.fn(22);
		contentPanel.Location = new Point(ConstantProvider.fn(0), ConstantProvider.fn(1));
		contentPanel.Name = StringTable.fj(17024);
		contentPanel.Size = new Size(ConstantProvider.fn(355), ConstantProvider.fn(211));
		contentPanel.TabIndex = ConstantProvider.fn(54);
		AutoScaleDimensions = new SizeF(ConstantProvider.fp(7), ConstantProvider.fp(8));
		AutoScaleMode = (AutoScaleMode)ConstantProvider.fn(1);
		BackColor = Color.White;
		Controls.Add(contentPanel);
		Controls.Add(indicatorPanel);
		Controls.Add(topSpacerPanel);
		Name = StringTable.fj(17033);
		Size = new Size(ConstantProvider.fn(356), ConstantProvider.fn(200));
		contentPanel.ResumeLayout(ConstantProvider.fn(0) != 0);
		ResumeLayout(ConstantProvider.fn(0) != 0);
	}
}
