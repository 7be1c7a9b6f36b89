/*
 * Builds a WinForms control that shows a header and footer in a read-only rich text box, with a
 * right-side bar and top strip colored by a ratio. A ratio below 0.3 gives green, one from 0.3 up
 * to 0.7 gives orange, and anything else gives red. The parameterless constructor passes 0 and
 * empty texts, so it shows green.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

[PostSharp.Patterns.Diagnostics.Log]
sealed class ValueIndicator : UserControl
{
    #region Fields

    private IContainer components;
    private Panel panelRatio;
    private ToolTip toolTip;
    private RichTextBox richtBoxResult;
    private Panel panelHeader;
    private Panel panelMicrosecBorder;
    private Panel panelInfoTip;

    #endregion // Fields

    #region Constructor

    public ValueIndicator()
        : this(0, "", "")
    {
    }

    public ValueIndicator(double durationRatio, string header, string footer)
    {
        // Must run first, because it creates the panels, tooltip and text box used below.
        InitializeComponent();

        Color panelColor;

        // For example, 0.5 gives orange. A NaN fails every comparison and falls through to red.
        if ((durationRatio < 0.3) == true)
        {
            panelColor = Color.DarkGreen;
        }
        else if ((durationRatio >= 0.3) && (durationRatio < 0.7) == true)
        {
            panelColor = Color.DarkOrange;
        }
        else
        {
            panelColor = Color.DarkRed;
        }

        this.panelRatio.BackColor = panelColor;
        // For example, 0.25 shows "25% of total query execution."
        this.toolTip.SetToolTip(this.panelRatio, (durationRatio * 100).ToString() + @"% of total query execution.");
        this.panelHeader.BackColor = panelColor;
        // The two newlines leave one blank line between header and footer.
        this.richtBoxResult.Text = header + Environment.NewLine + Environment.NewLine + footer;
    }
    
    #endregion // Constructor

    #region Overriden UserControl methods

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            // The tooltip was created in this container, so it is disposed here too.
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    #endregion // Overriden UserControl methods

    #region Private methods

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.panelHeader = new System.Windows.Forms.Panel();
        this.panelMicrosecBorder = new System.Windows.Forms.Panel();
        this.panelInfoTip = new System.Windows.Forms.Panel();
        this.panelRatio = new System.Windows.Forms.Panel();
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        this.richtBoxResult = new System.Windows.Forms.RichTextBox();
        this.panelInfoTip.SuspendLayout();
        this.SuspendLayout();
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.White;
        this.Controls.Add(this.panelInfoTip);
        this.Controls.Add(this.panelRatio);
        this.Controls.Add(this.panelMicrosecBorder);
        this.Name = "InfoTip";
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 8.4F);
        this.Size = new System.Drawing.Size(352, 195);
        this.panelInfoTip.BackColor = System.Drawing.SystemColors.Control;
        this.panelInfoTip.Controls.Add(this.richtBoxResult);
        this.panelInfoTip.Controls.Add(this.panelHeader);
        this.panelInfoTip.Dock = DockStyle.Fill;
        this.panelInfoTip.Location = new System.Drawing.Point(0, 1);
        this.panelInfoTip.Name = "panelInfoTip";
        this.panelInfoTip.Size = new System.Drawing.Size(351, 206);
        this.panelInfoTip.TabIndex = 33;
        this.panelHeader.BackColor = System.Drawing.Color.Black;
        this.panelHeader.Dock = DockStyle.Top;
        this.panelHeader.Location = new System.Drawing.Point(0, 0);
        this.panelHeader.Name = "panelHeader";
        this.panelHeader.Size = new System.Drawing.Size(351, 4);
        this.panelHeader.TabIndex = 45;
        this.panelRatio.Dock = DockStyle.Right;
        this.panelRatio.BackColor = System.Drawing.Color.Black;
        this.panelRatio.Location = new System.Drawing.Point(351, 1);
        this.panelRatio.Name = "panelRatio";
        this.panelRatio.Size = new System.Drawing.Size(45, 206);
        this.panelRatio.TabIndex = 44;
        this.richtBoxResult.Anchor = AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Left;
        this.richtBoxResult.BackColor = System.Drawing.Color.White;
        this.richtBoxResult.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.richtBoxResult.DetectUrls = false;
        this.richtBoxResult.Location = new System.Drawing.Point(0, 4);
        this.richtBoxResult.Name = "richtBoxResult";
        this.richtBoxResult.ReadOnly = true;
        this.richtBoxResult.Size = new System.Drawing.Size(351, 138);
        this.richtBoxResult.TabIndex = 45;
        this.richtBoxResult.Text = "";
        this.panelMicrosecBorder.BackColor = System.Drawing.Color.White;
        this.panelMicrosecBorder.Dock = DockStyle.Top;
        this.panelMicrosecBorder.Location = new System.Drawing.Point(0, 0);
        this.panelMicrosecBorder.Name = "panelMicrosecBorder";
        this.panelMicrosecBorder.Size = new System.Drawing.Size(352, 1);
        this.panelMicrosecBorder.TabIndex = 33;
        this.toolTip.AutoPopDelay = 5000;
        this.toolTip.InitialDelay = 100;
        this.toolTip.ReshowDelay = 40;
        this.panelInfoTip.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    #endregion // Private methods
} // ValueIndicator
