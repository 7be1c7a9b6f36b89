using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class FooterControl : UserControl
{
    private IContainer components;
    private Panel panel1;
    private Panel panel2;
    private Label label13;
    private Label label14;
    private Label label15;
    public FooterControl()
    {
        this.InitializeComponent();
    }
    public void Populate<T>(TemporalFormatter<T> summary)
    {
        this.label15.Text = "Total Checked Node in Visible Filtered Rows: " + summary.Lower;
        this.panel2.BackColor = Color.FromArgb(51, 153, 255);
        this.label14.Text = "Trued Checked Node in Visible Filtered Rows For " + summary.FormatKey(summary.Secondary);
        this.label15.Left = (base.Width - this.label15.Width) / 2;
        this.label14.Left = this.panel1.Width - this.label14.Width - 16;
        this.label13.Text = "Trued Checked Node in Row Property:" + summary.FormatKey(((FrequencyTracker<T>)summary).Primary);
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
        this.panel1 = new Panel();
        this.label14 = new Label();
        this.panel2 = new Panel();
        this.label13 = new Label();
        this.label15 = new Label();
        this.panel1.SuspendLayout();
        this.SuspendLayout();
        this.panel1.Dock = DockStyle.Fill;
        this.panel1.Location = new Point(0, 0);
        this.panel1.Name = "panel1";
        this.panel1.BackColor = SystemColors.Control;
        this.panel1.BorderStyle = BorderStyle.FixedSingle;
        this.panel1.Size = new Size(451, 153);
        this.panel1.TabIndex = 0;
        this.panel1.Controls.Add(this.panel2);
        this.panel1.Controls.Add(this.label13);
        this.panel1.Controls.Add(this.label14);
        this.panel1.Controls.Add(this.label15);
        this.label14.ForeColor = Color.Black;
        this.label14.Location = new Point(256, 46);
        this.label14.Name = "label14";
        this.label14.Size = new Size(273, 36);
        this.label14.TabIndex = 24;
        this.label14.Text = "Trued Checked Node in Visible Filtered Rows For:";
        this.label14.TextAlign = ContentAlignment.MiddleRight;
        this.label14.Anchor = (AnchorStyles.Right | AnchorStyles.Bottom);
        this.panel2.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
        this.panel2.BackColor = SystemColors.Control;
        this.panel2.BorderStyle = BorderStyle.FixedSingle;
        this.panel2.Location = new Point(46, 117);
        this.panel2.Name = "panel2";
        this.panel2.Size = new Size(520, 16);
        this.panel2.TabIndex = 28;
        this.label13.AutoSize = true;
        this.label13.ForeColor = Color.Black;
        this.label13.Location = new Point(17, 46);
        this.label13.Name = "label13";
        this.label13.Size = new Size(238, 36);
        this.label13.TabIndex = 24;
        this.label13.Text = "Trued Checked Node in Row Property:";
        this.label15.Anchor = (AnchorStyles.Right | AnchorStyles.Left);
        this.label15.AutoSize = true;
        this.label15.ForeColor = Color.Black;
        this.label15.Location = new Point(77, 138);
        this.label15.Name = "label15";
        this.label15.Size = new Size(333, 36);
        this.label15.TabIndex = 25;
        this.label15.Text = "Total Checked Node in Visible Filtered Rows:";
        this.label15.TextAlign = ContentAlignment.MiddleLeft;
        this.AutoScaleDimensions = new SizeF(7f, 15f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.panel1);
        this.ForeColor = Color.Black;
        this.Name = "UserControl11";
        this.Size = new Size(451, 153);
        this.panel1.ResumeLayout(false);
        this.panel1.PerformLayout();
        this.ResumeLayout(false);
    }
}
