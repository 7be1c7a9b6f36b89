using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Linq;

/// <summary>
/// A borderless form that lets the user filter a list of entries and pick one of them.
/// </summary>
internal sealed class LookupForm2 : Form
{
	private const int WM_NCLBUTTONDOWN = 0xA1;
	private const int HT_CAPTION = 0x2;

	/// <summary>
	/// The matched nodes
	/// </summary>
	IList<string> _nodates;

	/// <summary>
	/// The search text
	/// </summary>
	string _searchString;

	/// <summary>
	/// The chosen selection
	/// </summary>
	string _chosenText;

	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components = null;
	private System.Windows.Forms.Panel panel1;
	private System.Windows.Forms.Panel rightPanel;
	private System.Windows.Forms.TextBox txtSearchBox;
	private System.Windows.Forms.DataGridView dgNodates;
	private System.Windows.Forms.DataGridViewTextBoxColumn idDataGridViewTextBoxColumn;
	private System.Windows.Forms.Panel pnlBottom;
	private System.Windows.Forms.Button approveButton;

	/// <summary>
	/// Initializes a new instance of the <see cref="LookupForm2"/> class.
	/// </summary>
	/// <param name="matches">The matches.</param>
	/// <param name="searchText">The original search text.</param>
	public LookupForm2(IList<string> matches, string searchText)
	{
		_nodates = matches;
		_searchString = searchText;

		InitializeComponent();

		using (var graphics = CreateGraphics())
		{
			// The longest entry sets the width. An empty list measures the empty seed, so the
			// width becomes 35.
			var longest = _nodates.Aggregate("", (max, cur) => max.Length > cur.Length ? max : cur);
			var size = graphics.MeasureString(longest, dgNodates.DefaultCellStyle.Font);
			// Width is the measured text plus 35 pixels of padding, capped at 1200. For example, a
			// 400.4 pixel measurement gives 435.
			Width = Math.Min(Convert.ToInt32(size.Width) + 35, 1200);
		}

		PopulateNodates(_nodates);
	}

	public string GetResult()
	{
		return _chosenText;
	}

	private void SetChosenText(string text)
	{
		_chosenText = text;
	}

	private void PopulateNodates(IList<string> nodates)
	{
		dgNodates.Rows.Clear();
		
		if (nodates.Count > 0)
		{
			foreach (var nodate in nodates)
			{
				var cell = dgNodates.Rows[dgNodates.Rows.Add()].Cells[0];

				cell.Value = nodate;

				// Highlight the entry that equals the original search text
				if (nodate == _searchString)
				{
					cell.Style.BackColor = Color.FromArgb(230, 230, 230);
				}
			}

			// Clearing the current cell keeps the first added row from looking chosen. The first
			// arrow press in the search box relies on this state.
			dgNodates.CurrentCell = null;

			// A single remaining match is selected so Enter confirms it directly.
			if (nodates.Count == 1)
			{
				dgNodates.Rows[0].Selected = true;
			}
		}

		// Height is 22 pixels per visible row plus 186, capped at 1200. For example, 10 rows give
		// 406, and no rows give 186.
		Height = Math.Min((dgNodates.RowTemplate.Height * dgNodates.Rows.Count) + 186, 1200);
	}

	private void FormMouseDown(object sender, MouseEventArgs e)
	{
		if (e.Button == MouseButtons.Left)
		{
			ServiceLocator.ReleaseCapture();
			// Posting a caption click on the non-client area lets the borderless form be dragged
			// from the search box, the coloured strip or the form surface.
			ServiceLocator.SendMessage(Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
		}
	}

	/// <summary>
	/// Handle when text box is changed
	/// </summary>
	/// <param name="sender">The sender.</param>
	/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
	private void SearchTextChanged(object sender, EventArgs e)
	{
		// Filtering ignores case and always starts from the full original list, not the previous
		// result.
		var filterText = ((TextBox)sender).Text.ToLower();
		var filteredNodates = _nodates.Where(x => x.ToLower().Contains(filterText)).ToList();
		
		PopulateNodates(filteredNodates);

	}

	/// <summary>
	/// When the form is shown, clear the grid's current cell and focus the search box
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void FormShown(object sender, EventArgs e)
	{
		dgNodates.CurrentCell = null;
		txtSearchBox.Focus();
	}

	/// <summary>
	/// Handle key events while in the searchbox
	/// </summary>
	/// <param name="sender">The sender.</param>
	/// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
	private void SearchBoxKeyDown(object sender, KeyEventArgs e)
	{
        if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up || e.KeyCode == Keys.Tab || e.KeyCode == Keys.Right)
        {
            var keyPressed = "";

            switch (e.KeyCode)
            {
                case Keys.Tab:
                    keyPressed = "TAB";
                    break;
                case Keys.Up:
                    keyPressed = "UP";
                    break;
                case Keys.Down:
                    keyPressed = "DOWN";
                    break;
                case Keys.Right:
                    keyPressed = "RIGHT";
                    break;
            }

            var gridHasNoCurrentCell = dgNodates.CurrentCell == null;

            // The grid must hold focus while the key is sent, and focus then returns to the search
            // box so typing keeps filtering.
            dgNodates.Focus();

            if (!gridHasNoCurrentCell)
            {
                // Sending the key only when the grid already has a current cell means the first
                // arrow, Tab or Right press just gives the grid a current cell without moving it.
                // SendWait blocks until the focused grid has handled the key.
                SendKeys.SendWait("{" + keyPressed + "}");
            }
            
            ((TextBox)(sender)).Focus();
            // Handled stops Tab from moving focus and stops Up or Down from reaching the text box.
            e.Handled = true;
        }
		else
		{
			KeyPressed(e);
		}
	}

