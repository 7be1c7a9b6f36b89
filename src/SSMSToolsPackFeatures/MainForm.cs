/*
 * Form holding a search results control and a bottom panel; its KeyDown handler closes the form
 * when one configured key is pressed.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed partial class MainForm : Form
{
	private IContainer components;

	private Panel bottomPanel;

	private SearchResultsControl searchResults;

	private void MainForm_KeyDown(object sender, KeyEventArgs e)
	{
		if ((int)e.KeyCode == IntConstants.fl(119))
		{
			Close();
		}
	}

	protected override void Dispose(bool disposing)
	{
		// Components are released only on explicit disposal, not during finalization.
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		bottomPanel = new Panel();
		searchResults = new SearchResultsControl();
		SuspendLayout();
		bottomPanel.BackColor = Color.FromArgb(IntConstants.fl(0), IntConstants.fl(102), IntConstants.fl(103));
		bottomPanel.Dock = (DockStyle)IntConstants.fl(4);
		bottomPanel.Location = new Point(IntConstants.fl(0), IntConstants.fl(289));
		bottomPanel.Margin = new Padding(IntConstants.fl(4));
		bottomPanel.Name = StringTable.fh(7573);
		bottomPanel.Size = new Size(IntConstants.fl(290), IntConstants.fl(17));
		bottomPanel.TabIndex = IntConstants.fl(105);
		searchResults.Dock = (DockStyle)IntConstants.fl(17);
		searchResults.Location = new Point(IntConstants.fl(0), IntConstants.fl(0));
		searchResults.Name = StringTable.fh(7292);
		searchResults.Size = new Size(IntConstants.fl(290), IntConstants.fl(289));
		searchResults.TabIndex = IntConstants.fl(108);
		AutoScaleDimensions = new SizeF(IntConstants.fn(2), IntConstants.fn(3));
		AutoScaleMode = (AutoScaleMode)IntConstants.fl(1);
		ClientSize = new Size(IntConstants.fl(290), IntConstants.fl(291));
		Controls.Add(searchResults);
		Controls.Add(bottomPanel);
		KeyPreview = IntConstants.fl(1) != 0;
		Name = StringTable.fh(7268);
		ShowIcon = IntConstants.fl(0) != 0;
		StartPosition = (FormStartPosition)IntConstants.fl(1);
		Text = StringTable.fh(7248);
		KeyDown += new KeyEventHandler(MainForm_KeyDown);
		ResumeLayout(IntConstants.fl(0) != 0);
	}
}
