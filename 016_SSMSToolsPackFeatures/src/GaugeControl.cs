/*
 * A WinForms control that shows text from a report and places two marker panels along a horizontal
 * gauge bar. The constructor builds every child control through InitializeComponent, and each
 * UpdateDisplay call then rewrites the label text and moves the markers and their labels from the
 * report's values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

public class GaugeControl : System.Windows.Forms.UserControl
{
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Panel mainPanel;
    private System.Windows.Forms.Panel readMarker;
    private System.Windows.Forms.Panel writeMarker;
    private System.Windows.Forms.Panel gaugeBar;
    private System.Windows.Forms.Label processLabel;
    private System.Windows.Forms.Label memoryLabel;
    private System.Windows.Forms.Label readLabel;
    private System.Windows.Forms.Label writeLabel;
    private System.Windows.Forms.Label cpuLabel;
    private System.Windows.Forms.Label diskLabel;
    
	public GaugeControl()
	{
        this.InitializeComponent();
	}
    
    public void UpdateDisplay(RangeReport report)
    {
        this.gaugeBar.BackColor = Color.FromArgb(0xF5, 0xF5, 0xF7);

        this.cpuLabel.Text = string.Format("CPU: {0} / {1}", report.Secondary.Value, report.Secondary.Key);
        // Right-aligns the CPU label with a 16-pixel margin from the panel's right edge.
        this.cpuLabel.Left = this.mainPanel.Width - this.cpuLabel.Width - 0x10;

        // The Primary and Secondary strings come from the report as FrequencyTracker<string>, and
        // each is cut to at most 0xE5 characters.
        FrequencyTracker<string> tracker = (FrequencyTracker<string>)report;
        string processText = tracker.Primary.Substring(0, Math.Min(tracker.Primary.Length, 0xE5));
        this.processLabel.Text = "Process: " + processText;
        string memoryText = tracker.Secondary.Substring(0, Math.Min(tracker.Secondary.Length, 0xE5));
        this.memoryLabel.Text = "Memory: " + memoryText;

        this.diskLabel.Text = string.Format("Disk: {0} / {1}", report.Counts.Value, report.Counts.Key);
        this.readLabel.Text = "Read last sec: " + report.Offset;
        this.writeLabel.Text = "Write last sec: " + report.Tolerance;

        // For example, Offset 50, Counts.Value 10 and Secondary.Value 30 give 40 / (20 * 8.0) =
        // 0.25. If Secondary.Value equals Counts.Value, the divisor is zero, and the fallback of
        // 0.03 is used instead.
        double readRatio = (report.Offset - report.Counts.Value) / ((report.Secondary.Value - report.Counts.Value) * 8.0);
        if (Double.IsNaN(readRatio) || Double.IsInfinity(readRatio))
            readRatio = 0.03;
        this.readMarker.Left = this.gaugeBar.Left + Convert.ToInt32(readRatio * this.gaugeBar.Width);
        // Above 0.15 the bar's left offset is removed. With a bar width of 520, a ratio of 0.25
        // puts the marker at 130.
        if (readRatio > 0.15) this.readMarker.Left -= this.gaugeBar.Left;
        // The label moves to the left of the marker when it would not fit to the marker's right
        // within the panel.
        if (this.readMarker.Left > this.mainPanel.Width - this.readLabel.Width) this.readLabel.Left = this.readMarker.Left - this.readLabel.Width;
        else this.readLabel.Left = this.readMarker.Right;

        double writeRatio = (report.Tolerance - report.Counts.Value) / ((report.Secondary.Value - report.Counts.Value) * 8.0);
        if (Double.IsNaN(writeRatio) || Double.IsInfinity(writeRatio))
            writeRatio = 0.03;
        this.writeMarker.Left = this.gaugeBar.Left + Convert.ToInt32(writeRatio * this.gaugeBar.Width);
        if (writeRatio > 0.15) this.writeMarker.Left -= this.gaugeBar.Left;
        if (this.writeMarker.Left > this.mainPanel.Width - this.writeLabel.Width) this.writeLabel.Left = this.writeMarker.Left - this.writeLabel.Width;
        else this.writeLabel.Left = this.writeMarker.Right;
    }
    
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }
    
    /// <summary>
    /// The Text values set here are replaced by UpdateDisplay.
    /// </summary>
    private void InitializeComponent()
    {
        mainPanel = new System.Windows.Forms.Panel();
        this.cpuLabel = new System.Windows.Forms.Label();
        this.diskLabel = new System.Windows.Forms.Label();
        this.readMarker = new System.Windows.Forms.Panel();
        this.writeMarker = new System.Windows.Forms.Panel();
        this.gaugeBar = new System.Windows.Forms.Panel();
        this.processLabel = new System.Windows.Forms.Label();
        this.memoryLabel = new System.Windows.Forms.Label();
        this.readLabel = new System.Windows.Forms.Label();
        this.writeLabel = new System.Windows.Forms.Label();
        mainPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // statusBarPanel11
        // 
        mainPanel.BackColor = System.Drawing.SystemColors.Control;
        mainPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        mainPanel.Controls.Add(this.cpuLabel);
        mainPanel.Controls.Add(this.diskLabel);
        mainPanel.Controls.Add(this.readMarker);
        mainPanel.Controls.Add(this.writeMarker);
        mainPanel.Controls.Add(this.gaugeBar);
        mainPanel.Controls.Add(this.processLabel);
        mainPanel.Controls.Add(this.memoryLabel);
        mainPanel.Controls.Add(this.readLabel);
        mainPanel.Controls.Add(this.writeLabel);
        mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        mainPanel.Location = new System.Drawing.Point(0, 0);
        mainPanel.Name = "statusBarPanel11";
        mainPanel.Size = new System.Drawing.Size(451, 283);
        mainPanel.TabIndex = 496;
        // 
        // label10
        // 
        this.cpuLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
        this.cpuLabel.ForeColor = System.Drawing.Color.Black;
        this.cpuLabel.Location = new System.Drawing.Point(256, 46);
        this.cpuLabel.Name = "label10";
        this.cpuLabel.Size = new System.Drawing.Size(497, 36);
        this.cpuLabel.TabIndex = 41;
        this.cpuLabel.Text = "CPU: {0} / {1}";
        this.cpuLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // label6
        // 
        this.diskLabel.AutoSize = true;
        this.diskLabel.ForeColor = System.Drawing.Color.Black;
        this.diskLabel.Location = new System.Drawing.Point(17, 46);
        this.diskLabel.Name = "label6";
        this.diskLabel.Size = new System.Drawing.Size(376, 36);
        this.diskLabel.TabIndex = 346;
        this.diskLabel.Text = "Disk: {0} / {1} cpu";
        // 
        // panel8
        // 
        this.readMarker.BackColor = System.Drawing.Color.Green;
        this.readMarker.Location = new System.Drawing.Point(440, 260);
        this.readMarker.Name = "panel8";
        this.readMarker.Size = new System.Drawing.Size(4, 35);
        this.readMarker.TabIndex = 508;
        // 
        // panel6
        // 
        this.writeMarker.BackColor = System.Drawing.Color.FromArgb(0, 131, 132);
        this.writeMarker.ForeColor = System.Drawing.SystemColors.ControlText;
        this.writeMarker.Location = new System.Drawing.Point(440, 263);
        this.writeMarker.Name = "panel6";
        this.writeMarker.Size = new System.Drawing.Size(4, 35);
        this.writeMarker.TabIndex = 122;
        // 
        // outlineProgressBar
        // 
        this.gaugeBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.gaugeBar.BackColor = System.Drawing.SystemColors.Control;
        this.gaugeBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.gaugeBar.Location = new System.Drawing.Point(46, 204);
        this.gaugeBar.Name = "outlineProgressBar";
        this.gaugeBar.Size = new System.Drawing.Size(520, 16);
        this.gaugeBar.TabIndex = 1;
        // 
        // label2
        // 
        this.processLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.processLabel.AutoEllipsis = true;
        this.processLabel.ForeColor = System.Drawing.Color.Black;
        this.processLabel.Location = new System.Drawing.Point(17, 100);
        this.processLabel.Name = "label2";
        this.processLabel.Size = new System.Drawing.Size(521, 36);
        this.processLabel.TabIndex = 4;
        this.processLabel.Text = "Process: {0} / {1} / {2}";
        // 
        // label3
        // 
        this.memoryLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.memoryLabel.AutoEllipsis = true;
        this.memoryLabel.ForeColor = System.Drawing.Color.Black;
        this.memoryLabel.Location = new System.Drawing.Point(17, 113);
        this.memoryLabel.Name = "label3";
        this.memoryLabel.Size = new System.Drawing.Size(521, 36);
        this.memoryLabel.TabIndex = 16;
        this.memoryLabel.Text = "Memory: {0} / {1}";
        // 
        // labelValueReceiverLeft
        // 
        this.readLabel.AutoSize = true;
        this.readLabel.BackColor = System.Drawing.SystemColors.Control;
        this.readLabel.ForeColor = System.Drawing.Color.Green;
        this.readLabel.Location = new System.Drawing.Point(17, 241);
        this.readLabel.Name = "labelValueReceiverLeft";
        this.readLabel.Size = new System.Drawing.Size(95, 36);
        this.readLabel.TabIndex = 45;
        this.readLabel.Text = "Write: {0}";
        // 
        // labelValueReceiverRight
        // 
        this.writeLabel.AutoSize = true;
        this.writeLabel.ForeColor = System.Drawing.Color.FromArgb(0, 131, 132);
        this.writeLabel.Location = new System.Drawing.Point(17, 263);
        this.writeLabel.Name = "labelValueReceiverRight";
        this.writeLabel.Size = new System.Drawing.Size(72, 36);
        this.writeLabel.TabIndex = 38;
        this.writeLabel.Text = "Read: {0}";
        // 
        // EventPerfCountersUserControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(mainPanel);
        this.Name = "EventPerfCountersUserControl";
        this.Size = new System.Drawing.Size(451, 283);
        mainPanel.ResumeLayout(false);
        mainPanel.PerformLayout();
        this.ResumeLayout(false);
    }
}