	/// <summary>
	/// Handle when a key is pressed depending on the current selection
	/// </summary>
	/// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
	private void KeyPressed(KeyEventArgs e)
	{
		// The choice is only taken when exactly one row is selected. With no selected row, Enter
		// still closes with OK and returns whatever was chosen before, or null.
		if(dgNodates.SelectedRows.Count == 1)
		{
			SetChosenText(dgNodates.SelectedRows[0].Cells[0].Value.ToString());
		}

	    if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
	    {
	        DialogResult = DialogResult.OK;
	        Close();
	    }
	}

	/// <summary>
	/// Approve the selection as if Enter was pressed
	/// </summary>
	/// <param name="sender">The sender.</param>
	/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
	private void ApproveButtonClicked(object sender, EventArgs e)
	{
		KeyPressed(new KeyEventArgs(Keys.Enter));
	}

	/// <summary>
	/// Cancel the form when Escape is released
	/// </summary>
	/// <param name="sender">The sender.</param>
	/// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
	private void FormKeyUp(object sender, KeyEventArgs e)
	{

		// This runs on key release through KeyPreview, so Escape is seen wherever focus is.
		if (e.KeyCode == Keys.Escape)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
	}

	/// <summary>
	/// Do a keydown after a doubleclick in the grid
	/// </summary>
	/// <param name="sender">The sender.</param>
	/// <param name="e">The <see cref="System.Windows.Forms.DataGridViewCellEventArgs"/> instance containing the event data.</param>
	private void GridCellDoubleClicked(object sender, DataGridViewCellEventArgs e)
	{
		KeyPressed(new KeyEventArgs(Keys.Enter));
	}

	/// <summary>
	/// Do a key event when the key is released
	/// </summary>
	/// <param name="sender">The sender.</param>
	/// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
	private void GridKeyUp(object sender, KeyEventArgs e)
	{
		// Enter is acted on when pressed in the grid. Any other key released there records the
		// selected row without closing.
		KeyPressed(e);
	}

