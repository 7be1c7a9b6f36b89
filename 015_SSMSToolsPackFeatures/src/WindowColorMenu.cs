/*
 * Shows a context menu for choosing a strip colour and a docking side, stored by position in the
 * lists that `WindowColoringSettings.a()` returns. `FindServerIndex` must run first: it turns a
 * server name into `serverIndex`, and until that index is found the dock handlers, the
 * colour-dialog handlers and the image refresh do nothing. Dock choices and permanent colours are
 * written to `StripDock` or `StripColor`, then saved, then `layoutChanged` is raised with false. A
 * temporary colour only goes to the source control's `MethodAspects` and raises `layoutChanged`
 * with true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PostSharp.Aspects;
using SSMSToolsPackFeatures.WindowColoring;

internal sealed partial class WindowColorMenu : ContextMenuStrip
{
	[ah(7)]
	public void FindServerIndex(string A_0)
	{
		checked
		{
			// `IndexOf` returns -1 for an unknown name, which keeps the handlers disabled. The
			// same index is used for `StripDock` and `StripColor`, so those lists must line up
			// with `ServerName` by position.
			this.serverIndex = WindowColoringSettings.a().ServerName.IndexOf(A_0);
			this.UpdateDockImages();
		}
	}

	[ah(7)]
	private void OnDockRightClick(object A_0, EventArgs A_1)
	{
		this.SetDock(DockStyle.Right);
	}

	[ah(7)]
	private void OnDockLeftClick(object A_0, EventArgs A_1)
	{
		this.SetDock(DockStyle.Left);
	}

	[ah(7)]
	private void OnDockBottomClick(object A_0, EventArgs A_1)
	{
		this.SetDock(DockStyle.Bottom);
	}

	[ah(7)]
	private void OnDockTopClick(object A_0, EventArgs A_1)
	{
		this.SetDock(DockStyle.Top);
	}

	[ah(7)]
	private void SetDock(DockStyle A_0)
	{
		if (this.serverIndex < 0)
		{
			return;
		}
		checked
		{
			// The dock side is stored as the enum's integer in text, e.g. `DockStyle.Top` becomes
			// "1".
			WindowColoringSettings.a().StripDock[this.serverIndex] = ((int)A_0).ToString();
			this.SaveSettings();
		}
	}

	[ah(7)]
	private void SaveSettings()
	{
		WindowColoringSettings.a().Save();
		// Persisted changes pass false here; the temporary colour path passes true instead.
		this.layoutChanged(false);
	}

	[ah(7)]
	private void OnChangeColorClick(object A_0, EventArgs A_1)
	{
		if (this.serverIndex < 0)
		{
			return;
		}
		checked
		{
			bool accepted = false;
			using (ColorDialog colorDialog = new ColorDialog())
			{
				colorDialog.AllowFullOpen = true;
				colorDialog.FullOpen = true;
				colorDialog.AnyColor = true;
				colorDialog.SolidColorOnly = false;
				// Colours are stored as ARGB integers in text, so "-16776961" parses to opaque
				// blue (0xFF0000FF).
				colorDialog.Color = Color.FromArgb(Convert.ToInt32(WindowColoringSettings.a().StripColor[this.serverIndex]));
				if (colorDialog.ShowDialog() == DialogResult.OK)
				{
					WindowColoringSettings.a().StripColor[this.serverIndex] = colorDialog.Color.ToArgb().ToString();
					base.SourceControl.Refresh();
					(base.SourceControl as TabHeaderControl).MethodAspects(Color.Empty);
					this.SaveSettings();
					accepted = true;
				}
			}
			if (accepted)
			{
				this.UpdateDockImages();
			}
		}
	}

	[ah(7)]
	private void OnTemporaryColorClick(object A_0, EventArgs A_1)
	{
		if (this.serverIndex < 0)
		{
			return;
		}
		checked
		{
			bool accepted = false;
			using (ColorDialog colorDialog = new ColorDialog())
			{
				colorDialog.AllowFullOpen = true;
				colorDialog.FullOpen = true;
				colorDialog.AnyColor = true;
				colorDialog.SolidColorOnly = false;
				colorDialog.Color = Color.FromArgb(Convert.ToInt32(WindowColoringSettings.a().StripColor[this.serverIndex]));
				if (colorDialog.ShowDialog() == DialogResult.OK)
				{
					(base.SourceControl as TabHeaderControl).MethodAspects(colorDialog.Color);
					base.SourceControl.Refresh();
					this.layoutChanged(true);
					accepted = true;
				}
			}
			if (accepted)
			{
				this.UpdateDockImages();
			}
		}
	}

	[ah(7)]
	private void OnResetColorClick(object A_0, EventArgs A_1)
	{
		(base.SourceControl as TabHeaderControl).MethodAspects(Color.Empty);
		base.SourceControl.Refresh();
		this.layoutChanged(false);
		this.UpdateDockImages();
	}

	[ah(7)]
	private Bitmap CreateDockImage(Color color)
	{
		Bitmap image;
		checked
		{
			// Draws a white 42x42 square with a black frame and fills a colour band 40 wide by 33
			// high from (1,1), leaving rows 34 to 40 white, so the band marks the top edge.
			Bitmap bitmap = new Bitmap(42, 42);
			Graphics graphics = Graphics.FromImage(bitmap);
			try
			{
				graphics.FillRectangle(Brushes.White, 0, 0, bitmap.Width - 1, bitmap.Height - 1);
				graphics.DrawRectangle(Pens.Black, 0, 0, bitmap.Width - 1, bitmap.Height - 1);
				Brush brush = new SolidBrush(color);
				try
				{
					graphics.FillRectangle(brush, 1, 1, bitmap.Width - 2, 33);
				}
				finally
				{
					if (brush != null)
					{
						brush.Dispose();
					}
				}
			}
			finally
			{
				if (graphics != null)
				{
					graphics.Dispose();
				}
			}
			image = bitmap;
		}
		return image;
	}

	[ah(7)]
	private void UpdateDockImages()
	{
		checked
		{
			if (this.serverIndex >= 0)
			{
				Color color = Color.FromArgb(Convert.ToInt32(WindowColoringSettings.a().StripColor[this.serverIndex]));
				Bitmap bitmap = this.CreateDockImage(color);
				// Each item gets its own clone, so disposing the source bitmap does not affect
				// them. Rotating 180 moves the band to the bottom, 270 to the left and 90 to the
				// right.
				this.dockTopMenuItem.Image = (bitmap.Clone() as Bitmap);
				Bitmap image = bitmap.Clone() as Bitmap;
				image.RotateFlip(RotateFlipType.Rotate180FlipNone);
				this.dockBottomMenuItem.Image = image;
				image = (bitmap.Clone() as Bitmap);
				image.RotateFlip(RotateFlipType.Rotate270FlipNone);
				this.dockLeftMenuItem.Image = image;
				image = (bitmap.Clone() as Bitmap);
				image.RotateFlip(RotateFlipType.Rotate90FlipNone);
				this.dockRightMenuItem.Image = image;
				bitmap.Dispose();
			}
		}
	}

	[ah(7)]
	private void InitializeComponent()
	{
		this.SuspendLayout();
		this.ResumeLayout(false);
	}

	/// <summary>
	/// -1 means no server selected; UpdateDockImages, SetDock and the colour handlers skip
	/// their work until FindServerIndex finds a match.
	/// </summary>
	private int serverIndex = -1;

	/// <summary>
	/// Invoked with false after saves and resets, and with true after a temporary colour.
	/// </summary>
	private WindowColorMenu.LayoutChangeHandler layoutChanged;

	public delegate void LayoutChangeHandler(bool A_0);
}
