/*
 * Shows a MetricSummary as text labels plus two markers placed along a horizontal scale bar. The
 * constructor builds the controls inside panelChart. ShowReading then fills the labels and moves
 * each marker to its value's fraction of the Primary-to-Secondary span times the bar width. Each
 * marker's label goes on whichever side of the marker keeps it inside the panel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class RangeGaugePanel : UserControl
{
	private IContainer components;

	private Panel panelChart;

	private Panel maxMarker;

	private Panel upperQuartileMarker;

	private Panel scaleBar;

	private Label avgLabel;

	private Label lowerQuartileLabel;

	private Label minLabel;

	private Label stdevLabel;

	private Label maxLabel;

	private Label upperQuartileLabel;

	public RangeGaugePanel()
	{
		this.InitializeComponent();
		base.Dock = DockStyle.Fill;
		base.AutoScaleMode = AutoScaleMode.None;
	}

	public void ShowReading(MetricSummary reading)
	{
		double num = 0.0;
		this.scaleBar.BackColor = Color.FromArgb(-16776961);
		this.maxLabel.Text = "Max: " + reading.Ratio.ToString("#,#");
		this.minLabel.Text = "Min: " + reading.Third.ToString("#,#");
		this.avgLabel.Text = "AVG: " + reading.Primary.ToString("#,#");
		this.stdevLabel.Text = "STDEV: " + reading.Secondary.ToString("#,#");
		// Fraction of the Primary-to-Secondary span reached by Ratio: Ratio 30, Primary 10 and
		// Secondary 50 give 0.5, which on a 522-pixel bar puts the marker 261 pixels right of the
		// bar's left edge.
		num = (reading.Ratio - reading.Primary) / (reading.Secondary - reading.Primary);
		this.stdevLabel.Left = panelChart.Width - stdevLabel.Width - 7;
		this.lowerQuartileLabel.Text = "25%: " + reading.First.ToString("#,#");
		this.upperQuartileLabel.Text = "75%: " + reading.Second.ToString("#,#");
		// Equal Primary and Secondary make the division NaN or infinite, so the marker falls back
		// to a quarter of the bar.
		if (double.IsNaN(num) || double.IsInfinity(num))
		{
			num = 0.25;
		}
		this.maxMarker.Left = this.scaleBar.Left + Convert.ToInt32(num * (double)this.scaleBar.Width);
		// Past the bar's end, the bar's left offset is taken back out.
		if (num > 1.0)
		{
			this.maxMarker.Left -= this.scaleBar.Left;
		}
		if (this.maxMarker.Left > panelChart.Width - this.maxLabel.Width)
		{
			this.maxLabel.Left = this.maxMarker.Left - this.maxLabel.Width;
		}
		else
		{
			this.maxLabel.Left = this.maxMarker.Right;
		}
		double num2 = (reading.Second - reading.Primary) / (reading.Secondary - reading.Primary);
		if (double.IsNaN(num2) || double.IsInfinity(num2))
		{
			num2 = 0.25;
		}
		this.upperQuartileMarker.Left = this.scaleBar.Left + Convert.ToInt32(num2 * (double)this.scaleBar.Width);
		if (num2 > 1.0)
		{
			this.upperQuartileMarker.Left -= this.scaleBar.Left;
		}
		if (this.upperQuartileMarker.Left > panelChart.Width - this.upperQuartileLabel.Width)
		{
			this.upperQuartileLabel.Left = this.upperQuartileMarker.Left - this.upperQuartileLabel.Width;
		}
		else
		{
			this.upperQuartileLabel.Left = this.upperQuartileMarker.Right;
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

	private void InitializeComponent()
	{
		this.panelChart = new System.Windows.Forms.Panel();
		this.maxMarker = new System.Windows.Forms.Panel();
		this.upperQuartileMarker = new System.Windows.Forms.Panel();
		this.scaleBar = new System.Windows.Forms.Panel();
		this.avgLabel = new System.Windows.Forms.Label();
		this.lowerQuartileLabel = new System.Windows.Forms.Label();
		this.minLabel = new System.Windows.Forms.Label();
		this.stdevLabel = new System.Windows.Forms.Label();
		this.maxLabel = new System.Windows.Forms.Label();
		this.upperQuartileLabel = new System.Windows.Forms.Label();
		this.panelChart.SuspendLayout();
		this.SuspendLayout();
		this.panelChart.BackColor = System.Drawing.SystemColors.Control;
		this.panelChart.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.panelChart.Controls.Add(this.maxMarker);
		this.panelChart.Controls.Add(this.upperQuartileMarker);
		this.panelChart.Controls.Add(this.scaleBar);
		this.panelChart.Controls.Add(this.avgLabel);
		this.panelChart.Controls.Add(this.lowerQuartileLabel);
		this.panelChart.Controls.Add(this.minLabel);
		this.panelChart.Controls.Add(this.stdevLabel);
		this.panelChart.Controls.Add(this.maxLabel);
		this.panelChart.Controls.Add(this.upperQuartileLabel);
		this.panelChart.Dock = System.Windows.Forms.DockStyle.Fill;
		this.panelChart.Location = new System.Drawing.Point(0, 0);
		this.panelChart.Name = "panelChart";
		this.panelChart.Size = new System.Drawing.Size(449, 284);
		this.panelChart.TabIndex = 128;
		this.maxMarker.BackColor = System.Drawing.Color.Green;
		this.maxMarker.Location = new System.Drawing.Point(372, 261);
		this.maxMarker.Name = "330";
		this.maxMarker.Size = new System.Drawing.Size(4, 27);
		this.maxMarker.TabIndex = 510;
		this.upperQuartileMarker.BackColor = System.Drawing.Color.FromArgb(0, 127, 128);
		this.upperQuartileMarker.ForeColor = System.Drawing.SystemColors.ControlText;
		this.upperQuartileMarker.Location = new System.Drawing.Point(372, 264);
		this.upperQuartileMarker.Name = "95";
		this.upperQuartileMarker.Size = new System.Drawing.Size(4, 27);
		this.upperQuartileMarker.TabIndex = 118;
		this.scaleBar.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		this.scaleBar.BackColor = System.Drawing.SystemColors.Control;
		this.scaleBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.scaleBar.Location = new System.Drawing.Point(45, 199);
		this.scaleBar.Name = "73";
		this.scaleBar.Size = new System.Drawing.Size(522, 7);
		this.scaleBar.TabIndex = 1;
		this.avgLabel.AutoSize = true;
		this.avgLabel.ForeColor = System.Drawing.Color.Black;
		this.avgLabel.Location = new System.Drawing.Point(8, 45);
		this.avgLabel.Name = "122";
		this.avgLabel.Size = new System.Drawing.Size(107, 31);
		this.avgLabel.TabIndex = 4;
		this.avgLabel.Text = "AVG:";
		this.lowerQuartileLabel.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		this.lowerQuartileLabel.AutoEllipsis = true;
		this.lowerQuartileLabel.ForeColor = System.Drawing.Color.Black;
		this.lowerQuartileLabel.Location = new System.Drawing.Point(8, 98);
		this.lowerQuartileLabel.Name = "71";
		this.lowerQuartileLabel.Size = new System.Drawing.Size(523, 31);
		this.lowerQuartileLabel.TabIndex = 169;
		this.lowerQuartileLabel.Text = "25%";
		this.minLabel.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		this.minLabel.AutoEllipsis = true;
		this.minLabel.ForeColor = System.Drawing.Color.Black;
		this.minLabel.Location = new System.Drawing.Point(8, 109);
		this.minLabel.Name = "216";
		this.minLabel.Size = new System.Drawing.Size(523, 31);
		this.minLabel.TabIndex = 165;
		this.minLabel.Text = "75%:";
		this.stdevLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
		this.stdevLabel.ForeColor = System.Drawing.Color.Black;
		this.stdevLabel.Location = new System.Drawing.Point(256, 45);
		this.stdevLabel.Name = "41";
		this.stdevLabel.Size = new System.Drawing.Size(500, 31);
		this.stdevLabel.TabIndex = 7;
		this.stdevLabel.Text = "STDEV:";
		this.stdevLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		this.maxLabel.AutoSize = true;
		this.maxLabel.BackColor = System.Drawing.SystemColors.Control;
		this.maxLabel.ForeColor = System.Drawing.Color.Green;
		this.maxLabel.Location = new System.Drawing.Point(8, 240);
		this.maxLabel.Name = "40";
		this.maxLabel.Size = new System.Drawing.Size(243, 31);
		this.maxLabel.TabIndex = 44;
		this.maxLabel.Text = "Max: 11,111,111,111";
		this.upperQuartileLabel.AutoSize = true;
		this.upperQuartileLabel.ForeColor = System.Drawing.Color.FromArgb(0, 127, 128);
		this.upperQuartileLabel.Location = new System.Drawing.Point(8, 264);
		this.upperQuartileLabel.Name = "185";
		this.upperQuartileLabel.Size = new System.Drawing.Size(294, 31);
		this.upperQuartileLabel.TabIndex = 33;
		this.upperQuartileLabel.Text = "Min: 11,111,111,111";
		this.AutoScaleDimensions = new System.Drawing.SizeF(7f, 8f);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.panelChart);
		this.Name = "ExtremeChart";
		this.Size = new System.Drawing.Size(449, 284);
		this.panelChart.ResumeLayout(false);
		this.panelChart.PerformLayout();
		this.ResumeLayout(false);
	}
}
