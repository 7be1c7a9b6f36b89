/*
 * Shows a summary's Primary and Secondary as Value and Limit text above a separator bar, in a
 * panel laid out by the designer code. Each UpdateValues call rewrites both labels and moves the
 * limit label again, using the panel's current width.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class ValueDisplayControl : System.Windows.Forms.UserControl
{

    #region Windows Form Designer generated code

    public ValueDisplayControl()
    {
        this._InitializeComponent();

        // Add any initializing after the InitializeComponent() call
        this.Dock = System.Windows.Forms.DockStyle.Fill;
        // This is placed after _InitializeComponent so that it replaces the Font scaling mode the
        // designer code sets.
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
    }
    // UserControl overrides dispose to clean up the component list.

    private System.Windows.Forms.Panel uiMetricsPanel;
    private System.Windows.Forms.Panel uiSeparator;
    private System.Windows.Forms.Label uiValueLabel;
    private System.Windows.Forms.Label uiLimitLabel;
    private System.Windows.Forms.Label uiCaptionLabel;

    //Required by the Windows Form Designer
    private System.ComponentModel.IContainer components = null;
    public void UpdateValues(TextSummary summary)
    {
        this.uiSeparator.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
        // Right-aligns the limit label 4 pixels in from the panel edge. It uses the width from
        // before the new text is set; that is fine because the label has no AutoSize, so its width
        // does not change with the text.
        this.uiLimitLabel.Left = this.uiMetricsPanel.Width - this.uiLimitLabel.Width - 4;
        this.uiValueLabel.Text = "Value: " + summary.Primary.ToString();
        this.uiLimitLabel.Text = "Limit: " + summary.Secondary.ToString();
    }

    protected override void Dispose(bool disposing)
    {
        // components is never assigned in _InitializeComponent, so only base.Dispose does any work
        // here.
        if (disposing && (components != null))
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    //NOTE: The following procedure is required by the Windows Form Designer
    //It can be modified using the Windows Form Designer.  
    //Do not modify it using the code editor.
    private void _InitializeComponent()
    {
        this.uiMetricsPanel = new System.Windows.Forms.Panel();
        this.uiCaptionLabel = new System.Windows.Forms.Label();
        this.uiSeparator = new System.Windows.Forms.Panel();
        this.uiValueLabel = new System.Windows.Forms.Label();
        this.uiLimitLabel = new System.Windows.Forms.Label();
        this.uiMetricsPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // uiMetricsPanel
        // 
        this.uiMetricsPanel.BackColor = System.Drawing.SystemColors.Control;
        this.uiMetricsPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.uiMetricsPanel.Controls.Add(this.uiCaptionLabel);
        this.uiMetricsPanel.Controls.Add(this.uiSeparator);
        this.uiMetricsPanel.Controls.Add(this.uiValueLabel);
        this.uiMetricsPanel.Controls.Add(this.uiLimitLabel);
        this.uiMetricsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.uiMetricsPanel.Location = new System.Drawing.Point(0, 0);
        this.uiMetricsPanel.Name = "uiMetricsPanel";
        this.uiMetricsPanel.Size = new System.Drawing.Size(449, 148);
        this.uiMetricsPanel.TabIndex = 168;
        // 
        // uiCaptionLabel
        // 
        this.uiCaptionLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
        this.uiCaptionLabel.AutoSize = true;
        this.uiCaptionLabel.ForeColor = System.Drawing.Color.Black;
        this.uiCaptionLabel.Location = new System.Drawing.Point(142, 133);
        this.uiCaptionLabel.Name = "uiCaptionLabel";
        this.uiCaptionLabel.Size = new System.Drawing.Size(111, 31);
        this.uiCaptionLabel.TabIndex = 375;
        this.uiCaptionLabel.Text = "Value";
        this.uiCaptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // uiSeparator
        // 
        this.uiSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
        this.uiSeparator.BackColor = System.Drawing.SystemColors.Control;
        this.uiSeparator.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.uiSeparator.Location = new System.Drawing.Point(45, 113);
        this.uiSeparator.Name = "uiSeparator";
        this.uiSeparator.Size = new System.Drawing.Size(522, 7);
        this.uiSeparator.TabIndex = 1;
        // 
        // uiValueLabel
        // 
        this.uiValueLabel.AutoSize = true;
        this.uiValueLabel.ForeColor = System.Drawing.Color.Black;
        this.uiValueLabel.Location = new System.Drawing.Point(8, 45);
        this.uiValueLabel.Name = "uiValueLabel";
        this.uiValueLabel.Size = new System.Drawing.Size(107, 31);
        this.uiValueLabel.TabIndex = 4;
        this.uiValueLabel.Text = "Value: 0";
        // 
        // uiLimitLabel
        // 
        this.uiLimitLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.uiLimitLabel.ForeColor = System.Drawing.Color.Black;
        this.uiLimitLabel.Location = new System.Drawing.Point(256, 45);
        this.uiLimitLabel.Name = "uiLimitLabel";
        this.uiLimitLabel.Size = new System.Drawing.Size(500, 31);
        this.uiLimitLabel.TabIndex = 7;
        this.uiLimitLabel.Text = "Limit: 0";
        this.uiLimitLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // ValueDisplayControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.uiMetricsPanel);
        this.ForeColor = System.Drawing.Color.Black;
        this.Name = "ValueDisplayControl";
        this.Size = new System.Drawing.Size(449, 148);
        this.uiMetricsPanel.ResumeLayout(false);
        this.uiMetricsPanel.PerformLayout();
        this.ResumeLayout(false);

    }

    #endregion
}
