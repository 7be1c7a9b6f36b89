/*
 * Shows a countdown and a message in a form that closes itself when the count runs out or its
 * button is clicked. The constructor seeds _remaining and the label. OnShown starts a Timer, and
 * each tick subtracts that timer's interval from _remaining. The label shows _remaining divided by
 * the interval.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
#pragma warning disable 1591

public class CountdownForm : Form
{
	/// <summary>
	/// Both constructors reach the two-argument one, which overwrites this initial value.
	/// </summary>
	private int _remaining = ResourceTables.GetInt(420);

	private bool _option;

	private IContainer components;

	private Panel mainPanel;

	private Label countdownLabel;

	private Label messageLabel;

	private Button closeButton;

	private Panel accentPanel;

	public CountdownForm(int countDown)
		: this(countDown, ResourceTables.GetInt(0) != 0)
	{
	}

	public CountdownForm(int countDown, bool option)
	{
		_option = option;
		_remaining = countDown;
		InitializeComponent();
		countdownLabel.Text = string.Format(StringTable.GetString(72141), _remaining / ResourceTables.GetInt(223));
	}

	protected override bool ShowWithoutActivation => ResourceTables.GetInt(1) != 0;

	private void InitializeComponent()
	{
		mainPanel = new global::System.Windows.Forms.Panel();
		closeButton = new global::System.Windows.Forms.Button();
		countdownLabel = new global::System.Windows.Forms.Label();
		accentPanel = new global::System.Windows.Forms.Panel();
		messageLabel = new global::System.Windows.Forms.Label();
		mainPanel.SuspendLayout();
		SuspendLayout();
		mainPanel.BackColor = global::System.Drawing.Color.White;
		mainPanel.BorderStyle = (global::System.Windows.Forms.BorderStyle)ResourceTables.GetInt(1);
		mainPanel.Controls.Add(closeButton);
		mainPanel.Controls.Add(countdownLabel);
		mainPanel.Controls.Add(accentPanel);
		mainPanel.Controls.Add(messageLabel);
		mainPanel.Dock = (global::System.Windows.Forms.DockStyle)ResourceTables.GetInt(25);
		mainPanel.Location = new global::System.Drawing.Point(ResourceTables.GetInt(0), ResourceTables.GetInt(0));
		mainPanel.Name = StringTable.GetString(72351);
		mainPanel.Size = new global::System.Drawing.Size(ResourceTables.GetInt(390), ResourceTables.GetInt(284));
		mainPanel.TabIndex = ResourceTables.GetInt(0);
		mainPanel.MouseDown += new global::System.Windows.Forms.MouseEventHandler(OnDragMouseDown);
		closeButton.Anchor = (global::System.Windows.Forms.AnchorStyles)ResourceTables.GetInt(52);
		closeButton.BackColor = global::System.Drawing.Color.WhiteSmoke;
		closeButton.Location = new global::System.Drawing.Point(ResourceTables.GetInt(461), ResourceTables.GetInt(4));
		closeButton.Name = StringTable.GetString(72264);
		closeButton.Size = new global::System.Drawing.Size(ResourceTables.GetInt(50), ResourceTables.GetInt(50));
		closeButton.TabIndex = ResourceTables.GetInt(0);
		closeButton.BackgroundImage = global::SSMSToolsPackFeatures.Properties.Resources.LoadBitmap3();
		closeButton.BackgroundImageLayout = (global::System.Windows.Forms.ImageLayout)ResourceTables.GetInt(4);
		closeButton.FlatAppearance.BorderSize = ResourceTables.GetInt(0);
		closeButton.FlatStyle = (global::System.Windows.Forms.FlatStyle)ResourceTables.GetInt(0);
		closeButton.UseVisualStyleBackColor = ResourceTables.GetInt(0) != 0;
		closeButton.Click += new global::System.EventHandler(OnCloseClick);
		countdownLabel.BackColor = global::System.Drawing.Color.WhiteSmoke;
		countdownLabel.Dock = (global::System.Windows.Forms.DockStyle)ResourceTables.GetInt(1);
		countdownLabel.ForeColor = global::System.Drawing.Color.Black;
		countdownLabel.Location = new global::System.Drawing.Point(ResourceTables.GetInt(0), ResourceTables.GetInt(0));
		countdownLabel.Name = StringTable.GetString(72371);
		countdownLabel.Size = new global::System.Drawing.Size(ResourceTables.GetInt(112), ResourceTables.GetInt(122));
		countdownLabel.TabIndex = ResourceTables.GetInt(4);
		countdownLabel.Text = StringTable.GetString(72277);
		countdownLabel.TextAlign = (global::System.Drawing.ContentAlignment)ResourceTables.GetInt(43);
		countdownLabel.MouseDown += new global::System.Windows.Forms.MouseEventHandler(OnDragMouseDown);
		accentPanel.BackColor = global::System.Drawing.Color.FromArgb(ResourceTables.GetInt(0), ResourceTables.GetInt(127), ResourceTables.GetInt(128));
		accentPanel.Location = new global::System.Drawing.Point(ResourceTables.GetInt(0), ResourceTables.GetInt(374));
		accentPanel.Name = StringTable.GetString(72315);
		accentPanel.Size = new global::System.Drawing.Size(ResourceTables.GetInt(112), ResourceTables.GetInt(25));
		accentPanel.TabIndex = ResourceTables.GetInt(8);
		accentPanel.Dock = (global::System.Windows.Forms.DockStyle)ResourceTables.GetInt(4);
		accentPanel.MouseDown += new global::System.Windows.Forms.MouseEventHandler(OnDragMouseDown);
		messageLabel.Anchor = (global::System.Windows.Forms.AnchorStyles)ResourceTables.GetInt(27);
		messageLabel.AutoSize = ResourceTables.GetInt(1) != 0;
		messageLabel.BackColor = global::System.Drawing.Color.White;
		messageLabel.Font = new global::System.Drawing.Font(StringTable.GetString(72324), ResourceTables.GetFloat(6), (global::System.Drawing.FontStyle)ResourceTables.GetInt(0), (global::System.Drawing.GraphicsUnit)ResourceTables.GetInt(8), (byte)ResourceTables.GetInt(0));
		messageLabel.ForeColor = global::System.Drawing.Color.DarkRed;
		messageLabel.Location = new global::System.Drawing.Point(ResourceTables.GetInt(27), ResourceTables.GetInt(186));
		messageLabel.Name = StringTable.GetString(72288);
		messageLabel.Size = new global::System.Drawing.Size(ResourceTables.GetInt(66), ResourceTables.GetInt(31));
		messageLabel.TabIndex = ResourceTables.GetInt(1);
		messageLabel.Text = StringTable.GetString(72201);
		messageLabel.TextAlign = (global::System.Drawing.ContentAlignment)ResourceTables.GetInt(30);
		messageLabel.MaximumSize = new global::System.Drawing.Size(ResourceTables.GetInt(540), ResourceTables.GetInt(0));
		messageLabel.MouseDown += new global::System.Windows.Forms.MouseEventHandler(OnDragMouseDown);
		base.AutoScaleDimensions = new global::System.Drawing.SizeF(ResourceTables.GetFloat(7), ResourceTables.GetFloat(8));
		base.AutoScaleMode = (global::System.Windows.Forms.AutoScaleMode)ResourceTables.GetInt(1);
		base.ClientSize = new global::System.Drawing.Size(ResourceTables.GetInt(390), ResourceTables.GetInt(284));
		base.Controls.Add(mainPanel);
		base.FormBorderStyle = (global::System.Windows.Forms.FormBorderStyle)ResourceTables.GetInt(0);
		base.Name = StringTable.GetString(72358);
		base.ShowIcon = ResourceTables.GetInt(0) != 0;
		base.ShowInTaskbar = ResourceTables.GetInt(0) != 0;
		base.StartPosition = (global::System.Windows.Forms.FormStartPosition)ResourceTables.GetInt(1);
		base.Text = StringTable.GetString(72217);
		base.Shown += new global::System.EventHandler(OnShown);
		mainPanel.ResumeLayout(ResourceTables.GetInt(0) != 0);
		mainPanel.PerformLayout();
		ResumeLayout(ResourceTables.GetInt(0) != 0);
	}

	private void OnDragMouseDown(object sender, MouseEventArgs e)
	{
		if ((int)e.Button == ResourceTables.GetInt(215))
		{
			global::NativeMethods.ReleaseCapture();
			global::NativeMethods.SendMessage(Handle, ResourceTables.GetInt(144), ResourceTables.GetInt(4), ResourceTables.GetInt(0));
		}
	}

	public void SetMessage(string message)
	{
		messageLabel.Text = message;
		// Height follows the message's bottom edge plus a margin, capped at a fixed maximum.
		Height = Math.Min(messageLabel.Top + messageLabel.Height + ResourceTables.GetInt(22), ResourceTables.GetInt(569));
		// Math.Max is outermost, so the minimum width wins if it exceeds the cap.
		Width = Math.Max(Math.Min(messageLabel.Width + ResourceTables.GetInt(61), ResourceTables.GetInt(288)), ResourceTables.GetInt(390));
	}

	private void OnCloseClick(object sender, EventArgs e)
	{
		Close();
	}

	private void OnShown(object sender, EventArgs e)
	{
		global::System.Windows.Forms.Timer timer = new global::System.Windows.Forms.Timer();
		timer.Interval = ResourceTables.GetInt(223);
		timer.Tick += OnTimerTick;
		timer.Enabled = ResourceTables.GetInt(1) != 0;
		timer.Start();
		// The timer lives only in this handler, so it is disposed when the form closes.
		FormClosed += (s, args) => timer.Dispose();
	}

	private void OnTimerTick(object sender, EventArgs e)
	{
		_remaining -= ResourceTables.GetInt(223);
		// Integer division truncates, so the label shows whole intervals remaining.
		countdownLabel.Text = string.Format(StringTable.GetString(72231), _remaining / ResourceTables.GetInt(223));
		if (_remaining <= ResourceTables.GetInt(0))
		{
			(sender as global::System.Windows.Forms.Timer)?.Stop();
			Close();
		}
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