	/// <summary>
	/// Take Enter in the grid before the grid moves to the next row
	/// </summary>
	/// <param name="sender">The sender.</param>
	/// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
	private void GridKeyDown(object sender, KeyEventArgs e)
	{
		if (e.KeyCode == Keys.Enter)
		{
			e.Handled = true;
			KeyPressed(e);
		}
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.panel1 = new System.Windows.Forms.Panel();
		this.dgNodates = new System.Windows.Forms.DataGridView();
		this.idDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.pnlBottom = new System.Windows.Forms.Panel();
		this.txtSearchBox = new System.Windows.Forms.TextBox();
		this.approveButton = new System.Windows.Forms.Button();
		this.rightPanel = new System.Windows.Forms.Panel();
		this.panel1.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.dgNodates)).BeginInit();
		this.pnlBottom.SuspendLayout();
		this.SuspendLayout();
		// 
		// panel1
		// 
		this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.panel1.Controls.Add(this.dgNodates);
		this.panel1.Controls.Add(this.pnlBottom);
		this.panel1.Controls.Add(this.rightPanel);
		this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
		this.panel1.Location = new System.Drawing.Point(0, 0);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(583, 90);
		this.panel1.TabIndex = 122;
		// 
		// dgNodates
		// 
		this.dgNodates.AllowUserToAddRows = false;
		this.dgNodates.AllowUserToDeleteRows = false;
		this.dgNodates.AllowUserToResizeColumns = false;
		this.dgNodates.AllowUserToResizeRows = false;
		this.dgNodates.BackgroundColor = System.Drawing.Color.White;
		this.dgNodates.BorderStyle = System.Windows.Forms.BorderStyle.None;
		this.dgNodates.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
		this.dgNodates.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		this.dgNodates.ColumnHeadersVisible = false;
		this.dgNodates.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
        this.idDataGridViewTextBoxColumn});
		this.dgNodates.Dock = System.Windows.Forms.DockStyle.Fill;
		this.dgNodates.GridColor = System.Drawing.Color.White;
		this.dgNodates.Location = new System.Drawing.Point(0, 56);
		this.dgNodates.MultiSelect = false;
		this.dgNodates.Name = "dgNodates";
		this.dgNodates.ReadOnly = true;
		this.dgNodates.RowHeadersVisible = false;
		this.dgNodates.RowTemplate.Height = 22;
		this.dgNodates.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
		this.dgNodates.Size = new System.Drawing.Size(475, 282);
		this.dgNodates.TabIndex = 1;
		this.dgNodates.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridCellDoubleClicked);
		this.dgNodates.KeyUp += new System.Windows.Forms.KeyEventHandler(this.GridKeyUp);
		this.dgNodates.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GridKeyDown);
		// 
		// idDataGridViewTextBoxColumn
		// 
		this.idDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
		this.idDataGridViewTextBoxColumn.HeaderText = "id";
		this.idDataGridViewTextBoxColumn.Name = "id";
		this.idDataGridViewTextBoxColumn.ReadOnly = true;
		// 
		// pnlBottom
		// 
		this.pnlBottom.Controls.Add(this.txtSearchBox);
		this.pnlBottom.Controls.Add(this.approveButton);
		this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Top;
		this.pnlBottom.Location = new System.Drawing.Point(0, 0);
		this.pnlBottom.Name = "pnlBottom";
		this.pnlBottom.Size = new System.Drawing.Size(475, 56);
		this.pnlBottom.TabIndex = 92;
		// 
		// txtSearchBox
		// 
		this.txtSearchBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.txtSearchBox.Dock = System.Windows.Forms.DockStyle.Fill;
		this.txtSearchBox.Location = new System.Drawing.Point(0, 0);
		this.txtSearchBox.Name = "txtSearchBox";
		this.txtSearchBox.Size = new System.Drawing.Size(449, 22);
		this.txtSearchBox.TabIndex = 0;
		this.txtSearchBox.TextChanged += new System.EventHandler(this.SearchTextChanged);
		this.txtSearchBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SearchBoxKeyDown);
		this.txtSearchBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormMouseDown);
		// 
		// approveButton
		// 
		this.approveButton.Dock = System.Windows.Forms.DockStyle.Right;
		this.approveButton.Location = new System.Drawing.Point(449, 0);
		this.approveButton.Name = "approveButton";
		this.approveButton.Size = new System.Drawing.Size(186, 56);
		this.approveButton.TabIndex = 4;
		this.approveButton.Text = "Use Selected Caption";
		this.approveButton.UseVisualStyleBackColor = true;
		this.approveButton.Click += new System.EventHandler(this.ApproveButtonClicked);
		// 
		// rightPanel
		// 
		this.rightPanel.BackColor = System.Drawing.Color.FromArgb(0, 127, 128);
		this.rightPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.rightPanel.Location = new System.Drawing.Point(0, 573);
		this.rightPanel.Margin = new System.Windows.Forms.Padding(4);
		this.rightPanel.Name = "rightPanel";
		this.rightPanel.Size = new System.Drawing.Size(475, 25);
		this.rightPanel.TabIndex = 122;
		this.rightPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormMouseDown);
		// 
		// LookupForm2
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(583, 90);
		this.Controls.Add(this.panel1);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
		this.KeyPreview = true;
		this.Name = "ObjectExplorerNodeSearch";
		this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
		this.Text = "Node Search";
		this.Shown += new System.EventHandler(this.FormShown);
		this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormKeyUp);
		this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormMouseDown);
		this.panel1.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.dgNodates)).EndInit();
		this.pnlBottom.ResumeLayout(false);
		this.pnlBottom.PerformLayout();
		this.ResumeLayout(false);

	}


	#endregion

}
