using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Control that displays an image with its id, tooltip and score colored status strip
/// </summary>
internal sealed partial class ScoredImageView : UserControl
{
    /// <summary>
    /// Click event handlers
    /// </summary>
    private EventHandler<TimedEventArgs> onEstimateImageClick;

    /// <summary>
    /// Tooltip text
    /// </summary>
    private string info;

    /// <summary>
    /// Findings associated with this image
    /// </summary>
    internal IList<Finding> tiles;

    /// <summary>
    /// Image id
    /// </summary>
    private long estimateId;
    /// <summary>
    /// Position
    /// </summary>
    private int estimateNumber;
    /// <summary>
    /// Score
    /// </summary>
    private double estimateTime;
    /// <summary>
    /// Is selected
    /// </summary>
    private bool isExecuted;

    /// <summary>
    /// Adds a handler that is called when somebody clicks on the control
    /// </summary>
    internal void AddClicked(EventHandler<TimedEventArgs> value)
    {
        // Lock-free add: combine onto a snapshot and publish it only if the field still holds that
        // snapshot; otherwise retry with the value another thread stored, so no concurrent add or
        // remove is lost.
        EventHandler<TimedEventArgs> eventHandler;
        EventHandler<TimedEventArgs> eventHandler2 = this.onEstimateImageClick;
        do
        {
            eventHandler = eventHandler2;
            EventHandler<TimedEventArgs> eventHandler3 = (EventHandler<TimedEventArgs>)Delegate.Combine(eventHandler, value);
            eventHandler2 = Interlocked.CompareExchange<EventHandler<TimedEventArgs>>(ref this.onEstimateImageClick, eventHandler3, eventHandler);
        }
        while (eventHandler2 != eventHandler);
    }

    /// <summary>
    /// Removes a click handler
    /// </summary>
    internal void RemoveClicked(EventHandler<TimedEventArgs> value)
    {
        // Same compare-and-swap loop as AddClicked. Removing a handler that was never added leaves
        // the list unchanged, and removing the last one leaves the field null.
        EventHandler<TimedEventArgs> value2;
        EventHandler<TimedEventArgs> eventHandler;
        EventHandler<TimedEventArgs> eventHandler2 = this.onEstimateImageClick;
        do
        {
            eventHandler = eventHandler2;
            value2 = (EventHandler<TimedEventArgs>)Delegate.Remove(eventHandler, value);
            eventHandler2 = Interlocked.CompareExchange<EventHandler<TimedEventArgs>>(ref this.onEstimateImageClick, value2, eventHandler);
        }
        while (eventHandler2 != eventHandler);
    }

    /// <summary>
    /// The parameterless constructor must run first so the child controls exist before the image is
    /// assigned to the picture box.
    /// </summary>
    internal ScoredImageView(Image image, long estimateId, int estimateNumber, string name)
        : this()
    {
        this.Name = name;

        this.SetImageId(estimateId);
        this.SetPosition(estimateNumber);
        this.pbEstimateImage.Image = image;
        // A new tile starts unselected; the status strip keeps the default back color set at
        // design time until a color method is called.
        this.SetSelected(false);

        // Finding list starts empty and is never null after this constructor; the parameterless
        // constructor leaves it null.
        this.tiles = new List<Finding>();
    }

    internal ScoredImageView()
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// Current tooltip text
    /// </summary>
    internal string GetTipText()
    {
        return this.info;
    }

    /// <summary>
    /// Set new info and update tooltip
    /// </summary>
    /// <param name="info">Info</param>
    internal void UpdateTooltip(string info)
    {
        // The tooltip is rebuilt from the id and Name on each call, so earlier info text never
        // accumulates. Example: id 7, name "A", info "x" gives "7 - A", a blank line, then "x".
        this.info = this.GetImageId().ToString() + " - " + this.Name;

        // An empty info leaves just the id and name line. A null info is not equal to "", so it is
        // still appended, adding two line breaks and nothing after them.
        if (info != "")
            this.info = this.info + Environment.NewLine + Environment.NewLine + info;

        // set the tooltip for every part of the control...
        this.ttEstimateInfo.SetToolTip(this.pbEstimateImage, this.info);
        // A tooltip is bound per control and children cover the parent's surface, so each visible
        // part needs its own entry for the tip to appear everywhere.
        this.ttEstimateInfo.SetToolTip(this.EstimateImage_Panel, this.info);
        this.ttEstimateInfo.SetToolTip(this.panelUp, this.info);
        this.ttEstimateInfo.SetToolTip(this.panelBottom, this.info);
        this.ttEstimateInfo.SetToolTip(this.panelMiddle, this.info);
    }

    /// <summary>
    /// Image id
    /// </summary>
    internal long GetImageId()
    {
        return this.estimateId;
    }

    private void SetImageId(long value)
    {
        this.estimateId = value;
    }

    /// <summary>
    /// Position
    /// </summary>
    internal int GetPosition()
    {
        return this.estimateNumber;
    }

    private void SetPosition(int value)
    {
        this.estimateNumber = value;
    }

