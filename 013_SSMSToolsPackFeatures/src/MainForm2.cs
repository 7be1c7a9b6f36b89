internal sealed class MainForm2 : System.Windows.Forms.Form {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Panel mainPanel;
    private System.Windows.Forms.LinkLabel websiteLinkLabel;
    private System.Windows.Forms.Button okButton;
    private System.Windows.Forms.Label copyrightLabel;
    private System.Windows.Forms.Label titleLabel;
    public MainForm2() {
        // Must run first, because the labels written below are created inside InitializeComponent.
        this.InitializeComponent();
        // Appends the version to the title text instead of replacing it.
        this.titleLabel.Text += this.GetVersion();
        copyrightLabel.Text = this.GetCopyright();
        websiteLinkLabel.Text = this.GetCompany();
    }
    public string GetVersion() {
        // Version.ToString takes the number of version fields to include, and that count comes
        // from ArrayDataAccess.
        return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(ArrayDataAccess.GetIntElement(8));
    }
    public string GetCopyright() {
        object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyCopyrightAttribute), ArrayDataAccess.GetIntElement(0) != 0);
        if (attributes.Length == 0) {
            return "";
        }
        return ((System.Reflection.AssemblyCopyrightAttribute)attributes[ArrayDataAccess.GetIntElement(0)]).Copyright;
    }
    public string GetCompany() {
        object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyCompanyAttribute), ArrayDataAccess.GetIntElement(0) != 0);
        if (attributes.Length == 0) {
            return "";
        }
        return ((System.Reflection.AssemblyCompanyAttribute)attributes[ArrayDataAccess.GetIntElement(0)]).Company;
    }
    private void OnWebsiteLinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
        // The sender's text is the company string set in the constructor, so that string is what
        // gets started.
        System.Diagnostics.Process.Start((sender as System.Windows.Forms.Control).Text);
    }
    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent() {
        mainPanel = new System.Windows.Forms.Panel();
        this.titleLabel = new System.Windows.Forms.Label();
        websiteLinkLabel = new System.Windows.Forms.LinkLabel();
        okButton = new System.Windows.Forms.Button();
        copyrightLabel = new System.Windows.Forms.Label();
        mainPanel.SuspendLayout();
        this.SuspendLayout();
        mainPanel.BorderStyle = (System.Windows.Forms.BorderStyle)ArrayDataAccess.GetIntElement(1);
        mainPanel.Controls.Add(this.titleLabel);
        mainPanel.Controls.Add(websiteLinkLabel);
        mainPanel.Controls.Add(okButton);
        mainPanel.Controls.Add(copyrightLabel);
        mainPanel.Dock = (System.Windows.Forms.DockStyle)ArrayDataAccess.GetIntElement(25);
        mainPanel.Location = new System.Drawing.Point(ArrayDataAccess.GetIntElement(0), ArrayDataAccess.GetIntElement(0));
        mainPanel.Name = StringTable.GetString(79150);
        mainPanel.Size = new System.Drawing.Size(ArrayDataAccess.GetIntElement(538), ArrayDataAccess.GetIntElement(381));
        mainPanel.TabIndex = ArrayDataAccess.GetIntElement(0);
        this.titleLabel.Anchor = (System.Windows.Forms.AnchorStyles)ArrayDataAccess.GetIntElement(31);
        this.titleLabel.BackColor = System.Drawing.Color.FromArgb(ArrayDataAccess.GetIntElement(0), ArrayDataAccess.GetIntElement(127), ArrayDataAccess.GetIntElement(128));
        this.titleLabel.Font = new System.Drawing.Font(StringTable.GetString(79143), ArrayDataAccess.GetFloatElement(24), (System.Drawing.FontStyle)ArrayDataAccess.GetIntElement(0), (System.Drawing.GraphicsUnit)ArrayDataAccess.GetIntElement(8), (byte)ArrayDataAccess.GetIntElement(60));
        this.titleLabel.ForeColor = System.Drawing.Color.White;
        this.titleLabel.Location = new System.Drawing.Point(ArrayDataAccess.GetIntElement(0), ArrayDataAccess.GetIntElement(0));
        this.titleLabel.Margin = new System.Windows.Forms.Padding(ArrayDataAccess.GetIntElement(0));
        this.titleLabel.Name = StringTable.GetString(79166);
        this.titleLabel.Padding = new System.Windows.Forms.Padding(ArrayDataAccess.GetIntElement(0), ArrayDataAccess.GetIntElement(0), ArrayDataAccess.GetIntElement(0), ArrayDataAccess.GetIntElement(27));
        this.titleLabel.Size = new System.Drawing.Size(ArrayDataAccess.GetIntElement(593), ArrayDataAccess.GetIntElement(364));
        this.titleLabel.TabIndex = ArrayDataAccess.GetIntElement(48);
        this.titleLabel.Text = StringTable.GetString(79117);
        this.titleLabel.TextAlign = (System.Drawing.ContentAlignment)ArrayDataAccess.GetIntElement(21);
        websiteLinkLabel.ActiveLinkColor = System.Drawing.Color.FromArgb(ArrayDataAccess.GetIntElement(0), ArrayDataAccess.GetIntElement(127), ArrayDataAccess.GetIntElement(128));
        websiteLinkLabel.Anchor = (System.Windows.Forms.AnchorStyles)ArrayDataAccess.GetIntElement(44);
        websiteLinkLabel.AutoSize = ArrayDataAccess.GetIntElement(1) != 0;
        websiteLinkLabel.BackColor = System.Drawing.SystemColors.Control;
        websiteLinkLabel.DisabledLinkColor = System.Drawing.Color.FromArgb(ArrayDataAccess.GetIntElement(0), ArrayDataAccess.GetIntElement(127), ArrayDataAccess.GetIntElement(128));
        websiteLinkLabel.Font = new System.Drawing.Font(StringTable.GetString(79135), ArrayDataAccess.GetFloatElement(19), (System.Drawing.FontStyle)ArrayDataAccess.GetIntElement(0), (System.Drawing.GraphicsUnit)ArrayDataAccess.GetIntElement(8), (byte)ArrayDataAccess.GetIntElement(60));
        websiteLinkLabel.ForeColor = System.Drawing.Color.FromArgb(ArrayDataAccess.GetIntElement(0), ArrayDataAccess.GetIntElement(127), ArrayDataAccess.GetIntElement(128));
        websiteLinkLabel.LinkColor = System.Drawing.Color.FromArgb(ArrayDataAccess.GetIntElement(0), ArrayDataAccess.GetIntElement(127), ArrayDataAccess.GetIntElement(128));
        websiteLinkLabel.Location = new System.Drawing.Point(ArrayDataAccess.GetIntElement(22), ArrayDataAccess.GetIntElement(333));
        websiteLinkLabel.Margin = new System.Windows.Forms.Padding(ArrayDataAccess.GetIntElement(44), ArrayDataAccess.GetIntElement(0), ArrayDataAccess.GetIntElement(8), ArrayDataAccess.GetIntElement(0));
        websiteLinkLabel.Name = StringTable.GetString(79082);
        websiteLinkLabel.Size = new System.Drawing.Size(ArrayDataAccess.GetIntElement(169), ArrayDataAccess.GetIntElement(76));
        websiteLinkLabel.TabIndex = ArrayDataAccess.GetIntElement(43);
        websiteLinkLabel.TabStop = ArrayDataAccess.GetIntElement(1) != 0;
        websiteLinkLabel.Text = StringTable.GetString(79099);
        websiteLinkLabel.TextAlign = (System.Drawing.ContentAlignment)ArrayDataAccess.GetIntElement(30);
        websiteLinkLabel.VisitedLinkColor = System.Drawing.Color.FromArgb(ArrayDataAccess.GetIntElement(0), ArrayDataAccess.GetIntElement(127), ArrayDataAccess.GetIntElement(128));
        websiteLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnWebsiteLinkClicked);
        okButton.Anchor = (System.Windows.Forms.AnchorStyles)ArrayDataAccess.GetIntElement(35);
        okButton.BackColor = System.Drawing.SystemColors.Control;
        okButton.DialogResult = (System.Windows.Forms.DialogResult)ArrayDataAccess.GetIntElement(4);
        okButton.FlatAppearance.BorderColor = System.Drawing.Color.Black;
        okButton.Font = new System.Drawing.Font(StringTable.GetString(79135), ArrayDataAccess.GetFloatElement(0), (System.Drawing.FontStyle)ArrayDataAccess.GetIntElement(0), (System.Drawing.GraphicsUnit)ArrayDataAccess.GetIntElement(8), (byte)ArrayDataAccess.GetIntElement(60));
        okButton.ForeColor = System.Drawing.SystemColors.ControlText;
        okButton.Location = new System.Drawing.Point(ArrayDataAccess.GetIntElement(123), ArrayDataAccess.GetIntElement(40));
        okButton.Margin = new System.Windows.Forms.Padding(ArrayDataAccess.GetIntElement(4));
        okButton.Name = StringTable.GetString(79041);
        okButton.Size = new System.Drawing.Size(ArrayDataAccess.GetIntElement(58), ArrayDataAccess.GetIntElement(63));
        okButton.TabIndex = ArrayDataAccess.GetIntElement(0);
        okButton.Text = StringTable.GetString(79071);
        okButton.UseVisualStyleBackColor = ArrayDataAccess.GetIntElement(0) != 0;
        copyrightLabel.Anchor = (System.Windows.Forms.AnchorStyles)ArrayDataAccess.GetIntElement(44);
        copyrightLabel.AutoSize = ArrayDataAccess.GetIntElement(1) != 0;
        copyrightLabel.Font = new System.Drawing.Font(StringTable.GetString(79135), ArrayDataAccess.GetFloatElement(19), (System.Drawing.FontStyle)ArrayDataAccess.GetIntElement(0), (System.Drawing.GraphicsUnit)ArrayDataAccess.GetIntElement(8), (byte)ArrayDataAccess.GetIntElement(60));
        copyrightLabel.Location = new System.Drawing.Point(ArrayDataAccess.GetIntElement(22), ArrayDataAccess.GetIntElement(170));
        copyrightLabel.Margin = new System.Windows.Forms.Padding(ArrayDataAccess.GetIntElement(44), ArrayDataAccess.GetIntElement(0), ArrayDataAccess.GetIntElement(8), ArrayDataAccess.GetIntElement(0));
        copyrightLabel.Name = StringTable.GetString(79064);
        copyrightLabel.Size = new System.Drawing.Size(ArrayDataAccess.GetIntElement(342), ArrayDataAccess.GetIntElement(76));
        copyrightLabel.TabIndex = ArrayDataAccess.GetIntElement(61);
        copyrightLabel.Text = StringTable.GetString(79017);
        copyrightLabel.TextAlign = (System.Drawing.ContentAlignment)ArrayDataAccess.GetIntElement(30);
        AcceptButton = okButton;
        this.AutoScaleDimensions = new System.Drawing.SizeF(ArrayDataAccess.GetFloatElement(7), ArrayDataAccess.GetFloatElement(8));
        this.AutoScaleMode = (System.Windows.Forms.AutoScaleMode)ArrayDataAccess.GetIntElement(1);
        this.BackColor = System.Drawing.SystemColors.Control;
        CancelButton = okButton;
        ClientSize = new System.Drawing.Size(ArrayDataAccess.GetIntElement(538), ArrayDataAccess.GetIntElement(381));
        this.Controls.Add(mainPanel);
        FormBorderStyle = (System.Windows.Forms.FormBorderStyle)ArrayDataAccess.GetIntElement(0);
        MaximizeBox = ArrayDataAccess.GetIntElement(0) != 0;
        MinimizeBox = ArrayDataAccess.GetIntElement(0) != 0;
        this.Name = StringTable.GetString(78988);
        ShowIcon = ArrayDataAccess.GetIntElement(0) != 0;
        ShowInTaskbar = ArrayDataAccess.GetIntElement(0) != 0;
        StartPosition = (System.Windows.Forms.FormStartPosition)ArrayDataAccess.GetIntElement(1);
        this.Text = StringTable.GetString(78983);
        mainPanel.ResumeLayout(ArrayDataAccess.GetIntElement(0) != 0);
        mainPanel.PerformLayout();
        this.ResumeLayout(ArrayDataAccess.GetIntElement(0) != 0);
    }
}
