using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed partial class ImageViewer
{
	private void InitializeComponent()
	{
		components = new Container();
		panelWidth = new Panel();
		tipStringSize = new ToolTip(components);
		SuspendLayout();
		panelWidth.BackColor = Color.White;
		panelWidth.BorderStyle = (BorderStyle)ArrayDataAccess.GetIntElement(1);
		panelWidth.Dock = (DockStyle)ArrayDataAccess.GetIntElement(25);
		panelWidth.Location = new Point(ArrayDataAccess.GetIntElement(0), ArrayDataAccess.GetIntElement(0));
		panelWidth.Name = StringTable.GetString(12171);
		panelWidth.Size = new Size(ArrayDataAccess.GetIntElement(100), ArrayDataAccess.GetIntElement(33));
		panelWidth.TabIndex = ArrayDataAccess.GetIntElement(1);
		panelWidth.MouseMove += new MouseEventHandler(panelWidth_MouseMove);
		panelWidth.MouseDown += new MouseEventHandler(panelWidth_MouseDown);
		panelWidth.MouseUp += new MouseEventHandler(panelWidth_MouseUp);
		panelWidth.MouseEnter += new EventHandler(panelWidth_MouseEnter);
		panelWidth.MouseLeave += new EventHandler(panelWidth_MouseLeave);
		panelWidth.Paint += new PaintEventHandler(panelWidth_Paint);
		tipStringSize.AutoPopDelay = ArrayDataAccess.GetIntElement(340);
		tipStringSize.InitialDelay = ArrayDataAccess.GetIntElement(341);
		tipStringSize.ReshowDelay = ArrayDataAccess.GetIntElement(66);
		AutoScaleDimensions = new SizeF(ArrayDataAccess.GetFloatElement(7), ArrayDataAccess.GetFloatElement(8));
		AutoScaleMode = (AutoScaleMode)ArrayDataAccess.GetIntElement(1);
		BackColor = Color.White;
		Controls.Add(panelWidth);
		DoubleBuffered = ArrayDataAccess.GetIntElement(1) != 0;
		Name = StringTable.GetString(12162);
		Size = new Size(ArrayDataAccess.GetIntElement(100), ArrayDataAccess.GetIntElement(33));
		ResumeLayout(ArrayDataAccess.GetIntElement(0) != 0);
	}
}
