/*
 * Shows a bordered, draggable box with a one-line message in a gray title strip above a scrollable
 * list of items sorted by ascending price. SetMessage sets the title text, and LayoutItems fills
 * the list and sizes the box.
 */
using SSMSToolsPackFeatures.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal sealed class FloatingTip : UserControl
{
	private Point dragStart;

	private Panel listPanel;

	private Panel titlePanel;

	private Button closeButton;

	private ToolTip toolTip;

	private IContainer components;

	private Label queryLabel;

	public FloatingTip()
	{
		InitializeComponent();
		ResizeRedraw = true;
	}

	public void SetMessage(string message)
	{
		// Line breaks become spaces so the text fits one line; the tooltip shows the full text
		// when the label cuts it short.
		queryLabel.Text = message.Replace('\n', ' ').Replace('\r', ' ');
		toolTip.SetToolTip(queryLabel, queryLabel.Text);
	}

	public void LayoutItems(IList<ProductItem> items)
	{
		listPanel.Controls.Clear();
		// Height starts at the title height plus 4 and grows by each row's height, e.g. 87 + 4 +
		// three 40-pixel rows = 211; the 215 cap makes longer lists scroll.
		int height = titlePanel.Height + 4;
		foreach (ProductItem current in items.OrderBy(new Func<ProductItem, double>(v => v.GetPrice())))
		{
			ScoreIndicator indicator = new ScoreIndicator(current.GetPrice(), current.GetName(), current.GetCode());
			indicator.Dock = DockStyle.Top;
			listPanel.Controls.Add(indicator);
			height += indicator.Height;
		}
		Height = Math.Min(height, 215);
	}

	public void Dismiss()
	{
		Hide();
		// The box is disposed after hiding, so it can't be shown again.
		base.Dispose();
	}

	private void InitializeComponent()
	{
		components = new Container();
		listPanel = new Panel();
		titlePanel = new Panel();
		closeButton = new Button();
		queryLabel = new Label();
		toolTip = new ToolTip(components);
		titlePanel.SuspendLayout();
		SuspendLayout();

		listPanel.AutoScroll = true;
		listPanel.BackColor = SystemColors.Control;
		listPanel.Dock = DockStyle.Fill;
		listPanel.Location = new Point(0, 87);
		listPanel.Name = "pnlList";
		listPanel.Size = new Size(322, 323);
		listPanel.TabIndex = 18;
		titlePanel.BackColor = Color.LightGray;
		titlePanel.Controls.Add(closeButton);
		titlePanel.Controls.Add(queryLabel);
		titlePanel.Dock = DockStyle.Top;
		titlePanel.Location = new Point(0, 0);
		titlePanel.Name = "pnlTitle";
		titlePanel.Size = new Size(322, 87);
		titlePanel.TabIndex = 4;
		titlePanel.MouseDown += new MouseEventHandler(OnDragMouseDown);
		titlePanel.MouseMove += new MouseEventHandler(OnDragMouseMove);
		closeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		closeButton.BackColor = Color.White;
		closeButton.FlatAppearance.BorderSize = 0;
		closeButton.FlatStyle = FlatStyle.Flat;
		closeButton.Image = Resources.CloseImage();
		closeButton.Location = new Point(298, 4);
		closeButton.Name = "btnClose";
		closeButton.Size = new Size(20, 20);
		closeButton.TabIndex = 0;
		closeButton.UseVisualStyleBackColor = false;
		closeButton.Click += new EventHandler(OnCloseClick);
		queryLabel.Anchor = AnchorStyles.Bottom;
		queryLabel.AutoEllipsis = true;
		queryLabel.ForeColor = SystemColors.ControlText;
		queryLabel.Location = new Point(1, 18);
		queryLabel.Name = "lblQuery";
		queryLabel.Size = new Size(137, 21);
		queryLabel.TabIndex = 1;
		queryLabel.Text = "SELECT * \r\n    FROM [FreightForward].[Schema].[TESTthingy]";
		queryLabel.TextAlign = ContentAlignment.TopCenter;
		queryLabel.MouseDown += new MouseEventHandler(OnDragMouseDown);
		queryLabel.MouseMove += new MouseEventHandler(OnDragMouseMove);
		BackColor = Color.White;
		BorderStyle = BorderStyle.FixedSingle;
		Controls.Add(listPanel);
		Controls.Add(titlePanel);
		Font = new Font("Geneva", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		Name = "WhoIsActiveMiniGraphUserControl";
		Size = new Size(322, 322);
		MouseDown += new MouseEventHandler(OnDragMouseDown);
		MouseMove += new MouseEventHandler(OnDragMouseMove);
		titlePanel.ResumeLayout(false);
		ResumeLayout(false);
	}

	private void OnDragMouseDown(object sender, MouseEventArgs e)
	{
		if (e.Button == MouseButtons.Left)
		{
			dragStart = e.Location;
		}
	}

	private void OnDragMouseMove(object sender, MouseEventArgs e)
	{
		if (e.Button == MouseButtons.Left)
		{
			// Adding the cursor's offset from the pressed point keeps the grabbed spot under the
			// cursor.
			Left = e.X + Left - dragStart.X;
			Top = e.Y + Top - dragStart.Y;
		}
	}

	private void OnCloseClick(object sender, EventArgs e)
	{
		Dismiss();
	}
}
