/*
 * A borderless information box shows caller-supplied text under a teal title strip that stands in
 * for the missing caption, so the user can drag the window by it. OK is both accept and cancel
 * button, so Enter and Escape each close it with DialogResult.OK.
 */
using System.Drawing;
using System.Windows.Forms;

public class DraggableMessageForm : Form
{
    private const int WM_NCLBUTTONDOWN = 0xA1;
    private const int HTCAPTION = 0x2;

    public DraggableMessageForm(string copyright)
    {
        InitializeComponent();

        this.m_CopyrightLabel.Text = copyright;
    }

    private void OnTitleMouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
        {
            // Releasing capture and sending WM_NCLBUTTONDOWN with HTCAPTION makes Windows treat
            // this press as a title-bar click and run its own window drag.
            NativeMethods.ReleaseCapture();
            NativeMethods.SendMessage(Handle,
                             WM_NCLBUTTONDOWN,
                             HTCAPTION,
                             0);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (m_Container != null)
            {
                m_Container.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.m_CopyrightLabel = new Label();
        this.m_MainPanel = new Panel();
        this.m_OKButton = new Button();
        this.m_BorderPanel = new Panel();
        this.m_LabelPanel = new Panel();
        this.m_Panel = new Label();
        this.m_MainPanel.SuspendLayout();
        this.m_BorderPanel.SuspendLayout();
        this.m_LabelPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // m_CopyrightLabel
        // 
        this.m_CopyrightLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.m_CopyrightLabel.BackColor = Color.White;
        this.m_CopyrightLabel.Font = new Font("Script MT Bold", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.m_CopyrightLabel.ForeColor = Color.DarkRed;
        this.m_CopyrightLabel.Location = new Point(34, 0);
        this.m_CopyrightLabel.Margin = new Padding(0);
        this.m_CopyrightLabel.Name = "m_CopyrightLabel";
        this.m_CopyrightLabel.Size = new Size(340, 44);
        this.m_CopyrightLabel.TabIndex = 0;
        this.m_CopyrightLabel.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // m_MainPanel
        // 
        this.m_MainPanel.Controls.Add(this.m_OKButton);
        this.m_MainPanel.Dock = DockStyle.Bottom;
        this.m_MainPanel.Location = new Point(0, 45);
        this.m_MainPanel.Name = "m_MainPanel";
        this.m_MainPanel.Size = new Size(375, 89);
        this.m_MainPanel.TabIndex = 1;
        // 
        // m_OKButton
        // 
        this.m_OKButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.m_OKButton.DialogResult = DialogResult.OK;
        this.m_OKButton.Location = new Point(211, 34);
        this.m_OKButton.Name = "m_OKButton";
        this.m_OKButton.Size = new Size(150, 34);
        this.m_OKButton.TabIndex = 0;
        this.m_OKButton.Text = "OK";
        this.m_OKButton.UseVisualStyleBackColor = true;
        // 
        // m_BorderPanel
        // 
        this.m_BorderPanel.BorderStyle = BorderStyle.FixedSingle;
        this.m_BorderPanel.Controls.Add(this.m_LabelPanel);
        this.m_BorderPanel.Controls.Add(this.m_Panel);
        this.m_BorderPanel.Controls.Add(this.m_MainPanel);
        this.m_BorderPanel.Dock = DockStyle.Fill;
        this.m_BorderPanel.Location = new Point(0, 0);
        this.m_BorderPanel.Name = "m_BorderPanel";
        this.m_BorderPanel.Size = new Size(374, 133);
        this.m_BorderPanel.TabIndex = 2;
        // 
        // m_LabelPanel
        // 
        this.m_LabelPanel.BackColor = Color.White;
        this.m_LabelPanel.Controls.Add(this.m_CopyrightLabel);
        this.m_LabelPanel.Dock = DockStyle.Fill;
        this.m_LabelPanel.Location = new Point(0, 45);
        this.m_LabelPanel.Name = "m_LabelPanel";
        this.m_LabelPanel.Size = new Size(375, 44);
        this.m_LabelPanel.TabIndex = 15;
        // 
        // m_Panel
        // 
        this.m_Panel.BackColor = Color.FromArgb(0, 127, 128);
        this.m_Panel.Dock = DockStyle.Top;
        this.m_Panel.Font = new Font("Script MT Bold", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.m_Panel.ForeColor = Color.White;
        this.m_Panel.Location = new Point(0, 0);
        this.m_Panel.Margin = new Padding(0);
        this.m_Panel.Name = "m_Panel";
        this.m_Panel.Size = new Size(375, 45);
        this.m_Panel.TabIndex = 50;
        this.m_Panel.Text = "Information";
        this.m_Panel.TextAlign = ContentAlignment.MiddleLeft;
        this.m_Panel.MouseDown += new MouseEventHandler(this.OnTitleMouseDown);
        // 
        // DraggableMessageForm
        // 
        this.AcceptButton = this.m_OKButton;
        this.AutoScaleDimensions = new SizeF(6.4F, 16F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.m_OKButton;
        this.ClientSize = new Size(374, 133);
        this.Controls.Add(this.m_BorderPanel);
        this.FormBorderStyle = FormBorderStyle.None;
        this.Name = "CopyrightForm";
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Contributor(s)";
        this.m_MainPanel.ResumeLayout(false);
        this.m_BorderPanel.ResumeLayout(false);
        this.m_LabelPanel.ResumeLayout(false);
        this.ResumeLayout(false);

    }

    private System.ComponentModel.IContainer m_Container;
    private Label m_CopyrightLabel;
    private Panel m_MainPanel;
    private Button m_OKButton;
    private Panel m_BorderPanel;
    private Label m_Panel;
    private Panel m_LabelPanel;
}
