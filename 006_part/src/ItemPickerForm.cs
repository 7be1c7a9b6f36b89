/*
 * A borderless popup that lists ConnectionCallback items in a single read-only grid column and
 * lets the user choose one. Callers fill the list with AddItem or AddItems before showing the
 * form, and the grid is bound to that list, so each added item becomes a row. On Load the form
 * grows to fit the longest item's text and sets its height from the row count. Shown sets isShown,
 * which lets WndProc close the form with Cancel when its activation changes while the cursor is
 * outside it. Enter or a double-click stores the current row in SelectedItem with OK, and Escape
 * cancels and clears it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

public class ItemPickerForm : System.Windows.Forms.Form
{
    /// <summary>
    /// Grid row indexes are used directly as indexes into this list. This holds because users
    /// cannot add or delete rows and column headers are hidden.
    /// </summary>
    private BindingList<ConnectionCallback> items;
	private ConnectionCallback selectedItem;
	/// <summary>
	/// Stays false until Shown fires, so activation messages received while the form is opening do
	/// not trigger the close in WndProc.
	/// </summary>
	private bool isShown;

    private IContainer components;

    private System.Windows.Forms.DataGridView itemsGrid;
	private System.Windows.Forms.Panel mainPanel;
	private System.Windows.Forms.Panel bottomPanel;
	private System.Windows.Forms.Label titleLabel;
	private System.Windows.Forms.Panel separatorPanel;

	public ItemPickerForm()
    {
        selectedItem = null;
        this.items = new BindingList<ConnectionCallback>();

		this.InitializeComponent();
        // This is the grid's only column. It is added here, after InitializeComponent, because
        // that method is what creates itemsGrid.
        DataGridViewTextBoxColumn nameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn
        {
            Name = "dte",
            HeaderText = "Data de inserção",
            DataPropertyName = "dt_ins_fda_cpo",
            AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
            ReadOnly = true
        };
        this.itemsGrid.Columns.Add(nameColumn);
		nameColumn.DefaultCellStyle.Padding = new Padding(2, 0, 0, 0);
		// Turning off auto-generation keeps the bound list from adding a column per item property,
		// so only the column above is shown.
		this.itemsGrid.AutoGenerateColumns = false;
		this.itemsGrid.DataSource = items;
    }

    protected override void WndProc(ref Message m)
    {
        // The base handles the message first, so the activation change has already been processed
        // before the form decides whether to close.
        base.WndProc(ref m);

        const long WM_NCACTIVATE = 0x0086;

        if (m.Msg == WM_NCACTIVATE && isShown)
        {
            // The client area is converted to screen coordinates because Cursor.Position is in
            // screen coordinates.
            System.Drawing.Rectangle rect = this.RectangleToScreen(this.DisplayRectangle);

            if (!rect.Contains(System.Windows.Forms.Cursor.Position))
            {
                DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.Close();
            }
        }
    }

    public ConnectionCallback SelectedItem { get { return selectedItem; } }

    public void AddItem(ConnectionCallback item)
    {
        items.Add(item);
    }

    public void AddItems(IList<ConnectionCallback> newItems)
    {
        foreach (ConnectionCallback item in newItems)
            items.Add(item);
    }

    private void OnGridKeyDown(object sender, KeyEventArgs e)
    {
        // Marking Enter as handled on KeyDown stops the grid from moving the current cell to the
        // next row, so KeyUp still reads the row the user picked.
        if (e.KeyCode == Keys.Enter)
            e.Handled = true;
    }

    private void OnGridKeyUp(object sender, KeyEventArgs e)
    {
        switch (e.KeyCode)
        {
            case Keys.Enter:
                // The result starts as Cancel and becomes OK only when a current cell exists. The
                // form closes in both cases.
                DialogResult = System.Windows.Forms.DialogResult.Cancel;
				if(itemsGrid.CurrentCell != null)
				{
					selectedItem = items[itemsGrid.CurrentCell.RowIndex];
					DialogResult = System.Windows.Forms.DialogResult.OK;
					isShown = false;
				}
				Close();
				break;
			case Keys.Escape:
				DialogResult = System.Windows.Forms.DialogResult.Cancel;
                isShown = false;
                // Clearing the selection means a cancelled pick never returns a choice made
                // earlier.
                selectedItem = null;
				this.Close();
				break;
		}
    }

    private void OnGridCellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
    {
        DialogResult = System.Windows.Forms.DialogResult.Cancel;
        if (itemsGrid.CurrentCell != null)
        {
            // Uses the grid's current cell, not the clicked cell in the event arguments.
            selectedItem = items[itemsGrid.CurrentCell.RowIndex];
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        isShown = false;
        Close();
    }

    private void OnFormLoad(object sender, EventArgs e)
    {
        // With an empty list there is no longest item, so only the height is set.
        ConnectionCallback longestItem = items.OrderByDescending(item => item.f.Length).FirstOrDefault();
        int textWidth = 0;
        if (longestItem != null)
        using (Graphics graphics = itemsGrid.CreateGraphics())
        {
            // The longest item is picked by character count, and only that item's text is measured
            // in pixels.
            textWidth = DataGridViewCell.MeasureTextWidth(graphics,
                longestItem.f,
                itemsGrid.DefaultCellStyle.Font,
                itemsGrid.RowTemplate.Height,
                TextFormatFlags.Default);
        }
        // The form width only grows, never shrinks. For example, text 250 + padding 0 + scrollbar
        // 17 + 5 = 272, which is below 300, so the width stays 300.
        int sizeMode = textWidth + itemsGrid.DefaultCellStyle.Padding.Left + SystemInformation.VerticalScrollBarWidth + 5;
        if (sizeMode > this.Width)
        {
            this.Width = sizeMode;
        }
        // For example, 3 rows × 20 + title 20 + bottom bar 5 + 4 = 89 pixels.
        this.Height = (items.Count * itemsGrid.RowTemplate.Height) + titleLabel.Height + bottomPanel.Height + 4;
    }

    private void OnFormShown(object sender, EventArgs e)
    {
        isShown = true;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
                components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Docks the title label and a one-pixel separator at the top and a five-pixel bar at the
    /// bottom, and the grid fills the rest. The row height and these heights feed the Load sizing
    /// formulas.
    /// </summary>
    private void InitializeComponent()
    {
        DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
        this.itemsGrid = new System.Windows.Forms.DataGridView();
        this.mainPanel = new System.Windows.Forms.Panel();
        this.separatorPanel = new System.Windows.Forms.Panel();
        this.titleLabel = new System.Windows.Forms.Label();
        this.bottomPanel = new System.Windows.Forms.Panel();
        ((System.ComponentModel.ISupportInitialize)(this.itemsGrid)).BeginInit();
        this.mainPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // itemsGrid
        // 
        this.itemsGrid.AllowUserToAddRows = false;
        this.itemsGrid.AllowUserToDeleteRows = false;
        this.itemsGrid.AllowUserToOrderColumns = true;
        this.itemsGrid.AllowUserToResizeColumns = false;
        this.itemsGrid.AllowUserToResizeRows = false;
        this.itemsGrid.BackgroundColor = System.Drawing.Color.White;
        this.itemsGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.itemsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.itemsGrid.ColumnHeadersVisible = false;
        dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
        dataGridViewCellStyle1.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
        dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
        this.itemsGrid.DefaultCellStyle = dataGridViewCellStyle1;
        this.itemsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
        this.itemsGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
        this.itemsGrid.GridColor = System.Drawing.SystemColors.Control;
        this.itemsGrid.Location = new System.Drawing.Point(0, 21);
        this.itemsGrid.MultiSelect = false;
        this.itemsGrid.Name = "itemsGrid";
        this.itemsGrid.ReadOnly = true;
        this.itemsGrid.RowHeadersVisible = false;
        this.itemsGrid.RowTemplate.Height = 20;
        this.itemsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.itemsGrid.Size = new System.Drawing.Size(298, 272);
        this.itemsGrid.TabIndex = 1;
        this.itemsGrid.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.OnGridCellMouseDoubleClick);
        this.itemsGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnGridKeyDown);
        this.itemsGrid.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnGridKeyUp);
        // 
        // mainPanel
        // 
        this.mainPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.mainPanel.Controls.Add(this.itemsGrid);
        this.mainPanel.Controls.Add(this.separatorPanel);
        this.mainPanel.Controls.Add(this.titleLabel);
        this.mainPanel.Controls.Add(this.bottomPanel);
        this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.mainPanel.Location = new System.Drawing.Point(0, 0);
        this.mainPanel.Name = "mainPanel";
        this.mainPanel.Size = new System.Drawing.Size(300, 300);
        this.mainPanel.TabIndex = 2;
        // 
        // separatorPanel
        // 
        this.separatorPanel.BackColor = System.Drawing.Color.Black;
        this.separatorPanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.separatorPanel.Location = new System.Drawing.Point(0, 20);
        this.separatorPanel.Margin = new System.Windows.Forms.Padding(2);
        this.separatorPanel.Name = "separatorPanel";
        this.separatorPanel.Size = new System.Drawing.Size(298, 1);
        this.separatorPanel.TabIndex = 3;
        // 
        // titleLabel
        // 
        this.titleLabel.Dock = System.Windows.Forms.DockStyle.Top;
        this.titleLabel.Location = new System.Drawing.Point(0, 0);
        this.titleLabel.Name = "titleLabel";
        this.titleLabel.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
        this.titleLabel.Size = new System.Drawing.Size(298, 20);
        this.titleLabel.TabIndex = 3;
        this.titleLabel.Text = "Select an item";
        this.titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // bottomPanel
        // 
        this.bottomPanel.BackColor = System.Drawing.Color.FromArgb(0, 122, 204);
        this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.bottomPanel.Location = new System.Drawing.Point(0, 293);
        this.bottomPanel.Margin = new System.Windows.Forms.Padding(2);
        this.bottomPanel.Name = "bottomPanel";
        this.bottomPanel.Size = new System.Drawing.Size(298, 5);
        this.bottomPanel.TabIndex = 6;
        // 
        // ItemPickerForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(300, 300);
        this.Controls.Add(this.mainPanel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.Name = "ItemPickerForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "ItemPickerForm";
        this.Load += new System.EventHandler(this.OnFormLoad);
        this.Shown += new System.EventHandler(this.OnFormShown);
        ((System.ComponentModel.ISupportInitialize)(this.itemsGrid)).EndInit();
        this.mainPanel.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
