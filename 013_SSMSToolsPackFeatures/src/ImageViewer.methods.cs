/*
 * Turns pointer input on the hosted panel into a scale value and raises scaleChanged with that
 * scale and the current mode. In the mode matching table entry 4, each press steps through
 * lengthSteps and shows a generated background image. In other modes, a press starts a drag, moves
 * track a clamped marker position, and release turns that position into the scale. ApplyScale sets
 * the scale directly, and the paint handler draws the bar from the marker and the scale.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

internal sealed partial class ImageViewer
{
	/// <summary>
	/// Adds a handler without a lock: the combined delegate is stored only if the field still holds
	/// the value it was built from, otherwise the loop retries with the value another thread
	/// stored.
	/// </summary>
	internal void AddScaleChanged(EventHandler<RoundedValueEventArgs> value)
	{
		EventHandler<RoundedValueEventArgs> eventHandler = this.scaleChanged;
		while (true)
		{
			EventHandler<RoundedValueEventArgs> eventHandler2 = eventHandler;
			EventHandler<RoundedValueEventArgs> combined = (EventHandler<RoundedValueEventArgs>)Delegate.Combine(eventHandler2, value);
			eventHandler = Interlocked.CompareExchange(ref this.scaleChanged, combined, eventHandler2);
			if (object.ReferenceEquals(eventHandler, eventHandler2))
			{
				break;
			}
		}
	}

	/// <summary>
	/// Mirrors AddScaleChanged. Delegate.Remove yields null once the last handler is gone, which
	/// OnScaleChanged treats as having no subscribers.
	/// </summary>
	internal void RemoveScaleChanged(EventHandler<RoundedValueEventArgs> value)
	{
		EventHandler<RoundedValueEventArgs> eventHandler = this.scaleChanged;
		while (true)
		{
			EventHandler<RoundedValueEventArgs> eventHandler2 = eventHandler;
			EventHandler<RoundedValueEventArgs> removed = (EventHandler<RoundedValueEventArgs>)Delegate.Remove(eventHandler2, value);
			eventHandler = Interlocked.CompareExchange(ref this.scaleChanged, removed, eventHandler2);
			if (object.ReferenceEquals(eventHandler, eventHandler2))
			{
				break;
			}
		}
	}

	internal double GetScale()
	{
		return this.stringWidthPercent;
	}

	private void SetScale(double value)
	{
		this.stringWidthPercent = value;
	}

	internal int GetMode()
	{
		return this.currentState;
	}

	internal void SetMode(int value)
	{
		this.currentState = value;
	}

	/// <summary>
	/// Clamps the value between table entries 2 and 7, then moves the marker to the scale times the
	/// panel width. It refreshes the tooltip but never calls OnScaleChanged, so subscribers are not
	/// notified.
	/// </summary>
	internal void ApplyScale(double value)
	{
		this.SetScale(Math.Min(Math.Max(value, ArrayDataAccess.GetDoubleElement(2)), ArrayDataAccess.GetDoubleElement(7)));
		this.SetDisplayStringLengthTooltip();
		this.mouseLastDownX = Convert.ToInt32(this.GetScale() * panelWidth.Width);
		if (this.GetMode() == ArrayDataAccess.GetIntElement(4))
		{
			panelWidth.BackgroundImage = ScaledNumberFormatter.CreateImage(this.GetScale());
		}
		this.Refresh();
	}

	/// <summary>
	/// Each of three modes gets its own tooltip text; in any other mode the previous tooltip stays
	/// in place.
	/// </summary>
	private void SetDisplayStringLengthTooltip()
	{
		if (GetMode() == ArrayDataAccess.GetIntElement(4))
		{
			this.tipStringSize.SetToolTip(panelWidth, ScaledNumberFormatter.FormatValue(GetScale()));
			return;
		}
		if (GetMode() == ArrayDataAccess.GetIntElement(1))
		{
			this.tipStringSize.SetToolTip(panelWidth, StringTable.GetString(12281) + ScaledNumberFormatter.FormatScaled(GetScale()));
			return;
		}
		if (GetMode() == ArrayDataAccess.GetIntElement(8))
		{
			this.tipStringSize.SetToolTip(panelWidth, StringTable.GetString(12250) + ScaledNumberFormatter.FormatScaled(GetScale()));
		}
	}

	/// <summary>
	/// Refreshes the tooltip first, then passes the current scale and mode to any subscribers.
	/// </summary>
	private void OnScaleChanged()
	{
		this.SetDisplayStringLengthTooltip();
		if (this.scaleChanged != null)
		{
			this.scaleChanged(this, new RoundedValueEventArgs(this.GetScale(), this.GetMode()));
		}
	}

	private void panelWidth_MouseDown(object sender, MouseEventArgs e)
	{
		// In step mode, one button advances and another goes back through lengthSteps, wrapping at
		// both ends. Any other button keeps the index but still reapplies the step and notifies.
		// lengthSteps must not be empty.
		if (this.GetMode() == ArrayDataAccess.GetIntElement(4))
		{
			if ((int)e.Button == ArrayDataAccess.GetIntElement(215))
			{
				if (this.lengthStepsIndex == this.lengthSteps.Count - ArrayDataAccess.GetIntElement(1))
				{
					this.lengthStepsIndex = ArrayDataAccess.GetIntElement(0);
				}
				else
				{
					this.lengthStepsIndex += ArrayDataAccess.GetIntElement(1);
				}
			}
			else if ((int)e.Button == ArrayDataAccess.GetIntElement(353))
			{
				if (this.lengthStepsIndex == 0)
				{
					this.lengthStepsIndex = this.lengthSteps.Count - ArrayDataAccess.GetIntElement(1);
				}
				else
				{
					this.lengthStepsIndex -= ArrayDataAccess.GetIntElement(1);
				}
			}
			this.SetScale(this.lengthSteps[this.lengthStepsIndex]);
			panelWidth.BackgroundImage = ScaledNumberFormatter.CreateImage(this.GetScale());
			this.OnScaleChanged();
		}
		else
		{
			// Clearing the image lets the painted bar show, and the press position becomes the
			// drag marker.
			panelWidth.BackgroundImage = null;
			this.isMouseDown = ArrayDataAccess.GetIntElement(1) != 0;
			this.mouseLastDownX = e.X;
			this.Refresh();
		}
	}

	private void panelWidth_MouseUp(object sender, MouseEventArgs e)
	{
		this.isMouseDown = ArrayDataAccess.GetIntElement(0) != 0;
		if (this.GetMode() == ArrayDataAccess.GetIntElement(4))
		{
			return;
		}
		// The handlers are wired only to panelWidth, so sender is that panel.
		Panel panel = sender as Panel;
		this.mouseLastDownX = Math.Min(Math.Max(e.X, ArrayDataAccess.GetIntElement(0)), panel.Width);
		// Scale is pixel position over panel width times the upper bound; at that bound the
		// position equals the width. The position is kept within 0 through the panel width.
		this.SetScale(this.mouseLastDownX * ArrayDataAccess.GetDoubleElement(7) / panel.Width);
		this.Refresh();
		this.OnScaleChanged();
	}

	private void panelWidth_MouseMove(object sender, MouseEventArgs e)
	{
		// The scale comes from the position recorded by the previous event, before this move's
		// clamped position replaces it. Release computes the final scale.
		if (this.isMouseDown && this.GetMode() != ArrayDataAccess.GetIntElement(4))
		{
			Panel panel = sender as Panel;
			this.SetScale(this.mouseLastDownX * ArrayDataAccess.GetDoubleElement(7) / panel.Width);
			if (e.X < ArrayDataAccess.GetIntElement(0))
			{
				this.mouseLastDownX = ArrayDataAccess.GetIntElement(0);
			}
			else if (e.X > panel.Width - ArrayDataAccess.GetIntElement(1))
			{
				this.mouseLastDownX = panel.Width - ArrayDataAccess.GetIntElement(1);
			}
			else
			{
				this.mouseLastDownX = e.X;
			}
			this.Refresh();
		}
	}

	private void panelWidth_Paint(object sender, PaintEventArgs e)
	{
		// Nothing is drawn in step mode, which leaves the generated background image visible.
		if (this.GetMode() != ArrayDataAccess.GetIntElement(4))
		{
			Panel panel = sender as Panel;
			Brush brush = Brushes.DarkRed;
			// The bar color steps with the scale: green below entry 6, orange from entry 6 up to
			// entry 3, otherwise dark red.
			if (this.GetScale() < ArrayDataAccess.GetDoubleElement(6))
			{
				brush = Brushes.DarkGreen;
			}
			else if (this.GetScale() >= ArrayDataAccess.GetDoubleElement(6) && this.GetScale() < ArrayDataAccess.GetDoubleElement(3))
			{
				brush = Brushes.DarkOrange;
			}
			// White fills up to the marker and the colored strip takes the rest. For example, a
			// width of 200 and a marker at 50 give a colored strip 150 wide that ends at the right
			// edge.
			Rectangle leftRect = new Rectangle(ArrayDataAccess.GetIntElement(0), ArrayDataAccess.GetIntElement(0), this.mouseLastDownX, panel.Height);
			Rectangle rightRect = new Rectangle(this.mouseLastDownX, ArrayDataAccess.GetIntElement(0), panel.Width - this.mouseLastDownX, panel.Height);
			e.Graphics.FillRectangle(Brushes.White, leftRect);
			e.Graphics.FillRectangle(brush, rightRect);
			if (this.isDrawingLastDown)
			{
				brush = Brushes.Black;
				Rectangle markerRect = new Rectangle(this.mouseLastDownX, ArrayDataAccess.GetIntElement(0), ArrayDataAccess.GetIntElement(1), panel.Height);
				// At or above the upper scale bound, the marker sits at a fixed offset from the
				// right edge instead of at the drag position.
				if (this.GetScale() >= ArrayDataAccess.GetDoubleElement(7))
				{
					markerRect = new Rectangle(panel.Width - ArrayDataAccess.GetIntElement(8), ArrayDataAccess.GetIntElement(0), ArrayDataAccess.GetIntElement(1), panel.Height);
				}
				e.Graphics.FillRectangle(brush, markerRect);
			}
		}
	}
}
