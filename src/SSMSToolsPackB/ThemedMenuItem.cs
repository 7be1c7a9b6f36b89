/*
 * A menu item that recolors itself from the current Visual Studio theme. It uses the themed hover
 * colors when selected or pressed and a transparent background otherwise, and falls back to system
 * menu colors if the themed lookup throws.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualStudio.PlatformUI;

public class ThemedMenuItem : ToolStripMenuItem
{
  public ThemedMenuItem()
  {
    InitTheme();
  }

  public ThemedMenuItem(string text)
    : base(text)
  {
    InitTheme();
  }

  public ThemedMenuItem(string text, Image image)
    : base(text, image)
  {
    InitTheme();
  }

  public ThemedMenuItem(string text, Image image, EventHandler onClick)
    : base(text, image, onClick)
  {
    InitTheme();
  }

  protected override void OnPaint(PaintEventArgs e)
  {
    // Colors are reapplied on every paint, so selection changes show without recreating the item.
    InitTheme();
    base.OnPaint(e);
  }

  private void InitTheme()
  {
    // Force the themed back color of the selected item and the themed fore color
    try
    {
      ForeColor = VSColorTheme.GetThemedColor(EnvironmentColors.CommandBarMenuItemMouseOverTextColorKey);
      if (Selected || Pressed)
      {
        BackColor = VSColorTheme.GetThemedColor(EnvironmentColors.CommandBarMenuItemMouseOverColorKey);
      }
      else
      {
        BackColor = Color.Transparent;
      }
    }
    catch
    {
      // The fallback checks only Selected, not Pressed.
      BackColor = (Selected) ? SystemColors.MenuHighlight : Color.Transparent;
      ForeColor = (Selected) ? SystemColors.HighlightText : SystemColors.MenuText;
    }
  }
}
