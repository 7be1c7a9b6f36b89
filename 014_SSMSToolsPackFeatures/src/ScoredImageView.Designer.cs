using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed partial class ScoredImageView
{
    private IContainer components;
    private PictureBox pbEstimateImage;
    private Panel panelUp;
    private Panel panelBottom;
    private Panel panelMiddle;
    private ToolTip ttEstimateInfo;
    private Panel EstimateImage_Panel;

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
            this.components.Dispose();

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new Container();
        this.pbEstimateImage = new PictureBox();
        this.panelUp = new Panel();
        this.EstimateImage_Panel = new Panel();
        this.panelBottom = new Panel();
        this.panelMiddle = new Panel();
        this.ttEstimateInfo = new ToolTip(this.components);
        ((ISupportInitialize)this.pbEstimateImage).BeginInit();
        this.panelUp.SuspendLayout();
        this.panelBottom.SuspendLayout();
        this.SuspendLayout();
        // 
        // pbEstimateImage
        // 
        this.pbEstimateImage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.pbEstimateImage.BackColor = Color.White;
        this.pbEstimateImage.Location = new Point(3, 3);
        this.pbEstimateImage.Name = "pbEstimateImage";
        this.pbEstimateImage.Size = new Size(57, 57);
        this.pbEstimateImage.SizeMode = PictureBoxSizeMode.StretchImage;
        this.pbEstimateImage.TabIndex = 0;
        this.pbEstimateImage.TabStop = false;
        this.pbEstimateImage.MouseClick += new MouseEventHandler(this.pbEstimateImage_MouseClick);
        // 
        // panelUp
        // 
        this.panelUp.BackColor = Color.White;
        this.panelUp.Controls.Add(this.EstimateImage_Panel);
        this.panelUp.Controls.Add(this.pbEstimateImage);
        this.panelUp.Dock = DockStyle.Left;
        this.panelUp.Location = new Point(0, 0);
        this.panelUp.Name = "panelUp";
        this.panelUp.Size = new Size(63, 63);
        this.panelUp.TabIndex = 3;
        this.panelUp.MouseClick += new MouseEventHandler(this.panelUp_MouseClick);
        // 
        // EstimateImage_Panel
        // 
        this.EstimateImage_Panel.Dock = DockStyle.Left;
        this.EstimateImage_Panel.Location = new Point(0, 0);
        this.EstimateImage_Panel.Name = "EstimateImage_Panel";
        this.EstimateImage_Panel.Size = new Size(3, 63);
        this.EstimateImage_Panel.TabIndex = 1;
        this.EstimateImage_Panel.MouseClick += new MouseEventHandler(this.EstimateImage_Panel_MouseClick);
        // 
        // panelBottom
        // 
        this.panelBottom.BackColor = Color.White;
        this.panelBottom.Controls.Add(this.panelMiddle);
        this.panelBottom.Dock = DockStyle.Fill;
        this.panelBottom.Location = new Point(63, 0);
        this.panelBottom.Name = "panelBottom";
        this.panelBottom.Size = new Size(47, 63);
        this.panelBottom.TabIndex = 1;
        this.panelBottom.MouseClick += new MouseEventHandler(this.panelBottom_MouseClick);
        // 
        // panelMiddle
        // 
        this.panelMiddle.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.panelMiddle.BackColor = Color.White;
        this.panelMiddle.BorderStyle = BorderStyle.FixedSingle;
        this.panelMiddle.Location = new Point(1, 3);
        this.panelMiddle.Name = "panelMiddle";
        this.panelMiddle.Size = new Size(43, 57);
        this.panelMiddle.TabIndex = 3;
        this.panelMiddle.MouseClick += new MouseEventHandler(this.panelMiddle_MouseClick);
        // 
        // ttEstimateInfo
        // 
        this.ttEstimateInfo.AutomaticDelay = 100;
        this.ttEstimateInfo.AutoPopDelay = 10000;
        this.ttEstimateInfo.InitialDelay = 100;
        this.ttEstimateInfo.ReshowDelay = 20;
        // 
        // ScoredImageView
        // 
        this.AutoScaleMode = AutoScaleMode.None;
        this.BackColor = Color.White;
        this.CausesValidation = false;
        this.Controls.Add(this.panelUp);
        this.Controls.Add(this.panelBottom);
        this.DoubleBuffered = true;
        this.Name = "ScoredImageView";
        this.Size = new Size(110, 63);
        ((ISupportInitialize)this.pbEstimateImage).EndInit();
        this.panelUp.ResumeLayout(false);
        this.panelBottom.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
