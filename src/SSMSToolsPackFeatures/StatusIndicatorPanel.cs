/*
 * A white WinForms control that shows an image box and a bordered panel, both anchored to its top
 * right. Callers store a numeric level, which also triggers a colour refresh, set the tooltip
 * text, and switch the image between active and inactive resources.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SSMSToolsPackFeatures.Properties;

internal sealed partial class StatusIndicatorPanel : UserControl
{
    private string tipText;
    private double level;
    private IContainer components;
    private PictureBox pictureBox;
    private Panel panel;
    private ToolTip toolTip;

    internal StatusIndicatorPanel()
    {
        this.InitializeComponent();
    }

    internal double GetLevel()
    {
        return this.level;
    }

    private void SetLevel(double value)
    {
        this.level = value;
    }

    internal void ApplyLevel(double level)
    {
        this.SetLevel(level);
        // The stored level is set before UpdateColor runs, so UpdateColor sees the new value through GetLevel or the
        // field.
        this.UpdateColor();
    }

    internal string GetTipText()
    {
        return this.tipText;
    }

    internal void SetTipText(string value)
    {
        this.tipText = value;
        // The tip is registered on both children and on the control itself, so hovering anywhere
        // over it shows the same text; a repeated call replaces the earlier text.
        this.toolTip.SetToolTip(this.pictureBox, this.tipText);
        this.toolTip.SetToolTip(this.panel, this.tipText);
        this.toolTip.SetToolTip(this, this.tipText);
    }

    internal void SetActive(bool active)
    {
        if (active)
            this.pictureBox.Image = Resources.GetActiveImage();
        else
            this.pictureBox.Image = Resources.GetInactiveImage();
    }

    protected override void Dispose(bool disposing)
    {
        // The components container holds only the tooltip; the child controls are disposed by the
        // base class through Controls.
        if (disposing)
            if (this.components != null)
                this.components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new Container();
        this.toolTip = new ToolTip(this.components);
        this.pictureBox = new PictureBox();
        this.panel = new Panel();
        ((ISupportInitialize)(this.pictureBox)).BeginInit();
        this.SuspendLayout();
        //
        //PictureBox1
        //
        this.pictureBox.BackColor = System.Drawing.Color.White;
        this.pictureBox.Location = new System.Drawing.Point(18, 18);
        this.pictureBox.Name = "pictureBox1";
        this.pictureBox.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
        this.pictureBox.Size = new System.Drawing.Size(38, 38);
        this.pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
        this.pictureBox.TabIndex = 1;
        this.pictureBox.TabStop = false;
        //
        //JLabelWithToolTip1
        //
        this.panel.BackColor = System.Drawing.Color.White;
        this.panel.BorderStyle = BorderStyle.FixedSingle;
        this.panel.Location = new System.Drawing.Point(93, 18);
        this.panel.Name = "jlabelwithtooltip1";
        this.panel.Size = new System.Drawing.Size(23, 38);
        this.panel.TabIndex = 2;
        this.panel.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
        //
        //UsrCtl_WnAlignment
        //
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.White;
        this.CausesValidation = false;
        this.Controls.Add(this.panel);
        this.Controls.Add(this.pictureBox);
        this.DoubleBuffered = true;
        this.Name = "UsrCtl_WnAlignment";
        this.Size = new System.Drawing.Size(44, 243);
        ((ISupportInitialize)(this.pictureBox)).EndInit();
        this.ResumeLayout(false);
    }
}
