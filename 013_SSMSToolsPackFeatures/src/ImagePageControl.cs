/*
 * A WinForms tile that shows one image next to a bordered score box and a thin strip along the
 * image panel's right edge, and raises ItemClicked with its Timing and ItemIndex when any region
 * gets a single left click. The owner builds it with the four-argument constructor, then calls
 * SetScore and UpdateToolTip to fill in the score and hover text. MarkSelected and MarkUnselected
 * color or clear the strip. The selection color comes from MinPerc, so SetScore must run before
 * MarkSelected. Until then MinPerc is 0 and the strip shows dark green.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed partial class ImagePageControl : UserControl
{
    private string toolTipText;
    internal IList<SummaryEntry> Markers;
    private long timing;
    private int itemIndex;
    private double minPerc;
    private bool selected;
    private IContainer components;
    private PictureBox pictureBox1;
    private Panel panelResult1;
    private Panel panelResult2;
    private Panel panelScore;
    private ToolTip toolTip;
    private Panel panelFaded;

    internal event EventHandler<MeasurementArgs> ItemClicked;

    /// <summary>
    /// Chaining to the parameterless constructor runs InitializeComponent first, so pictureBox1
    /// exists before the image is assigned.
    /// </summary>
    internal ImagePageControl(Image image, long timing, int itemIndex, string name) : this()
    {
        // This runs after InitializeComponent has set Name to "PSRecordControl", so the caller's
        // name wins.
        this.Name = name;
        this.Timing = timing;
        this.ItemIndex = itemIndex;
        this.pictureBox1.Image = image;
        this.Selected = false;
        this.Markers = new List<SummaryEntry>();
    }

    internal ImagePageControl()
    {
        this.InitializeComponent();
    }

    internal string ToolTipText
    {
        get { return this.toolTipText; }
    }

    /// <summary>
    /// The text is the timing, a tab and the name. Non-empty details are appended after a blank
    /// line. The same text goes on all five child controls, so hovering anywhere on the tile shows
    /// it.
    /// </summary>
    internal void UpdateToolTip(string details)
    {
        this.toolTipText = this.Timing.ToString() + "\t" + this.Name;
        if (details != string.Empty)
        {
            this.toolTipText = this.toolTipText + Environment.NewLine + Environment.NewLine + details;
        }
        this.toolTip.SetToolTip(this.pictureBox1, this.toolTipText);
        this.toolTip.SetToolTip(this.panelFaded, this.toolTipText);
        this.toolTip.SetToolTip(this.panelResult1, this.toolTipText);
        this.toolTip.SetToolTip(this.panelScore, this.toolTipText);
        this.toolTip.SetToolTip(this.panelResult2, this.toolTipText);
    }

    internal long Timing
    {
        get { return this.timing; }
        private set { this.timing = value; }
    }

    internal int ItemIndex
    {
        get { return this.itemIndex; }
        private set { this.itemIndex = value; }
    }

    internal double MinPerc
    {
        get { return this.minPerc; }
        private set { this.minPerc = value; }
    }

    internal bool Selected
    {
        get { return this.selected; }
        private set { this.selected = value; }
    }

    /// <summary>
    /// MinPerc is kept here so that a later MarkSelected can choose the strip color from it.
    /// </summary>
    internal void SetScore(double minPerc, int score)
    {
        this.MinPerc = minPerc;
        this.ApplyScore(score);
    }

    internal void MarkUnselected()
    {
        this.panelFaded.BackColor = Color.White;
        this.Selected = false;
    }

    internal void MarkSelected()
    {
        this.panelFaded.BackColor = this.GetScoreColor();
        this.Selected = true;
    }

    /// <summary>
    /// For example, 12.5 falls in the second branch and gives DarkOrange. A NaN value fails both
    /// comparisons and lands on DarkRed.
    /// </summary>
    private Color GetScoreColor()
    {
        Color result;
        if (this.MinPerc <= 6.0)
        {
            result = Color.DarkGreen;
        }
        else if (this.MinPerc > 6.0 && this.MinPerc <= 30.0)
        {
            result = Color.DarkOrange;
        }
        else
        {
            result = Color.DarkRed;
        }
        return result;
    }

    /// <summary>
    /// Only single left clicks raise the event; double clicks have Clicks of 2 and are ignored.
    /// </summary>
    private void PictureBox_MouseClick(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left && e.Clicks == 1)
        {
            bool flag = this.ItemClicked != null;
            if (flag)
            {
                this.ItemClicked(this, new MeasurementArgs(this.Timing, this.ItemIndex));
            }
        }
    }

    /// <summary>
    /// This is the only handler that passes true as the third MeasurementArgs argument. That lets
    /// listeners tell a click on the score box from a click on the rest of the tile.
    /// </summary>
    private void PanelScore_MouseClick(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left && e.Clicks == 1)
        {
            bool flag = this.ItemClicked != null;
            if (flag)
            {
                this.ItemClicked(this, new MeasurementArgs(this.Timing, this.ItemIndex, true));
            }
        }
    }

    private void PanelResult1_MouseClick(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left && e.Clicks == 1)
        {
            bool flag = this.ItemClicked != null;
            if (flag)
            {
                this.ItemClicked(this, new MeasurementArgs(this.Timing, this.ItemIndex));
            }
        }
    }

    private void PanelResult2_MouseClick(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left && e.Clicks == 1)
        {
            bool flag = this.ItemClicked != null;
            if (flag)
            {
                this.ItemClicked(this, new MeasurementArgs(this.Timing, this.ItemIndex));
            }
        }
    }

    private void PanelFaded_MouseClick(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left && e.Clicks == 1 && this.ItemClicked != null)
        {
            this.ItemClicked(this, new MeasurementArgs(this.Timing, this.ItemIndex));
        }
    }

    protected override void Dispose(bool disposing)
    {
        // The tooltip was created with components as its container, so this also disposes the
        // tooltip.
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// panelResult1 docks left at 63 pixels wide and holds the picture plus the 4-pixel panelFaded
    /// strip on its right edge. panelResult2 fills the remaining width and holds the score box.
    /// Each child is wired to its own click handler.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new Container();
        this.pictureBox1 = new PictureBox();
        this.panelResult1 = new Panel();
        this.panelFaded = new Panel();
        this.panelResult2 = new Panel();
        this.panelScore = new Panel();
        this.toolTip = new ToolTip(this.components);
        ((ISupportInitialize)this.pictureBox1).BeginInit();
        this.panelResult1.SuspendLayout();
        this.panelResult2.SuspendLayout();
        this.SuspendLayout();
        this.pictureBox1.Anchor = AnchorStyles.Right;
        this.pictureBox1.BackColor = Color.White;
        this.pictureBox1.Location = new Point(8, 8);
        this.pictureBox1.Name = "pictureBox1";
        this.pictureBox1.Size = new Size(22, 22);
        this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
        this.pictureBox1.TabIndex = 0;
        this.pictureBox1.TabStop = false;
        this.pictureBox1.MouseClick += this.PictureBox_MouseClick;
        this.panelResult1.BackColor = Color.White;
        this.panelResult1.Controls.Add(this.panelFaded);
        this.panelResult1.Controls.Add(this.pictureBox1);
        this.panelResult1.Dock = DockStyle.Left;
        this.panelResult1.Location = new Point(0, 0);
        this.panelResult1.Name = "panelResult1";
        this.panelResult1.Size = new Size(63, 264);
        this.panelResult1.TabIndex = 4;
        this.panelResult1.MouseClick += this.PanelResult1_MouseClick;
        this.panelFaded.Dock = DockStyle.Right;
        this.panelFaded.Location = new Point(0, 0);
        this.panelFaded.Name = "panelFaded";
        this.panelFaded.Size = new Size(4, 264);
        this.panelFaded.TabIndex = 1;
        this.panelFaded.MouseClick += this.PanelFaded_MouseClick;
        this.panelResult2.BackColor = Color.White;
        this.panelResult2.Controls.Add(this.panelScore);
        this.panelResult2.Dock = DockStyle.Fill;
        this.panelResult2.Location = new Point(63, 0);
        this.panelResult2.Name = "panelResult2";
        this.panelResult2.Size = new Size(47, 264);
        this.panelResult2.TabIndex = 1;
        this.panelResult2.MouseClick += this.PanelResult2_MouseClick;
        this.panelScore.Anchor = AnchorStyles.Right;
        this.panelScore.BackColor = Color.White;
        this.panelScore.BorderStyle = BorderStyle.FixedSingle;
        this.panelScore.Location = new Point(1, 8);
        this.panelScore.Name = "panelScore";
        this.panelScore.Size = new Size(33, 22);
        this.panelScore.TabIndex = 4;
        this.panelScore.MouseClick += this.PanelScore_MouseClick;
        this.toolTip.AutomaticDelay = 160;
        this.toolTip.AutoPopDelay = 5000;
        this.toolTip.InitialDelay = 160;
        this.toolTip.ReshowDelay = 500;
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = Color.White;
        this.CausesValidation = false;
        this.Controls.Add(this.panelResult1);
        this.Controls.Add(this.panelResult2);
        this.DoubleBuffered = true;
        this.Name = "PSRecordControl";
        this.Size = new Size(107, 264);
        ((ISupportInitialize)this.pictureBox1).EndInit();
        this.panelResult1.ResumeLayout(false);
        this.panelResult2.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
