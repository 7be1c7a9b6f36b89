/*
 * Shows a borderless picker that lists the given strings, narrows them as the user types and hands
 * back the chosen one. The constructor sets the width from the longest item and fills the grid.
 * Each text change filters case-insensitively and refills the grid, which also resets the height.
 * Arrow and page keys typed in the box are passed to the grid, so the selection moves while typing
 * continues. Enter, a double-click or OK copies the selected row into searchText, which
 * GetSearchText returns, and closes with OK; Escape closes with Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal sealed class SearchForm : Form
{
	private IList<string> items;

	private string currentItem;

	private string searchText;

	private IContainer components;

	private Panel panelAutoCompleteList;

	private Panel panelTop;

	private TextBox txtSearch;

	private DataGridView dgAutoCompleteList;

	private DataGridViewTextBoxColumn colList;

	private Panel panelSearch;

	private Button btnOk;

	public SearchForm(IList<string> items, string currentItem)
	{
		SizeF textSize = default(SizeF);
		this.items = items;
		this.currentItem = currentItem;
		InitializeComponent();
		Graphics graphics = CreateGraphics();
		try
		{
			// Ties go to the later string, and an empty list gives "". The width is the measured
			// text plus 40, capped at 467: 300 gives 340, while 500 gives 467.
			string text = this.items.Aggregate("", (string longest, string next) => (longest.Length > next.Length) ? longest : next);
			textSize = graphics.MeasureString(text, dgAutoCompleteList.DefaultCellStyle.Font);
			base.Width = Math.Min(Convert.ToInt32(textSize.Width) + 40, 467);
		}
		finally
		{
			if (graphics != null)
			{
				graphics.Dispose();
			}
		}

		FillGrid(this.items);
	}

	public string GetSearchText()
	{
		return searchText;
	}

	private void SetSearchText(string text)
	{
		searchText = text;
	}

	private void FillGrid(IList<string> list)
	{
		DataGridViewCell cell = default(DataGridViewCell);
		try
		{
			dgAutoCompleteList.Rows.Clear();
			if (list.Count > 0)
			{
				foreach (string item in list)
				{
					cell = dgAutoCompleteList.Rows[dgAutoCompleteList.Rows.Add()].Cells[0];
					cell.Value = item;
					// The entry equal to currentItem is shaded grey to mark it.
					if (item == currentItem)
					{
						cell.Style.BackColor = Color.FromArgb(155, 155, 155);
					}
				}
				// No row starts selected unless there is exactly one match. A lone match is
				// preselected so Enter accepts it at once.
				dgAutoCompleteList.CurrentCell = null;
				if (list.Count == 1)
				{
					dgAutoCompleteList.Rows[0].Selected = true;
				}
			}
			// Each row is 28 pixels plus 151, capped at 467: 3 rows give 235, 12 rows give 467
			// instead of 487, and no rows give 151.
			base.Height = Math.Min(dgAutoCompleteList.RowTemplate.Height * dgAutoCompleteList.Rows.Count + 151, 467);
		}
		catch (Exception)
		{
		}
	}

	private void OnDragMouseDown(object sender, MouseEventArgs e)
	{
		if (e.Button == MouseButtons.Left)
		{
			Tandem.e();
			Tandem.c(Handle, 161, 2, 0);
		}
	}

	private void OnSearchTextChanged(object sender, EventArgs e)
	{
		try
		{
			// An empty term matches every item.
			string term = (sender as TextBox).Text.ToLower();
			List<string> list;
			list = items.Where((string item) => item.ToLower().Contains(term)).ToList();
			FillGrid(list);
		}
		catch (Exception)
		{
		}
	}

	private void OnSearchKeyDown(object sender, KeyEventArgs e)
	{
		if (e.KeyCode == Keys.PageUp || e.KeyCode == Keys.PageDown || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
		{
			string text = "";
			if (e.KeyCode == Keys.Up)
			{
				text = "{UP}";
			}
			else if (e.KeyCode == Keys.Down)
			{
				text = "{DOWN}";
			}
			else if (e.KeyCode == Keys.PageUp)
			{
				text = "{PGUP}";
			}
			else if (e.KeyCode == Keys.PageDown)
			{
				text = "{PGDN}";
			}
			// SendKeys goes to the focused control, so the grid takes focus first and the box gets
			// it back afterwards. Marking the key handled keeps the box from acting on it.
			bool flag = dgAutoCompleteList.CurrentCell == null;
			dgAutoCompleteList.Focus();
			if (!flag)
			{
				SendKeys.SendWait(text);
			}
			(sender as TextBox).Focus();
			e.Handled = true;
		}
		else
		{
			AcceptSelection(e);
		}
	}

	private void AcceptSelection(KeyEventArgs e)
	{
		try
		{
			// Only exactly one selected row updates the text; otherwise the earlier value, null at
			// first, stays.
			if (dgAutoCompleteList.SelectedRows.Count == 1)
			{
				SetSearchText(dgAutoCompleteList.SelectedRows[0].Cells[0].Value.ToString());
			}
			if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}
		catch (Exception)
		{
		}
	}

	private void OnFormShown(object sender, EventArgs e)
	{
		try
		{
			dgAutoCompleteList.CurrentCell = null;
			txtSearch.Focus();
		}
		catch (Exception)
		{
		}
	}

	private void OnFormKeyUp(object sender, KeyEventArgs e)
	{
		// KeyPreview lets the form see Escape from any child control.
		if (e.KeyCode == Keys.Escape)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
	}

	private void OnOkClick(object sender, EventArgs e)
	{
		// A synthetic Enter makes OK behave like pressing Enter.
		AcceptSelection(new KeyEventArgs(Keys.Enter));
	}

	private void OnGridCellDoubleClick(object sender, DataGridViewCellEventArgs e)
	{
		AcceptSelection(new KeyEventArgs(Keys.Enter));
	}

	private void OnGridKeyUp(object sender, KeyEventArgs e)
	{
		AcceptSelection(e);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		panelAutoCompleteList = new Panel();
		dgAutoCompleteList = new DataGridView();
		colList = new DataGridViewTextBoxColumn();
		panelSearch = new Panel();
		txtSearch = new TextBox();
		btnOk = new Button();
		panelTop = new Panel();
		panelAutoCompleteList.SuspendLayout();
		((ISupportInitialize)dgAutoCompleteList).BeginInit();
		panelSearch.SuspendLayout();
		SuspendLayout();
		panelAutoCompleteList.BorderStyle = BorderStyle.FixedSingle;
		panelAutoCompleteList.Controls.Add(dgAutoCompleteList);
		panelAutoCompleteList.Controls.Add(panelSearch);
		panelAutoCompleteList.Controls.Add(panelTop);
		panelAutoCompleteList.Dock = DockStyle.Fill;
		panelAutoCompleteList.Location = new Point(0, 0);
		panelAutoCompleteList.Name = "panel_autoCompleteList";
		panelAutoCompleteList.Size = new Size(578, 92);
		panelAutoCompleteList.TabIndex = 126;
		dgAutoCompleteList.AllowUserToAddRows = false;
		dgAutoCompleteList.AllowUserToDeleteRows = false;
		dgAutoCompleteList.AllowUserToResizeColumns = false;
		dgAutoCompleteList.AllowUserToResizeRows = false;
		dgAutoCompleteList.BackgroundColor = Color.White;
		dgAutoCompleteList.BorderStyle = BorderStyle.None;
		dgAutoCompleteList.CellBorderStyle = DataGridViewCellBorderStyle.Raised;
		dgAutoCompleteList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		dgAutoCompleteList.ColumnHeadersVisible = false;
		dgAutoCompleteList.Columns.AddRange(colList);
		dgAutoCompleteList.Dock = DockStyle.Fill;
		dgAutoCompleteList.GridColor = Color.White;
		dgAutoCompleteList.Location = new Point(0, 58);
		dgAutoCompleteList.MultiSelect = false;
		dgAutoCompleteList.Name = "dg_autoCompleteList";
		dgAutoCompleteList.ReadOnly = true;
		dgAutoCompleteList.RowHeadersVisible = false;
		dgAutoCompleteList.RowTemplate.Height = 28;
		dgAutoCompleteList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
		dgAutoCompleteList.Size = new Size(474, 281);
		dgAutoCompleteList.TabIndex = 1;
		dgAutoCompleteList.CellDoubleClick += new DataGridViewCellEventHandler(OnGridCellDoubleClick);
		dgAutoCompleteList.KeyUp += new KeyEventHandler(OnGridKeyUp);
		colList.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
		colList.HeaderText = "list";
		colList.Name = "list";
		colList.ReadOnly = true;
		panelSearch.Controls.Add(txtSearch);
		panelSearch.Controls.Add(btnOk);
		panelSearch.Dock = DockStyle.Top;
		panelSearch.Location = new Point(0, 0);
		panelSearch.Name = "panel_search";
		panelSearch.Size = new Size(474, 58);
		panelSearch.TabIndex = 94;
		txtSearch.BorderStyle = BorderStyle.FixedSingle;
		txtSearch.Dock = DockStyle.Fill;
		txtSearch.Location = new Point(0, 0);
		txtSearch.Name = "txt_search";
		txtSearch.Size = new Size(451, 28);
		txtSearch.TabIndex = 0;
		txtSearch.TextChanged += new EventHandler(OnSearchTextChanged);
		txtSearch.KeyDown += new KeyEventHandler(OnSearchKeyDown);
		txtSearch.MouseDown += new MouseEventHandler(OnDragMouseDown);
		btnOk.Dock = DockStyle.Right;
		btnOk.Location = new Point(451, 0);
		btnOk.Name = "btn_ok";
		btnOk.Size = new Size(151, 58);
		btnOk.TabIndex = 2;
		btnOk.Text = "OK";
		btnOk.UseVisualStyleBackColor = true;
		btnOk.Click += new EventHandler(OnOkClick);
		panelTop.BackColor = Color.FromArgb(0, 131, 132);
		panelTop.Dock = DockStyle.Bottom;
		panelTop.Location = new Point(0, 568);
		panelTop.Margin = new Padding(2);
		panelTop.Name = "label_top";
		panelTop.Size = new Size(474, 22);
		panelTop.TabIndex = 126;
		panelTop.MouseDown += new MouseEventHandler(OnDragMouseDown);
		AutoScaleDimensions = new SizeF(7f, 8f);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(578, 92);
		Controls.Add(panelAutoCompleteList);
		FormBorderStyle = FormBorderStyle.None;
		KeyPreview = true;
		Name = "form_autoCompleteList";
		StartPosition = FormStartPosition.Manual;
		Text = "Autocomplete";
		Shown += new EventHandler(OnFormShown);
		KeyUp += new KeyEventHandler(OnFormKeyUp);
		MouseDown += new MouseEventHandler(OnDragMouseDown);
		panelAutoCompleteList.ResumeLayout(false);
		((ISupportInitialize)dgAutoCompleteList).EndInit();
		panelSearch.ResumeLayout(false);
		panelSearch.PerformLayout();
		ResumeLayout(false);
	}
}
