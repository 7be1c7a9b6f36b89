/*
 * Builds a control that fills its parent and shows one item's description and two choices as text
 * lines. The designer method creates the panel and labels; ShowItem then replaces their text and
 * repositions two of them from current widths, so it should be called after the control has its
 * final size.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// A user control that displays the values of a single item.
/// </summary>
public class ItemView : UserControl
{
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Panel pnl_Main;
    private System.Windows.Forms.Panel pnl_AccentLine;
    private System.Windows.Forms.Label lbl_SelectHeader;
    private System.Windows.Forms.Label lbl_DeselectHeader;
    private System.Windows.Forms.Label lbl_DescriptionHeader;

    /// <summary>
    /// Constructor.
    /// </summary>
    public ItemView()
    {
        InitializeComponent();
        // Runs after InitializeComponent so it overrides the Font scaling mode set there.
        this.AutoScaleMode = AutoScaleMode.None;
        this.Dock = DockStyle.Fill;
    }

    /// <summary>
    /// Populates the panel with information.
    /// </summary>
    /// <param name="item">The item whose values will populate the panel.</param>
    public void ShowItem<T>(TemporalFormatter<T> item)
    {
        lbl_DescriptionHeader.Text = "Description:   " + item.Second;
        // Centres the label horizontally, e.g. control width 449 and label width 329 give Left 60.
        lbl_DescriptionHeader.Left = (this.Width - lbl_DescriptionHeader.Width) / 2;
        pnl_AccentLine.BackColor = System.Drawing.Color.FromArgb(41, 97, 175);
        // The cast throws InvalidCastException if item is not a FrequencyTable<T>.
        lbl_SelectHeader.Text = "Choice 1:   " + item.KeyToString(((FrequencyTable<T>)item).Primary);
        lbl_DeselectHeader.Text = "Choice 2:   " + item.KeyToString(item.Secondary);
        // Right-aligns the label with a 7-pixel margin, e.g. panel 449 and label 200 give Left
        // 242.
        lbl_DeselectHeader.Left = pnl_Main.Width - lbl_DeselectHeader.Width - 7;
    }

    //We need to override the Dispose method in order to take care of our own cleanup before
    // passing it along. In this case, our only added cleanup is to dispose the container
    //which we do so here.
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }

        // The base cleanup runs whether or not disposing is true.
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.pnl_Main = new System.Windows.Forms.Panel();
        this.lbl_DescriptionHeader = new System.Windows.Forms.Label();
        this.pnl_AccentLine = new System.Windows.Forms.Panel();
        this.lbl_SelectHeader = new System.Windows.Forms.Label();
        this.lbl_DeselectHeader = new System.Windows.Forms.Label();
        this.pnl_Main.SuspendLayout();
        this.SuspendLayout();
        // 
        // pnl_Main
        // 
        this.pnl_Main.BackColor = System.Drawing.SystemColors.Control;
        this.pnl_Main.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.pnl_Main.Controls.Add(this.lbl_DescriptionHeader);
        this.pnl_Main.Controls.Add(this.pnl_AccentLine);
        this.pnl_Main.Controls.Add(this.lbl_SelectHeader);
        this.pnl_Main.Controls.Add(this.lbl_DeselectHeader);
        this.pnl_Main.Dock = System.Windows.Forms.DockStyle.Fill;
        this.pnl_Main.Location = new System.Drawing.Point(0, 0);
        this.pnl_Main.Name = "pnl_Main";
        this.pnl_Main.Size = new System.Drawing.Size(449, 148);
        this.pnl_Main.TabIndex = 182;
        // 
        // lbl_DescriptionHeader
        // 
        this.lbl_DescriptionHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.lbl_DescriptionHeader.AutoSize = true;
        this.lbl_DescriptionHeader.ForeColor = System.Drawing.Color.Black;
        this.lbl_DescriptionHeader.Location = new System.Drawing.Point(75, 133);
        this.lbl_DescriptionHeader.Name = "lbl_DescriptionHeader";
        this.lbl_DescriptionHeader.Size = new System.Drawing.Size(329, 31);
        this.lbl_DescriptionHeader.TabIndex = 168;
        this.lbl_DescriptionHeader.Text = "Desc:";
        this.lbl_DescriptionHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // pnl_AccentLine
        // 
        this.pnl_AccentLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.pnl_AccentLine.BackColor = System.Drawing.SystemColors.Control;
        this.pnl_AccentLine.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.pnl_AccentLine.Location = new System.Drawing.Point(45, 113);
        this.pnl_AccentLine.Name = "pnl_AccentLine";
        this.pnl_AccentLine.Size = new System.Drawing.Size(522, 7);
        this.pnl_AccentLine.TabIndex = 1;
        // 
        // lbl_SelectHeader
        // 
        this.lbl_SelectHeader.AutoSize = true;
        this.lbl_SelectHeader.ForeColor = System.Drawing.Color.Black;
        this.lbl_SelectHeader.Location = new System.Drawing.Point(8, 45);
        this.lbl_SelectHeader.Name = "lbl_SelectHeader";
        this.lbl_SelectHeader.Size = new System.Drawing.Size(107, 31);
        this.lbl_SelectHeader.TabIndex = 4;
        this.lbl_SelectHeader.Text = "selHeader";
        // 
        // lbl_DeselectHeader
        // 
        this.lbl_DeselectHeader.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.lbl_DeselectHeader.ForeColor = System.Drawing.Color.Black;
        this.lbl_DeselectHeader.Location = new System.Drawing.Point(256, 45);
        this.lbl_DeselectHeader.Name = "lbl_DeselectHeader";
        this.lbl_DeselectHeader.Size = new System.Drawing.Size(500, 31);
        this.lbl_DeselectHeader.TabIndex = 3;
        this.lbl_DeselectHeader.Text = "desHeader";
        this.lbl_DeselectHeader.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // ItemView
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.pnl_Main);
        this.ForeColor = System.Drawing.Color.Black;
        this.Name = "ItemView";
        this.Size = new System.Drawing.Size(449, 148);
        this.pnl_Main.ResumeLayout(false);
        this.pnl_Main.PerformLayout();
        this.ResumeLayout(false);

    }

    #endregion
}
