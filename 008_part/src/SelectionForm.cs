/*
 * Borderless popup that lists TreeNode2 items in a one-column grid bound to a BindingList. Callers
 * fill it with AddItem or AddItems before showing it, then read DialogResult and SelectedItem. On
 * Load the window widens to fit the longest Path and sets its height from the item count. Shown
 * sets closeOnOutsideClick, and while that flag holds, WndProc cancels the form when a matching
 * message arrives with the cursor outside it. Enter or a double-click picks the current row with
 * OK, and Escape cancels with no selection.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class SelectionForm : Form
{
    /// <summary>
    /// Bound as the grid's DataSource, so added items appear as rows; a BindingList does not sort
    /// by default, so a row index is also an index into this list.
    /// </summary>
    BindingList<TreeNode2> items;
    /// <summary>
    /// Stays null until a row is chosen; Escape resets it to null.
    /// </summary>
    TreeNode2 selectedItem = null;
    bool closeOnOutsideClick;
    private System.ComponentModel.IContainer components = null;
    private DataGridView grid;
    private Panel contentPanel;
    private Panel accentPanel;
    Label hintLabel;
    private Panel separatorPanel;

    public SelectionForm()
    {
        items = new BindingList<TreeNode2>();

        InitializeComponent();

        // The single column is built by hand below, so column generation is set before binding.
        grid.AutoGenerateColumns = (IntDecoder.fi(0) != 0);

        DataGridViewTextBoxColumn column1 = new DataGridViewTextBoxColumn()
        {
            Name = StringVault.LookupString(13322),
            HeaderText = StringVault.LookupString(13361),
            DataPropertyName = StringVault.LookupString(13373),
            AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
            ReadOnly = (IntDecoder.fi(1) != 0),
        };

        column1.DefaultCellStyle.Padding = new Padding(IntDecoder.fi(5), IntDecoder.fi(0), IntDecoder.fi(0), IntDecoder.fi(0));

        grid.Columns.Add(column1);

        // Binding happens after the column exists, so its DataPropertyName maps onto each item.
        grid.DataSource = items;
    }


    /// <summary>
    /// The base handler runs first, so every message is still processed normally before the
    /// outside-click check.
    /// </summary>
    protected override void WndProc(ref Message msg)
    {
        base.WndProc(ref msg);

        if (msg.Msg == IntDecoder.fi(8) && closeOnOutsideClick)
        {
            // DisplayRectangle is in client coordinates, so it is converted before comparing it
            // with the screen cursor position.
            System.Drawing.Rectangle m = this.RectangleToScreen(this.DisplayRectangle);

            if (!m.Contains(System.Windows.Forms.Cursor.Position))
            {
                DialogResult = DialogResult.Cancel;

                Close();
            }
        }
    }

    /// <summary>
    /// The item that was selected by the user
    /// </summary>
    public TreeNode2 SelectedItem
    {
        get
        {
            return selectedItem;
        }
    }

    public void AddItem(TreeNode2 item)
    {
        items.Add(item);
    }

    public void AddItems(IList<TreeNode2> itemList)
    {
        foreach (var iter in itemList)
        {
            items.Add(iter);
        }
    }

    /// <summary>
    /// Enter is acted on in KeyUp; KeyDown only marks the key as handled.
    /// </summary>
    private void OnDataGridViewDataKeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
        {
            e.Handled = (IntDecoder.fi(1) != 0);
        }
    }

    /// <summary>
    /// DialogResult starts as Cancel and becomes OK only when there is a current cell, whose row
    /// index selects the item; Enter with no current cell still closes the form with Cancel.
    /// </summary>
    private void OnDataGridViewDataKeyUp(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
        {
            DialogResult = DialogResult.Cancel;

            if (grid.CurrentCell != null)
            {
                selectedItem = items[grid.CurrentCell.RowIndex];

                DialogResult = DialogResult.OK;
                closeOnOutsideClick = (IntDecoder.fi(0) != 0);
            }

            Close();
        }
        else if (e.KeyCode == Keys.Escape)
        {
            DialogResult = DialogResult.Cancel;

            selectedItem = null;

            closeOnOutsideClick = (IntDecoder.fi(0) != 0);

            Close();
        }
    }

    /// <summary>
    /// Works like Enter but reads the grid's current cell rather than the clicked row in the event
    /// arguments.
    /// </summary>
    private void OnDataGridViewDataCellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
    {
        DialogResult = DialogResult.Cancel;

        if (grid.CurrentCell != null)
        {
            selectedItem = items[grid.CurrentCell.RowIndex];

            DialogResult = DialogResult.OK;
        }

        closeOnOutsideClick = (IntDecoder.fi(0) != 0);

        Close();
    }

    private void ResizeWindow(object sender, EventArgs e)
    {
        // With an empty list there is no longest path, so only the height is adjusted.
        TreeNode2 stringMax = (from t in items orderby t.Path.Length descending select t).FirstOrDefault<TreeNode2>();

        // LINQ orderby is stable, so among paths of equal length the earliest item is measured.
        if (stringMax != null)
        using (Graphics g = grid.CreateGraphics())
        {
            // width of the text is the width of the column

            int width = DataGridViewCell.MeasureTextWidth(g, stringMax.Path, grid.DefaultCellStyle.Font, grid.RowTemplate.Height, TextFormatFlags.Default);

            // Cell padding, the vertical scroll bar width and a fixed margin are added to the text
            // width; the window only grows and never narrows.
            width += grid.DefaultCellStyle.Padding.Left + SystemInformation.VerticalScrollBarWidth + IntDecoder.fi(11);

            if (width > this.Width)
            {
                this.Width = width;
            }

        }

        // The height is rows times row height plus the label, the accent bar and a constant; for
        // example, 3 items with 20-pixel rows contribute 60.
        this.Height = items.Count * grid.RowTemplate.Height + hintLabel.Height + accentPanel.Height + IntDecoder.fi(12);
    }

    private void OnShown(object sender, EventArgs e)
    {
        closeOnOutsideClick = (IntDecoder.fi(1) != 0);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Docking is applied from the last added control to the first, so the accent bar takes the
    /// bottom, then the hint label takes the top with the separator below it, and the grid, added
    /// first, fills what remains.
    /// </summary>
    void InitializeComponent()
    {
        DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();

        grid = new DataGridView();
        contentPanel = new Panel();
        this.separatorPanel = new Panel();
        hintLabel = new Label();
        ((ISupportInitialize)(grid)).BeginInit();
        contentPanel.SuspendLayout();
        accentPanel = new Panel();
        this.SuspendLayout();

        // 
        // contentPanel
        // 
        contentPanel.BorderStyle = BorderStyle.FixedSingle;

        contentPanel.Controls.Add(grid);

        contentPanel.Controls.Add(this.separatorPanel);

        contentPanel.Controls.Add(hintLabel);

        contentPanel.Controls.Add(accentPanel);

        contentPanel.Dock = DockStyle.Fill;

        contentPanel.Location = new Point(IntDecoder.fi(0), IntDecoder.fi(0));

        contentPanel.Name = StringVault.LookupString(13462);

        contentPanel.Size = new Size(IntDecoder.fi(17), IntDecoder.fi(17));

        contentPanel.TabIndex = IntDecoder.fi(5);

        // 
        // grid
        // 
        grid.AllowUserToAddRows = (IntDecoder.fi(0) != 0);

        grid.AllowUserToDeleteRows = (IntDecoder.fi(0) != 0);

        grid.AllowUserToOrderColumns = (IntDecoder.fi(1) != 0);

        grid.AllowUserToResizeColumns = (IntDecoder.fi(0) != 0);

        grid.AllowUserToResizeRows = (IntDecoder.fi(0) != 0);

        grid.BackgroundColor = Color.White;

        grid.BorderStyle = BorderStyle.None;

        grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;

        grid.ColumnHeadersVisible = (IntDecoder.fi(0) != 0);

        dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;

        dataGridViewCellStyle1.BackColor = Color.White;

        dataGridViewCellStyle1.Font = new System.Drawing.Font(StringVault.LookupString(13434), IntDecoder.fk(0), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(IntDecoder.fi(0))));

        dataGridViewCellStyle1.ForeColor = Color.Black;

        dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;

        dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;

        dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;

        grid.DefaultCellStyle = dataGridViewCellStyle1;

        grid.Dock = DockStyle.Fill;

        grid.EditMode = DataGridViewEditMode.EditProgrammatically;

        grid.GridColor = SystemColors.Control;

        grid.Location = new Point(IntDecoder.fi(0), IntDecoder.fi(13));

        grid.MultiSelect = (IntDecoder.fi(0) != 0);

        grid.Name = StringVault.LookupString(13347);

        grid.ReadOnly = (IntDecoder.fi(1) != 0);

        grid.RowHeadersVisible = (IntDecoder.fi(0) != 0);

        grid.RowTemplate.Height = IntDecoder.fi(14);

        grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

        grid.Size = new Size(IntDecoder.fi(15), IntDecoder.fi(16));

        grid.TabIndex = IntDecoder.fi(1);

        grid.CellMouseDoubleClick += OnDataGridViewDataCellMouseDoubleClick;

        grid.KeyDown += OnDataGridViewDataKeyDown;

        grid.KeyUp += OnDataGridViewDataKeyUp;

        // 
        // accentPanel
        // 
        accentPanel.BackColor = Color.FromArgb(IntDecoder.fi(0), IntDecoder.fi(19), IntDecoder.fi(20));

        accentPanel.Dock = DockStyle.Bottom;

        accentPanel.Location = new Point(IntDecoder.fi(0), IntDecoder.fi(21));

        accentPanel.Margin = new Padding(IntDecoder.fi(5));

        accentPanel.Name = StringVault.LookupString(13423);

        accentPanel.Size = new Size(IntDecoder.fi(15), IntDecoder.fi(11));

        accentPanel.TabIndex = IntDecoder.fi(22);

        // 
        // separatorPanel
        // 
        this.separatorPanel.BackColor = Color.Black;

        this.separatorPanel.Dock = DockStyle.Top;

        this.separatorPanel.Location = new Point(IntDecoder.fi(0), IntDecoder.fi(14));

        this.separatorPanel.Margin = new Padding(IntDecoder.fi(5));

        this.separatorPanel.Name = StringVault.LookupString(13352);

        this.separatorPanel.Size = new Size(IntDecoder.fi(15), IntDecoder.fi(1));

        this.separatorPanel.TabIndex = IntDecoder.fi(18);

        // 
        // hintLabel
        // 
        hintLabel.Dock = DockStyle.Top;

        hintLabel.Location = new Point(IntDecoder.fi(0), IntDecoder.fi(0));

        hintLabel.Name = StringVault.LookupString(13451);

        hintLabel.Padding = new Padding(IntDecoder.fi(5), IntDecoder.fi(0), IntDecoder.fi(0), IntDecoder.fi(0));

        hintLabel.Size = new Size(IntDecoder.fi(15), IntDecoder.fi(14));

        hintLabel.TabIndex = IntDecoder.fi(18);

        hintLabel.Text = StringVault.LookupString(13395);

        hintLabel.TextAlign = ContentAlignment.MiddleLeft;

        // 
        // SelectionForm
        // 
        this.AutoScaleDimensions = new SizeF(IntDecoder.fk(1), IntDecoder.fk(2));

        this.AutoScaleMode = AutoScaleMode.Font;

        this.ClientSize = new Size(IntDecoder.fi(17), IntDecoder.fi(17));

        this.Controls.Add(contentPanel);

        this.FormBorderStyle = FormBorderStyle.None;

        this.Name = StringVault.LookupString(13465);

        this.ShowIcon = (IntDecoder.fi(0) != 0);

        this.ShowInTaskbar = (IntDecoder.fi(0) != 0);

        this.StartPosition = FormStartPosition.CenterParent;

        this.Text = StringVault.LookupString(13465);

        Load += ResizeWindow;

        Shown += OnShown;

        ((ISupportInitialize)(grid)).EndInit();

        contentPanel.ResumeLayout(IntDecoder.fi(0) != 0);

        this.ResumeLayout(IntDecoder.fi(0) != 0);
    }
    #endregion
}
