using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class RangeIndicator : UserControl
{
    private IContainer components;
    private Panel mainPanel;
    private Panel limitMarker;
    private Panel offsetMarker;
    private Panel rangeBar;
    private Label primaryLabel;
    private Label secondaryLabel;
    private Label limitLabel;
    private Label offsetLabel;
    private Label maximumLabel;
    private Label minimumLabel;

    public RangeIndicator()
    {
        this.InitializeComponent();
        this.AutoScaleMode = (AutoScaleMode)ArrayDataAccess.GetIntElement(0);
        this.Dock = (DockStyle)ArrayDataAccess.GetIntElement(25);
    }

    public void UpdateDisplay(StatsReport report)
    {
        this.rangeBar.BackColor = Color.FromArgb(ArrayDataAccess.GetIntElement(506));

        KeyCounter<string> counter = (KeyCounter<string>)report;
        string primary = counter.Primary.Substring(ArrayDataAccess.GetIntElement(0), Math.Min(counter.Primary.Length, ArrayDataAccess.GetIntElement(223)));
        string secondary = counter.Secondary.Substring(ArrayDataAccess.GetIntElement(0), Math.Min(counter.Secondary.Length, ArrayDataAccess.GetIntElement(223)));

        this.primaryLabel.Text = StringTable.GetString(46307) + primary;
        this.secondaryLabel.Text = StringTable.GetString(46275) + secondary;
        this.limitLabel.Text = StringTable.GetString(46318) + report.Limit.ToString(StringTable.GetString(46308));
        this.offsetLabel.Text = StringTable.GetString(46297) + report.Offset2.ToString(StringTable.GetString(46308));
        this.minimumLabel.Text = string.Format(StringTable.GetString(46329), report.Counts.Value, report.Counts.Key);
        this.maximumLabel.Text = string.Format(StringTable.GetString(46340), report.Secondary.Value, report.Secondary.Key);

        this.maximumLabel.Left = this.mainPanel.Width - this.maximumLabel.Width - ArrayDataAccess.GetIntElement(7);

        double limitRatio = (report.Limit - report.Counts.Value) / ((report.Secondary.Value - report.Counts.Value) * ArrayDataAccess.GetDoubleElement(7));
        if (double.IsNaN(limitRatio) || double.IsInfinity(limitRatio))
        {
            limitRatio = ArrayDataAccess.GetDoubleElement(2);
        }

        this.limitMarker.Left = this.rangeBar.Left + Convert.ToInt32(limitRatio * this.rangeBar.Width);
        if (limitRatio > ArrayDataAccess.GetDoubleElement(14))
        {
            this.limitMarker.Left -= this.rangeBar.Left;
        }

        if (this.limitMarker.Left > this.mainPanel.Width - this.limitLabel.Width)
        {
            this.limitLabel.Left = this.limitMarker.Left - this.limitLabel.Width;
        }
        else
        {
            this.limitLabel.Left = this.limitMarker.Right;
        }

        double offsetRatio = (report.Offset2 - report.Counts.Value) / ((report.Secondary.Value - report.Counts.Value) * ArrayDataAccess.GetDoubleElement(7));
        if (double.IsNaN(offsetRatio) || double.IsInfinity(offsetRatio))
        {
            offsetRatio = ArrayDataAccess.GetDoubleElement(2);
        }

        this.offsetMarker.Left = this.rangeBar.Left + Convert.ToInt32(offsetRatio * this.rangeBar.Width);
        if (offsetRatio > ArrayDataAccess.GetDoubleElement(14))
        {
            this.offsetMarker.Left -= this.rangeBar.Left;
        }

        if (this.offsetMarker.Left > this.mainPanel.Width - this.offsetLabel.Width)
        {
            this.offsetLabel.Left = this.offsetMarker.Left - this.offsetLabel.Width;
        }
        else
        {
            this.offsetLabel.Left = this.offsetMarker.Right;
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.mainPanel = new Panel();
        this.maximumLabel = new Label();
        this.minimumLabel = new Label();
        this.limitMarker = new Panel();
        this.offsetMarker = new Panel();
        this.rangeBar = new Panel();
        this.primaryLabel = new Label();
        this.secondaryLabel = new Label();
        this.limitLabel = new Label();
        this.offsetLabel = new Label();
        this.mainPanel.SuspendLayout();
        this.SuspendLayout();

        this.mainPanel.BackColor = SystemColors.Control;
        this.mainPanel.BorderStyle = (BorderStyle)ArrayDataAccess.GetIntElement(1);
        this.mainPanel.Controls.Add(this.maximumLabel);
        this.mainPanel.Controls.Add(this.minimumLabel);
        this.mainPanel.Controls.Add(this.limitMarker);
        this.mainPanel.Controls.Add(this.offsetMarker);
        this.mainPanel.Controls.Add(this.rangeBar);
        this.mainPanel.Controls.Add(this.primaryLabel);
        this.mainPanel.Controls.Add(this.secondaryLabel);
        this.mainPanel.Controls.Add(this.limitLabel);
        this.mainPanel.Controls.Add(this.offsetLabel);
        this.mainPanel.Dock = (DockStyle)ArrayDataAccess.GetIntElement(25);
        this.mainPanel.Location = new Point(ArrayDataAccess.GetIntElement(0), ArrayDataAccess.GetIntElement(0));
        this.mainPanel.Name = StringTable.GetString(46288);
        this.mainPanel.Size = new Size(ArrayDataAccess.GetIntElement(449), ArrayDataAccess.GetIntElement(284));
        this.mainPanel.TabIndex = ArrayDataAccess.GetIntElement(499);

        this.maximumLabel.Anchor = (AnchorStyles)ArrayDataAccess.GetIntElement(52);
        this.maximumLabel.ForeColor = Color.Black;
        this.maximumLabel.Location = new Point(ArrayDataAccess.GetIntElement(256), ArrayDataAccess.GetIntElement(45));
        this.maximumLabel.Name = StringTable.GetString(46251);
        this.maximumLabel.Size = new Size(ArrayDataAccess.GetIntElement(500), ArrayDataAccess.GetIntElement(31));
        this.maximumLabel.TabIndex = ArrayDataAccess.GetIntElement(40);
        this.maximumLabel.Text = StringTable.GetString(46261);
        this.maximumLabel.TextAlign = (ContentAlignment)ArrayDataAccess.GetIntElement(7);

        this.minimumLabel.AutoSize = ArrayDataAccess.GetIntElement(1) != 0;
        this.minimumLabel.ForeColor = Color.Black;
        this.minimumLabel.Location = new Point(ArrayDataAccess.GetIntElement(8), ArrayDataAccess.GetIntElement(45));
        this.minimumLabel.Name = StringTable.GetString(46211);
        this.minimumLabel.Size = new Size(ArrayDataAccess.GetIntElement(374), ArrayDataAccess.GetIntElement(31));
        this.minimumLabel.TabIndex = ArrayDataAccess.GetIntElement(342);
        this.minimumLabel.Text = StringTable.GetString(46189);

        this.limitMarker.BackColor = Color.Green;
        this.limitMarker.Location = new Point(ArrayDataAccess.GetIntElement(438), ArrayDataAccess.GetIntElement(261));
        this.limitMarker.Name = StringTable.GetString(46203);
        this.limitMarker.Size = new Size(ArrayDataAccess.GetIntElement(4), ArrayDataAccess.GetIntElement(27));
        this.limitMarker.TabIndex = ArrayDataAccess.GetIntElement(510);

        this.offsetMarker.BackColor = Color.FromArgb(ArrayDataAccess.GetIntElement(0), ArrayDataAccess.GetIntElement(127), ArrayDataAccess.GetIntElement(128));
        this.offsetMarker.ForeColor = SystemColors.ControlText;
        this.offsetMarker.Location = new Point(ArrayDataAccess.GetIntElement(438), ArrayDataAccess.GetIntElement(264));
        this.offsetMarker.Name = StringTable.GetString(46154);
        this.offsetMarker.Size = new Size(ArrayDataAccess.GetIntElement(4), ArrayDataAccess.GetIntElement(27));
        this.offsetMarker.TabIndex = ArrayDataAccess.GetIntElement(118);

        this.rangeBar.Anchor = (AnchorStyles)ArrayDataAccess.GetIntElement(31);
        this.rangeBar.BackColor = SystemColors.Control;
        this.rangeBar.BorderStyle = (BorderStyle)ArrayDataAccess.GetIntElement(1);
        this.rangeBar.Location = new Point(ArrayDataAccess.GetIntElement(45), ArrayDataAccess.GetIntElement(199));
        this.rangeBar.Name = StringTable.GetString(46170);
        this.rangeBar.Size = new Size(ArrayDataAccess.GetIntElement(522), ArrayDataAccess.GetIntElement(7));
        this.rangeBar.TabIndex = ArrayDataAccess.GetIntElement(1);

        this.primaryLabel.Anchor = (AnchorStyles)ArrayDataAccess.GetIntElement(31);
        this.primaryLabel.AutoEllipsis = ArrayDataAccess.GetIntElement(1) != 0;
        this.primaryLabel.ForeColor = Color.Black;
        this.primaryLabel.Location = new Point(ArrayDataAccess.GetIntElement(8), ArrayDataAccess.GetIntElement(98));
        this.primaryLabel.Name = StringTable.GetString(46121);
        this.primaryLabel.Size = new Size(ArrayDataAccess.GetIntElement(523), ArrayDataAccess.GetIntElement(31));
        this.primaryLabel.TabIndex = ArrayDataAccess.GetIntElement(4);
        this.primaryLabel.Text = StringTable.GetString(46118);

        this.secondaryLabel.Anchor = (AnchorStyles)ArrayDataAccess.GetIntElement(31);
        this.secondaryLabel.AutoEllipsis = ArrayDataAccess.GetIntElement(1) != 0;
        this.secondaryLabel.ForeColor = Color.Black;
        this.secondaryLabel.Location = new Point(ArrayDataAccess.GetIntElement(8), ArrayDataAccess.GetIntElement(109));
        this.secondaryLabel.Name = StringTable.GetString(46143);
        this.secondaryLabel.Size = new Size(ArrayDataAccess.GetIntElement(523), ArrayDataAccess.GetIntElement(31));
        this.secondaryLabel.TabIndex = ArrayDataAccess.GetIntElement(7);
        this.secondaryLabel.Text = StringTable.GetString(46132);

        this.limitLabel.AutoSize = ArrayDataAccess.GetIntElement(1) != 0;
        this.limitLabel.BackColor = SystemColors.Control;
        this.limitLabel.ForeColor = Color.Green;
        this.limitLabel.Location = new Point(ArrayDataAccess.GetIntElement(8), ArrayDataAccess.GetIntElement(240));
        this.limitLabel.Name = StringTable.GetString(46093);
        this.limitLabel.Size = new Size(ArrayDataAccess.GetIntElement(93), ArrayDataAccess.GetIntElement(31));
        this.limitLabel.TabIndex = ArrayDataAccess.GetIntElement(44);
        this.limitLabel.Text = StringTable.GetString(46086);

        this.offsetLabel.AutoSize = ArrayDataAccess.GetIntElement(1) != 0;
        this.offsetLabel.ForeColor = Color.FromArgb(ArrayDataAccess.GetIntElement(0), ArrayDataAccess.GetIntElement(127), ArrayDataAccess.GetIntElement(128));
        this.offsetLabel.Location = new Point(ArrayDataAccess.GetIntElement(8), ArrayDataAccess.GetIntElement(264));
        this.offsetLabel.Name = StringTable.GetString(46096);
        this.offsetLabel.Size = new Size(ArrayDataAccess.GetIntElement(70), ArrayDataAccess.GetIntElement(31));
        this.offsetLabel.TabIndex = ArrayDataAccess.GetIntElement(33);
        this.offsetLabel.Text = StringTable.GetString(47082);

        this.AutoScaleDimensions = new SizeF(ArrayDataAccess.GetFloatElement(7), ArrayDataAccess.GetFloatElement(8));
        this.AutoScaleMode = (AutoScaleMode)ArrayDataAccess.GetIntElement(1);
        this.Controls.Add(this.mainPanel);
        this.Name = StringTable.GetString(47093);
        this.Size = new Size(ArrayDataAccess.GetIntElement(449), ArrayDataAccess.GetIntElement(284));
        this.mainPanel.ResumeLayout(ArrayDataAccess.GetIntElement(0) != 0);
        this.mainPanel.PerformLayout();
        this.ResumeLayout(ArrayDataAccess.GetIntElement(0) != 0);
    }
}
