/// <summary>
/// Shows a title and message in a read-only text box beside a colored bar that ranks a numeric
/// value. The constructor builds the child controls, fills the text, colors the bar and top strip
/// from two table thresholds, and sets a tooltip with the scaled value.
/// </summary>
internal sealed class StatusIndicator : System.Windows.Forms.UserControl
{
    #region Variables
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Panel statusPanel;
    private System.Windows.Forms.ToolTip toolTip;
    private System.Windows.Forms.RichTextBox messageTextBox;
    private System.Windows.Forms.Panel topStripPanel;
    private System.Windows.Forms.Panel topLinePanel;
    private System.Windows.Forms.Panel contentPanel;
    #endregion

    #region Constructors
    public StatusIndicator() : this(ResourceTables.GetDouble(2), "", "")
    {
    }
    public StatusIndicator(double value, string title, string message)
    {
        // Must run first, because it creates the child controls used below.
        InitializeComponent();

        messageTextBox.Text = title + System.Environment.NewLine + System.Environment.NewLine + message;

        System.Drawing.Color c1 = new System.Drawing.Color();

        // Values below the first threshold are red, values up to the second are orange, and the
        // rest are green; NaN matches no branch and keeps the empty color.
        if (value < ResourceTables.GetDouble(6))
        {
            c1 = System.Drawing.Color.DarkRed;
        }
        else if (value >= ResourceTables.GetDouble(6) && value < ResourceTables.GetDouble(3))
        {
            c1 = System.Drawing.Color.DarkOrange;
        }
        else if (value >= ResourceTables.GetDouble(3))
        {
            c1 = System.Drawing.Color.DarkGreen;
        }
        statusPanel.BackColor = c1; topStripPanel.BackColor = c1;
        
        toolTip.SetToolTip(statusPanel, (value * ResourceTables.GetDouble(8)).ToString() + StringTable.fh(19888));
    }
    #endregion

    #region Methods
    /// <summary>
    /// The components container owns the tooltip, so disposing it releases the tooltip too.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        this.statusPanel = new System.Windows.Forms.Panel();
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        this.messageTextBox = new System.Windows.Forms.RichTextBox();
        this.contentPanel = new System.Windows.Forms.Panel();
        this.topStripPanel = new System.Windows.Forms.Panel();
        this.topLinePanel = new System.Windows.Forms.Panel();
        this.contentPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // statusPanel
        // 
        this.statusPanel.BackColor = System.Drawing.Color.Black;
        this.statusPanel.Dock = System.Windows.Forms.DockStyle.Right;
        this.statusPanel.Location = new System.Drawing.Point(351, 1);
        this.statusPanel.Name = StringTable.fh(19880);
        this.statusPanel.Size = new System.Drawing.Size(45, 206);
        this.statusPanel.TabIndex = 44;
        // 
        // toolTip
        // 
        this.toolTip.AutoPopDelay = 5000;
        this.toolTip.InitialDelay = 500;
        this.toolTip.ReshowDelay = 100;
        // 
        // messageTextBox
        // 
        this.messageTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
        this.messageTextBox.BackColor = System.Drawing.Color.White;
        this.messageTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.messageTextBox.DetectUrls = false;
        this.messageTextBox.Location = new System.Drawing.Point(0, 4);
        this.messageTextBox.Name = StringTable.fh(19890);
        this.messageTextBox.ReadOnly = true;
        this.messageTextBox.Size = new System.Drawing.Size(351, 138);
        this.messageTextBox.TabIndex = 45;
        this.messageTextBox.Text = StringTable.fh(19935);
        // 
        // contentPanel
        // 
        this.contentPanel.BackColor = System.Drawing.SystemColors.Control;
        this.contentPanel.Controls.Add(this.messageTextBox);
        this.contentPanel.Controls.Add(this.topStripPanel);
        this.contentPanel.Dock = System.Windows.Forms.DockStyle.Left;
        this.contentPanel.Location = new System.Drawing.Point(0, 1);
        this.contentPanel.Name = StringTable.fh(19854);
        this.contentPanel.Size = new System.Drawing.Size(351, 206);
        this.contentPanel.TabIndex = 52;
        // 
        // topStripPanel
        // 
        this.topStripPanel.BackColor = System.Drawing.Color.Black;
        this.topStripPanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.topStripPanel.Location = new System.Drawing.Point(0, 0);
        this.topStripPanel.Name = StringTable.fh(19959);
        this.topStripPanel.Size = new System.Drawing.Size(351, 4);
        this.topStripPanel.TabIndex = 45;
        // 
        // topLinePanel
        // 
        this.topLinePanel.BackColor = System.Drawing.Color.White;
        this.topLinePanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.topLinePanel.Location = new System.Drawing.Point(0, 0);
        this.topLinePanel.Name = StringTable.fh(19870);
        this.topLinePanel.Size = new System.Drawing.Size(352, 1);
        this.topLinePanel.TabIndex = 51;
        // 
        // StatusIndicator
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 8F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.White;
        this.Controls.Add(this.contentPanel);
        this.Controls.Add(this.statusPanel);
        this.Controls.Add(this.topLinePanel);
        this.Name = StringTable.fh(19962);
        this.Size = new System.Drawing.Size(352, 195);
        this.contentPanel.ResumeLayout(false);
        this.ResumeLayout(false);

    }
    #endregion
}