    /// <summary>
    /// Score
    /// </summary>
    internal double GetScore()
    {
        return this.estimateTime;
    }

    private void SetScore(double value)
    {
        this.estimateTime = value;
    }

    /// <summary>
    /// Is selected
    /// </summary>
    internal bool IsSelected()
    {
        return this.isExecuted;
    }

    private void SetSelected(bool value)
    {
        this.isExecuted = value;
    }

    /// <summary>
    /// Set score and position
    /// </summary>
    /// <param name="time">Score</param>
    /// <param name="executionNumber">Position</param>
    internal void Update(double time, int executionNumber)
    {
        // Only stores the values; the strip color is not refreshed until ApplyScoreColor runs.
        this.SetScore(time);
        this.SetPosition(executionNumber);
    }

    /// <summary>
    /// Resets the status strip to white
    /// </summary>
    internal void ResetStatusColor()
    {
        // Resetting the strip to white also marks the tile unselected, so color and selection
        // state stay paired.
        this.EstimateImage_Panel.BackColor = System.Drawing.Color.White;
        this.SetSelected(false);
    }

    /// <summary>
    /// Colors the status strip by the score
    /// </summary>
    internal void ApplyScoreColor()
    {
        // Coloring uses the current score, so Update must be called before this for the new score
        // to show.
        this.EstimateImage_Panel.BackColor = this.UpdateEstimateColor();
        this.SetSelected(true);
    }

    /// <summary>
    /// Returns the status color that belongs to the score
    /// </summary>
    private System.Drawing.Color UpdateEstimateColor()
    {
        System.Drawing.Color ret;

        // Bands: score up to 1000 inclusive is green, above 1000 up to 3000 inclusive is orange,
        // anything higher is red. Example: 1000 gives green, 1000.5 orange, 3000 orange, 3001 red.
        if (this.GetScore() <= 1000)
            ret = System.Drawing.Color.DarkGreen;
        else if (this.GetScore() > 1000 && this.GetScore() <= 3000)
            ret = System.Drawing.Color.DarkOrange;
        else
             ret = System.Drawing.Color.DarkRed;

        return ret;
    }

    /// <summary>
    /// This event is risen when somebody clicks on PictureBox
    /// </summary>
    /// <param name="sender">Event sender</param>
    /// <param name="e">Event arguments</param>
    private void pbEstimateImage_MouseClick(object sender, MouseEventArgs e)
    {
        // only for left click...
        if (e.Button == MouseButtons.Left && e.Clicks == 1)
        {
            // The field is read twice; a handler removed on another thread between the check and
            // the call could leave it null here.
            if (this.onEstimateImageClick != null)
                this.onEstimateImageClick(this, new TimedEventArgs(this.GetImageId(), this.GetPosition()));
        }
    }

    /// <summary>
    /// This event is risen when somebody clicks on panel middle
    /// </summary>
    /// <param name="sender">Event sender</param>
    /// <param name="e">Event arguments</param>
    private void panelMiddle_MouseClick(object sender, MouseEventArgs e)
    {
        // only for left click...
        if (e.Button == MouseButtons.Left && e.Clicks == 1)
        {
            // Only the middle panel passes the extra true argument to TimedEventArgs; every other
            // part raises the event without it.
            if (this.onEstimateImageClick != null)
                this.onEstimateImageClick(this, new TimedEventArgs(this.GetImageId(), this.GetPosition(), true));
        }
    }

    /// <summary>
    /// This event is risen when somebody clicks on panel up
    /// </summary>
    /// <param name="sender">Event sender</param>
    /// <param name="e">Event arguments</param>
    private void panelUp_MouseClick(object sender, MouseEventArgs e)
    {
        // only for left click...
        if (e.Button == MouseButtons.Left && e.Clicks == 1)
        {
            if (this.onEstimateImageClick != null)
                this.onEstimateImageClick(this, new TimedEventArgs(this.GetImageId(), this.GetPosition()));
        }
    }

    /// <summary>
    /// This event is risen when somebody clicks on bottom part of panel
    /// </summary>
    /// <param name="sender">Event sender</param>
    /// <param name="e">Event arguments</param>
    private void panelBottom_MouseClick(object sender, MouseEventArgs e)
    {
        // only for left click...
        if (e.Button == MouseButtons.Left && e.Clicks == 1)
        {
            if (this.onEstimateImageClick != null)
                this.onEstimateImageClick(this, new TimedEventArgs(this.GetImageId(), this.GetPosition()));
        }
    }

    /// <summary>
    /// This event is risen when somebody clicks on EstimateImage_Panel
    /// </summary>
    /// <param name="sender">Event sender</param>
    /// <param name="e">Event arguments</param>
    private void EstimateImage_Panel_MouseClick(object sender, MouseEventArgs e)
    {
        // only for left click...
        if (e.Button == MouseButtons.Left && e.Clicks == 1)
        {
            if (this.onEstimateImageClick != null)
                this.onEstimateImageClick(this, new TimedEventArgs(this.GetImageId(), this.GetPosition()));
        }
    }
}
