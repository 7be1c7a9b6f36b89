using System;
using System.Drawing;
using System.Windows.Forms;

public class NodeMenuItem : ToolStripMenuItem
{
	public NodeMenuItem()
	{
	}
	public NodeMenuItem(string text)
		: base(text)
	{
	}
	public NodeMenuItem(string text, Image image)
		: base(text, image)
	{
	}
	public NodeMenuItem(string text, Image image, EventHandler onClick)
		: base(text, image, onClick)
	{
	}
}
