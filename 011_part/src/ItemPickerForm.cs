/*
 * A borderless popup that lists ScriptObject items in a one-column grid and lets the user pick
 * one. Callers fill the list through AddItem or AddItems, show the form, then read DialogResult
 * and SelectedItem. The constructor builds the controls in Load_FireUp and binds the grid to the
 * shared BindingList. Load sizes the window from the list, and Shown arms a check that closes the
 * form. The dialog ends on Enter, double-click or Escape, or on an application activation change
 * while the cursor is outside the form. Only Enter and double-click store a chosen item.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;

public class ItemPickerForm : System.Windows.Forms.Form
{
    /// <summary>
    /// Windows message sent when activation moves between this application and another; WndProc
    /// watches for it.
    /// </summary>
    private const int WM_ACTIVATEAPP = 0x001C;

    /// <summary>
    /// Backing list for the grid. It is a BindingList so items added after binding show up as rows,
    /// and grid row indexes are used directly as indexes into it.
    /// </summary>
    private BindingList<ScriptObject> _dataList = null;
    /// <summary>
    /// The picked item; stays null unless Enter or a double-click finds a current row.
    /// </summary>
    private ScriptObject _workingItem = null;

    /// <summary>
    /// True from Shown until a selection or Escape; while true, an activation change with the
    /// cursor outside the form cancels and closes it.
    /// </summary>
    private bool _MenuKeySelected = false;

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.DataGridView dataGrid;
    private System.Windows.Forms.Panel panel;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Label infoPanel;
    private System.Windows.Forms.Panel separator;


    public ItemPickerForm()
    {
        _workingItem = null;
        _dataList = new BindingList<ScriptObject>();
        // Must run before the lines below, because it creates dataGrid and the other controls they
        // use.
        this.Load_FireUp();

        // With auto-generation off, only the FileName column added here is shown, whatever other
        // properties ScriptObject has.
        dataGrid.AutoGenerateColumns = false;
        DataGridViewTextBoxColumn c ;
        c = new DataGridViewTextBoxColumn { Name = "FileName", HeaderText = "FileName", DataPropertyName = "FileName", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill, ReadOnly=true };

        c.DefaultCellStyle.Padding = new Padding(2, 0, 0, 0);
        dataGrid.Columns.Add(c);
        // Binding after the column exists maps it to the FileName property of each list item.
        dataGrid.DataSource = _dataList;
    }

    protected override void WndProc(ref System.Windows.Forms.Message msg)
    {
        // The base handler runs first so the message is processed normally before the form may
        // close itself.
        base.WndProc(ref msg);
        if (msg.Msg == WM_ACTIVATEAPP && _MenuKeySelected)
        {
            // DisplayRectangle is in client coordinates, so it is converted to screen coordinates
            // to compare with Cursor.Position.
            Rectangle ownerRect = RectangleToScreen(this.DisplayRectangle);
            if (!ownerRect.Contains(Cursor.Position))
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                Close();
            }
        }
    }

    /// <summary>
    /// Read after the dialog closes; non-null only when Enter or a double-click picked a row, which
    /// also sets DialogResult to OK.
    /// </summary>
    public ScriptObject SelectedItem
    {
        get { return _workingItem; }
    }
    /// <summary>
    /// Items must be added before the form loads, because Seesaw_Load sizes the window from the
    /// list only once.
    /// </summary>
    public void AddItem(ScriptObject word)
    {
        _dataList.Add(word);
    }
    /// <summary>
    /// Appends in list order; a null list throws on the foreach.
    /// </summary>
    public void AddItems(IList<ScriptObject> words)
    {
        foreach (var word in words)
        {
            _dataList.Add(word);
        }
    }
    private void Search_KeyDown(object sender, KeyEventArgs e)
    {
        // Marking Enter handled on key down stops the grid's own Enter handling from moving the
        // current cell down a row, so KeyUp still sees the row the user chose.
        if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
        {
            e.Handled = true;
        }
    }

    private void Seesaw_KeyUp(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
        {
            // Cancel is set first so Enter with no current cell still closes as a cancel.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            if (dataGrid.CurrentCell != null)
            {
                // Relies on grid rows staying in list order, because the row index is used
                // directly into _dataList.
                _workingItem = _dataList[dataGrid.CurrentCell.RowIndex];
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                // Disarms the WndProc check so later activation messages cannot reset the result
                // to Cancel.
                _MenuKeySelected = false;
            }
            Close();
            return;
        }
        // Escape clears any earlier choice as well as cancelling.
        if (e.KeyCode == Keys.Escape)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            _workingItem = null;
            _MenuKeySelected = false;
            Close();
        }
    }

    /// <summary>
    /// Reads the grid's current cell, not the row in e, and like Enter falls back to Cancel when
    /// there is none.
    /// </summary>
    private void Seesaw_MouseDoubleClick(object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e)
    {
        this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        if (dataGrid.CurrentCell != null)
        {
            _workingItem = _dataList[dataGrid.CurrentCell.RowIndex];
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        // Disarmed whether or not a row was picked.
        _MenuKeySelected = false;
        Close();
    }

    private void Seesaw_Load(object sender, EventArgs e)
    {
        // The longest result text sets the width; with an empty list only the height is set.
        var oRec = _dataList.OrderByDescending(p => p.result.Length).FirstOrDefault();
        // The unbraced if governs the whole using block, so no Graphics is created for an empty
        // list.
        if (oRec != null)
        using (var g = dataGrid.CreateGraphics())
        {
            // Width is measured on the result text of the item with the longest result, in the
            // grid's default font.
            var mWidth = DataGridViewCell.MeasureTextWidth(g, oRec.result, dataGrid.DefaultCellStyle.Font, dataGrid.RowTemplate.Height, TextFormatFlags.Default);
            // Adds left padding, room for a vertical scroll bar and 5 spare pixels; e.g. a
            // 300-pixel text with a 17-pixel scroll bar and no padding gives 322.
            var fWidth = mWidth + dataGrid.DefaultCellStyle.Padding.Left + SystemInformation.VerticalScrollBarWidth + 5;
            // The form only widens, never narrows: 322 against the designed width of 434 leaves it
            // at 434.
            if (fWidth > this.Width)
                this.Width = fWidth;
        }
        // One 20-pixel row per item plus the 20-pixel info label, the 5-pixel bottom bar and 4
        // more pixels; three items give 60 + 20 + 5 + 4 = 89.
        this.Height = (_dataList.Count * dataGrid.RowTemplate.Height) + infoPanel.Height + panel1.Height + 4;
    }

    private void Seesaw_Shown(object sender, EventArgs e)
    {
        // Armed only once the form is visible, so activation messages during creation and loading
        // cannot close it.
        _MenuKeySelected = true;
    }
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void Load_FireUp()
    {
        System.Windows.Forms.DataGridViewCellStyle style = new System.Windows.Forms.DataGridViewCellStyle();
        this.dataGrid = new System.Windows.Forms.DataGridView();
        this.panel = new System.Windows.Forms.Panel();
        this.separator = new System.Windows.Forms.Panel();
        this.infoPanel = new System.Windows.Forms.Label();
        this.panel1 = new System.Windows.Forms.Panel();
        ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
        this.panel.SuspendLayout();
        this.SuspendLayout();

        // 
        // dataGrid
        // 
        dataGrid.AllowUserToAddRows = false;
        dataGrid.AllowUserToDeleteRows = false;
        dataGrid.AllowUserToOrderColumns = true;
        dataGrid.AllowUserToResizeColumns = false;
        dataGrid.AllowUserToResizeRows = false;
        dataGrid.BackgroundColor = System.Drawing.Color.White;
        dataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
        dataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        dataGrid.ColumnHeadersVisible = false;

        style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        style.BackColor = System.Drawing.Color.White;
        style.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        style.ForeColor = System.Drawing.Color.Black;
        style.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        style.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        style.WrapMode = System.Windows.Forms.DataGridViewTriState.False;


        dataGrid.DefaultCellStyle = style;
        dataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
        // Together with ReadOnly, cells never enter edit mode, so Enter and Escape reach the
        // grid's key handlers instead of an editing control.
        dataGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
        dataGrid.GridColor = System.Drawing.SystemColors.Control;
        dataGrid.Location = new System.Drawing.Point(0, 21);
        dataGrid.MultiSelect = false;
        dataGrid.Name = "dataGrid";
        dataGrid.ReadOnly = true;
        dataGrid.RowHeadersVisible = false;
        dataGrid.RowTemplate.Height = 20;
        // Full-row, single selection keeps one current row, which the Enter and double-click
        // handlers read.
        dataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        dataGrid.Size = new System.Drawing.Size(432, 406);
        dataGrid.TabIndex = 1;

        // Every selection and cancel path starts from these three grid events.
        dataGrid.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Seesaw_MouseDoubleClick);
        dataGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Search_KeyDown);
        dataGrid.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Seesaw_KeyUp);

        // 
        // panel
        // 
        panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        // Docking follows reverse add order: panel1 docks to the bottom first, infoPanel to the
        // top, separator just below it, and dataGrid fills what remains.
        panel.Controls.Add(dataGrid);
        panel.Controls.Add(separator);
        panel.Controls.Add(infoPanel);
        panel.Controls.Add(panel1);
        panel.Dock = System.Windows.Forms.DockStyle.Fill;
        panel.Location = new System.Drawing.Point(0, 0);
        panel.Name = "panel";
        panel.Size = new System.Drawing.Size(434, 434);
        panel.TabIndex = 2;

        // 
        // separator
        // 
        separator.BackColor = System.Drawing.Color.Black;
        separator.Dock = System.Windows.Forms.DockStyle.Top;
        separator.Location = new System.Drawing.Point(0, 20);
        separator.Margin = new System.Windows.Forms.Padding(2);
        separator.Name = "separator";
        separator.Size = new System.Drawing.Size(432, 1);
        separator.TabIndex = 3;

        // 
        // infoPanel
        // 
        infoPanel.Dock = System.Windows.Forms.DockStyle.Top;
        infoPanel.Location = new System.Drawing.Point(0, 0);
        infoPanel.Name = "infoPanel";
        infoPanel.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
        infoPanel.Size = new System.Drawing.Size(432, 20);
        infoPanel.TabIndex = 3;
        infoPanel.Text = "Select an item";
        infoPanel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

        // 
        // panel1
        // 
        panel1.BackColor = System.Drawing.Color.FromArgb(0, 122, 204);
        panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
        panel1.Location = new System.Drawing.Point(0, 427);
        panel1.Margin = new System.Windows.Forms.Padding(2);
        panel1.Name = "panel1";
        panel1.Size = new System.Drawing.Size(432, 5);
        panel1.TabIndex = 6;

        // 
        // ResultForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(434, 434);
        this.Controls.Add(panel);
        // No border, no taskbar entry and no icon make the form act as a popup; CenterParent takes
        // effect when it is shown as a dialog with an owner.
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.Name = "SeeSawForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "SeeSawForm";
        // Load sizes the form from the list and Shown arms the activation check, in that order.
        this.Load += new System.EventHandler(this.Seesaw_Load);
        this.Shown += new System.EventHandler(this.Seesaw_Shown);

        ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
        this.panel.ResumeLayout(false);
        this.ResumeLayout(false);
    }

}
