/*
 * Shows several statistics from a report as text and places two vertical markers along a
 * horizontal track. UpdateReading fills every label, then maps Counts and Secondary onto the track
 * by their fraction of the distance from Primary to Secondary. Each marker's caption goes on
 * whichever side of the marker still fits inside the panel. The constructor runs
 * InitializeComponent first, because UpdateReading uses the controls it creates.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class RangeMeterControl : UserControl
{
    private Label _annotation;
    private IContainer _components;
    private Label _highValue;
    private Label _highValueBar;
    /// <summary>
    /// Green marker that UpdateReading moves along _line; the two names differ only by letter case.
    /// </summary>
    private Panel _Line;
    private Label _lowValue;
    private Panel _lowValueBar;
    private Label _secondaryValue;
    private Panel backGroundPanel;
    private Panel _line;
    private Label title;
    public RangeMeterControl()
    {
        this.InitializeComponent();
        // Replaces the Font scaling set in InitializeComponent, so the designer's pixel sizes are
        // not rescaled.
        this.AutoScaleMode = AutoScaleMode.None;
        this.Dock = DockStyle.Fill;
    }

    public void UpdateReading(StatisticsReport threshold)
    {
        double scale =  double.NaN;
        FrequencyTable<double> range = threshold;
        this._line.BackColor = Color.FromArgb(0xc0, 0x00, 0x00);
        this._highValue.Text = "High Value: " + threshold.Primary.ToString("N2");
        this._highValueBar.Text = "Third Value: " + threshold.Third.ToString("N2");
        this.title.Text = "Current Value: " + range.Primary.ToString("N2");
        this._annotation.Text = "Measurement Unit: " + range.Secondary.ToString("N2");
        this._lowValue.Text = "Low Value: " + threshold.Counts.ToString("N2");
        this._secondaryValue.Text = "Second Value: " + threshold.Secondary.ToString("N2");
        this._annotation.Left = backGroundPanel.Width - this._annotation.Width - 4;
       
        // Fraction along the track: with Primary 10, Secondary 20 and Counts 15 it is 0.5, so a
        // 522-pixel track starting at 45 puts the marker at 45 + 261 = 306.
        scale = (threshold.Counts - range.Primary) / (range.Secondary - range.Primary);
        
        // Equal Primary and Secondary give NaN or infinity; 2.0 then puts the marker two track
        // widths right of the track start.
        if (double.IsNaN(scale) || double.IsInfinity(scale))
            scale = 2.0;

        this._Line.Left = this._line.Left + Convert.ToInt32(scale * this._line.Width);
        if (scale > 2.0)
        {
            this._Line.Left -= this._line.Left;
        }
        // The caption moves to the marker's left when placing it on the right would cross the
        // panel's right edge.
        if (this._Line.Left > (backGroundPanel.Width - this._lowValue.Width))
        {
            this._lowValue.Left = this._Line.Left - this._lowValue.Width;
        }
        else
        {
            this._lowValue.Left = this._Line.Right;
        }
        // The second marker is placed the same way, using Secondary instead of Counts.
        scale = (threshold.Secondary - range.Primary) / (range.Secondary - range.Primary);
        if (double.IsNaN(scale) || double.IsInfinity(scale))
            scale = 2.0;
       
        this._lowValueBar.Left = this._line.Left + Convert.ToInt32(scale * this._line.Width);
        if (scale > 2.0)
        {
            this._lowValueBar.Left -= this._line.Left;
        }
        if (this._lowValueBar.Left > (backGroundPanel.Width - this._secondaryValue.Width))
        {
            this._secondaryValue.Left = this._lowValueBar.Left - this._secondaryValue.Width;
        }
        else
        {
            this._secondaryValue.Left = this._lowValueBar.Right;
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this._components != null))
        {
            this._components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.backGroundPanel = new Panel();
        this._Line = new Panel();
        this._lowValueBar = new Panel();
        this._line = new Panel();
        this.title = new Label();
        this._highValue = new Label();
        this._highValueBar = new Label();
        this._annotation = new Label();
        this._lowValue = new Label();
        this._secondaryValue = new Label();
        this.backGroundPanel.SuspendLayout();
        base.SuspendLayout();
        this.backGroundPanel.BackColor = SystemColors.Control;
        this.backGroundPanel.BorderStyle = BorderStyle.FixedSingle;
        this.backGroundPanel.Controls.Add(this._Line);
        this.backGroundPanel.Controls.Add(this._lowValueBar);
        this.backGroundPanel.Controls.Add(this._line);
        this.backGroundPanel.Controls.Add(this.title);
        this.backGroundPanel.Controls.Add(this._highValue);
        this.backGroundPanel.Controls.Add(this._highValueBar);
        this.backGroundPanel.Controls.Add(this._annotation);
        this.backGroundPanel.Controls.Add(this._lowValue);
        this.backGroundPanel.Controls.Add(this._secondaryValue);
        this.backGroundPanel.Dock = DockStyle.Fill;
        this.backGroundPanel.Location = new Point(0, 0);
        this.backGroundPanel.Name = "backGroundPanel";
        this.backGroundPanel.Size = new Size(0x1c1, 0x11c);
        this.backGroundPanel.TabIndex = 0x80;
        this._Line.BackColor = Color.Green;
        this._Line.Location = new Point(0x174, 0x105);
        this._Line.Name = "trackerPanel";
        this._Line.Size = new Size(4, 0x1b);
        this._Line.TabIndex = 510;
        this._lowValueBar.BackColor = Color.FromArgb(0, 0x7f, 0x80);
        this._lowValueBar.ForeColor = SystemColors.ControlText;
        this._lowValueBar.Location = new Point(0x174, 0x108);
        this._lowValueBar.Name = "_lowValueBar";
        this._lowValueBar.Size = new Size(4, 0x1b);
        this._lowValueBar.TabIndex = 0x76;
        this._line.Anchor = AnchorStyles.Right | AnchorStyles.Left;
        this._line.BackColor = SystemColors.Control;
        this._line.BorderStyle = BorderStyle.FixedSingle;
        this._line.Location = new Point(0x2d, 0xc7);
        this._line.Name = "line";
        this._line.Size = new Size(0x20a, 4);
        this._line.TabIndex = 1;
        this.title.AutoSize = true;
        this.title.ForeColor = Color.Black;
        this.title.Location = new Point(3, 0x2d);
        this.title.Name = "title";
        this.title.Size = new Size(0x6b, 0x1f);
        this.title.TabIndex = 4;
        this.title.Text = "title";
        this._highValue.Anchor = AnchorStyles.Right | AnchorStyles.Left;
        this._highValue.AutoEllipsis = true;
        this._highValue.ForeColor = Color.Black;
        this._highValue.Location = new Point(3, 0x62);
        this._highValue.Name = "_highValue";
        this._highValue.Size = new Size(0x20b, 0x1f);
        this._highValue.TabIndex = 0xa9;
        this._highValue.Text = "_badCondition";
        this._highValueBar.Anchor = AnchorStyles.Right | AnchorStyles.Left;
        this._highValueBar.AutoEllipsis = true;
        this._highValueBar.ForeColor = Color.Black;
        this._highValueBar.Location = new Point(3, 0x6d);
        this._highValueBar.Name = "_highValueBar";
        this._highValueBar.Size = new Size(0x20b, 0x1f);
        this._highValueBar.TabIndex = 0xa5;
        this._highValueBar.Text = "_badCondition";
        this._annotation.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this._annotation.ForeColor = Color.Black;
        this._annotation.Location = new Point(0x100, 0x2d);
        this._annotation.Name = "_annotation";
        this._annotation.Size = new Size(500, 0x1f);
        this._annotation.TabIndex = 4;
        this._annotation.Text = "Value";
        this._annotation.TextAlign = ContentAlignment.TopRight;
        this._lowValue.AutoSize = true;
        this._lowValue.BackColor = SystemColors.Control;
        this._lowValue.ForeColor = Color.Green;
        this._lowValue.Location = new Point(3, 240);
        this._lowValue.Name = "_lowValue";
        this._lowValue.Size = new Size(0xf3, 0x1f);
        this._lowValue.TabIndex = 0x2c;
        this._lowValue.Text = "_goodCondition";
        this._secondaryValue.AutoSize = true;
        this._secondaryValue.ForeColor = Color.FromArgb(0, 0x7f, 0x80);
        this._secondaryValue.Location = new Point(3, 0x108);
        this._secondaryValue.Name = "_secondaryValue";
        this._secondaryValue.Size = new Size(0x126, 0x1f);
        this._secondaryValue.TabIndex = 8;
        this._secondaryValue.Text = "_secondaryValue";
        this.AutoScaleDimensions = new SizeF(7f, 8f);
        this.AutoScaleMode = AutoScaleMode.Font;
        base.Controls.Add(this.backGroundPanel);
        base.Name = "SimpleMonitoringMetricDisplayUserControl";
        base.Size = new Size(0x1c1, 0x11c);
        this.backGroundPanel.ResumeLayout(false);
        this.backGroundPanel.PerformLayout();
        base.ResumeLayout(false);
    }
}
