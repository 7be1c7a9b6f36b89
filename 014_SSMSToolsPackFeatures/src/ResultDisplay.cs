/*
 * A user control that shows a title and message in a read-only text box beside a colored strip
 * whose color is banded by a numeric value. The constructor builds the child controls, then
 * replaces the text, recolors panel1 and panel2, and sets a tooltip on panel1 showing the scaled
 * value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class ResultDisplay : UserControl
{
    private IContainer components;

    private Panel panel1;
    private ToolTip toolTip1;
    private RichTextBox richTextBox1;
    private Panel panel2;
    private Panel panel3;
    private Panel panel4;

    /// <summary>
    /// Delegates with a value read from ResourceLookup and an empty title and message.
    /// </summary>
    public ResultDisplay() : this(ResourceLookup.GetDoubleAt(2), "", "")
    {
    }

    public ResultDisplay(double value, string title, string message)
    {
        // Must run first: it creates the controls that the lines below assign to.
        this.InitializeComponent();
        this.richTextBox1.Text = title + Environment.NewLine + Environment.NewLine + message;
        Color backColor = Color.DarkRed;
        // Values below the GetDoubleAt(6) bound give green, values from that bound up to below
        // GetDoubleAt(3) give orange, and anything else, NaN included, keeps dark red.
        if (value < ResourceLookup.GetDoubleAt(6))
            backColor = Color.DarkGreen;
        else if (value >= ResourceLookup.GetDoubleAt(6) && value < ResourceLookup.GetDoubleAt(3))
            backColor = Color.DarkOrange;
        double num = value * ResourceLookup.GetDoubleAt(8);
        this.toolTip1.SetToolTip(this.panel1, num.ToString() + ResourceStringLoader.GetString(17635));
        this.panel1.BackColor = backColor;
        this.panel2.BackColor = backColor;
    }

    protected override void Dispose(bool disposing)
    {
        // The tooltip was created with components as its container, so it is released here.
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>Required method for Designer support - do not modify the contents of this method with the code editor.</summary>
    private void InitializeComponent()
    {
        this.components = new Container();
        this.panel1 = new Panel();
        this.toolTip1 = new ToolTip(this.components);
        this.richTextBox1 = new RichTextBox();
        this.panel2 = new Panel();
        this.panel3 = new Panel();
        this.panel4 = new Panel();
        this.panel4.SuspendLayout();
        this.SuspendLayout();
        this.panel1.BackColor = Color.Black;
        this.panel1.Dock = (DockStyle)ResourceLookup.GetIntAt(7);
        this.panel1.Location = new Point(ResourceLookup.GetIntAt(351), 1);
        this.panel1.Name = ResourceStringLoader.GetString(17559);
        this.panel1.Size = new Size(ResourceLookup.GetIntAt(45), ResourceLookup.GetIntAt(206));
        this.panel1.TabIndex = ResourceLookup.GetIntAt(44);
        this.toolTip1.AutoPopDelay = ResourceLookup.GetIntAt(340);
        this.toolTip1.InitialDelay = ResourceLookup.GetIntAt(68);
        this.toolTip1.ReshowDelay = ResourceLookup.GetIntAt(66);
        this.richTextBox1.Anchor = (AnchorStyles)ResourceLookup.GetIntAt(27);
        this.richTextBox1.BackColor = Color.White;
        this.richTextBox1.BorderStyle = BorderStyle.None;
        this.richTextBox1.DetectUrls = false;
        this.richTextBox1.Location = new Point(0, ResourceLookup.GetIntAt(4));
        this.richTextBox1.Name = ResourceStringLoader.GetString(17645);
        this.richTextBox1.ReadOnly = true;
        this.richTextBox1.Size = new Size(ResourceLookup.GetIntAt(351), ResourceLookup.GetIntAt(138));
        this.richTextBox1.TabIndex = ResourceLookup.GetIntAt(45);
        this.richTextBox1.Text = ResourceStringLoader.GetString(17573);
        this.panel2.BackColor = Color.Black;
        this.panel2.Dock = DockStyle.Top;
        this.panel2.Location = new Point(0, 0);
        this.panel2.Name = ResourceStringLoader.GetString(17536);
        this.panel2.Size = new Size(ResourceLookup.GetIntAt(351), ResourceLookup.GetIntAt(4));
        this.panel2.TabIndex = ResourceLookup.GetIntAt(45);
        this.panel3.BackColor = Color.White;
        this.panel3.Dock = DockStyle.Top;
        this.panel3.Location = new Point(0, 0);
        this.panel3.Name = ResourceStringLoader.GetString(17584);
        this.panel3.Size = new Size(ResourceLookup.GetIntAt(352), 1);
        this.panel3.TabIndex = ResourceLookup.GetIntAt(33);
        this.panel4.BackColor = SystemColors.Control;
        this.panel4.Controls.Add(this.richTextBox1);
        this.panel4.Controls.Add(this.panel2);
        this.panel4.Dock = (DockStyle)ResourceLookup.GetIntAt(25);
        this.panel4.Location = new Point(0, 1);
        this.panel4.Name = ResourceStringLoader.GetString(17659);
        this.panel4.Size = new Size(ResourceLookup.GetIntAt(351), ResourceLookup.GetIntAt(206));
        this.panel4.TabIndex = 9;
        this.AutoScaleDimensions = new SizeF(ResourceLookup.GetFloatAt(7), ResourceLookup.GetFloatAt(8));
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = Color.White;
        this.Controls.Add(this.panel4);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.panel3);
        this.Name = ResourceStringLoader.GetString(18240);
        this.Size = new Size(ResourceLookup.GetIntAt(352), ResourceLookup.GetIntAt(195));
        this.panel4.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
