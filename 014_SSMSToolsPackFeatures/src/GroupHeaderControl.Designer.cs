internal sealed class GroupHeaderControl : System.Windows.Forms.UserControl {
    private System.Drawing.Color fallbackColor = System.Drawing.Color.Empty;
    private bool noBorder;
    private Microsoft.VisualStudio.PlatformUI.Shell.Controls.GroupControlTabItem tabItem;
    private bool isActive;
    private System.Drawing.Color accentColor;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label titleLabel;
    
    public Microsoft.VisualStudio.PlatformUI.Shell.Controls.GroupControlTabItem GetTabItem() {
        return tabItem;
    }
    
    public void SetTabItem(Microsoft.VisualStudio.PlatformUI.Shell.Controls.GroupControlTabItem item) {
        tabItem = item;
    }
    
    public bool GetIsActive() {
        return isActive;
    }
    
    public void SetIsActive(bool active) {
        isActive = active;
    }

    public GroupHeaderControl(bool noBorder) {
        this.InitializeComponent();
        this.noBorder = noBorder;
        this.SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);
        this.SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);
        this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
        this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
        int scaleY = this.titleLabel.Height;
        if (scaleY <= 0) {
            scaleY = 25;
        }
        titleLabel.Font = new System.Drawing.Font(titleLabel.Font.Name, System.Convert.ToSingle(scaleY * .9));
        titleLabel.BackColor = this.GetDisplayColor();
    }

    public System.Drawing.Color GetDisplayColor() {
        return this.GetAccentColor() == System.Drawing.Color.Empty ? fallbackColor : this.GetAccentColor();
    }

    public void SetFallbackColor(System.Drawing.Color color) {
        fallbackColor = color;
    }

    public System.Drawing.Color GetAccentColor() {
        return accentColor;
    }

    public void SetAccentColor(System.Drawing.Color color) {
        accentColor = color;
    }

    protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs a) {
        float scale = System.Convert.ToSingle(System.Math.Max(25, titleLabel.Height) * 0.9);
        if (titleLabel.Font.Unit != System.Drawing.GraphicsUnit.Pixel || (titleLabel.Font.Unit == System.Drawing.GraphicsUnit.Pixel && titleLabel.Font.Size != scale)) {
            titleLabel.Font = new System.Drawing.Font(titleLabel.Font.Name, scale, System.Drawing.GraphicsUnit.Pixel);
        }

        if (titleLabel.BackColor != this.GetDisplayColor()) {
            titleLabel.BackColor = this.GetDisplayColor();
        }

        if (this.Dock == System.Windows.Forms.DockStyle.Top) {
            titleLabel.Visible = true;
            if (noBorder) {
                System.Drawing.Rectangle r1 = new System.Drawing.Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y - 1, this.ClientRectangle.Width, this.ClientRectangle.Height - 2);
                using (var br = new System.Drawing.SolidBrush(System.Drawing.SystemColors.Control))
                    a.Graphics.FillRectangle(br, this.ClientRectangle);
                using (var br = new System.Drawing.SolidBrush(this.GetDisplayColor()))
                    a.Graphics.FillRectangle(br, r1);
            } else {
                System.Drawing.Rectangle r1 = new System.Drawing.Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y - 1, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 2);
                using (var br = new System.Drawing.SolidBrush(System.Drawing.SystemColors.Control))
                    a.Graphics.FillRectangle(br, this.ClientRectangle);
                using (var br = new System.Drawing.SolidBrush(this.GetDisplayColor()))
                    a.Graphics.FillRectangle(br, r1);
                using (var p = new System.Drawing.Pen(System.Drawing.SystemColors.ControlDark)) {
                    a.Graphics.DrawLine(p, this.ClientRectangle.Left, this.ClientRectangle.Bottom - 1, this.ClientRectangle.Right, this.ClientRectangle.Bottom - 1);
                    a.Graphics.DrawRectangle(p, this.ClientRectangle.X, this.ClientRectangle.Y - 1, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 2);
                }
            }
        } else if (this.Dock == System.Windows.Forms.DockStyle.Bottom) {
            titleLabel.Visible = false;
            System.Drawing.Rectangle r1 = new System.Drawing.Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y + 1, this.ClientRectangle.Width - 1, this.ClientRectangle.Height);
            using (var br = new System.Drawing.SolidBrush(System.Drawing.SystemColors.Control))
                a.Graphics.FillRectangle(br, this.ClientRectangle);
            using (var br = new System.Drawing.SolidBrush(this.GetDisplayColor()))
                a.Graphics.FillRectangle(br, r1);
            using (var p = new System.Drawing.Pen(System.Drawing.SystemColors.ControlDark)) {
                a.Graphics.DrawRectangle(p, this.ClientRectangle.X, this.ClientRectangle.Y + 1, this.ClientRectangle.Width - 2, this.ClientRectangle.Height - 1);
                a.Graphics.DrawLine(System.Drawing.Pens.White, this.ClientRectangle.X, this.ClientRectangle.Bottom - 1, this.ClientRectangle.Width - 2, this.ClientRectangle.Bottom - 1);
            }
        } else if (this.Dock == System.Windows.Forms.DockStyle.Fill) {
            titleLabel.Visible = false;
            System.Drawing.Rectangle r1 = new System.Drawing.Rectangle(this.ClientRectangle.X + 2, this.ClientRectangle.Y + 2, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1);
            using (var br = new System.Drawing.SolidBrush(System.Drawing.SystemColors.Control))
                a.Graphics.FillRectangle(br, this.ClientRectangle);
            using (var br = new System.Drawing.SolidBrush(this.GetDisplayColor()))
                a.Graphics.FillRectangle(br, r1);
            using (var p = new System.Drawing.Pen(System.Drawing.SystemColors.ControlDark))
                a.Graphics.DrawRectangle(p, this.ClientRectangle.X + 1, this.ClientRectangle.Y + 1, this.ClientRectangle.Width - 2, this.ClientRectangle.Height - 2);
            a.Graphics.DrawLine(System.Drawing.Pens.White, this.ClientRectangle.X + 1, this.ClientRectangle.Bottom - 1, this.ClientRectangle.Width - 1, this.ClientRectangle.Bottom - 1);
        } else {
            titleLabel.Visible = true;
            using (var br = new System.Drawing.SolidBrush(this.GetDisplayColor()))
                a.Graphics.FillRectangle(br, this.ClientRectangle);
        }
    }

    public void SetTitle(string text, System.Drawing.Color color) {
        titleLabel.Text = text;
        titleLabel.ForeColor = color;
    }

    private void GroupHeaderControl_SizeChanged(object sender, System.EventArgs e) {
        this.Refresh();
    }

    protected override void Dispose(bool disposing) {
        if (disposing && components != null) 
            components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent() {
        this.titleLabel = new System.Windows.Forms.Label();
        this.SuspendLayout();

        this.titleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top)));
        this.titleLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.titleLabel.Location = new System.Drawing.Point(31, -1);
        this.titleLabel.Margin = new System.Windows.Forms.Padding(0);
        this.titleLabel.Name = "StatusLabel";
        this.titleLabel.Size = new System.Drawing.Size(32, 33);
        this.titleLabel.TabIndex = 0;
        this.Controls.Add(this.titleLabel);
        this.DoubleBuffered = true;
        this.Name = (nameof(GroupHeaderControl));
        this.Size = new System.Drawing.Size(34, 35);

        this.SizeChanged += new System.EventHandler(this.GroupHeaderControl_SizeChanged);
        this.ResumeLayout(false);
    }
}
