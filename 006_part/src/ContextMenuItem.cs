using System;
using System.Drawing;
using System.Windows.Forms;

public class ContextMenuItem : ToolStripMenuItem
{
    public ContextMenuItem()
    {
    }

    public ContextMenuItem(string text)
        : base(text)
    {
    }

    public ContextMenuItem(string text, Image image)
        : base(text, image)
    {
    }

    public ContextMenuItem(string text, Image image, EventHandler onClick)
        : base(text, image, onClick)
    {
    }
}
