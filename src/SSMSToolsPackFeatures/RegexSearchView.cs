/*
 * A WinForms user control with a grid of instance and database rows on top and, below, a strip of
 * entry panels above a read-only rich text box. Choosing an entry looks up its text in entryTexts,
 * shows it with its caption and, when searchRegex is set, paints every match dark red. Right and
 * Down in the grid step through the entries, wrapping at both ends, and scroll the strip toward
 * the chosen one. Double-click, or Enter on the first column, passes the row's first cell value to
 * openAction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

internal sealed partial class RegexSearchView : UserControl
{
	#region Public Methods
	public RegexSearchView()
	{
		this.InitializeComponent();
	}

	/// <summary>
	/// Empties the stored texts, the entry panels, every text box and the grid rows, so the view
	/// can be refilled from scratch.
	/// </summary>
	public void Reset()
	{
		entryTexts.Clear();
		this.entriesPanel.Controls.Clear();
		this.plainTextBox.Text = "";
		this.resultTextBox.Text = "";
		grid.Rows.Clear();
		captionTextBox.Text = "";
	}
	#endregion

	#region Methods

	private void OnEntryClick(object sender, EventArgs e)
	{
		this.GetActiveEntry();
		this.ShowEntry(sender as StatusPanel);
	}

	#endregion

	private void ShowEntry(StatusPanel entry)
	{
		string text = "";

		// A null entry changes nothing; otherwise every overlay is hidden first so only this entry
		// shows one.
		if (entry != null)
		{
			(from s in entriesPanel.Controls.OfType<StatusPanel>().ToList() select s).ToList().ForEach(x => x.HideOverlay());

			entryTexts.TryGetValue(entry.GetHashCode(), out text);

			resultTextBox.Text = text;
			captionTextBox.Text = entry.GetCaption();
			entry.ShowOverlay();

			if (searchRegex != null)
			{
				// Repainting the whole text white on black clears highlights left by the previous
				// entry.
				resultTextBox.SelectAll();
				resultTextBox.SelectionBackColor = Color.White;
				resultTextBox.SelectionColor = Color.Black;

				foreach (Match m in searchRegex.Matches(resultTextBox.Text))
				{
					resultTextBox.Select(m.Index, m.Length);
					resultTextBox.SelectionBackColor = Color.DarkRed;
					resultTextBox.SelectionColor = Color.WhiteSmoke;
				}

				// Collapsing the selection to the start keeps the last match from staying
				// selected.
				resultTextBox.Select(0, 0);
				resultTextBox.SelectionBackColor = Color.White;
				resultTextBox.SelectionColor = Color.Black;
			}
		}
	}

	private void OnGridCellDoubleClick(object sender, DataGridViewCellEventArgs e)
	{
		// Header double-clicks report row -1 and are ignored.
		if (e.RowIndex >= 0)
		{
			string db = (sender as DataGridView)[0, e.RowIndex].Value.ToString();

			openAction(db);
		}
	}

	private void OnGridKeyUp(object sender, KeyEventArgs e)
	{
		if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
		{
			var dgv = sender as DataGridView;

			if (dgv.CurrentCell != null && dgv.CurrentCell.ColumnIndex == 0 && dgv.CurrentCell.RowIndex >= 0)
			{
				string db = dgv[0, dgv.CurrentRow.Index].Value.ToString();

				openAction(db);
			}
		}
	}

	private void OnGridKeyDown(object sender, KeyEventArgs e)
	{
		int entryIndex;

		switch (e.KeyCode)
		{
			case Keys.Down:
			case Keys.Right:
				var entries = (from x in entriesPanel.Controls.OfType<StatusPanel>().ToList() select x).ToList();

				// With one entry or none there is nothing to step to.
				if (entries.Count > 1)
				{
					var selected = entries.Where(new Func<StatusPanel, bool>(x => x.IsOverlayVisible())).FirstOrDefault();

					// With no visible overlay, stepping starts from index 0. With 4 entries, Right
					// from 3 wraps to 0, and Down from 0 wraps to 3.
					entryIndex = (selected == null ? 0 : selected.GetSelectedIndex());

					if (e.KeyCode == Keys.Right)
					{
						if (entryIndex < entries.Count - 1)
						{
							entryIndex++;
						}
						else
						{
							entryIndex = 0;
						}
					}
					else
					{
						if (entryIndex > 0)
						{
							entryIndex--;
						}
						else
						{
							entryIndex = entries.Count - 1;
						}
					}

					var target = (from x in entries where x.GetSelectedIndex() == entryIndex select x).FirstOrDefault();

					ShowEntry(target);

					if (entriesPanel.HorizontalScroll != null)
					{
						var position = target.GetSelectedIndex();

						// Each step is the first panel's width plus a 5 px gap; at width 60 the
						// step is 65, so index 3 scrolls to 3*65-32 = 163.
						var step = entries[0].Width + 5;

						this.entriesPanel.AutoScrollPosition = new Point(position * step - (step / 2), 0);
					}
				}
				break;

			case Keys.Enter:
				// Marking Enter handled stops the grid from moving down a row, so KeyUp opens the
				// row that was current.
				e.Handled = true;
				break;
		}
	}

	private void OnEntriesPanelMouseClick(object sender, MouseEventArgs e)
	{
		var active = GetActiveEntry();
		ShowEntry(active);
	}
	/// <summary>
	/// Remembers the index of the panel whose overlay is visible (0 if none), moves focus to the
	/// grid with isSelecting set, then returns the panel with that index.
	/// </summary>
	private StatusPanel GetActiveEntry()
	{
		StatusPanel active = null;

		isSelecting = true;

		var current = (from x in entriesPanel.Controls.OfType<StatusPanel>().ToList() where x.IsOverlayVisible() select x).FirstOrDefault();
		int targetId = current == null ? 0 : current.GetSelectedIndex();

		grid.Select();
		isSelecting = false;

		active = (from x in entriesPanel.Controls.OfType<StatusPanel>().ToList() where x.GetSelectedIndex() == targetId select x).FirstOrDefault();

		return active;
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
		var cellStyle = new DataGridViewCellStyle();
		this.grid = new DataGridView();
		this.instanceColumn = new DataGridViewTextBoxColumn();
		this.databaseColumn = new DataGridViewTextBoxColumn();
		this.messageLabel = new Label();
		this.captionPanel = new Panel();
		this.captionTextBox = new TextBox();
		this.splitContainer = new SplitContainer();
		this.resultTextBox = new RichTextBox();
		this.entriesPanel = new Panel();
		this.plainTextBox = new TextBox();
		this.statusColumn = new DataGridViewImageColumn();
		((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
		this.captionPanel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
		this.splitContainer.Panel1.SuspendLayout();
		this.splitContainer.Panel2.SuspendLayout();
		this.splitContainer.SuspendLayout();
		this.SuspendLayout();

		#region grid
		this.grid.AllowUserToAddRows = false;
		this.grid.AllowUserToDeleteRows = false;
		this.grid.AllowUserToResizeRows = false;
		this.grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.ColumnHeader;
		this.grid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
		this.grid.BackgroundColor = System.Drawing.Color.White;
		this.grid.BorderStyle = BorderStyle.None;
		this.grid.CausesValidation = false;
		this.grid.ColumnHeadersHeight = 29;
		this.grid.Columns.AddRange(new DataGridViewColumn[] { instanceColumn, databaseColumn });
		cellStyle.Alignment = DataGridViewContentAlignment.TopRight;
		cellStyle.BackColor = SystemColors.Window;
		cellStyle.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
		cellStyle.ForeColor = SystemColors.ControlText;
		cellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
		cellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
		cellStyle.WrapMode = DataGridViewTriState.False;
		this.grid.DefaultCellStyle = cellStyle;
		this.grid.Dock = DockStyle.Fill;
		this.grid.Location = new Point(0, 0);
		this.grid.MultiSelect = false;
		this.grid.Name = "d";
		this.grid.ReadOnly = true;
		this.grid.RowHeadersVisible = false;
		this.grid.RowTemplate.DefaultCellStyle.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
		this.grid.Size = new System.Drawing.Size(322, 104);
		this.grid.TabIndex = 2;
		this.grid.CellDoubleClick += new DataGridViewCellEventHandler(this.OnGridCellDoubleClick);
		this.grid.RowEnter += new DataGridViewCellEventHandler(this.OnGridRowEnter);
		this.grid.KeyDown += new KeyEventHandler(this.OnGridKeyDown);
		this.grid.KeyUp += new KeyEventHandler(this.OnGridKeyUp);

		this.instanceColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
		this.instanceColumn.HeaderText = "Instance";
		this.instanceColumn.Name = "Instance";
		this.instanceColumn.ReadOnly = true;

		this.databaseColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
		this.databaseColumn.HeaderText = "Database";
		this.databaseColumn.Name = "Database";
		this.databaseColumn.ReadOnly = true;
		this.databaseColumn.Width = 70;
		#endregion

		#region label #1
		this.messageLabel.BackColor = System.Drawing.Color.White;
		this.messageLabel.Dock = DockStyle.Bottom;
		this.messageLabel.Font = new Font("Segoe UI", 15.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
		this.messageLabel.ForeColor = System.Drawing.Color.DarkRed;
		this.messageLabel.Location = new Point(0, 104);
		this.messageLabel.Name = "Disabled";
		this.messageLabel.Size = new System.Drawing.Size(322, 146);
		this.messageLabel.TabIndex = 3;
		this.messageLabel.Text = "";
		this.messageLabel.TextAlign = ContentAlignment.MiddleCenter;
		#endregion

		#region panel #0
		this.captionPanel.BackColor = System.Drawing.Color.Black;
		this.captionPanel.Controls.Add(this.captionTextBox);
		this.captionPanel.Dock = DockStyle.Top;
		this.captionPanel.Location = new System.Drawing.Point(0, 323);
		this.captionPanel.Name = "d";
		this.captionPanel.Size = new System.Drawing.Size(324, 230);
		this.captionPanel.TabIndex = 56;
		#endregion

		#region caption
		this.captionTextBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
		this.captionTextBox.BackColor = System.Drawing.SystemColors.Window;
		this.captionTextBox.BorderStyle = BorderStyle.None;
		this.captionTextBox.Font = new Font("Segoe UI", 15.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
		this.captionTextBox.ForeColor = System.Drawing.Color.FromArgb(0, 127, 128);
		this.captionTextBox.Location = new Point(0, 1);
		this.captionTextBox.Multiline = true;
		this.captionTextBox.Name = "Disabled";
		this.captionTextBox.ReadOnly = true;
		this.captionTextBox.Size = new System.Drawing.Size(324, 179);
		this.captionTextBox.TabIndex = 92;
		this.captionTextBox.TextAlign = HorizontalAlignment.Center;
		#endregion

		#region split window
		this.splitContainer.BorderStyle = BorderStyle.FixedSingle;
		this.splitContainer.Dock = DockStyle.Fill;
		this.splitContainer.Location = new Point(0, 0);
		this.splitContainer.Name = "Disabled";

		this.splitContainer.Panel1.Controls.Add(this.grid);
		this.splitContainer.Panel1.Controls.Add(this.messageLabel);

		this.splitContainer.Panel2.BackColor = System.Drawing.Color.OldLace;
		this.splitContainer.Panel2.Controls.Add(this.resultTextBox);
		this.splitContainer.Panel2.Controls.Add(this.captionPanel);
		this.splitContainer.Panel2.Controls.Add(this.entriesPanel);
		this.splitContainer.Panel2.Controls.Add(this.plainTextBox);

		this.splitContainer.Size = new System.Drawing.Size(325, 326);
		this.splitContainer.SplitterDistance = 160;
		this.splitContainer.TabIndex = 42;
		#endregion

		#region result text
		this.resultTextBox.BackColor = SystemColors.Window;
		this.resultTextBox.BorderStyle = BorderStyle.None;
		this.resultTextBox.Dock = DockStyle.Fill;
		this.resultTextBox.Font = new Font("Courier New", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.resultTextBox.Location = new Point(0, 142);
		this.resultTextBox.Name = "Disabled";
		this.resultTextBox.ReadOnly = true;
		this.resultTextBox.Size = new System.Drawing.Size(324, 328);
		this.resultTextBox.TabIndex = 122;
		this.resultTextBox.Text = "";
		this.resultTextBox.WordWrap = false;
		#endregion

		#region panel #2
		this.entriesPanel.AutoScroll = true;
		this.entriesPanel.BackColor = System.Drawing.Color.LightGray;
		this.entriesPanel.Dock = DockStyle.Top;
		this.entriesPanel.Location = new Point(0, 0);
		this.entriesPanel.Name = "abc";
		this.entriesPanel.Size = new System.Drawing.Size(324, 323);
		this.entriesPanel.TabIndex = 22;
		this.entriesPanel.TabStop = true;
		this.entriesPanel.MouseClick += new MouseEventHandler(this.OnEntriesPanelMouseClick);
		#endregion

		#region textbox #1
		this.plainTextBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
		this.plainTextBox.BackColor = System.Drawing.SystemColors.Window;
		this.plainTextBox.Location = new Point(0, 142);
		this.plainTextBox.Multiline = true;
		this.plainTextBox.Name = "Disabled";
		this.plainTextBox.ScrollBars = ScrollBars.Both;
		this.plainTextBox.Size = new System.Drawing.Size(324, 328);
		this.plainTextBox.TabIndex = 42;
		this.plainTextBox.Visible = false;
		#endregion

		#region img
		this.statusColumn.HeaderText = "";
		this.statusColumn.ImageLayout = DataGridViewImageCellLayout.Zoom;
		this.statusColumn.Name = "Disabled";
		this.statusColumn.ReadOnly = true;
		this.statusColumn.Resizable = DataGridViewTriState.False;
		this.statusColumn.ToolTipText = "Status";
		this.statusColumn.Width = 42;
		#endregion

		this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.Controls.Add(this.splitContainer);
		this.Name = "form";
		this.Size = new System.Drawing.Size(325, 326);

		((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
		this.captionPanel.ResumeLayout(false);
		this.captionPanel.PerformLayout();

		this.splitContainer.Panel1.ResumeLayout(false);
		this.splitContainer.Panel2.ResumeLayout(false);
		this.splitContainer.Panel2.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
		this.splitContainer.ResumeLayout(false);

		this.ResumeLayout(false);
	}

	#region Variables
	/// <summary>
	/// Entry texts keyed by each StatusPanel's hash code, as read in ShowEntry.
	/// </summary>
	Dictionary<int, string> entryTexts = new Dictionary<int, string>();
	Action<string> openAction;
	/// <summary>
	/// While null, ShowEntry shows text without highlighting.
	/// </summary>
	Regex searchRegex;
	bool isSelecting;

	private System.ComponentModel.IContainer components;
	private DataGridView grid;
	private DataGridViewTextBoxColumn instanceColumn;
	private DataGridViewTextBoxColumn databaseColumn;
	private Label messageLabel;
	private Panel captionPanel;
	private System.Windows.Forms.TextBox captionTextBox;
	private SplitContainer splitContainer;
	private RichTextBox resultTextBox;
	private Panel entriesPanel;
	private System.Windows.Forms.TextBox plainTextBox;
	private DataGridViewImageColumn statusColumn;
	#endregion
}
