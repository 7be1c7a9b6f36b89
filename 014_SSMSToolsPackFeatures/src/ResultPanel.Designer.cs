using System.ComponentModel;
using System.Windows.Forms;
using SqlWorkbench.Interfaces;

internal partial class ResultPanel
{
    private System.Windows.Forms.Panel panel;
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.ToolTip toolTip;
    private SliderControl _slider;
    private Label _titlePanel;
}
