sealed partial class StatusTile
{
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.PictureBox ElementImage;
    private System.Windows.Forms.Panel ContainerLeft;
    private System.Windows.Forms.Panel ContainerRight;
    private System.Windows.Forms.Panel ElementBar;
    private System.Windows.Forms.ToolTip ToolTip;
    private System.Windows.Forms.Panel ElementBarDivider;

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
        components = new System.ComponentModel.Container();
        ElementImage = new System.Windows.Forms.PictureBox();
        ContainerLeft = new System.Windows.Forms.Panel();
        ElementBarDivider = new System.Windows.Forms.Panel();
        ContainerRight = new System.Windows.Forms.Panel();
        ElementBar = new System.Windows.Forms.Panel();
        ToolTip = new System.Windows.Forms.ToolTip(components);
        ((System.ComponentModel.ISupportInitialize)ElementImage).BeginInit();
        ContainerLeft.SuspendLayout();
        ContainerRight.SuspendLayout();
        SuspendLayout();

        //
        // ElementImage
        //
        ElementImage.Anchor = System.Windows.Forms.AnchorStyles.Top;
        ElementImage.BackColor = System.Drawing.Color.White;
        ElementImage.Location = new System.Drawing.Point(17, 17);
        ElementImage.Name = "ElementImage";
        ElementImage.Size = new System.Drawing.Size(28, 28);
        ElementImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        ElementImage.TabIndex = 0;
        ElementImage.TabStop = false;
        ElementImage.MouseClick +=
            new System.Windows.Forms.MouseEventHandler(this.ElementImage_MouseClick);

        //
        // ToolTip
        //
        ToolTip.AutomaticDelay = 69;
        ToolTip.AutoPopDelay = 5000;
        ToolTip.InitialDelay = 69;
        ToolTip.ReshowDelay = 701;

        //
        // ContainerLeft
        //
        ContainerLeft.BackColor = System.Drawing.Color.White;
        ContainerLeft.Controls.Add(ElementBarDivider);
        ContainerLeft.Controls.Add(ElementImage);
        ContainerLeft.Dock = System.Windows.Forms.DockStyle.Left;
        ContainerLeft.Location = new System.Drawing.Point(0, 0);
        ContainerLeft.Name = "ContainerLeft";
        ContainerLeft.Size = new System.Drawing.Size(65, 263);
        ContainerLeft.TabIndex = 4;
        ContainerLeft.MouseClick +=
            new System.Windows.Forms.MouseEventHandler(this.BarContainer_MouseClick);

        //
        // ElementBarDivider
        //
        ElementBarDivider.Dock = System.Windows.Forms.DockStyle.Left;
        ElementBarDivider.Location = new System.Drawing.Point(0, 0);
        ElementBarDivider.Name = "ImageBarDivider";
        ElementBarDivider.Size = new System.Drawing.Size(4, 263);
        ElementBarDivider.TabIndex = 1;
        ElementBarDivider.MouseClick +=
            new System.Windows.Forms.MouseEventHandler(this.ElementBarDivider_MouseClick);

        //
        // ContainerRight
        //
        ContainerRight.BackColor = System.Drawing.Color.White;
        ContainerRight.Controls.Add(ElementBar);
        ContainerRight.Dock = System.Windows.Forms.DockStyle.Fill;
        ContainerRight.Location = new System.Drawing.Point(65, 0);
        ContainerRight.Name = "ContainerRight";
        ContainerRight.Size = new System.Drawing.Size(49, 263);
        ContainerRight.TabIndex = 1;
        ContainerRight.MouseClick +=
            new System.Windows.Forms.MouseEventHandler(this.ElementArrow_MouseClick);

        //
        // ElementBar
        //
        ElementBar.Anchor = System.Windows.Forms.AnchorStyles.Top;
        ElementBar.BackColor = System.Drawing.Color.White;
        ElementBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        ElementBar.Location = new System.Drawing.Point(1, 17);
        ElementBar.Name = "ElementBar";
        ElementBar.Size = new System.Drawing.Size(38, 28);
        ElementBar.TabIndex = 4;
        ElementBar.MouseClick +=
            new System.Windows.Forms.MouseEventHandler(this.ElementBar_MouseClick);

        //
        // StatusTile
        //
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.BackColor = System.Drawing.Color.White;
        this.CausesValidation = false;
        this.Controls.Add(this.ContainerRight);
        this.Controls.Add(this.ContainerLeft);
        this.DoubleBuffered = true;
        this.Name = "STPStackedAreaBarChartControl";
        this.Size = new System.Drawing.Size(111, 263);
        ((System.ComponentModel.ISupportInitialize)ElementImage).EndInit();
        ContainerLeft.ResumeLayout(false);
        ContainerRight.ResumeLayout(false);
        ResumeLayout(false);
    }
}
