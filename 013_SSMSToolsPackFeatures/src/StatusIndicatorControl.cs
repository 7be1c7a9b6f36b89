/*
 * A WinForms user control that shows one of two resource bitmaps as an on/off status picture, with
 * a shared tooltip and a stored opacity value. SetStatusImage swaps the picture box image.
 * SetToolTipText stores the text and attaches it to the picture, the bordered panel and the
 * control itself. ApplyOpacity records the value before calling SetPictureBoxOpacity.
 */
using System.Windows.Forms;
using System.Drawing;

using SSMSToolsPackFeatures.Properties;

// === local class =========================================================

internal sealed partial class StatusIndicatorControl : UserControl
{
    private string mToolTipText;
    /// <summary>
    /// Holds the last value given to ApplyOpacity and is what GetOpacity returns; it is 0 until
    /// ApplyOpacity is first called.
    /// </summary>
    private double mEnabledOpacity;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.PictureBox PixActive;
    private System.Windows.Forms.Panel PanelAbsorb;
    private System.Windows.Forms.ToolTip toolTip1;
    
    // --- constructor -----------------------
    
    internal StatusIndicatorControl()
    {
        // required to be included for allowing VS designer use
        InitializeComponent();
    }
    
    internal double GetOpacity()
    {
        return mEnabledOpacity;
    }

    private void SetOpacity(double opacity)
    {
        mEnabledOpacity = opacity;
    }

    internal void ApplyOpacity(double opacity)
    {
        // The field is updated first, so it already holds the new value when SetPictureBoxOpacity
        // runs.
        SetOpacity(opacity);
        SetPictureBoxOpacity();
    }

    protected override void Dispose(bool disposing)
    {
        // components owns the ToolTip, so disposing it also releases the tooltip; this happens
        // only on explicit disposal.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        
        base.Dispose(disposing);
    }

    internal string GetToolTipText()
    {
        return mToolTipText;
    }

    internal void SetToolTipText(string text)
    {
        mToolTipText = text;
        // A ToolTip shows only for the control under the pointer, and the children cover parts of
        // this control, so each gets the same text.
        toolTip1.SetToolTip(PanelAbsorb, mToolTipText);
        toolTip1.SetToolTip(PixActive, mToolTipText);
        toolTip1.SetToolTip(this, mToolTipText);
    }
    
    internal void SetStatusImage(bool active)
    {
        if (active)
        {
            PixActive.Image = SSMSToolsPackFeatures.Properties.Resources.GetBitmap16();
        }
        else 
        {
            PixActive.Image = SSMSToolsPackFeatures.Properties.Resources.GetBitmap17();
        }
    }

    // Required method for Designer support - do not modify
    // the contents of this method with the code editor.
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.PixActive = new System.Windows.Forms.PictureBox();
        this.PanelAbsorb = new System.Windows.Forms.Panel();
        this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
        ((System.ComponentModel.ISupportInitialize)(this.PixActive)).BeginInit();
        this.SuspendLayout();
        // 
        // PixActive
        // 
        this.PixActive.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top)
                    | System.Windows.Forms.AnchorStyles.Left)));
        this.PixActive.BackColor = System.Drawing.Color.White;
        this.PixActive.Location = new System.Drawing.Point(8, 8);
        this.PixActive.Name = "PixActive";
        this.PixActive.Size = new System.Drawing.Size(22, 22);
        this.PixActive.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
        this.PixActive.TabIndex = 1;
        this.PixActive.TabStop = false;
        // 
        // PanelAbsorb
        // 
        this.PanelAbsorb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top)
                    | System.Windows.Forms.AnchorStyles.Left)));
        this.PanelAbsorb.BackColor = System.Drawing.Color.White;
        this.PanelAbsorb.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.PanelAbsorb.Location = new System.Drawing.Point(113, 8);
        this.PanelAbsorb.Name = "PanelAbsorb";
        this.PanelAbsorb.Size = new System.Drawing.Size(33, 22);
        this.PanelAbsorb.TabIndex = 8;
        // 
        // PictureButton
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.White;
        this.CausesValidation = false;
        this.Controls.Add(this.PanelAbsorb);
        this.Controls.Add(this.PixActive);
        this.DoubleBuffered = true;
        this.Name = "PictureButton";
        this.Size = new System.Drawing.Size(107, 264);
        ((System.ComponentModel.ISupportInitialize)(this.PixActive)).EndInit();
        this.ResumeLayout(false);
    }
}
