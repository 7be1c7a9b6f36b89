/*
 * Shows ResourceNode items in a grid with one explicitly added column and hands back the one the
 * user picks. Callers fill the bound list through AddItem or AddItems before showing the form.
 * Load then widens the form to fit the longest Path and sets its height from the row count. Once
 * Shown sets isActive, WndProc closes the form when a particular message arrives while the cursor
 * is outside it. One key or a double-click copies the current row into selectedItem and another
 * key clears it; callers read the outcome through SelectedItem and DialogResult.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

public class SelectionDialog : System.Windows.Forms.Form
{

	/// <summary>
	/// Indices here match grid row indices because the grid is bound straight to this list, and
	/// both selection handlers rely on that.
	/// </summary>
	private System.ComponentModel.BindingList<ResourceNode> items;
	private ResourceNode selectedItem;
	/// <summary>
	/// Gates the outside-click close in WndProc; it is set only in OnDialogShown and reassigned
	/// whenever a selection or cancel closes the form.
	/// </summary>
	private bool isActive;
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.DataGridView grid;
	private System.Windows.Forms.Panel contentPanel;
	private System.Windows.Forms.Panel footerPanel;
	private System.Windows.Forms.Label headerLabel;
	private Panel separatorPanel;

	public SelectionDialog()
	{
		DataGridViewTextBoxColumn dataGridViewTextBoxColumn;
		this.selectedItem = null;
		items = new BindingList<ResourceNode>();
		this.InitializeComponent();
		// Must be set before DataSource is assigned below, because the grid applies this setting
		// at the moment it binds.
		grid.AutoGenerateColumns = (ConstantTable.fi(0) != 0);
		dataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
		{
			dataGridViewTextBoxColumn.Name = StringTable.fe(11591);
			dataGridViewTextBoxColumn.HeaderText = StringTable.fe(11608);
			dataGridViewTextBoxColumn.DataPropertyName = StringTable.fe(11628);
			dataGridViewTextBoxColumn.AutoSizeMode = (DataGridViewAutoSizeColumnMode)ConstantTable.fi(7);
			dataGridViewTextBoxColumn.ReadOnly = (ConstantTable.fi(1) != 0);
		}
		dataGridViewTextBoxColumn.DefaultCellStyle.Padding = new Padding(ConstantTable.fi(5), ConstantTable.fi(0), ConstantTable.fi(0), ConstantTable.fi(0));
		grid.Columns.Add(dataGridViewTextBoxColumn);
		// A BindingList raises change notifications, so items added later through AddItem or
		// AddItems appear in the grid without a refresh.
		grid.DataSource = items;
	}

	/// <summary>
	/// Lets the base class process every message first, and only then checks whether the dialog
	/// should close.
	/// </summary>
	protected override void WndProc(ref System.Windows.Forms.Message message)
	{
		base.WndProc(ref message);
		if (message.Msg == ConstantTable.fi(8) && this.isActive)
		{
			// DisplayRectangle is in client coordinates and Cursor.Position is in screen
			// coordinates, so the rectangle is converted before the containment test.
			System.Drawing.Rectangle rectangle = this.RectangleToScreen(base.DisplayRectangle);
			if (!rectangle.Contains(System.Windows.Forms.Cursor.Position))
			{
				// Uses the same result value as the cancel key but leaves selectedItem untouched.
				this.DialogResult = (System.Windows.Forms.DialogResult)ConstantTable.fi(5);
				this.Close();
			}
		}
	}

	public ResourceNode SelectedItem
	{
		get
		{
			return this.selectedItem;
		}
	}

	public void AddItem(ResourceNode item)
	{
		this.items.Add(item);
	}

	public void AddItems(System.Collections.Generic.IList<ResourceNode> newItems)
	{
		foreach (ResourceNode item in newItems)
		{
			this.items.Add(item);
		}
	}

	private void OnGridKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
	{
		// Handles on key down the same key that OnGridKeyUp acts on, so the grid's own processing
		// of it is controlled by the table flag before the current cell is read.
		if ((int)e.KeyCode == ConstantTable.fi(9))
		{
			e.Handled = (ConstantTable.fi(1) != 0);
		}
	}

	private void OnGridKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
	{
		if ((int)e.KeyCode == ConstantTable.fi(9))
		{
			// This value is preset so that, with no current cell, closing reports the same result
			// as the cancel key.
			this.DialogResult = (System.Windows.Forms.DialogResult)ConstantTable.fi(5);
			if (this.grid.CurrentCell != null)
			{
				this.selectedItem = this.items[this.grid.CurrentCell.RowIndex];
				this.DialogResult = (System.Windows.Forms.DialogResult)ConstantTable.fi(1);
				this.isActive = (ConstantTable.fi(0) != 0);
			}
			this.Close();
		}
		else if ((int)e.KeyCode == ConstantTable.fi(10))
		{
			this.DialogResult = (System.Windows.Forms.DialogResult)ConstantTable.fi(5);
			this.selectedItem = null;
			this.isActive = (ConstantTable.fi(0) != 0);
			this.Close();
		}
	}

	private void OnGridCellMouseDoubleClick(object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e)
	{
		this.DialogResult = (System.Windows.Forms.DialogResult)ConstantTable.fi(5);
		// Takes the row from CurrentCell, as the key path does, rather than from the event's row
		// index.
		if (this.grid.CurrentCell != null)
		{
			this.selectedItem = this.items[this.grid.CurrentCell.RowIndex];
			this.DialogResult = (System.Windows.Forms.DialogResult)ConstantTable.fi(1);
		}
		this.isActive = (ConstantTable.fi(0) != 0);
		this.Close();
	}

	private void OnDialogLoad(object sender, System.EventArgs e)
	{
		// With an empty list there is no longest path, so only the height is set.
		ResourceNode longest = this.items.OrderByDescending(item => item.Path.Length).FirstOrDefault();
		int textWidth = ConstantTable.fi(0);
		if (longest != null)
		using (System.Drawing.Graphics graphics = this.grid.CreateGraphics())
		{
			textWidth = System.Windows.Forms.DataGridViewCell.MeasureTextWidth(graphics, longest.Path, this.grid.DefaultCellStyle.Font, this.grid.RowTemplate.Height, (System.Windows.Forms.TextFormatFlags)ConstantTable.fi(0));
		}
		int width = textWidth + this.grid.DefaultCellStyle.Padding.Left + System.Windows.Forms.SystemInformation.VerticalScrollBarWidth + ConstantTable.fi(11);
		// Width only grows, so the designer width acts as a minimum and a short longest path keeps
		// the initial width.
		if (width > base.Width)
		{
			base.Width = width;
		}
		// Height is recomputed outright and can shrink; for example, 5 items with 20-pixel rows
		// add 100 pixels to the header, footer and margin heights.
		base.Height = this.items.Count * this.grid.RowTemplate.Height + this.headerLabel.Height + this.footerPanel.Height + ConstantTable.fi(12);
	}

	private void OnDialogShown(object sender, System.EventArgs e)
	{
		this.isActive = (ConstantTable.fi(1) != 0);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds the grid, separator, header and footer inside the content panel, with layout
	/// suspended and the grid wrapped in BeginInit/EndInit so settings apply together; the Load and
	/// Shown handlers are also attached here.
	/// </summary>
	private void InitializeComponent()
	{
		System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
		this.grid = new System.Windows.Forms.DataGridView();
		this.contentPanel = new System.Windows.Forms.Panel();
		this.separatorPanel = new System.Windows.Forms.Panel();
		this.headerLabel = new System.Windows.Forms.Label();
		this.footerPanel = new System.Windows.Forms.Panel();
		((System.ComponentModel.ISupportInitialize)this.grid).BeginInit();
		this.contentPanel.SuspendLayout();
		this.SuspendLayout();
		this.grid.AllowUserToAddRows = (ConstantTable.fi(0) != 0);
		this.grid.AllowUserToDeleteRows = (ConstantTable.fi(0) != 0);
		this.grid.AllowUserToOrderColumns = (ConstantTable.fi(1) != 0);
		this.grid.AllowUserToResizeColumns = (ConstantTable.fi(0) != 0);
		this.grid.AllowUserToResizeRows = (ConstantTable.fi(0) != 0);
		this.grid.BackgroundColor = System.Drawing.Color.White;
		this.grid.BorderStyle = (System.Windows.Forms.BorderStyle)ConstantTable.fi(0);
		this.grid.ColumnHeadersHeightSizeMode = (System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode)ConstantTable.fi(5);
		this.grid.ColumnHeadersVisible = (ConstantTable.fi(0) != 0);
		dataGridViewCellStyle.Alignment = (System.Windows.Forms.DataGridViewContentAlignment)ConstantTable.fi(7);
		dataGridViewCellStyle.BackColor = System.Drawing.Color.White;
		dataGridViewCellStyle.Font = new System.Drawing.Font(StringTable.fe(11548), ConstantTable.fk(0), (System.Drawing.FontStyle)ConstantTable.fi(0), (System.Drawing.GraphicsUnit)ConstantTable.fi(4), (byte)ConstantTable.fi(0));
		dataGridViewCellStyle.ForeColor = System.Drawing.Color.Black;
		dataGridViewCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
		dataGridViewCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
		dataGridViewCellStyle.WrapMode = (System.Windows.Forms.DataGridViewTriState)ConstantTable.fi(5);
		this.grid.DefaultCellStyle = dataGridViewCellStyle;
		this.grid.Dock = (System.Windows.Forms.DockStyle)ConstantTable.fi(11);
		this.grid.EditMode = (System.Windows.Forms.DataGridViewEditMode)ConstantTable.fi(12);
		this.grid.GridColor = System.Drawing.SystemColors.Control;
		this.grid.Location = new System.Drawing.Point(ConstantTable.fi(0), ConstantTable.fi(13));
		this.grid.MultiSelect = (ConstantTable.fi(0) != 0);
		this.grid.Name = StringTable.fe(11727);
		this.grid.ReadOnly = (ConstantTable.fi(1) != 0);
		this.grid.RowHeadersVisible = (ConstantTable.fi(0) != 0);
		this.grid.RowTemplate.Height = ConstantTable.fi(14);
		this.grid.SelectionMode = (System.Windows.Forms.DataGridViewSelectionMode)ConstantTable.fi(1);
		this.grid.Size = new System.Drawing.Size(ConstantTable.fi(15), ConstantTable.fi(16));
		this.grid.TabIndex = ConstantTable.fi(1);
		this.grid.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.OnGridCellMouseDoubleClick);
		this.grid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnGridKeyDown);
		this.grid.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnGridKeyUp);
		this.contentPanel.BorderStyle = (System.Windows.Forms.BorderStyle)ConstantTable.fi(1);
		this.contentPanel.Controls.Add(this.grid);
		this.contentPanel.Controls.Add(this.separatorPanel);
		this.contentPanel.Controls.Add(this.headerLabel);
		this.contentPanel.Controls.Add(this.footerPanel);
		this.contentPanel.Dock = (System.Windows.Forms.DockStyle)ConstantTable.fi(11);
		this.contentPanel.Location = new System.Drawing.Point(ConstantTable.fi(0), ConstantTable.fi(0));
		this.contentPanel.Name = StringTable.fe(11718);
		this.contentPanel.Size = new System.Drawing.Size(ConstantTable.fi(17), ConstantTable.fi(17));
		this.contentPanel.TabIndex = ConstantTable.fi(5);
		this.separatorPanel.BackColor = System.Drawing.Color.Black;
		this.separatorPanel.Dock = (System.Windows.Forms.DockStyle)ConstantTable.fi(1);
		this.separatorPanel.Location = new System.Drawing.Point(ConstantTable.fi(0), ConstantTable.fi(14));
		this.separatorPanel.Margin = new System.Windows.Forms.Padding(ConstantTable.fi(5));
		this.separatorPanel.Name = StringTable.fe(11630);
		this.separatorPanel.Size = new System.Drawing.Size(ConstantTable.fi(15), ConstantTable.fi(1));
		this.separatorPanel.TabIndex = ConstantTable.fi(18);
		this.headerLabel.Dock = (System.Windows.Forms.DockStyle)ConstantTable.fi(1);
		this.headerLabel.Location = new System.Drawing.Point(ConstantTable.fi(0), ConstantTable.fi(0));
		this.headerLabel.Name = StringTable.fe(11574);
		this.headerLabel.Padding = new System.Windows.Forms.Padding(ConstantTable.fi(5), ConstantTable.fi(0), ConstantTable.fi(0), ConstantTable.fi(0));
		this.headerLabel.Size = new System.Drawing.Size(ConstantTable.fi(15), ConstantTable.fi(14));
		this.headerLabel.TabIndex = ConstantTable.fi(18);
		this.headerLabel.Text = StringTable.fe(11623);
		this.headerLabel.TextAlign = (System.Drawing.ContentAlignment)ConstantTable.fi(7);
		this.footerPanel.BackColor = System.Drawing.Color.FromArgb(ConstantTable.fi(0), ConstantTable.fi(19), ConstantTable.fi(20));
		this.footerPanel.Dock = (System.Windows.Forms.DockStyle)ConstantTable.fi(5);
		this.footerPanel.Location = new System.Drawing.Point(ConstantTable.fi(0), ConstantTable.fi(21));
		this.footerPanel.Margin = new System.Windows.Forms.Padding(ConstantTable.fi(5));
		this.footerPanel.Name = StringTable.fe(11563);
		this.footerPanel.Size = new System.Drawing.Size(ConstantTable.fi(15), ConstantTable.fi(11));
		this.footerPanel.TabIndex = ConstantTable.fi(22);
		this.AutoScaleDimensions = new System.Drawing.SizeF(ConstantTable.fk(1), ConstantTable.fk(2));
		this.AutoScaleMode = (System.Windows.Forms.AutoScaleMode)ConstantTable.fi(1);
		this.ClientSize = new System.Drawing.Size(ConstantTable.fi(17), ConstantTable.fi(17));
		this.Controls.Add(this.contentPanel);
		this.FormBorderStyle = (System.Windows.Forms.FormBorderStyle)ConstantTable.fi(0);
		this.Name = StringTable.fe(11552);
		this.ShowIcon = (ConstantTable.fi(0) != 0);
		this.ShowInTaskbar = (ConstantTable.fi(0) != 0);
		this.StartPosition = (System.Windows.Forms.FormStartPosition)ConstantTable.fi(12);
		this.Text = StringTable.fe(11552);
		base.Load += new System.EventHandler(this.OnDialogLoad);
		base.Shown += new System.EventHandler(this.OnDialogShown);
		((System.ComponentModel.ISupportInitialize)this.grid).EndInit();
		this.contentPanel.ResumeLayout(ConstantTable.fi(0) != 0);
		this.ResumeLayout(ConstantTable.fi(0) != 0);
	}

}
