/*
 * A white user control that shows an image, a bordered bar and a thin divider strip, all sharing
 * one tooltip and one click event. A single left click on any child control raises the event with
 * the tile's id and level. Callers store a reading and level with SetReadingAndLevel, then
 * UpdateEdgeColor colors the divider from the reading and marks the tile highlighted, while
 * ResetEdgeColor turns it white again. The constructor that takes arguments runs the parameterless
 * one first, so the child controls exist before the image is assigned.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

sealed partial class StatusTile : UserControl
{
    /// <summary>
    /// Subscriber list, changed only through AddClickHandler and RemoveClickHandler, which replace
    /// it atomically.
    /// </summary>
    private EventHandler<LongIntFlagEventArgs> _userClicked;
    private string _tooltipText;
    internal IList<Account> Entries;
    private long _id;
    private int _level;
    private double _reading;
    private bool _isHighlighted;

    /// <summary>
    /// Lock-free add: combines value with the current list and publishes the result with
    /// CompareExchange. If another thread replaced the field in the meantime, the returned value
    /// differs from previous and the loop retries with that newer list.
    /// </summary>
    internal void AddClickHandler(EventHandler<LongIntFlagEventArgs> value)
    {
        var articleClicked = _userClicked;
        while (true)
        {
            var previous = articleClicked;
            var handler2 = (EventHandler<LongIntFlagEventArgs>)Delegate.Combine(
                previous, value);
            articleClicked = Interlocked.CompareExchange(ref _userClicked, handler2, previous);
            if (ReferenceEquals(articleClicked, previous))
            {
                break;
            }
        }
    }

    /// <summary>
    /// Same retry loop as AddClickHandler but with Delegate.Remove, so a handler that is not in the
    /// list leaves it unchanged.
    /// </summary>
    internal void RemoveClickHandler(EventHandler<LongIntFlagEventArgs> value)
    {
        var articleClicked = _userClicked;
        while (true)
        {
            var previous = articleClicked;
            var handler2 = (EventHandler<LongIntFlagEventArgs>)Delegate.Remove(
                previous, value);
            articleClicked = Interlocked.CompareExchange(ref _userClicked, handler2, previous);
            if (ReferenceEquals(articleClicked, previous))
            {
                break;
            }
        }
    }

    internal StatusTile(Image image, 
        long id, 
        int level,
        string name) : this()
    {
        Name = name;
        SetId(id);
        SetLevel(level);
        ElementImage.Image = image;

        SetHighlighted(false);

        // Entries is only created here; a tile built with the parameterless constructor leaves it
        // null.
        Entries = new List<Account>();
    }

    internal StatusTile()
    {
        InitializeComponent();
    }

    internal string GetTooltipText()
    {
        return _tooltipText;
    }

    internal void SetTooltipText(string value)
    {
        // The tooltip always starts with "id. Name", so id 3 and name "Sales" give "3. Sales". Any
        // value other than the empty string is appended after a blank line.
        _tooltipText = GetId() + ". " + Name;
        if (value != "")
        {
            _tooltipText = _tooltipText + Environment.NewLine + Environment.NewLine + value;
        }

        // Each child control shows only its own tooltip while hovered, so all five get the same
        // text.
        ToolTip.SetToolTip(ElementImage, _tooltipText);
        ToolTip.SetToolTip(ContainerLeft, _tooltipText);
        ToolTip.SetToolTip(ContainerRight, _tooltipText);
        ToolTip.SetToolTip(ElementBarDivider, _tooltipText);
        ToolTip.SetToolTip(ElementBar, _tooltipText);
    }

    internal long GetId()
    {
        return _id;
    }

    private void SetId(long value)
    {
        _id = value;
    }

    internal int GetLevel()
    {
        return _level;
    }

    private void SetLevel(int value)
    {
        _level = value;
    }

    internal double GetReading()
    {
        return _reading;
    }

    private void SetReading(double value)
    {
        _reading = value;
    }

    internal bool IsHighlighted()
    {
        return _isHighlighted;
    }

    private void SetHighlighted(bool value)
    {
        _isHighlighted = value;
    }

    internal void SetReadingAndLevel(double reading, int level)
    {
        SetReading(reading);
        SetLevel(level);
    }

    internal void ResetEdgeColor()
    {
        ElementBarDivider.BackColor = Color.White;

        SetHighlighted(false);
    }

    internal void UpdateEdgeColor()
    {
        ElementBarDivider.BackColor = GetEdgeColor();

        SetHighlighted(true);
    }

    private Color GetEdgeColor()
    {
        Color result;
        // A reading of 0 or below gives dark green, 30 gives dark orange and 75 gives dark red. A
        // NaN reading fails both tests and also falls through to dark red.
        if (GetReading() <= 0)
        {
            result = Color.DarkGreen;
        }
        else if (GetReading() > 0 && GetReading() <= 50)
        {
            result = Color.DarkOrange;
        }
        else
        {
            result = Color.DarkRed;
        }

        return result;
    }

    private void ElementImage_MouseClick(object sender, MouseEventArgs e)
    {
        // Only a single left click raises the event; other buttons and other click counts are
        // ignored.
        if (e.Button == MouseButtons.Left && 
            e.Clicks == 1)
        {
            // The ?. operator reads the field once, so a handler removed on another thread cannot
            // cause a null call here.
            _userClicked?.Invoke(this, new LongIntFlagEventArgs(GetId(), GetLevel())); 
        }
    }

    private void ElementBar_MouseClick(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left && 
            e.Clicks == 1)
        {
            // Only a click on the bar passes true as a third argument, so handlers can tell bar
            // clicks from other clicks on the tile.
            _userClicked?.Invoke(this, new LongIntFlagEventArgs(GetId(), GetLevel(), true));
        }
    }

    private void BarContainer_MouseClick(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left && 
            e.Clicks == 1)
        {
            _userClicked?.Invoke(this, new LongIntFlagEventArgs(GetId(), GetLevel()));
        }
    }

    private void ElementArrow_MouseClick(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left && 
            e.Clicks == 1)
        {
            _userClicked?.Invoke(this, new LongIntFlagEventArgs(GetId(), GetLevel()));
        }
    }

    private void ElementBarDivider_MouseClick(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left && 
            e.Clicks == 1)
        {
            _userClicked?.Invoke(this, new LongIntFlagEventArgs(GetId(), GetLevel())); 
        }
    }
}
