using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed partial class EntryListControl {
    private void InitializeComponent()
    {
        _container = new System.ComponentModel.Container();
        _trackBar = new TrackBarControl();
        _panel = new System.Windows.Forms.Panel();
        _toolTip = new System.Windows.Forms.ToolTip(_container);
        _panelText = new System.Windows.Forms.Label();
        SuspendLayout();
        // 
        // trackBar
        // 
        _trackBar.BackColor = System.Drawing.Color.White;
        _trackBar.Location = new System.Drawing.Point(2, 2);
        _trackBar.Name = "_panelSplitter";
        _trackBar.Size = new System.Drawing.Size(241, 8);
        _trackBar.TabIndex = 0;
        // 
        // panel1
        // 
        _panel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
        _panel.AutoScroll = true;
        _panel.BackColor = System.Drawing.Color.Gainsboro;
        _panel.Location = new System.Drawing.Point(2, 89);
        _panel.Name = "Panel";
        _panel.Size = new System.Drawing.Size(241, 183);
        _panel.TabIndex = 0;
        // 
        // toolTip
        // 
        _toolTip.AutoPopDelay = 50000;
        _toolTip.InitialDelay = 100;
        _toolTip.ReshowDelay = 100;
        // 
        // panelText
        // 
        _panelText.BackColor = System.Drawing.Color.Gainsboro;
        _panelText.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        _panelText.Font = new System.Drawing.Font("Segoe UI, Segoe UI Web (WinNPM), sans-serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        _panelText.ForeColor = System.Drawing.SystemColors.ControlText;
        _panelText.Location = new System.Drawing.Point(2, 36);
        _panelText.Name = "_panelText";
        _panelText.Size = new System.Drawing.Size(241, 49);
        _panelText.TabIndex = 1;
        _panelText.Text = "EPA for every 100%!!!";
        _panelText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // EntryListControl
        // 
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        BackColor = System.Drawing.Color.White;
        Controls.Add(_trackBar);
        Controls.Add(_panel);
        Controls.Add(_panelText);
        DoubleBuffered = true;
        Name = "SQLEPAControl";
        Size = new System.Drawing.Size(250, 350);
        SizeChanged += new System.EventHandler(ResizeControl);
        ResumeLayout(false);
    }
}
