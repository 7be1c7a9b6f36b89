/*
 * Shows a borderless popup that lists ResourceNode paths in a one-column read-only grid and lets
 * the user pick one. Callers fill it with AddItem or AddItems before showing it. On load it widens
 * to fit the longest path and sets its height from the row count. A double-click or the
 * IntTable.fh(9) key closes it with OK and exposes the row through IndexCodes, while the
 * IntTable.fh(10) key, or the IntTable.fh(8) message with the cursor outside, closes it with
 * Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

public class RowPickerForm : Form
{
	private BindingList<ResourceNode> items;

	private ResourceNode selectedItem;

	private bool isShown;

	private IContainer components;

	private DataGridView itemsGrid;

	private Panel containerPanel;

	private Panel bottomPanel;

	private Label headerLabel;

	private Panel separatorPanel;

	public RowPickerForm()
	{
		selectedItem = null;
		items = new BindingList<ResourceNode>();
		this.InitializeComponent();
		// Turned off so the bound BindingList shows only the column added here; items added later
		// appear in the grid through the binding.
		itemsGrid.AutoGenerateColumns = false;
		DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn
		{
			Name = StringTable.fd(8328),
			HeaderText = StringTable.fd(8373),
			DataPropertyName = StringTable.fd(8353),
			AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
			ReadOnly = true
		};
		column.DefaultCellStyle.Padding = new Padding(2, 0, 0, 0);
		itemsGrid.Columns.Add(column);
		itemsGrid.DataSource = items;
	}

	protected override void WndProc(ref Message m)
	{
		base.WndProc(ref m);
		// Ignored until Shown has set isShown, and again once a pick has cleared it.
		if (m.Msg != IntTable.fh(8) || !isShown)
		{
			return;
		}
		// Screen coordinates of the client area, compared with the cursor so the popup cancels
		// itself only when the cursor lies outside it.
		Rectangle bounds = this.RectangleToScreen(this.DisplayRectangle);
		if (bounds.Contains(Cursor.Position))
		{
			return;
		}
		base.DialogResult = DialogResult.Cancel;
		base.Close();
	}

	public ResourceNode IndexCodes
	{
		get
		{
			return selectedItem;
		}
	}

	public void AddItem(ResourceNode item)
	{
		items.Add(item);
	}

	public void AddItems(IList<ResourceNode> newItems)
	{
		// Throws if newItems is null.
		foreach (ResourceNode item in newItems)
		{
			items.Add(item);
		}
	}

	private void ItemsGrid_KeyDown(object sender, KeyEventArgs e)
	{
		if ((int)e.KeyCode == IntTable.fh(9))
		{
			e.Handled = true;
		}
	}

	private void ItemsGrid_KeyUp(object sender, KeyEventArgs e)
	{
		if ((int)e.KeyCode == IntTable.fh(9))
		{
			base.DialogResult = DialogResult.Cancel;
			if (itemsGrid.CurrentCell != null)
			{
				// The row index maps straight into items because the grid is bound to that list.
				selectedItem = items[itemsGrid.CurrentCell.RowIndex];
				base.DialogResult = DialogResult.OK;
				isShown = false;
			}
			base.Close();
		}
		else if ((int)e.KeyCode == IntTable.fh(10))
		{
			base.DialogResult = DialogResult.Cancel;
			selectedItem = null;
			isShown = false;
			base.Close();
		}
	}

	private void ItemsGrid_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
	{
		base.DialogResult = DialogResult.Cancel;
		if (itemsGrid.CurrentCell != null)
		{
			selectedItem = items[itemsGrid.CurrentCell.RowIndex];
			base.DialogResult = DialogResult.OK;
		}
		isShown = false;
		base.Close();
	}

	private void OnFormLoad(object sender, EventArgs e)
	{
		// With an empty list there is no longest path, so only the height is set.
		ResourceNode longestItem = items.OrderByDescending(item => item.Path.Length).FirstOrDefault();
		int textWidth = 0;
		if (longestItem != null)
		using (Graphics graphics = itemsGrid.CreateGraphics())
		{
			textWidth = DataGridViewCell.MeasureTextWidth(graphics, longestItem.Path, itemsGrid.DefaultCellStyle.Font, itemsGrid.RowTemplate.Height, TextFormatFlags.Default);
		}
		// For example, a 200-pixel path with zero padding and a 17-pixel scroll bar needs 222
		// pixels; the form only grows here, never shrinks.
		int requiredWidth = textWidth + itemsGrid.DefaultCellStyle.Padding.Left + SystemInformation.VerticalScrollBarWidth + 5;
		if (requiredWidth > base.Width)
		{
			base.Width = requiredWidth;
		}
		// Height fits every row without scrolling: three 20-pixel rows with a 20-pixel header and
		// the 5-pixel bottom panel give 60 + 20 + 5 + 4 = 89.
		base.Height = items.Count * itemsGrid.RowTemplate.Height + headerLabel.Height + bottomPanel.Height + 4;
	}

	private void OnFormShown(object sender, EventArgs e)
	{
		isShown = true;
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
		DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
		this.itemsGrid = new DataGridView();
		this.containerPanel = new Panel();
		this.separatorPanel = new Panel();
		this.headerLabel = new Label();
		this.bottomPanel = new Panel();
		((ISupportInitialize)this.itemsGrid).BeginInit();
		this.containerPanel.SuspendLayout();
		this.SuspendLayout();
		this.itemsGrid.AllowUserToAddRows = false;
		this.itemsGrid.AllowUserToDeleteRows = false;
		this.itemsGrid.AllowUserToOrderColumns = true;
		this.itemsGrid.AllowUserToResizeColumns = false;
		this.itemsGrid.AllowUserToResizeRows = false;
		this.itemsGrid.BackgroundColor = Color.White;
		this.itemsGrid.BorderStyle = BorderStyle.None;
		this.itemsGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		this.itemsGrid.ColumnHeadersVisible = false;
		cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
		cellStyle.BackColor = Color.White;
		cellStyle.Font = new Font(StringTable.fd(8399), IntTable.fj(0), FontStyle.Regular, GraphicsUnit.Point, (byte)0);
		cellStyle.ForeColor = Color.Black;
		cellStyle.SelectionBackColor = SystemColors.Highlight;
		cellStyle.SelectionForeColor = SystemColors.HighlightText;
		cellStyle.WrapMode = DataGridViewTriState.False;
		this.itemsGrid.DefaultCellStyle = cellStyle;
		this.itemsGrid.Dock = DockStyle.Fill;
		this.itemsGrid.EditMode = DataGridViewEditMode.EditProgrammatically;
		this.itemsGrid.GridColor = SystemColors.Control;
		this.itemsGrid.Location = new Point(0, IntTable.fh(13));
		this.itemsGrid.MultiSelect = false;
		this.itemsGrid.Name = StringTable.fd(8355);
		this.itemsGrid.ReadOnly = true;
		this.itemsGrid.RowHeadersVisible = false;
		this.itemsGrid.RowTemplate.Height = IntTable.fh(14);
		this.itemsGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
		this.itemsGrid.Size = new Size(IntTable.fh(15), IntTable.fh(16));
		this.itemsGrid.TabIndex = 1;
		this.itemsGrid.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(this.ItemsGrid_CellMouseDoubleClick);
		this.itemsGrid.KeyDown += new KeyEventHandler(this.ItemsGrid_KeyDown);
		this.itemsGrid.KeyUp += new KeyEventHandler(this.ItemsGrid_KeyUp);
		this.containerPanel.BorderStyle = BorderStyle.FixedSingle;
		this.containerPanel.Controls.Add(this.itemsGrid);
		this.containerPanel.Controls.Add(this.separatorPanel);
		this.containerPanel.Controls.Add(this.headerLabel);
		this.containerPanel.Controls.Add(this.bottomPanel);
		this.containerPanel.Dock = DockStyle.Fill;
		this.containerPanel.Location = new Point(0, 0);
		this.containerPanel.Name = StringTable.fd(8459);
		this.containerPanel.Size = new Size(IntTable.fh(17), IntTable.fh(17));
		this.containerPanel.TabIndex = 2;
		this.separatorPanel.BackColor = Color.Black;
		this.separatorPanel.Dock = DockStyle.Top;
		this.separatorPanel.Location = new Point(0, IntTable.fh(14));
		this.separatorPanel.Margin = new Padding(2);
		this.separatorPanel.Name = StringTable.fd(8362);
		this.separatorPanel.Size = new Size(IntTable.fh(15), 1);
		this.separatorPanel.TabIndex = IntTable.fh(18);
		this.headerLabel.Dock = DockStyle.Top;
		this.headerLabel.Location = new Point(0, 0);
		this.headerLabel.Name = StringTable.fd(8403);
		this.headerLabel.Padding = new Padding(2, 0, 0, 0);
		this.headerLabel.Size = new Size(IntTable.fh(15), IntTable.fh(14));
		this.headerLabel.TabIndex = IntTable.fh(18);
		this.headerLabel.Text = StringTable.fd(8418);
		this.headerLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.bottomPanel.BackColor = Color.FromArgb(0, IntTable.fh(19), IntTable.fh(20));
		this.bottomPanel.Dock = DockStyle.Bottom;
		this.bottomPanel.Location = new Point(0, IntTable.fh(21));
		this.bottomPanel.Margin = new Padding(2);
		this.bottomPanel.Name = StringTable.fd(8390);
		this.bottomPanel.Size = new Size(IntTable.fh(15), 5);
		this.bottomPanel.TabIndex = IntTable.fh(22);
		this.AutoScaleDimensions = new SizeF(IntTable.fj(1), IntTable.fj(2));
		this.AutoScaleMode = AutoScaleMode.Font;
		this.ClientSize = new Size(IntTable.fh(17), IntTable.fh(17));
		this.Controls.Add(this.containerPanel);
		this.FormBorderStyle = FormBorderStyle.None;
		this.Name = StringTable.fd(8408);
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterParent;
		this.Text = StringTable.fd(8408);
		base.Load += new EventHandler(this.OnFormLoad);
		base.Shown += new EventHandler(this.OnFormShown);
		((ISupportInitialize)this.itemsGrid).EndInit();
		this.containerPanel.ResumeLayout(false);
		this.ResumeLayout(false);
	}
}
