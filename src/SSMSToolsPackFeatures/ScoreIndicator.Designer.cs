using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal partial class ScoreIndicator : UserControl
{

    //UserControl overrides dispose to clean up the component list.
    protected override void Dispose(bool disposing)
    {
        if (disposing && components is object)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    //Required by the Windows Form Designer
    private IContainer components;

    //NOTE: The following procedure is required by the Windows Form Designer
    //It can be modified using the Windows Form Designer.  
    //Do not modify it using the code editor.
    private void InitializeComponent()
    {
        components = new Container();
        _borderPanel = new Panel();
        _ssmsTips = new ToolTip(components);
        _txtTip = new RichTextBox();
        _painelFundoBranco = new Panel();
        _topLinePanel = new Panel();
        _backPanel = new Panel();
        _backPanel.SuspendLayout();
        SuspendLayout();
        // 
        // _borderPanel
        // 
        _borderPanel.BackColor = Color.Black;
        _borderPanel.Dock = DockStyle.Right;
        _borderPanel.Location = new Point(325, 1);
        _borderPanel.Name = "_borderPanel";
        _borderPanel.Size = new Size(34, 326);
        _borderPanel.TabIndex = 33;
        // 
        // _ssmsTips
        // 
        _ssmsTips.AutoPopDelay = 312;
        _ssmsTips.InitialDelay = 59;
        _ssmsTips.ReshowDelay = 57;
        // 
        // _txtTip
        // 
        _txtTip.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        _txtTip.BackColor = Color.White;
        _txtTip.BorderStyle = BorderStyle.None;
        _txtTip.DetectUrls = false;
        _txtTip.Location = new Point(0, 4);
        _txtTip.Name = "_txtTip";
        _txtTip.ReadOnly = true;
        _txtTip.Size = new Size(325, 174);
        _txtTip.TabIndex = 34;
        _txtTip.Text = "RichTextBox1";
        // 
        // _painelFundoBranco
        // 
        _painelFundoBranco.BackColor = Color.Black;
        _painelFundoBranco.Dock = DockStyle.Top;
        _painelFundoBranco.Location = new Point(0, 0);
        _painelFundoBranco.Name = "_painelFundoBranco";
        _painelFundoBranco.Size = new Size(325, 4);
        _painelFundoBranco.TabIndex = 34;
        // 
        // _topLinePanel
        // 
        _topLinePanel.BackColor = Color.White;
        _topLinePanel.Dock = DockStyle.Top;
        _topLinePanel.Location = new Point(0, 0);
        _topLinePanel.Name = "_topLinePanel";
        _topLinePanel.Size = new Size(327, 1);
        _topLinePanel.TabIndex = 23;
        // 
        // _backPanel
        // 
        _backPanel.BackColor = SystemColors.Control;
        _backPanel.Controls.Add(_txtTip);
        _backPanel.Controls.Add(_painelFundoBranco);
        _backPanel.Dock = DockStyle.Left;
        _backPanel.Location = new Point(0, 1);
        _backPanel.Name = "_backPanel";
        _backPanel.Size = new Size(325, 326);
        _backPanel.TabIndex = 42;
        // 
        // ScoreIndicator
        // 
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        BackColor = Color.White;
        Controls.Add(_backPanel);
        Controls.Add(_borderPanel);
        Controls.Add(_topLinePanel);
        Name = "ScoreIndicator";
        Size = new Size(327, 176);
        _backPanel.ResumeLayout(false);
        ResumeLayout(false);
    }

    private Panel _borderPanel;
    private ToolTip _ssmsTips;
    private RichTextBox _txtTip;
    private Panel _painelFundoBranco;
    private Panel _topLinePanel;
    private Panel _backPanel;

}
