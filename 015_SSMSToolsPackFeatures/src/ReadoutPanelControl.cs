/*
 * Shows one value and its annotation as text above a thin bar; UpdateDisplay rewrites only those
 * two labels, colours the bar and realigns the annotation.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class ReadoutPanelControl : UserControl
{
    private Label _annotation;
    private IContainer _components;
    private Label _statusLabel;
    private Label _title;
    private Panel backGroundPanel;
    private Panel innerPanel;


    public ReadoutPanelControl()
    {
        this.InitializeComponent();
        this.AutoScaleMode = AutoScaleMode.None;
        this.Dock = DockStyle.Fill;
    }

    public void UpdateDisplay(TextSummary threshold)
    {
        this.innerPanel.BackColor = Color.FromArgb(0xc0, 0x00, 0x00);
        // Primary is read through a FrequencyTable<object> cast, while Secondary is read from the
        // summary directly.
        this._title.Text = "Current Value: " + ((FrequencyTable<object>)threshold).Primary.ToString();
        this._annotation.Text = "Measurement Unit: " + threshold.Secondary.ToString();
        // Keeps the annotation's right edge 4 pixels inside the panel, whatever its width.
        this._annotation.Left = backGroundPanel.Width - this._annotation.Width - 4;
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
        this._statusLabel = new Label();
        this.innerPanel = new Panel();
        this._title = new Label();
        this._annotation = new Label();
        this.backGroundPanel.SuspendLayout();
        SuspendLayout();
        this.backGroundPanel.BackColor = SystemColors.Control;
        this.backGroundPanel.BorderStyle = BorderStyle.FixedSingle;
        this.backGroundPanel.Controls.Add(this._statusLabel);
        this.backGroundPanel.Controls.Add(this.innerPanel);
        this.backGroundPanel.Controls.Add(this._title);
        this.backGroundPanel.Controls.Add(this._annotation);
        this.backGroundPanel.Dock = DockStyle.Fill;
        this.backGroundPanel.Location = new Point(0, 0);
        this.backGroundPanel.Name = "backGroundPanel";
        this.backGroundPanel.Size = new Size(0x1c1, 0x94);
        this.backGroundPanel.TabIndex = 0xa7;
        this._statusLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
        this._statusLabel.AutoSize = true;
        this._statusLabel.ForeColor = Color.Black;
        this._statusLabel.Location = new Point(0x8e, 0x85);
        this._statusLabel.Name = "_statusLabel";
        this._statusLabel.Size = new Size(0x6f, 0x1f);
        this._statusLabel.TabIndex = 0x1c;
        this._statusLabel.Text = "_statusLabel";
        this._statusLabel.TextAlign = ContentAlignment.MiddleCenter;
        this.innerPanel.Anchor = AnchorStyles.Right | AnchorStyles.Left;
        this.innerPanel.BackColor = SystemColors.Control;
        this.innerPanel.BorderStyle = BorderStyle.FixedSingle;
        this.innerPanel.Location = new Point(0x2d, 0x71);
        this.innerPanel.Name = "innerPanel";
        this.innerPanel.Size = new Size(0x20a, 4);
        this.innerPanel.TabIndex = 1;
        this._title.AutoSize = true;
        this._title.ForeColor = Color.Black;
        this._title.Location = new Point(3, 0x2d);
        this._title.Name = "_title";
        this._title.Size = new Size(0x6b, 0x1f);
        this._title.TabIndex = 4;
        this._title.Text = "_title";
        this._annotation.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this._annotation.ForeColor = Color.Black;
        this._annotation.Location = new Point(0x100, 0x2d);
        this._annotation.Name = "_annotation";
        this._annotation.Size = new Size(500, 0x1f);
        this._annotation.TabIndex = 4;
        this._annotation.Text = "Value";
        this._annotation.TextAlign = ContentAlignment.TopRight;
        this.AutoScaleDimensions = new SizeF(7f, 8f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.backGroundPanel);
        this.ForeColor = Color.Black;
        this.Name = "SimpleMonitoringMetricNormalUserControl";
        this.Size = new Size(0x1c1, 0x94);
        this.backGroundPanel.ResumeLayout(false);
        this.backGroundPanel.PerformLayout();
        ResumeLayout(false);
    }
}
