/*
 * Shows a borderless list of ResourceNode entries and lets the user pick one. Callers fill the
 * list through AddItem or AddItems before showing the form. Entries go into a BindingList bound to
 * a single read-only Display column, and Load sizes the form to fit them. Enter or a double-click
 * stores the current row's entry and sets DialogResult to OK, while Escape, Tab or a missing
 * current cell give Cancel, and SelectedItem then reports the choice. The _listShown flag, set
 * once the form is shown, lets WndProc close the form as Cancel when the cursor is outside its
 * display area.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// A borderless dialog for selecting an item from a list.
/// </summary>
public partial class ItemPickerForm : Form
{
    //-------------------------------------------------------
    // Construction
    public ItemPickerForm ()
    {
        // The binding list is created before InitializeComponent and before it becomes the
        // DataSource, so it exists for every later AddItem call, and entries added to it appear in
        // the grid through the binding.
        _entries = new BindingList<ResourceNode> ();
        InitializeComponent ();
        // Turned off before DataSource is set so the grid shows only the Display column added
        // here, rather than one generated column per public property of ResourceNode.
        _grid.AutoGenerateColumns = false;
        var displayColumn = new DataGridViewTextBoxColumn {
            Name = "DisplayColumns_DisplayColumn",
            HeaderText = "Display",
            DataPropertyName = "Name",
            AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
            ReadOnly = true
        };
        // Indents cell text by 5 pixels in this column only; the width calculation in Load reads
        // the grid-wide default cell padding instead.
        displayColumn.DefaultCellStyle.Padding = new Padding (5, 0, 0, 0);
        _grid.Columns.Add (displayColumn);
        _grid.DataSource = _entries;
    }

    protected override void WndProc (ref Message msg)
    {
        // Base handling runs first. Then, for message code 0x84 while the list is shown, the
        // cursor is tested against the display rectangle converted to screen coordinates: a cursor
        // inside leaves the form open, and anything else cancels and closes it. Before Shown, or
        // after Escape clears _listShown, the message passes through with no extra action.
        base.WndProc (ref msg);
        if (msg.Msg == 0x84 && _listShown) {
            var screenRect = RectangleToScreen (DisplayRectangle);
            if (screenRect.Contains (Cursor.Position)) {
                return;
            }
            DialogResult = DialogResult.Cancel;
            Close ();
        }
    }

    //-------------------------------------------------------
    // Input

    /// <summary>
    /// The selected item, or null if none was selected.
    /// </summary>
    public ResourceNode SelectedItem {
        // Null until Enter or a double-click picks a row, and set back to null by Escape or by
        // Enter with no current cell.
        get { return _selection; }
    }

    public void AddItem (ResourceNode entry)
    {
        _entries.Add (entry);
    }

    /// <summary>
    /// Adds the entries in the list's order and keeps duplicates, and each Add updates the bound
    /// grid.
    /// </summary>
    public void AddItems (IList<ResourceNode> entries)
    {
        foreach (var entry in entries) {
            _entries.Add (entry);
        }
    }

    //-------------------------------------------------------
    // Event Handlers

    private void _grid_KeyDown (object sender, KeyEventArgs e)
    {
        // Enter is marked handled on KeyDown, so the grid does not move the current cell before
        // KeyUp reads it. Navigation keys keep the grid's own cursor movement.
        switch (e.KeyCode) {
        case Keys.Enter:
            e.Handled = true;
            break;
        }
    }

    private void _grid_KeyUp (object sender, KeyEventArgs e)
    {
        // Enter is acted on here, after KeyDown has suppressed the grid's own move, so CurrentCell
        // is still the row the user saw highlighted.
        switch (e.KeyCode) {
        case Keys.Escape:
            _selection = null;
            DialogResult = DialogResult.Cancel;
            // Clearing the flag stops WndProc from closing the form through the cursor check.
            _listShown = false;
            break;
        case Keys.Enter:
            if (_grid.CurrentCell == null) {
                _selection = null;
                DialogResult = DialogResult.Cancel;
            } else {
                // Row indexes match list indexes because the grid is bound straight to _entries
                // and shows no new-row line. For example, the third visible row gives _entries[2].
                _selection = _entries [_grid.CurrentCell.RowIndex];
                DialogResult = DialogResult.OK;
                _listShown = true;
            }
            Close ();
            break;
        case Keys.Tab:
            // Tab only sets Cancel; it does not clear an earlier selection or call Close here.
            DialogResult = DialogResult.Cancel;
            break;
        }
    }

    private void _grid_CellMouseDoubleClick (object sender, DataGridViewCellMouseEventArgs e)
    {
        // Starts from Cancel, so a double-click with no current cell still closes the form without
        // a choice.
        DialogResult = DialogResult.Cancel;
        if (_grid.CurrentCell != null) {
            _selection = _entries [_grid.CurrentCell.RowIndex];
            DialogResult = DialogResult.OK;
        }
        _listShown = true;
        Close ();
    }

    /// <summary>
    /// With an empty list there is no longest path, so only the height is set.
    /// </summary>
    private void _valueSelectDlg_Load (object sender, EventArgs e)
    {
        // Expand the size of the dialog to show all values.
        List<ResourceNode> entries = new List<ResourceNode> (_entries);
        // Takes the entry with the longest Path as the widest text. FirstOrDefault yields null for
        // an empty list, which skips the width step.
        var longest = entries.OrderByDescending (nameEntry => nameEntry.Path.Length).FirstOrDefault ();
        if (longest != null)
        using (var g = _grid.CreateGraphics ()) {
            // The width is the measured text of that Path, plus the default cell padding, the
            // scrollbar width and 10. For example, a 300-pixel path with no padding and a 17-pixel
            // scrollbar gives 327. The text measured is Path, although the column displays Name.
            var cellWidth = DataGridViewCell.MeasureTextWidth (g,
                longest.Path,
                _grid.DefaultCellStyle.Font,
                _grid.RowTemplate.Height,
                TextFormatFlags.Default) + _grid.DefaultCellStyle.Padding.Left +
                SystemInformation.VerticalScrollBarWidth + 10;
            // Width only grows here, so a list of short paths keeps the designer width.
            if (cellWidth > Width) {
                Width = cellWidth;
            }
        }
        // Height is recomputed on every load and can shrink as well as grow. It is one row height
        // per entry plus the title label, the bottom panel and 12 pixels. At the designer sizes of
        // 14, 13 and 14, ten entries give 140 + 13 + 14 + 12 = 179.
        Height = _entries.Count * _grid.RowTemplate.Height + _titleLabel.Height +
            _resizePanel.Height + 12;
    }

    private void _valueSelectDlg_Shown (object sender, EventArgs e)
    {
        // Turns on the outside-cursor check in WndProc only once the form is on screen.
        _listShown = true;
    }

    protected override void Dispose (bool disposing)
    {
        if (disposing && (components != null)) {
            components.Dispose ();
        }
        base.Dispose (disposing);
    }

    //-------------------------------------------------------
    // Implementation
    private void InitializeComponent ()
    {
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle ();
        this._content = new System.Windows.Forms.Panel ();
        this._titleLabel = new System.Windows.Forms.Label ();
        this._titlePanel = new System.Windows.Forms.Panel ();
        this._grid = new System.Windows.Forms.DataGridView ();
        this._resizePanel = new System.Windows.Forms.Panel ();
        ((System.ComponentModel.ISupportInitialize)(this._grid)).BeginInit ();
        this._content.SuspendLayout ();
        this.SuspendLayout ();
        // 
        // _content
        // 
        this._content.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        // Docking is laid out from the last added control back, so _resizePanel takes the bottom,
        // _titleLabel and then _titlePanel stack at the top, and _grid fills what is left.
        this._content.Controls.Add (this._grid);
        this._content.Controls.Add (this._titlePanel);
        this._content.Controls.Add (this._titleLabel);
        this._content.Controls.Add (this._resizePanel);
        this._content.Dock = System.Windows.Forms.DockStyle.Fill;
        this._content.Location = new System.Drawing.Point (0, 0);
        this._content.Name = "_content";
        this._content.Size = new System.Drawing.Size (278, 278);
        this._content.TabIndex = 5;
        // 
        // _titleLabel
        // 
        this._titleLabel.Dock = System.Windows.Forms.DockStyle.Top;
        this._titleLabel.Location = new System.Drawing.Point (0, 0);
        this._titleLabel.Name = "_titleLabel";
        this._titleLabel.Padding = new System.Windows.Forms.Padding (5, 0, 0, 0);
        this._titleLabel.Size = new System.Drawing.Size (278, 13);
        this._titleLabel.TabIndex = 0;
        this._titleLabel.Text = "Please Select";
        this._titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // _titlePanel
        // 
        this._titlePanel.BackColor = System.Drawing.Color.Black;
        this._titlePanel.Dock = System.Windows.Forms.DockStyle.Top;
        this._titlePanel.Location = new System.Drawing.Point (0, 13);
        this._titlePanel.Margin = new System.Windows.Forms.Padding (5, 5, 5, 5);
        this._titlePanel.Name = "_titlePanel";
        this._titlePanel.Size = new System.Drawing.Size (278, 1);
        this._titlePanel.TabIndex = 16;
        // 
        // _grid
        // 
        this._grid.AllowUserToAddRows = false;
        this._grid.AllowUserToDeleteRows = false;
        this._grid.AllowUserToOrderColumns = true;
        this._grid.AllowUserToResizeColumns = false;
        this._grid.AllowUserToResizeRows = false;
        this._grid.BackgroundColor = System.Drawing.Color.White;
        this._grid.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this._grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        this._grid.ColumnHeadersVisible = false;
        dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle5.BackColor = System.Drawing.Color.White;
        dataGridViewCellStyle5.Font = new System.Drawing.Font ("Segoe UI", 9F);
        dataGridViewCellStyle5.ForeColor = System.Drawing.Color.Black;
        dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this._grid.DefaultCellStyle = dataGridViewCellStyle5;
        this._grid.Dock = System.Windows.Forms.DockStyle.Fill;
        // Together with ReadOnly, this keeps user input from starting a cell edit, so Enter and
        // double-clicks act on the row.
        this._grid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
        this._grid.GridColor = System.Drawing.SystemColors.Control;
        this._grid.Location = new System.Drawing.Point (0, 0);
        // Single full-row selection gives one current row for the Enter and double-click handlers
        // to read.
        this._grid.MultiSelect = false;
        this._grid.Name = "_grid";
        this._grid.ReadOnly = true;
        this._grid.RowHeadersVisible = false;
        // Load multiplies this row height by the entry count to size the form.
        this._grid.RowTemplate.Height = 14;
        this._grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this._grid.Size = new System.Drawing.Size (276, 262);
        this._grid.TabIndex = 1;
        this._grid.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler (this._grid_CellMouseDoubleClick);
        this._grid.KeyDown += new System.Windows.Forms.KeyEventHandler (this._grid_KeyDown);
        this._grid.KeyUp += new System.Windows.Forms.KeyEventHandler (this._grid_KeyUp);
        // 
        // _resizePanel
        // 
        this._resizePanel.BackColor = System.Drawing.Color.FromArgb (40, 40, 40);
        this._resizePanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        this._resizePanel.Location = new System.Drawing.Point (0, 278);
        this._resizePanel.Margin = new System.Windows.Forms.Padding (5, 5, 5, 5);
        this._resizePanel.Name = "_resizePanel";
        this._resizePanel.Size = new System.Drawing.Size (280, 14);
        this._resizePanel.TabIndex = 22;
        // 
        // ItemPickerForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size (296, 296);
        this.Controls.Add (this._content);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.Name = "ValueSelectDlg";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        // The form appears at whatever Location is set before it is shown.
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = "ValueSelectDlg";
        this.Load += new System.EventHandler (this._valueSelectDlg_Load);
        this.Shown += new System.EventHandler (this._valueSelectDlg_Shown);
        ((System.ComponentModel.ISupportInitialize)(this._grid)).EndInit ();
        this._content.ResumeLayout (false);
        this.ResumeLayout (false);
    }

    private System.Windows.Forms.Panel _content;
    private System.Windows.Forms.DataGridView _grid;
    private System.Windows.Forms.Panel _resizePanel;
    private System.Windows.Forms.Label _titleLabel;
    private System.Windows.Forms.Panel _titlePanel;
    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// Grid data source, and the list that row indexes are read back from.
    /// </summary>
    private BindingList<ResourceNode> _entries;
    private ResourceNode _selection; // the selected item
    /// <summary>
    /// Set by Shown and by a completed pick, cleared by Escape. WndProc only closes the form while
    /// it is true.
    /// </summary>
    private bool _listShown;   // has the list been shown?
} // end of class ItemPickerForm
