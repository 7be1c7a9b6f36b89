/*
 * Shows a StringSummary's Primary and Secondary values as two text labels. ShowStatus also
 * recolours the scale bar and moves the current label so its right edge sits 7 pixels inside the
 * panel's right edge.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class ValueLabelPanel : UserControl
{
	private IContainer components;

	private Panel panelChart;

	private Panel scaleBar;

	private Label valueLabel;

	private Label currentLabel;

	private Label footerLabel;

	public ValueLabelPanel()
	{
		this.InitializeComponent();
		base.AutoScaleMode = AutoScaleMode.None;
		base.Dock = DockStyle.Fill;
	}

	/// <summary>
	/// Call only after construction, because the labels exist only once InitializeComponent has
	/// run.
	/// </summary>
	public void ShowStatus(StringSummary status)
	{
		this.scaleBar.BackColor = Color.FromArgb(-16777025);
		this.currentLabel.Text = "Current: " + status.Secondary.ToString();
		this.currentLabel.Left = panelChart.Width - currentLabel.Width - 7;
		this.valueLabel.Text = "Value: " + status.Primary.ToString();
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
		this.valueLabel = new System.Windows.Forms.Label();
		this.scaleBar = new System.Windows.Forms.Panel();
		this.currentLabel = new System.Windows.Forms.Label();
		this.footerLabel = new System.Windows.Forms.Label();
		this.panelChart.SuspendLayout();
		this.SuspendLayout();
		this.panelChart.BackColor = System.Drawing.SystemColors.Control;
		this.panelChart.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.panelChart.Controls.Add(this.footerLabel);
		this.panelChart.Controls.Add(this.scaleBar);
		this.panelChart.Controls.Add(this.valueLabel);
		this.panelChart.Controls.Add(this.currentLabel);
		this.panelChart.Dock = System.Windows.Forms.DockStyle.Fill;
		this.panelChart.Location = new System.Drawing.Point(0, 0);
		this.panelChart.Name = "panelChart";
		this.panelChart.Size = new System.Drawing.Size(449, 148);
		this.panelChart.TabIndex = 168;
		this.valueLabel.AutoSize = true;
		this.valueLabel.ForeColor = System.Drawing.Color.Black;
		this.valueLabel.Location = new System.Drawing.Point(8, 45);
		this.valueLabel.Name = "26";
		this.valueLabel.Size = new System.Drawing.Size(107, 31);
		this.valueLabel.TabIndex = 4;
		this.valueLabel.Text = "Value:";
		this.scaleBar.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		this.scaleBar.BackColor = System.Drawing.SystemColors.Control;
		this.scaleBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.scaleBar.Location = new System.Drawing.Point(45, 113);
		this.scaleBar.Name = "32";
		this.scaleBar.Size = new System.Drawing.Size(522, 7);
		this.scaleBar.TabIndex = 1;
		this.currentLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
		this.currentLabel.ForeColor = System.Drawing.Color.Black;
		this.currentLabel.Location = new System.Drawing.Point(256, 45);
		this.currentLabel.Name = "143";
		this.currentLabel.Size = new System.Drawing.Size(500, 31);
		this.currentLabel.TabIndex = 7;
		this.currentLabel.Text = "Current:";
		this.currentLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		this.footerLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
		this.footerLabel.AutoSize = true;
		this.footerLabel.ForeColor = System.Drawing.Color.Black;
		this.footerLabel.Location = new System.Drawing.Point(142, 133);
		this.footerLabel.Name = "44";
		this.footerLabel.Size = new System.Drawing.Size(111, 31);
		this.footerLabel.TabIndex = 375;
		this.footerLabel.Text = "gmail.com <> =)";
		this.footerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.AutoScaleDimensions = new System.Drawing.SizeF(7f, 8f);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.panelChart);
		this.ForeColor = System.Drawing.Color.Black;
		this.Name = "IntervalChart";
		this.Size = new System.Drawing.Size(449, 148);
		this.panelChart.ResumeLayout(false);
		this.panelChart.PerformLayout();
		this.ResumeLayout(false);
	}
}
