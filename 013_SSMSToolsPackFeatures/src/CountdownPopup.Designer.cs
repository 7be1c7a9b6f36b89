using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SSMSToolsPackFeatures.Properties;

partial class CountdownPopup
{
    /// <summary>
    ///  Required designer variable.
    /// </summary>
    private IContainer components = null;


    private Panel pnlMain;
    private Label lblWelcome;
    private Label lblMessage;
    private Button btnSkip;
    private Panel pnlBar;

    private void InitializeComponent()
    {
        pnlMain = new System.Windows.Forms.Panel();
        btnSkip = new System.Windows.Forms.Button();
        lblWelcome = new System.Windows.Forms.Label();
        pnlBar = new System.Windows.Forms.Panel();
        lblMessage = new System.Windows.Forms.Label();
        pnlMain.SuspendLayout();
        SuspendLayout();
        // 
        // pnlMain
        // 
        pnlMain.BackColor = System.Drawing.Color.White;
        pnlMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        pnlMain.Controls.Add(btnSkip);
        pnlMain.Controls.Add(lblWelcome);
        pnlMain.Controls.Add(pnlBar);
        pnlMain.Controls.Add(lblMessage);
        pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
        pnlMain.Location = new System.Drawing.Point(0, 0);
        pnlMain.Name = "pnlMain";
        pnlMain.Size = new System.Drawing.Size(390, 284);
        pnlMain.TabIndex = 0;
        pnlMain.MouseDown += new System.Windows.Forms.MouseEventHandler(pnlMain_OnMouseDown);
        // 
        // btnSkip
        // 
        btnSkip.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        btnSkip.BackColor = System.Drawing.Color.WhiteSmoke;
        btnSkip.BackgroundImage = Resources.GetBitmap03();
        btnSkip.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        btnSkip.FlatAppearance.BorderSize = 0;
        btnSkip.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        btnSkip.Location = new System.Drawing.Point(336, 2);
        btnSkip.Name = "btnSkip";
        btnSkip.Size = new System.Drawing.Size(50, 50);
        btnSkip.TabIndex = 0;
        btnSkip.UseVisualStyleBackColor = false;
        btnSkip.Click += new System.EventHandler(btnSkip_Click);
        // 
        // lblWelcome
        // 
        lblWelcome.BackColor = System.Drawing.Color.WhiteSmoke;
        lblWelcome.Dock = System.Windows.Forms.DockStyle.Top;
        lblWelcome.ForeColor = System.Drawing.Color.Black;
        lblWelcome.Location = new System.Drawing.Point(0, 0);
        lblWelcome.Name = "lblWelcome";
        lblWelcome.Size = new System.Drawing.Size(112, 122);
        lblWelcome.TabIndex = 2;
        lblWelcome.Text = "Welcome!";
        lblWelcome.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        lblWelcome.MouseDown += new System.Windows.Forms.MouseEventHandler(pnlMain_OnMouseDown);
        // 
        // pnlBar
        // 
        pnlBar.BackColor = System.Drawing.Color.FromArgb(0, 127, 128);
        pnlBar.Dock = System.Windows.Forms.DockStyle.Bottom;
        pnlBar.Location = new System.Drawing.Point(0, 374);
        pnlBar.Name = "pnlBar";
        pnlBar.Size = new System.Drawing.Size(112, 5);
        pnlBar.TabIndex = 3;
        pnlBar.MouseDown += new System.Windows.Forms.MouseEventHandler(pnlMain_OnMouseDown);
        // 
        // lblMessage
        // 
        lblMessage.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        lblMessage.AutoSize = true;
        lblMessage.BackColor = System.Drawing.Color.White;
        lblMessage.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        lblMessage.ForeColor = System.Drawing.Color.DarkRed;
        lblMessage.Location = new System.Drawing.Point(27, 186);
        lblMessage.MaximumSize = new System.Drawing.Size(540, 0);
        lblMessage.Name = "lblMessage";
        lblMessage.Size = new System.Drawing.Size(66, 31);
        lblMessage.TabIndex = 1;
        lblMessage.Text = "Message";
        lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        lblMessage.MouseDown += new System.Windows.Forms.MouseEventHandler(pnlMain_OnMouseDown);
        // 
        // CountdownPopup
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(390, 284);
        Controls.Add(pnlMain);
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        Name = "GenericNewVersionChanges";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        Text = "SplashScreenForm";
        Shown += new System.EventHandler(SplashScreenForm_Shown);
        pnlMain.ResumeLayout(false);
        pnlMain.PerformLayout();
        ResumeLayout(false);

    }
}
