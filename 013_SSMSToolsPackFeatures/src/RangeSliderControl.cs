/*
 * Draws two vertical markers on a horizontal track to show where two readings fall between a
 * minimum and a maximum, and writes text labels for four values of the reading. Each UpdateDisplay
 * call first takes the scale bounds from the summary and fills the labels. It then maps each
 * marked value to a fraction of the track width and moves that marker and its caption. Nothing is
 * kept between calls, so each update lays everything out again from the current sizes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class RangeSliderControl : System.Windows.Forms.UserControl
{

    #region Windows Form Designer generated code

    public RangeSliderControl()
    {
        this._InitializeComponent();

        // Add any initializing after the InitializeComponent() call
        this.Dock = System.Windows.Forms.DockStyle.Fill;
        // This runs after _InitializeComponent because the designer code sets AutoScaleMode to
        // Font, and setting None here turns off font-based rescaling of that layout.
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
    }
    // UserControl overrides dispose to clean up the component list.

    private System.Windows.Forms.Label uiSecondsLabel;
    private System.Windows.Forms.Label uiMillisecondsLabel;

    private System.Windows.Forms.Label uiSecondsText;
    private System.Windows.Forms.Label uiMillisecondsText;

    private System.Windows.Forms.Label uiMinimumLabel;
    private System.Windows.Forms.Label uiMaximumLabel;

    private System.Windows.Forms.Panel uiSubSecondPanel;
    private System.Windows.Forms.Panel uiTimeScalePanel;
    private System.Windows.Forms.Panel uiSeparator;

    private System.Windows.Forms.Panel uiAverageTimePanel;



    public void UpdateDisplay(
        ReadingSummary reading
        )
    {
        // The scale bounds come from this KeyCounter<double> view of the summary: Primary is the
        // minimum and Secondary is the maximum.
        KeyCounter<double> range = reading;

        this.uiSeparator.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);

        // Bounds of the scale
        this.uiMinimumLabel.Text = "Min: " + range.Primary.ToString("0.##");
        this.uiMaximumLabel.Text = "Max: " + range.Secondary.ToString("0.##");
        // Right-aligns the maximum label 4 pixels inside the panel's current width, so it follows
        // resizes on every update.
        this.uiMaximumLabel.Left = this.uiSubSecondPanel.Width - this.uiMaximumLabel.Width - 4;

        this.uiMillisecondsText.Text = "Elapsed Time: " + reading.Primary.ToString("0.##");
        this.uiSecondsText.Text = "CPU Time Used: " + reading.Limit.ToString("0.##");
        this.uiMillisecondsLabel.Text = "CPU Time: " + reading.Counts.ToString("0.##");
        this.uiSecondsLabel.Text = "CPU: " + reading.Secondary.ToString("0.##");

        // Set the two horizontal bars to match the scale

        // Actual Time
        double act = (reading.Counts - range.Primary) / (range.Secondary - range.Primary);
        // When minimum equals maximum the division gives NaN or Infinity, and the marker falls
        // back to 2% of the track. Example: with min 10, max 30 and Counts 20, act is 0.5; with
        // the track at Left 45 and Width 522 the marker lands at 45 + 261 = 306.
        if (double.IsNaN(act) || double.IsInfinity(act))
        {
            act = 0.02;
        }

        this.uiTimeScalePanel.Left = this.uiSeparator.Left + Convert.ToInt32(act * this.uiSeparator.Width);
        // Above 0.98 the track's left offset is dropped, so the marker sits at the fraction times
        // the track width, measured from the panel edge.
        if (act > 0.98)
        {
            this.uiTimeScalePanel.Left -= this.uiSeparator.Left;
        }

        // The caption goes to the marker's right unless the marker is within one label width of
        // the panel's right edge; in that case the caption ends at the marker's left side.
        if (this.uiTimeScalePanel.Left > this.uiSubSecondPanel.Width - this.uiMillisecondsLabel.Width)
        {
            this.uiMillisecondsLabel.Left = this.uiTimeScalePanel.Left - this.uiMillisecondsLabel.Width;
        }
        else
        {
            this.uiMillisecondsLabel.Left = this.uiTimeScalePanel.Right;
        }

        // Average Time
        double avg = (reading.Secondary - range.Primary) / (range.Secondary - range.Primary);
        // Same mapping, fallback and caption placement as the elapsed marker, applied to
        // Secondary.
        if (double.IsNaN(avg) || double.IsInfinity(avg))
        {
            avg = 0.02;
        }

        this.uiAverageTimePanel.Left = this.uiSeparator.Left + Convert.ToInt32(avg * this.uiSeparator.Width);
        if (avg > 0.98)
        {
            this.uiAverageTimePanel.Left -= this.uiSeparator.Left;
        }
        if (this.uiAverageTimePanel.Left > this.uiSubSecondPanel.Width - this.uiSecondsLabel.Width)
        {
            this.uiSecondsLabel.Left = this.uiAverageTimePanel.Left - this.uiSecondsLabel.Width;
        }
        else
        {
            this.uiSecondsLabel.Left = this.uiAverageTimePanel.Right;
        }
    }


    //Required by the Windows Form Designer
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
        // _InitializeComponent never assigns components, so this check stays false and only the
        // base disposal runs.
        if (disposing && (components != null))
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    //NOTE: The following procedure is required by the Windows Form Designer
    //It can be modified using the Windows Form Designer.  
    //Do not modify it using the code editor.
    private void _InitializeComponent()
    {
        this.uiSubSecondPanel = new System.Windows.Forms.Panel();
        this.uiTimeScalePanel = new System.Windows.Forms.Panel();
        this.uiAverageTimePanel = new System.Windows.Forms.Panel();
        this.uiSeparator = new System.Windows.Forms.Panel();
        this.uiMinimumLabel = new System.Windows.Forms.Label();
        this.uiMillisecondsText = new System.Windows.Forms.Label();
        this.uiSecondsText = new System.Windows.Forms.Label();
        this.uiMaximumLabel = new System.Windows.Forms.Label();
        this.uiMillisecondsLabel = new System.Windows.Forms.Label();
        this.uiSecondsLabel = new System.Windows.Forms.Label();
        this.uiSubSecondPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // uiSubSecondPanel
        // 
        this.uiSubSecondPanel.BackColor = System.Drawing.SystemColors.Control;
        this.uiSubSecondPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.uiSubSecondPanel.Controls.Add(this.uiTimeScalePanel);
        this.uiSubSecondPanel.Controls.Add(this.uiAverageTimePanel);
        this.uiSubSecondPanel.Controls.Add(this.uiSeparator);
        this.uiSubSecondPanel.Controls.Add(this.uiMinimumLabel);
        this.uiSubSecondPanel.Controls.Add(this.uiMillisecondsText);
        this.uiSubSecondPanel.Controls.Add(this.uiSecondsText);
        this.uiSubSecondPanel.Controls.Add(this.uiMaximumLabel);
        this.uiSubSecondPanel.Controls.Add(this.uiMillisecondsLabel);
        this.uiSubSecondPanel.Controls.Add(this.uiSecondsLabel);
        this.uiSubSecondPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.uiSubSecondPanel.Location = new System.Drawing.Point(0, 0);
        this.uiSubSecondPanel.Name = "uiSubSecondPanel";
        this.uiSubSecondPanel.Size = new System.Drawing.Size(449, 284);
        this.uiSubSecondPanel.TabIndex = 128;
        // 
        // uiTimeScalePanel
        // 
        this.uiTimeScalePanel.BackColor = System.Drawing.Color.Green;
        this.uiTimeScalePanel.Location = new System.Drawing.Point(372, 261);
        this.uiTimeScalePanel.Name = "uiTimeScalePanel";
        this.uiTimeScalePanel.Size = new System.Drawing.Size(4, 27);
        this.uiTimeScalePanel.TabIndex = 510;
        // 
        // uiAverageTimePanel
        // 
        this.uiAverageTimePanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(127)), ((System.Byte)(128)));
        this.uiAverageTimePanel.ForeColor = System.Drawing.SystemColors.ControlText;
        this.uiAverageTimePanel.Location = new System.Drawing.Point(372, 264);
        this.uiAverageTimePanel.Name = "uiAverageTimePanel";
        this.uiAverageTimePanel.Size = new System.Drawing.Size(4, 27);
        this.uiAverageTimePanel.TabIndex = 118;
        // 
        // uiSeparator
        // 
        this.uiSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
        this.uiSeparator.BackColor = System.Drawing.SystemColors.Control;
        this.uiSeparator.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.uiSeparator.Location = new System.Drawing.Point(45, 199);
        this.uiSeparator.Name = "uiSeparator";
        this.uiSeparator.Size = new System.Drawing.Size(522, 7);
        this.uiSeparator.TabIndex = 1;
        // 
        // uiMinimumLabel
        // 
        this.uiMinimumLabel.AutoSize = true;
        this.uiMinimumLabel.ForeColor = System.Drawing.Color.Black;
        this.uiMinimumLabel.Location = new System.Drawing.Point(8, 45);
        this.uiMinimumLabel.Name = "uiMinimumLabel";
        this.uiMinimumLabel.Size = new System.Drawing.Size(107, 31);
        this.uiMinimumLabel.TabIndex = 4;
        this.uiMinimumLabel.Text = "Min: 0";
        // 
        // uiMillisecondsText
        // 
        this.uiMillisecondsText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
        this.uiMillisecondsText.AutoEllipsis = true;
        this.uiMillisecondsText.ForeColor = System.Drawing.Color.Black;
        this.uiMillisecondsText.Location = new System.Drawing.Point(8, 98);
        this.uiMillisecondsText.Name = "uiMillisecondsText";
        this.uiMillisecondsText.Size = new System.Drawing.Size(523, 31);
        this.uiMillisecondsText.TabIndex = 169;
        this.uiMillisecondsText.Text = "Elapsed Time: 00 ms";
        // 
        // uiSecondsText
        // 
        this.uiSecondsText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
        this.uiSecondsText.AutoEllipsis = true;
        this.uiSecondsText.ForeColor = System.Drawing.Color.Black;
        this.uiSecondsText.Location = new System.Drawing.Point(8, 109);
        this.uiSecondsText.Name = "uiSecondsText";
        this.uiSecondsText.Size = new System.Drawing.Size(523, 31);
        this.uiSecondsText.TabIndex = 165;
        this.uiSecondsText.Text = "CPU Time Used: 00 ms";
        // 
        // uiMaximumLabel
        // 
        this.uiMaximumLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.uiMaximumLabel.ForeColor = System.Drawing.Color.Black;
        this.uiMaximumLabel.Location = new System.Drawing.Point(256, 45);
        this.uiMaximumLabel.Name = "uiMaximumLabel";
        this.uiMaximumLabel.Size = new System.Drawing.Size(500, 31);
        this.uiMaximumLabel.TabIndex = 7;
        this.uiMaximumLabel.Text = "Max: 0";
        this.uiMaximumLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // uiMillisecondsLabel
        // 
        this.uiMillisecondsLabel.AutoSize = true;
        this.uiMillisecondsLabel.BackColor = System.Drawing.SystemColors.Control;
        this.uiMillisecondsLabel.ForeColor = System.Drawing.Color.Green;
        this.uiMillisecondsLabel.Location = new System.Drawing.Point(8, 240);
        this.uiMillisecondsLabel.Name = "uiMillisecondsLabel";
        this.uiMillisecondsLabel.Size = new System.Drawing.Size(243, 31);
        this.uiMillisecondsLabel.TabIndex = 44;
        this.uiMillisecondsLabel.Text = "Elapsed: 0 ms.";
        // 
        // uiSecondsLabel
        // 
        this.uiSecondsLabel.AutoSize = true;
        this.uiSecondsLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(127)), ((System.Byte)(128)));
        this.uiSecondsLabel.Location = new System.Drawing.Point(8, 264);
        this.uiSecondsLabel.Name = "uiSecondsLabel";
        this.uiSecondsLabel.Size = new System.Drawing.Size(294, 31);
        this.uiSecondsLabel.TabIndex = 33;
        this.uiSecondsLabel.Text = "CPU: 0 ms.";
        // 
        // RangeSliderControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.uiSubSecondPanel);
        this.Name = "RangeSliderControl";
        this.Size = new System.Drawing.Size(449, 284);
        this.uiSubSecondPanel.ResumeLayout(false);
        this.uiSubSecondPanel.PerformLayout();
        this.ResumeLayout(false);

    }

    #endregion
}
