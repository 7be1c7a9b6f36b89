partial class GroupTabHeader
{
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.tabLabel = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // tabLabel
        // 
        this.tabLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        
        this.tabLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        
        this.tabLabel.Location = new System.Drawing.Point(1, -1);
        this.tabLabel.Margin = new System.Windows.Forms.Padding(0);
        this.tabLabel.Name = "tabLabel";
        this.tabLabel.Size = new System.Drawing.Size(150, 38);
        this.tabLabel.TabIndex = 0;

        // 
        // GroupControl2
        // 
        this.Controls.Add(this.tabLabel);
        this.DoubleBuffered = true;
        this.Name = "GroupControl2";
        this.ResumeLayout(false);
        this.SizeChanged += new System.EventHandler(this.GroupTabHeader_SizeChanged);

        this.Size = new System.Drawing.Size(150, 40);

    }

    #endregion
    private System.Windows.Forms.Label tabLabel;

}
