using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SSMSToolsPackFeatures.Properties;

public class CountdownForm : Form
{
    private int remaining = ConstantProvider.GetInt(423);

    private bool isTopMost;

    private IContainer components;

    private Panel mainPanel;

    private Label countdownLabel;

    private Label messageLabel;

    private Button closeButton;

    private Panel accentPanel;

    public CountdownForm(int delay)
    : this(delay, ConstantProvider.GetInt(0) != 0)
    {
    }

    public CountdownForm(int delay, bool topMost)
    {
        isTopMost = topMost;
        InitializeComponent();
        remaining = delay;
        countdownLabel.Text = string.Format(StringTable.Get(78749), remaining / ConstantProvider.GetInt(229));
        ApplyTheme();
    }

    protected override bool ShowWithoutActivation => ConstantProvider.GetInt(1) != 0;

    private void DragArea_MouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button == (MouseButtons)ConstantProvider.GetInt(221))
        {
            Tandem.ReleaseCapture();
            Tandem.SendMessage(Handle, ConstantProvider.GetInt(149), ConstantProvider.GetInt(4), ConstantProvider.GetInt(0));
        }
    }

    public void SetMessage(string message)
    {
        messageLabel.Text = message;
        Width = Math.Max(Math.Min(messageLabel.Width + ConstantProvider.GetInt(63), ConstantProvider.GetInt(287)), ConstantProvider.GetInt(392));
        Height = Math.Min(messageLabel.Top + messageLabel.Height + ConstantProvider.GetInt(28), ConstantProvider.GetInt(577));
    }

    private void closeButton_Click(object sender, EventArgs e)
    {
        Close();
    }

    private void CountdownForm_Shown(object sender, EventArgs e)
    {
        Timer timer = new Timer
        {
            Interval = ConstantProvider.GetInt(229)
        };
        timer.Tick += timer_Tick;
        timer.Enabled = ConstantProvider.GetInt(1) != 0;
        timer.Start();
        FormClosed += (s, args) => timer.Dispose();
    }

    private void timer_Tick(object sender, EventArgs e)
    {
        remaining -= ConstantProvider.GetInt(229);
        countdownLabel.Text = string.Format(StringTable.Get(78771), remaining / ConstantProvider.GetInt(229));
        if (remaining <= ConstantProvider.GetInt(0))
        {
            Close();
        }
    }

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
        mainPanel = new Panel();
        closeButton = new Button();
        countdownLabel = new Label();
        accentPanel = new Panel();
        messageLabel = new Label();
        mainPanel.SuspendLayout();
        SuspendLayout();

        mainPanel.BackColor = System.Drawing.Color.White;
        mainPanel.BorderStyle = (System.Windows.Forms.BorderStyle)ConstantProvider.GetInt(1);
        mainPanel.Controls.Add(closeButton);
        mainPanel.Controls.Add(countdownLabel);
        mainPanel.Controls.Add(accentPanel);
        mainPanel.Controls.Add(messageLabel);
        mainPanel.Dock = (System.Windows.Forms.DockStyle)ConstantProvider.GetInt(22);
        mainPanel.Location = new System.Drawing.Point(ConstantProvider.GetInt(0), ConstantProvider.GetInt(0));
        mainPanel.Name = StringTable.Get(76868);
        mainPanel.Size = new System.Drawing.Size(ConstantProvider.GetInt(392), ConstantProvider.GetInt(283));
        mainPanel.TabIndex = ConstantProvider.GetInt(0);
        mainPanel.MouseDown += DragArea_MouseDown;

        closeButton.Anchor = (System.Windows.Forms.AnchorStyles)ConstantProvider.GetInt(54);
        closeButton.BackColor = System.Drawing.Color.WhiteSmoke;
        closeButton.BackgroundImage = (System.Drawing.Image)Resources.CloseImage();
        closeButton.BackgroundImageLayout = (System.Windows.Forms.ImageLayout)ConstantProvider.GetInt(4);
        closeButton.FlatAppearance.BorderSize = ConstantProvider.GetInt(0);
        closeButton.FlatStyle = (System.Windows.Forms.FlatStyle)ConstantProvider.GetInt(0);
        closeButton.Location = new System.Drawing.Point(ConstantProvider.GetInt(461), ConstantProvider.GetInt(4));
        closeButton.Name = StringTable.Get(78833);
        closeButton.Size = new System.Drawing.Size(ConstantProvider.GetInt(52), ConstantProvider.GetInt(52));
        closeButton.TabIndex = ConstantProvider.GetInt(0);
        closeButton.UseVisualStyleBackColor = ConstantProvider.GetInt(0) != 0;
        closeButton.Click += closeButton_Click;

        countdownLabel.BackColor = System.Drawing.Color.WhiteSmoke;
        countdownLabel.Dock = (System.Windows.Forms.DockStyle)ConstantProvider.GetInt(1);
        countdownLabel.ForeColor = System.Drawing.Color.Black;
        countdownLabel.Location = new System.Drawing.Point(ConstantProvider.GetInt(0), ConstantProvider.GetInt(0));
        countdownLabel.Name = StringTable.Get(76833);
        countdownLabel.Size = new System.Drawing.Size(ConstantProvider.GetInt(116), ConstantProvider.GetInt(126));
        countdownLabel.TabIndex = ConstantProvider.GetInt(4);
        countdownLabel.Text = StringTable.Get(78814);
        countdownLabel.TextAlign = (System.Drawing.ContentAlignment)ConstantProvider.GetInt(44);
        countdownLabel.MouseDown += DragArea_MouseDown;

        accentPanel.BackColor = System.Drawing.Color.FromArgb(ConstantProvider.GetInt(0), ConstantProvider.GetInt(131), ConstantProvider.GetInt(132));
        accentPanel.Dock = (System.Windows.Forms.DockStyle)ConstantProvider.GetInt(4);
        accentPanel.Location = new System.Drawing.Point(ConstantProvider.GetInt(0), ConstantProvider.GetInt(376));
        accentPanel.Name = StringTable.Get(76877);
        accentPanel.Size = new System.Drawing.Size(ConstantProvider.GetInt(116), ConstantProvider.GetInt(22));
        accentPanel.TabIndex = ConstantProvider.GetInt(17);
        accentPanel.MouseDown += DragArea_MouseDown;

        messageLabel.Anchor = (System.Windows.Forms.AnchorStyles)ConstantProvider.GetInt(35);
        messageLabel.AutoSize = ConstantProvider.GetInt(1) != 0;
        messageLabel.BackColor = System.Drawing.Color.White;
        messageLabel.Font = new System.Drawing.Font(StringTable.Get(78840), ConstantProvider.GetFloat(6), (System.Drawing.FontStyle)ConstantProvider.GetInt(0), (System.Drawing.GraphicsUnit)ConstantProvider.GetInt(17), (byte)ConstantProvider.GetInt(0));
        messageLabel.ForeColor = System.Drawing.Color.DarkRed;
        messageLabel.Location = new System.Drawing.Point(ConstantProvider.GetInt(35), ConstantProvider.GetInt(191));
        messageLabel.MaximumSize = new System.Drawing.Size(ConstantProvider.GetInt(538), ConstantProvider.GetInt(0));
        messageLabel.Name = StringTable.Get(78793);
        messageLabel.Size = new System.Drawing.Size(ConstantProvider.GetInt(68), ConstantProvider.GetInt(36));
        messageLabel.TabIndex = ConstantProvider.GetInt(1);
        messageLabel.Text = StringTable.Get(76819);
        messageLabel.TextAlign = (System.Drawing.ContentAlignment)ConstantProvider.GetInt(34);
        messageLabel.MouseDown += DragArea_MouseDown;

        AutoScaleDimensions = new System.Drawing.SizeF(ConstantProvider.GetFloat(7), ConstantProvider.GetFloat(8));
        AutoScaleMode = (System.Windows.Forms.AutoScaleMode)ConstantProvider.GetInt(1);
        base.ClientSize = new System.Drawing.Size(ConstantProvider.GetInt(392), ConstantProvider.GetInt(283));
        base.Controls.Add(mainPanel);
        FormBorderStyle = (System.Windows.Forms.FormBorderStyle)ConstantProvider.GetInt(0);
        base.Name = StringTable.Get(76886);
        ShowIcon = ConstantProvider.GetInt(0) != 0;
        ShowInTaskbar = ConstantProvider.GetInt(0) != 0;
        StartPosition = (System.Windows.Forms.FormStartPosition)ConstantProvider.GetInt(1);
        Text = StringTable.Get(76852);
        base.Shown += CountdownForm_Shown;
        mainPanel.ResumeLayout(ConstantProvider.GetInt(0) != 0);
        mainPanel.PerformLayout();
        ResumeLayout(ConstantProvider.GetInt(0) != 0);
    }

    private void ApplyTheme()
    {
        ApplyThemeColors();
    }

    private void ApplyThemeColors()
    {
        BackColor = Microsoft.VisualStudio.PlatformUI.VSColorTheme.GetThemedColor(Microsoft.VisualStudio.PlatformUI.EnvironmentColors.ToolWindowBackgroundColorKey);
        ForeColor = Microsoft.VisualStudio.PlatformUI.VSColorTheme.GetThemedColor(Microsoft.VisualStudio.PlatformUI.EnvironmentColors.ToolWindowTextColorKey);
        countdownLabel.BackColor = BackColor;
        countdownLabel.ForeColor = ForeColor;
        if (isTopMost)
        {
            mainPanel.BackColor = System.Drawing.Color.Gainsboro;
            messageLabel.BackColor = System.Drawing.Color.Gainsboro;
            messageLabel.ForeColor = System.Drawing.Color.DarkRed;
        }
        else
        {
            mainPanel.BackColor = BackColor;
            messageLabel.BackColor = BackColor;
            messageLabel.ForeColor = ForeColor;
        }
    }
}
