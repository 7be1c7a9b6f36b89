using System;
using System.Drawing;
using System.Windows.Forms;

public partial class RangeMeterControl : UserControl
{
    private System.ComponentModel.IContainer components;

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

    #region Component Designer generated code

    /// <summary>
    ///     Required method for Designer support - do not modify
    ///     the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.panelStatMemory = new System.Windows.Forms.Panel();
        this.panelEndRatio = new System.Windows.Forms.Panel();
        this.panelStart = new System.Windows.Forms.Panel();
        this.panelRange = new System.Windows.Forms.Panel();
        this.stTotalHeading = new System.Windows.Forms.Label();
        this.stMemUsed = new System.Windows.Forms.Label();
        this.stRatioHeading3 = new System.Windows.Forms.Label();
        this.stUsedHeading2 = new System.Windows.Forms.Label();
        this.stRatio = new System.Windows.Forms.Label();
        this.stNearZeroHeading4 = new System.Windows.Forms.Label();
        this.panelStatMemory.SuspendLayout();
        this.SuspendLayout();
        // 
        // panelStatMemory
        // 
        this.panelStatMemory.BackColor = System.Drawing.SystemColors.Control;
        this.panelStatMemory.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.panelStatMemory.Controls.Add(this.panelEndRatio);
        this.panelStatMemory.Controls.Add(this.panelStart);
        this.panelStatMemory.Controls.Add(this.panelRange);
        this.panelStatMemory.Controls.Add(this.stTotalHeading);
        this.panelStatMemory.Controls.Add(this.stMemUsed);
        this.panelStatMemory.Controls.Add(this.stRatioHeading3);
        this.panelStatMemory.Controls.Add(this.stUsedHeading2);
        this.panelStatMemory.Controls.Add(this.stRatio);
        this.panelStatMemory.Controls.Add(this.stNearZeroHeading4);
        this.panelStatMemory.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panelStatMemory.Location = new System.Drawing.Point(0, 0);
        this.panelStatMemory.Name = "panelStatMemory";
        this.panelStatMemory.Size = new System.Drawing.Size(398, 261);
        this.panelStatMemory.TabIndex = 103;
        // 
        // panelEndRatio
        // 
        this.panelEndRatio.BackColor = System.Drawing.Color.Green;
        this.panelEndRatio.Location = new System.Drawing.Point(351, 238);
        this.panelEndRatio.Name = "panelEndRatio";
        this.panelEndRatio.Size = new System.Drawing.Size(4, 20);
        this.panelEndRatio.TabIndex = 440;
        // 
        // panelStart
        // 
        this.panelStart.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (0)))),
                                                                  ((int) (((byte) (102)))),
                                                                  ((int) (((byte) (103)))));
        this.panelStart.ForeColor = System.Drawing.SystemColors.ControlText;
        this.panelStart.Location = new System.Drawing.Point(351, 243);
        this.panelStart.Name = "panelStart";
        this.panelStart.Size = new System.Drawing.Size(4, 20);
        this.panelStart.TabIndex = 438;
        // 
        // panelRange
        // 
        this.panelRange.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top
                                                                         | System.Windows.Forms.AnchorStyles.Left)
                                                                        | System.Windows.Forms.AnchorStyles.Right));
        this.panelRange.BackColor = System.Drawing.SystemColors.Control;
        this.panelRange.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.panelRange.Location = new System.Drawing.Point(34, 168);
        this.panelRange.Name = "panelRange";
        this.panelRange.Size = new System.Drawing.Size(451, 19);
        this.panelRange.TabIndex = 1;
        // 
        // stTotalHeading
        // 
        this.stTotalHeading.AutoSize = true;
        this.stTotalHeading.Location = new System.Drawing.Point(18, 34);
        this.stTotalHeading.Name = "stTotalHeading";
        this.stTotalHeading.Size = new System.Drawing.Size(44, 21);
        this.stTotalHeading.TabIndex = 4;
        this.stTotalHeading.Text = "Total Memory";
        // 
        // stMemUsed
        // 
        this.stMemUsed.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top
                                                                        | System.Windows.Forms.AnchorStyles.Left)
                                                                       | System.Windows.Forms.AnchorStyles.Right));
        this.stMemUsed.AutoEllipsis = true;
        this.stMemUsed.Location = new System.Drawing.Point(18, 80);
        this.stMemUsed.Name = "stMemUsed";
        this.stMemUsed.Size = new System.Drawing.Size(452, 21);
        this.stMemUsed.TabIndex = 143;
        this.stMemUsed.Text = "Memory Used";
        // 
        // stRatioHeading3
        // 
        this.stRatioHeading3.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top
                                                                              | System.Windows.Forms.AnchorStyles
                                                                                    .Left)
                                                                             |
                                                                             System.Windows.Forms.AnchorStyles
                                                                                 .Right)
            );
        this.stRatioHeading3.AutoEllipsis = true;
        this.stRatioHeading3.Location = new System.Drawing.Point(18, 89);
        this.stRatioHeading3.Name = "stRatioHeading3";
        this.stRatioHeading3.Size = new System.Drawing.Size(452, 21);
        this.stRatioHeading3.TabIndex = 139;
        this.stRatioHeading3.Text = "Cache Hit";
        // 
        // stUsedHeading2
        // 
        this.stUsedHeading2.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top
                                                                            | System.Windows.Forms.AnchorStyles
                                                                                  .Right)));
        this.stUsedHeading2.AutoSize = true;
        this.stUsedHeading2.Location = new System.Drawing.Point(453, 34);
        this.stUsedHeading2.Name = "stUsedHeading2";
        this.stUsedHeading2.Size = new System.Drawing.Size(83, 21);
        this.stUsedHeading2.TabIndex = 19;
        this.stUsedHeading2.Text = "Ratio Memory";
        // 
        // stRatio
        // 
        this.stRatio.AutoSize = true;
        this.stRatio.BackColor = System.Drawing.SystemColors.Control;
        this.stRatio.ForeColor = System.Drawing.Color.Green;
        this.stRatio.Location = new System.Drawing.Point(18, 212);
        this.stRatio.Name = "stRatio";
        this.stRatio.Size = new System.Drawing.Size(26, 21);
        this.stRatio.TabIndex = 33;
        this.stRatio.Text = "0%";
        // 
        // stNearZeroHeading4
        // 
        this.stNearZeroHeading4.AutoSize = true;
        this.stNearZeroHeading4.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (0)))),
                                                                          ((int) (((byte) (102)))),
                                                                          ((int) (((byte) (103)))));
        this.stNearZeroHeading4.Location = new System.Drawing.Point(18, 243);
        this.stNearZeroHeading4.Name = "stNearZeroHeading4";
        this.stNearZeroHeading4.Size = new System.Drawing.Size(424, 21);
        this.stNearZeroHeading4.TabIndex = 23;
        this.stNearZeroHeading4.Text =
            "Rough Memory Percentage Free (< 20% can indicate larger system activity)";
        // 
        // RangeMeterControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.panelStatMemory);
        this.Name = "StatsMemory";
        this.Size = new System.Drawing.Size(398, 261);
        this.panelStatMemory.ResumeLayout(false);
        this.panelStatMemory.PerformLayout();
        this.ResumeLayout(false);
    }

    private Panel panelStatMemory;
    private Panel panelEndRatio;
    private Panel panelStart;
    private Panel panelRange;
    private Label stTotalHeading;
    private Label stMemUsed;
    private Label stRatioHeading3;
    private Label stUsedHeading2;
    private Label stRatio;
    private Label stNearZeroHeading4;

    #endregion
}
