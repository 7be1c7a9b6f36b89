/*
 * Shows one statistics snapshot as text labels, plus two thin marker panels placed along a
 * horizontal bar panel. The constructor builds the child controls once. UpdateProgress then
 * rewrites the label texts and moves each marker to where its value falls between
 * stats.Counts.Value and stats.Secondary.Value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class ProgressView : UserControl
{
	private IContainer components;

	private Panel mainPanel;

	private Panel usedMarker;

	private Panel weightMarker;

	private Panel progressBar;

	private Label primaryLabel;

	private Label secondaryLabel;

	private Label usedLabel;

	private Label freeLabel;

	private Label maxValueLabel;

	private Label currentValueLabel;

	public ProgressView()
	{
		InitializeComponent();
		Dock = DockStyle.Fill;
		// This runs after InitializeComponent, so it replaces the Font scaling mode set there.
		AutoScaleMode = AutoScaleMode.None;
	}

	public void UpdateProgress(RangeStats stats)
	{
		FrequencyTable<string> table = stats;
		progressBar.BackColor = Color.FromArgb(176, 196, 222);
		currentValueLabel.Text = $"Prediction Buffer Size: {stats.Counts.Value} / {stats.Counts.Key}";
		// A string longer than 100 characters is cut to its first 100; a shorter one is kept
		// whole.
		string text = table.Primary.Substring(0, Math.Min(table.Primary.Length, 100));
		string text2 = table.Secondary.Substring(0, Math.Min(table.Secondary.Length, 100));
		maxValueLabel.Text = $"Max Memory: {stats.Secondary.Value} (used: {stats.Secondary.Key})";
		maxValueLabel.Left = mainPanel.Width - maxValueLabel.Width - 7;
		primaryLabel.Text = "Operations since startup: " + text;
		secondaryLabel.Text = "# operations since the beginning: " + text2;
		usedLabel.Text = "gc used : " + stats.Third.ToString("N0");
		freeLabel.Text = "free: " + stats.Weight.ToString("N0");
		// Third 30, lower bound 10 and upper bound 50 give 20/40 = 0.5, so on a 522-pixel bar the
		// marker sits 261 pixels right of the bar's left edge. An empty range gives NaN or
		// infinity, which is reset to 0.
		double num = (stats.Third - stats.Counts.Value) / (double)(stats.Secondary.Value - stats.Counts.Value);
		if (double.IsNaN(num) || double.IsInfinity(num))
		{
			num = 0.0;
		}
		usedMarker.Left = progressBar.Left + Convert.ToInt32(num * (double)progressBar.Width);
		// Past the upper bound, the bar's left offset is taken back off the marker position.
		if (num > 1.0)
		{
			usedMarker.Left -= progressBar.Left;
		}
		// If the label would not fit right of the marker, it moves to the marker's left side.
		if (usedMarker.Left > mainPanel.Width - usedLabel.Width)
		{
			usedLabel.Left = usedMarker.Left - usedLabel.Width;
		}
		else
		{
			usedLabel.Left = usedMarker.Right;
		}
		// This repeats the same placement for the second marker and its label, using stats.Weight.
		num = (stats.Weight - stats.Counts.Value) / (double)(stats.Secondary.Value - stats.Counts.Value);
		if (double.IsNaN(num) || double.IsInfinity(num))
		{
			num = 0.0;
		}
		weightMarker.Left = progressBar.Left + Convert.ToInt32(num * (double)progressBar.Width);
		if (num > 1.0)
		{
			weightMarker.Left -= progressBar.Left;
		}
		if (weightMarker.Left > mainPanel.Width - freeLabel.Width)
		{
			freeLabel.Left = weightMarker.Left - freeLabel.Width;
		}
		else
		{
			freeLabel.Left = weightMarker.Right;
		}
	}

	protected override void Dispose(bool disposing)
	{
		bool flag = disposing;
		while (flag && components != null)
		{
			components.Dispose();
			break;
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		mainPanel = new System.Windows.Forms.Panel();
		maxValueLabel = new System.Windows.Forms.Label();
		currentValueLabel = new System.Windows.Forms.Label();
		usedMarker = new System.Windows.Forms.Panel();
		weightMarker = new System.Windows.Forms.Panel();
		progressBar = new System.Windows.Forms.Panel();
		primaryLabel = new System.Windows.Forms.Label();
		secondaryLabel = new System.Windows.Forms.Label();
		usedLabel = new System.Windows.Forms.Label();
		freeLabel = new System.Windows.Forms.Label();
		this.mainPanel.SuspendLayout();
		SuspendLayout();
		this.mainPanel.BackColor = System.Drawing.SystemColors.Control;
		this.mainPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.mainPanel.Controls.Add(maxValueLabel);
		this.mainPanel.Controls.Add(currentValueLabel);
		this.mainPanel.Controls.Add(usedMarker);
		this.mainPanel.Controls.Add(weightMarker);
		this.mainPanel.Controls.Add(progressBar);
		this.mainPanel.Controls.Add(primaryLabel);
		this.mainPanel.Controls.Add(secondaryLabel);
		this.mainPanel.Controls.Add(usedLabel);
		this.mainPanel.Controls.Add(freeLabel);
		this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.mainPanel.Location = new System.Drawing.Point(0, 0);
		this.mainPanel.Name = "MemCheckPanel";
		this.mainPanel.Size = new System.Drawing.Size(449, 284);
		this.mainPanel.TabIndex = 0;
		maxValueLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		maxValueLabel.ForeColor = System.Drawing.Color.Black;
		maxValueLabel.Location = new System.Drawing.Point(256, 45);
		maxValueLabel.Name = "MaxValueLabel";
		maxValueLabel.Size = new System.Drawing.Size(500, 31);
		maxValueLabel.TabIndex = 40;
		maxValueLabel.Text = "Max Memory: 84 GB (used: 2 GB)";
		maxValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		currentValueLabel.AutoSize = true;
		currentValueLabel.ForeColor = System.Drawing.Color.Black;
		currentValueLabel.Location = new System.Drawing.Point(8, 45);
		currentValueLabel.Name = "CurValueLabel";
		currentValueLabel.Size = new System.Drawing.Size(374, 31);
		currentValueLabel.TabIndex = 342;
		currentValueLabel.Text = "Prediction Buffer Size: 2 GB / 84 GB";
		usedMarker.BackColor = System.Drawing.Color.Green;
		usedMarker.Location = new System.Drawing.Point(438, 261);
		usedMarker.Name = "rectBufferUsed";
		usedMarker.Size = new System.Drawing.Size(4, 27);
		usedMarker.TabIndex = 510;
		weightMarker.BackColor = System.Drawing.Color.FromArgb(0, 127, 128);
		weightMarker.ForeColor = System.Drawing.SystemColors.ControlText;
		weightMarker.Location = new System.Drawing.Point(438, 264);
		weightMarker.Name = "rectRecentLargestObjectHeapSize";
		weightMarker.Size = new System.Drawing.Size(4, 27);
		weightMarker.TabIndex = 118;
		progressBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		progressBar.BackColor = System.Drawing.SystemColors.Control;
		progressBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		progressBar.Location = new System.Drawing.Point(45, 199);
		progressBar.Name = "memprogressbar";
		progressBar.Size = new System.Drawing.Size(522, 7);
		progressBar.TabIndex = 1;
		primaryLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		primaryLabel.AutoEllipsis = true;
		primaryLabel.ForeColor = System.Drawing.Color.Black;
		primaryLabel.Location = new System.Drawing.Point(8, 98);
		primaryLabel.Name = "noperationsforfm";
		primaryLabel.Size = new System.Drawing.Size(523, 31);
		primaryLabel.TabIndex = 4;
		primaryLabel.Text = "No operations since Flash Memory Optimizer startup";
		secondaryLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		secondaryLabel.AutoEllipsis = true;
		secondaryLabel.ForeColor = System.Drawing.Color.Black;
		secondaryLabel.Location = new System.Drawing.Point(8, 109);
		secondaryLabel.Name = "operationsfrombeginning";
		secondaryLabel.Size = new System.Drawing.Size(523, 31);
		secondaryLabel.TabIndex = 7;
		secondaryLabel.Text = "# operations since the beginning: 84,245,225";
		usedLabel.AutoSize = true;
		usedLabel.BackColor = System.Drawing.SystemColors.Control;
		usedLabel.ForeColor = System.Drawing.Color.Green;
		usedLabel.Location = new System.Drawing.Point(8, 240);
		usedLabel.Name = "USED";
		usedLabel.Size = new System.Drawing.Size(93, 31);
		usedLabel.TabIndex = 44;
		usedLabel.Text = "gc used : 5%";
		freeLabel.AutoSize = true;
		freeLabel.ForeColor = System.Drawing.Color.FromArgb(0, 127, 128);
		freeLabel.Location = new System.Drawing.Point(8, 264);
		freeLabel.Name = "FREE";
		freeLabel.Size = new System.Drawing.Size(70, 31);
		freeLabel.TabIndex = 33;
		freeLabel.Text = "free: 42%";
		base.AutoScaleDimensions = new System.Drawing.SizeF(7f, 8f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.Controls.Add(mainPanel);
		base.Name = "MemoryMonitor";
		base.Size = new System.Drawing.Size(449, 284);
		this.mainPanel.ResumeLayout(false);
		this.mainPanel.PerformLayout();
		ResumeLayout(false);
	}
}
