/*
 * Implements a small white tile that shows an image beside a numbered box and a coloured strip,
 * and reports left clicks on any of its parts to subscribers. Callers register handlers with
 * AddValueClicked and RemoveValueClicked, which update the shared valueClicked delegate without
 * locking. Each click handler raises that delegate with the tile's amount and position.
 * SetRatingAndPosition stores a rating that ApplyRatingColor later turns into a strip colour, and
 * ResetHighlight clears that colour. ShowTooltip builds one text and attaches it to every
 * sub-control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

internal sealed partial class RatingControl : UserControl
{
    /// <summary>
    /// Holds the combined subscriber list; it is read once into a local before each invoke and
    /// swapped atomically on add or remove.
    /// </summary>
    private EventHandler<TimedEventArgs> valueClicked;
    private string tooltipText;
    internal IList<ReportItem> Items;
    private long amount;
    private int position;
    private double rating;
    /// <summary>
    /// True only while the strip shows a rating colour: set by ApplyRatingColor, cleared by
    /// ResetHighlight and by the full constructor.
    /// </summary>
    private bool isActive;
    private IContainer components;
    private PictureBox pictureBox;
    private Panel imagePanel;
    private Panel numberPanel;
    private Panel numberLabel;
    private ToolTip toolTip;
    private Panel colorStripPanel;

    /// <summary>
    /// Compare-and-swap loop: combines the handler with the last seen list and retries if another
    /// thread replaced valueClicked in between, so no concurrent add or remove is lost.
    /// </summary>
    internal void AddValueClicked(EventHandler<TimedEventArgs> handler)
    {
        EventHandler<TimedEventArgs> eventHandler1 = valueClicked;
        while (true)
        {
            EventHandler<TimedEventArgs> eventHandler2 = eventHandler1;
            EventHandler<TimedEventArgs> eventHandler3 = (EventHandler<TimedEventArgs>) Delegate.Combine(eventHandler2, handler);
            eventHandler1 = Interlocked.CompareExchange(ref valueClicked, eventHandler3, eventHandler2);
            if (eventHandler1 == eventHandler2)
                break;
        }
    }

    /// <summary>
    /// Same retry loop as AddValueClicked, but removes the handler; removing one that is not
    /// subscribed leaves the list as it was.
    /// </summary>
    internal void RemoveValueClicked(EventHandler<TimedEventArgs> handler)
    {
        EventHandler<TimedEventArgs> eventHandler1 = valueClicked;
        while (true)
        {
            EventHandler<TimedEventArgs> eventHandler2 = eventHandler1;
            EventHandler<TimedEventArgs> eventHandler3 = (EventHandler<TimedEventArgs>) Delegate.Remove(eventHandler2, handler);
            eventHandler1 = Interlocked.CompareExchange(ref valueClicked, eventHandler3, eventHandler2);
            if (eventHandler1 == eventHandler2)
                break;
        }
    }

    /// <summary>
    /// The chained constructor runs InitializeComponent first, so pictureBox exists before its
    /// Image is set, and the Name set here replaces the designer's "UnitTestECell".
    /// </summary>
    internal RatingControl(Image image, long amount, int position, string name)
        : this()
    {
        Name = name;
        SetPosition(position);
        pictureBox.Image = image;
        SetAmount(amount);
        SetActive(false);
        Items = new List<ReportItem>();
    }

    internal RatingControl() => InitializeComponent();

    internal string GetTooltipText() => tooltipText;

    /// <summary>
    /// For amount 42 and Name "Orders" with empty details, the text is "42; Orders"; otherwise a
    /// blank line and the details follow. Setting it on all five controls makes hovering anywhere
    /// on the tile show the same tip.
    /// </summary>
    internal void ShowTooltip(string details)
    {
        tooltipText = GetAmount() + "; " + Name;
        if (details != "")
            tooltipText = tooltipText + Environment.NewLine + Environment.NewLine + details;
        toolTip.SetToolTip(pictureBox, tooltipText);
        toolTip.SetToolTip(imagePanel, tooltipText);
        toolTip.SetToolTip(numberLabel, tooltipText);
        toolTip.SetToolTip(colorStripPanel, tooltipText);
        toolTip.SetToolTip(numberPanel, tooltipText);
    }

    internal long GetAmount() => amount;

    private void SetAmount(long value) => amount = value;

    internal int GetPosition() => position;

    private void SetPosition(int value) => position = value;

    internal double GetRating() => rating;

    private void SetRating(double value) => rating = value;

    internal bool IsActive() => isActive;

    private void SetActive(bool value) => isActive = value;

    /// <summary>
    /// Stores the rating for later colouring but leaves the strip alone until ApplyRatingColor is
    /// called.
    /// </summary>
    internal void SetRatingAndPosition(double rating, int rank)
    {
        SetRating(rating);
        ShowRank(rank);
    }

    internal void ResetHighlight()
    {
        colorStripPanel.BackColor = Color.White;
        SetActive(false);
    }

    internal void ApplyRatingColor()
    {
        colorStripPanel.BackColor = GetRatingColor();
        SetActive(true);
    }

    /// <summary>
    /// Ratings up to 5.0 give DarkGreen, above 5.0 up to 7.0 DarkOrange, above 7.0 DarkRed; for
    /// example 6.2 gives DarkOrange. NaN fails the first comparison and gives DarkGreen.
    /// </summary>
    private Color GetRatingColor() => GetRating() > 5.0 ? (GetRating() <= 5.0 || GetRating() > 7.0 ? Color.DarkRed : Color.DarkOrange) : Color.DarkGreen;

    /// <summary>
    /// Only a single left click raises the event. The delegate is copied to a local first, so a
    /// concurrent removal cannot null it between the check and the call.
    /// </summary>
    private void PictureBox_MouseClick(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left && e.Clicks == 1)
        {
            EventHandler<TimedEventArgs> eventHandler = valueClicked;
            if (eventHandler != null)
                eventHandler(this, new TimedEventArgs(GetAmount(), GetPosition()));
        }
    }

    /// <summary>
    /// Unlike the other click handlers, this one passes true as the third TimedEventArgs argument,
    /// so subscribers can tell a click on the number box apart.
    /// </summary>
    private void NumberLabel_MouseClick(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left && e.Clicks == 1)
        {
            EventHandler<TimedEventArgs> eventHandler = valueClicked;
            if (eventHandler != null)
                eventHandler(this, new TimedEventArgs(GetAmount(), GetPosition(), true));
        }
    }

    private void ImagePanel_MouseClick(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left && e.Clicks == 1)
        {
            EventHandler<TimedEventArgs> eventHandler = valueClicked;
            if (eventHandler != null)
                eventHandler(this, new TimedEventArgs(GetAmount(), GetPosition()));
        }
    }

    private void NumberPanel_MouseClick(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left && e.Clicks == 1)
        {
            EventHandler<TimedEventArgs> eventHandler = valueClicked;
            if (eventHandler != null)
                eventHandler(this, new TimedEventArgs(GetAmount(), GetPosition()));
        }
    }

    private void ColorStripPanel_MouseClick(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left && e.Clicks == 1)
        {
            EventHandler<TimedEventArgs> eventHandler = valueClicked;
            if (eventHandler != null)
                eventHandler(this, new TimedEventArgs(GetAmount(), GetPosition()));
        }
    }

    /// <summary>
    /// components owns the tooltip, so disposing it releases the tooltip along with the child
    /// controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            IContainer components = this.components;
            if (components != null)
                components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// imagePanel and numberPanel both dock left, in that order across the 107-pixel width.
    /// colorStripPanel docks right inside imagePanel as a 4-pixel strip next to the image.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        numberPanel = new Panel();
        numberLabel = new Panel();
        toolTip = new ToolTip(components);
        pictureBox = new PictureBox();
        imagePanel = new Panel();
        colorStripPanel = new Panel();
        ((ISupportInitialize) pictureBox).BeginInit();
        imagePanel.SuspendLayout();
        numberPanel.SuspendLayout();
        SuspendLayout();
        pictureBox.Anchor = AnchorStyles.Top;
        pictureBox.BackColor = Color.White;
        pictureBox.Location = new Point(8, 8);
        pictureBox.Name = "pictureBox1";
        pictureBox.Size = new Size(22, 22);
        pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
        pictureBox.TabIndex = 0;
        pictureBox.TabStop = false;
        pictureBox.MouseClick += PictureBox_MouseClick;
        imagePanel.BackColor = Color.White;
        imagePanel.Controls.Add(colorStripPanel);
        imagePanel.Controls.Add(pictureBox);
        imagePanel.Dock = DockStyle.Left;
        imagePanel.Location = new Point(0, 0);
        imagePanel.Name = "panel1";
        imagePanel.Size = new Size(63, 264);
        imagePanel.TabIndex = 4;
        imagePanel.MouseClick += ImagePanel_MouseClick;
        colorStripPanel.Dock = DockStyle.Right;
        colorStripPanel.Location = new Point(0, 0);
        colorStripPanel.Name = "panel2";
        colorStripPanel.Size = new Size(4, 264);
        colorStripPanel.TabIndex = 1;
        colorStripPanel.MouseClick += ColorStripPanel_MouseClick;
        numberPanel.BackColor = Color.White;
        numberPanel.Controls.Add(numberLabel);
        numberPanel.Dock = DockStyle.Left;
        numberPanel.Location = new Point(63, 0);
        numberPanel.Name = "panel3";
        numberPanel.Size = new Size(47, 264);
        numberPanel.TabIndex = 1;
        numberPanel.MouseClick += NumberPanel_MouseClick;
        numberLabel.Anchor = AnchorStyles.Top;
        numberLabel.BackColor = Color.White;
        numberLabel.BorderStyle = BorderStyle.FixedSingle;
        numberLabel.Location = new Point(1, 8);
        numberLabel.Name = "labelSorszám";
        numberLabel.Size = new Size(33, 22);
        numberLabel.TabIndex = 2;
        numberLabel.MouseClick += NumberLabel_MouseClick;
        toolTip.AutomaticDelay = 500;
        toolTip.AutoPopDelay = 20000;
        toolTip.InitialDelay = 500;
        toolTip.ReshowDelay = 100;
        AutoScaleMode = AutoScaleMode.Font;
        BackColor = Color.White;
        CausesValidation = false;
        Controls.Add(imagePanel);
        Controls.Add(numberPanel);
        DoubleBuffered = true;
        Name = "UnitTestECell";
        Size = new Size(107, 264);
        ((ISupportInitialize) pictureBox).EndInit();
        imagePanel.ResumeLayout(false);
        numberPanel.ResumeLayout(false);
        ResumeLayout(false);
    }
}
