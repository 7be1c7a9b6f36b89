using System.Drawing;
using System.Windows.Forms;

public partial class ReadoutControl : UserControl
{
    private System.ComponentModel.IContainer components = null;

    #region Component Designer generated code

    /// <summary>
    ///     Clean up any resources being used.
    /// </summary>
    /// <param name="disposing"> </param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    ///     Required method for Designer support - do not modify
    ///     the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.panelWorkers = new System.Windows.Forms.Panel();
        this.stBytesReceivedRight = new System.Windows.Forms.Label();
        this.panelBar = new System.Windows.Forms.Panel();
        this.stBytesSent = new System.Windows.Forms.Label();
        this.stBytesReceived = new System.Windows.Forms.Label();
        this.panelWorkers.SuspendLayout();
        this.SuspendLayout();
        // 
        // panelWorkers
        // 
        this.panelWorkers.BackColor = System.Drawing.SystemColors.Control;
        this.panelWorkers.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.panelWorkers.Controls.Add(this.stBytesReceivedRight);
        this.panelWorkers.Controls.Add(this.panelBar);
        this.panelWorkers.Controls.Add(this.stBytesSent);
        this.panelWorkers.Controls.Add(this.stBytesReceived);
        this.panelWorkers.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panelWorkers.Location = new System.Drawing.Point(0, 0);
        this.panelWorkers.Name = "panelWorkers";
        this.panelWorkers.Size = new System.Drawing.Size(398, 121);
        this.panelWorkers.TabIndex = 142;
        // 
        // stBytesReceivedRight
        // 
        this.stBytesReceivedRight.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top
                                                                                   | System.Windows.Forms.
                                                                                         AnchorStyles.Right)));
        this.stBytesReceivedRight.AutoSize = true;
        this.stBytesReceivedRight.Location = new System.Drawing.Point(115, 47);
        this.stBytesReceivedRight.Name = "stBytesReceivedRight";
        this.stBytesReceivedRight.Size = new System.Drawing.Size(91, 21);
        this.stBytesReceivedRight.TabIndex = 354;
        this.stBytesReceivedRight.Text = "stBytesReceived:";
        this.stBytesReceivedRight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // panelBar
        // 
        this.panelBar.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top
                                                                       | System.Windows.Forms.AnchorStyles.Left)
                                                                      | System.Windows.Forms.AnchorStyles.Right));
        this.panelBar.BackColor = System.Drawing.SystemColors.Control;
        this.panelBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.panelBar.Location = new System.Drawing.Point(34, 93);
        this.panelBar.Name = "panelBar";
        this.panelBar.Size = new System.Drawing.Size(451, 19);
        this.panelBar.TabIndex = 1;
        // 
        // stBytesSent
        // 
        this.stBytesSent.AutoSize = true;
        this.stBytesSent.Location = new System.Drawing.Point(18, 34);
        this.stBytesSent.Name = "stBytesSent";
        this.stBytesSent.Size = new System.Drawing.Size(44, 21);
        this.stBytesSent.TabIndex = 4;
        this.stBytesSent.Text = "0";
        // 
        // stBytesReceived
        // 
        this.stBytesReceived.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top
                                                                              | System.Windows.Forms.AnchorStyles
                                                                                    .Right)));
        this.stBytesReceived.AutoSize = true;
        this.stBytesReceived.Location = new System.Drawing.Point(454, 34);
        this.stBytesReceived.Name = "stBytesReceived";
        this.stBytesReceived.Size = new System.Drawing.Size(83, 21);
        this.stBytesReceived.TabIndex = 19;
        this.stBytesReceived.Text = "0";
        // 
        // ReadoutControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.panelWorkers);
        this.Name = "StatsNetTraffic";
        this.Size = new System.Drawing.Size(398, 121);
        this.panelWorkers.ResumeLayout(false);
        this.panelWorkers.PerformLayout();
        this.ResumeLayout(false);
    }

    private Panel panelWorkers;
    private Panel panelBar;
    private Label stBytesSent;
    private Label stBytesReceived;
    private Label stBytesReceivedRight;

    #endregion
}
