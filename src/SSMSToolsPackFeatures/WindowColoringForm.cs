/*
 * Edits the window-coloring rules held in WindowColoringSettings through a grid with one row per
 * server entry. Setup copies the option values and the settings' parallel lists (name, regex flag,
 * enabled flag, dock, strip color, strip text, text color) into rows through SetupDataGrid and
 * AddRow. ApplySettings writes the options back, then SaveDataGrid validates the rows, rebuilds
 * every list from the grid and reloads it. Colors are kept in each cell's style BackColor, never
 * in the cell value. Header clicks fill a whole column, and clicks on color cells open a
 * ColorDialog.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using SSMSToolsPackFeatures.WindowColoring;
using SSMSToolsPackFeatures.WindowColoring.Services;

internal sealed partial class WindowColoringForm : SettingsDialogBase
{
    /// <summary>
    /// Value the next Enabled header click writes to every row; it flips after each click.
    /// </summary>
    private bool _toggleBoolColumns = false;
    private bool _toggleReservedColumns = false;
    /// <summary>
    /// Position in the dock drop-down items used by the next Dock header click; it wraps back to 0
    /// after the last item.
    /// </summary>
    private int _dockingColumnIndex = 0;

    /// <summary>
    /// These indexes must match the order of the columns passed to Columns.AddRange in
    /// InitializeComponent, or cells are read from and written to the wrong columns.
    /// </summary>
    private const int ServerNameColumn = 0;
    private const int IsRegexColumn = 1;
    private const int ColoringEnabledColumn = 2;
    private const int DockingColumn = 3;
    private const int ColorDisplayColumn = 4;
    private const int ApplyColorsToColumn = 5;
    private const int CustomStripTextColumn = 6;
    private const int CustomStripTextColumnColor = 7;


    public WindowColoringForm() : base()
    {
        // Must run first, because Setup reads and writes the controls that InitializeComponent
        // creates.
        this.InitializeComponent();

        this.Setup();
    }


    private void Setup()
    {
        this.txtStripSize.Text = WindowColoringSettings.Get().ColorStripSize.ToString();
        this.chkIsEnabled.Checked = WindowColoringSettings.Get().Enabled;
        this.chkApplyColorToRegServers.Checked = WindowColoringSettings.Get().ApplyColorToRegisteredServers;
        this.lblVersion.Text = ColorizeStrings.Options_VersionText;
        // Hands the same settings object to the base dialog.
        base.LocalSettings = WindowColoringSettings.Get();
        this.SetupDataGrid();

        this.chkColorTab.Checked = WindowColoringSettings.Get().ApplyColorToTab;
        this.chkObjectExplorer.Checked = WindowColoringSettings.Get().ApplyColorToObjectExplorer;

        this.chkExecAnim.Checked = WindowColoringSettings.Get().ShowExecAnimationOnTab;
        // The exec-animation option only makes sense with tab coloring, which matches the rule in
        // chkColorTab_CheckedChanged.
        this.chkExecAnim.Enabled = WindowColoringSettings.Get().ApplyColorToTab;

        // The first header click on the Enabled column sets every row to checked. A click on Apply
        // sets every row to the all-servers text, and the first dock click sets Top.
        this._toggleBoolColumns = true;
        this._toggleReservedColumns = false;
        this._dockingColumnIndex = 0;

        // One is subtracted because the grid's new-row placeholder is counted in Rows.Count.
        txtRowCount.Text = (dgvColoring.Rows.Count - 1).ToString();
    }

    private void SetupDataGrid()
    {
        dgvColoring.Rows.Clear();

        for (int i = 0; i < WindowColoringSettings.Get().ServerName.Count; i++)
        {
            // Dock positions are stored 1-based, while the drop-down items are 0-based. For
            // example, a stored "1" selects item 0 (Top) and "4" selects Right.
            int dockingIndex = Convert.ToInt32(WindowColoringSettings.Get().StripDock[i]) - 1;

            // The text lists can be shorter than ServerName, so they are padded to keep every list
            // index-aligned. Missing text becomes empty, and a missing text color becomes black,
            // whose ARGB value is -16777216.
            if (i >= WindowColoringSettings.Get().CustomText.Count)
            {
                WindowColoringSettings.Get().CustomText.Add("");
            }
            if (i >= WindowColoringSettings.Get().CustomTextColor.Count)
            {
                WindowColoringSettings.Get().CustomTextColor.Add(Color.Black.ToArgb().ToString());
            }

            this.AddRow(
                WindowColoringSettings.Get().ServerName[i],
                Convert.ToBoolean(WindowColoringSettings.Get().StripIsRegex[i]),
                Convert.ToBoolean(WindowColoringSettings.Get().ColoringEnabled[i]),
                ddlDockingColumn.Items[dockingIndex],
                Color.FromArgb(Convert.ToInt32(WindowColoringSettings.Get().StripColor[i])),
                WindowColoringSettings.Get().CustomText[i],
                Color.FromArgb(Convert.ToInt32(WindowColoringSettings.Get().CustomTextColor[i]))
            );
        }

        // Rows are shown sorted by server name. SaveDataGrid reloads through here, so a save also
        // re-sorts the grid.
        dgvColoring.Sort(dgvColoring.Columns[ServerNameColumn], ListSortDirection.Ascending);

        txtRowCount.Text = (dgvColoring.Rows.Count - 1).ToString();
    }

    private void AddRow(
        string serverName,
        bool isRegex,
        bool isColoringEnabled,
        object dockingValue,
        Color coloringStripColor,
        string customStripText,
        Color customStripTextColor
    )
    {
        // Values go in column order. Both color cells get empty text, because their color is
        // carried only by the style set below.
        int index = dgvColoring.Rows.Add(serverName, isRegex, isColoringEnabled, dockingValue, String.Empty, ColorizeStrings.Options_TXT_Grid_ApplyColorAllServers, customStripText, String.Empty);

        dgvColoring.Rows[index].Cells[ColorDisplayColumn].Style.BackColor = coloringStripColor;
        dgvColoring.Rows[index].Cells[CustomStripTextColumnColor].Style.BackColor = customStripTextColor;

        return;
    }

    private void ApplyColoring()
    {
        this.Cursor = Cursors.WaitCursor;
        this.RefreshColoring();
        this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Refreshes the coloring first and then saves the grid. If validation fails, the save stops
    /// before any list is cleared.
    /// </summary>
    protected override void OnSettingsReset()
    {
        this.ApplyColoring();
        this.SaveDataGrid();
    }

    protected override bool ApplySettings()
    {
        // These two flags are stored before the strip size is parsed, so they stay updated even
        // when this method returns false.
        WindowColoringSettings.Get().Enabled = this.chkIsEnabled.Checked;
        WindowColoringSettings.Get().ApplyColorToRegisteredServers = this.chkApplyColorToRegServers.Checked;
        int stripSize;
        if (!int.TryParse(this.txtStripSize.Text, out stripSize))
        {
            MessageBox.Show(ColorizeStrings.Options_TXT_Reg_Posistion_Value_Alert);
            return false;
        }
        WindowColoringSettings.Get().ColorStripSize = stripSize;
        WindowColoringSettings.Get().ApplyColorToObjectExplorer = this.chkObjectExplorer.Checked;
        WindowColoringSettings.Get().ApplyColorToTab = this.chkColorTab.Checked;
        WindowColoringSettings.Get().ShowExecAnimationOnTab = this.chkExecAnim.Checked;

        if (!this.SaveDataGrid())
        {
            return false;
        }

        // The base save only runs after the strip size parsed and the grid passed validation and
        // was written.
        return base.ApplySettings();
    }

    private bool SaveDataGrid()
    {
        if (!this.IsDataGridValid())
        {
            return false;
        }

        // All seven lists are cleared together and refilled in the same loop, so they stay the
        // same length and index i describes one rule.
        WindowColoringSettings.Get().ServerName.Clear();
        WindowColoringSettings.Get().StripDock.Clear();
        WindowColoringSettings.Get().StripIsRegex.Clear();
        WindowColoringSettings.Get().CustomText.Clear();
        WindowColoringSettings.Get().StripColor.Clear();
        WindowColoringSettings.Get().CustomTextColor.Clear();
        WindowColoringSettings.Get().ColoringEnabled.Clear();

        foreach (DataGridViewRow row in dgvColoring.Rows)
        {
            // Only rows whose Apply cell holds the all-servers text are saved. A row with any
            // other value, including null (which Convert.ToString turns into empty), is dropped
            // and disappears at the reload below.
            if (Convert.ToString(row.Cells[ApplyColorsToColumn].Value) == ColorizeStrings.Options_TXT_Grid_ApplyColorAllServers)
            {
                // The server name can't be null here, because IsDataGridValid rejected empty names
                // for every row that passes this filter.
                WindowColoringSettings.Get().ServerName.Add(row.Cells[ServerNameColumn].Value.ToString());
                WindowColoringSettings.Get().StripColor.Add(row.Cells[ColorDisplayColumn].Style.BackColor.ToArgb().ToString());
                // Reverses the 0-based to 1-based mapping done in SetupDataGrid. For example,
                // Left, which is item 2, is stored as "3".
                WindowColoringSettings.Get().StripDock.Add((ddlDockingColumn.Items.IndexOf(row.Cells[DockingColumn].Value) + 1).ToString());
                WindowColoringSettings.Get().StripIsRegex.Add(row.Cells[IsRegexColumn].Value.ToString());
                WindowColoringSettings.Get().ColoringEnabled.Add(row.Cells[ColoringEnabledColumn].Value.ToString());
                WindowColoringSettings.Get().CustomText.Add((row.Cells[CustomStripTextColumn].Value ?? "").ToString());
                WindowColoringSettings.Get().CustomTextColor.Add(row.Cells[CustomStripTextColumnColor].Style.BackColor.ToArgb().ToString());
            }
        }

        // Rebuilds the grid from the lists just written, so the grid shows exactly what was saved.
        this.SetupDataGrid();

        return true;
    }


    private bool IsDataGridValid()
    {
        // The loop doesn't stop at the first error, so one pass marks every bad row in dark red.
        bool retVal = true;

        foreach (DataGridViewRow row in dgvColoring.Rows)
        {
            if (Convert.ToString(row.Cells[ApplyColorsToColumn].Value) != ColorizeStrings.Options_TXT_Grid_ApplyColorAllServers)
            {
                continue;
            }

            DataGridViewCell cell = row.Cells[ServerNameColumn];

            // Check each cell in each row in the DataGridView and make sure there is at least a valid entry
            string cellValue = (Convert.ToString(cell.Value)).Trim().ToUpper();

            // Make sure it's not an empty cell
            if (String.IsNullOrEmpty(cellValue))
            {
                // With EditOnEnter, landing on the red server cell would start an edit, and
                // dgvColoring_CellBeginEdit would then clear it. Moving the current cell to the
                // regex column avoids that.
                dgvColoring.CurrentCell = row.Cells[IsRegexColumn];
                cell.ToolTipText = "A server name is required.";
                cell.Style.ForeColor = Color.White;
                cell.Style.BackColor = Color.DarkRed;
                retVal = false;
                continue;
            }

            // If the 'IsRegex' flag is set, the value has to be a valid regular expression
            if (Convert.ToBoolean(row.Cells[IsRegexColumn].Value))
            {
                try
                {
                    // The match result is ignored. The call only forces the text to be parsed as a
                    // pattern, which throws if the pattern is invalid.
                    Regex.IsMatch(@"pantera", cellValue);
                }
                catch
                {
                    cell.ToolTipText = ColorizeStrings.Options_FieldRequirements_InvalidRegex;
                    cell.Style.ForeColor = Color.White;
                    cell.Style.BackColor = Color.DarkRed;
                    retVal = false;
                    continue;
                }
            }

            // Make sure there isn't already an existing row in the grid which already has the same value for the 'Server Name' column.
            if (dgvColoring.Rows.OfType<DataGridViewRow>().Where(p => p.Cells[ServerNameColumn].Value != null && p.Cells[ServerNameColumn].Value.Equals(cell.Value)).Count() > 1)
            {
                cell.ToolTipText = ColorizeStrings.Options_FieldRequirements_DuplicateRows;
                cell.Style.BackColor = Color.DarkRed;
                cell.Style.ForeColor = Color.White;
                retVal = false;
            }
        }

        return retVal;
    }


    #region Event Handlers

    private void dgvColoring_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
    {
        // Only the server name column, index 0, is handled here.
        if (e.ColumnIndex > ServerNameColumn)
        {
            return;
        }

        DataGridViewCell serverCell = ((DataGridView)sender).Rows[e.RowIndex].Cells[ServerNameColumn];
        
        // Dark red marks a cell that failed validation. Starting an edit on it clears the text and
        // restores the normal colors.
        if (serverCell.Style.BackColor == Color.DarkRed)
        {
            serverCell.Value = "";
            serverCell.Style.BackColor = SystemColors.Window;
            serverCell.Style.ForeColor = SystemColors.ControlText;
        }
    }


    private void dgvColoring_CellClick(object sender, DataGridViewCellEventArgs e)
    {
        // A RowIndex below 0 means the click landed on a column header.
        if ((e.ColumnIndex == ColoringEnabledColumn) && (e.RowIndex < 0))
        {
            // Clicking the column header applies one value to all rows and toggles it for the next click
            foreach (DataGridViewRow row in dgvColoring.Rows)
            {
                row.Cells[e.ColumnIndex].Value = this._toggleBoolColumns;
            }

            // Setup starts this at true, so the first header click checks every row, the next one
            // unchecks every row, and so on.
            this._toggleBoolColumns = this._toggleBoolColumns == false ? true : false;

            // Commits any open cell edit after the bulk change.
            dgvColoring.EndEdit();
            return;
        }

        if ((e.ColumnIndex == DockingColumn) && (e.RowIndex < 0))
        {
            // Clicking the column header sets all rows to the next docking value
            DataGridViewComboBoxColumn cb = dgvColoring.Columns[DockingColumn] as DataGridViewComboBoxColumn;
            DataGridViewComboBoxCell.ObjectCollection colls = cb.Items;
            object currentValue = colls[_dockingColumnIndex];

            foreach (DataGridViewRow row in dgvColoring.Rows)
            {
                row.Cells[e.ColumnIndex].Value = currentValue;
            }

            _dockingColumnIndex = _dockingColumnIndex + 1;

            // With the four dock items, repeated header clicks set Top, Bottom, Left, Right, and
            // then Top again.
            if (_dockingColumnIndex == colls.Count)
            {
                _dockingColumnIndex = 0;
            }

            return;
        }


        // Launch a color dialog and specify a color properties
        if ((e.ColumnIndex == ColorDisplayColumn || e.ColumnIndex == CustomStripTextColumnColor) && (e.RowIndex >= 0))
        {
            using (ColorDialog colorDialog = new ColorDialog())
            {
                colorDialog.AllowFullOpen = true;
                colorDialog.AnyColor = true;
                colorDialog.FullOpen = true;
                colorDialog.SolidColorOnly = false;

                // The dialog opens on the cell's current color and only changes it on OK. Cancel
                // leaves the row untouched.
                DataGridViewCellStyle cellStyle = dgvColoring.Rows[e.RowIndex].Cells[e.ColumnIndex].Style;
                colorDialog.Color = cellStyle.BackColor;

                if (colorDialog.ShowDialog() == DialogResult.OK)
                {
                    cellStyle.BackColor = colorDialog.Color;
                    // SelectionBackColor is set too, so the swatch keeps its color while the cell
                    // is selected.
                    cellStyle.SelectionBackColor = colorDialog.Color;
                }
            }

            return;
        }


        if ((e.ColumnIndex == ApplyColorsToColumn) && (e.RowIndex < 0))
        {
            // Clicking the column header applies one value to all rows and toggles it for the next click
            foreach (DataGridViewRow row in dgvColoring.Rows)
            {
                // Every row ends up with the all-servers text, which makes every row eligible for
                // saving in SaveDataGrid.
                row.Cells[e.ColumnIndex].Value = ColorizeStrings.Options_TXT_Grid_ApplyColorAllServers;
            }

            this._toggleReservedColumns = this._toggleReservedColumns == false ? true : false;
        }
    }


    private void dgvColoring_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
    {
        // Seeded from the current millisecond, so new rows added at different times usually get
        // different colors.
        Random random = new Random(DateTime.Now.Millisecond);

        e.Row.Cells[ServerNameColumn].Value = "";
        e.Row.Cells[ServerNameColumn].Style.BackColor = Color.White;
        e.Row.Cells[IsRegexColumn].Value = false;
        e.Row.Cells[ColoringEnabledColumn].Value = true;
        e.Row.Cells[DockingColumn].Value = ddlDockingColumn.Items[0];
        e.Row.Cells[ColorDisplayColumn].Value = String.Empty;

        // A random strip color is picked only when the style has none yet. Each channel is drawn
        // from 0 to 255.
        if (e.Row.Cells[ColorDisplayColumn].Style.BackColor == Color.Empty)
        {
            e.Row.Cells[ColorDisplayColumn].Style.BackColor = Color.FromArgb(random.Next(0, 256), random.Next(0, 256), random.Next(0, 256));
        }

        e.Row.Cells[ApplyColorsToColumn].Value = ColorizeStrings.Options_TXT_Grid_ApplyColorAllServers;
        e.Row.Cells[CustomStripTextColumn].Value = "";
        e.Row.Cells[CustomStripTextColumnColor].Value = String.Empty;
        // New rows start with empty strip text and black text color, the same defaults
        // SetupDataGrid uses for padded entries.
        e.Row.Cells[CustomStripTextColumnColor].Style.BackColor = Color.Black;
    }

    private void btnHelp_Click(object sender, EventArgs e)
    {
        lblVersion.Visible = !lblVersion.Visible;
        // The version label sits at the same position as pnlOptions, so it is brought to the front
        // to show over the panel.
        lblVersion.BringToFront();
    }

    private void btnApplyColoring_Click(object sender, EventArgs e)
    {
        this.ApplyColoring();
    }

    private void chkColorTab_CheckedChanged(object sender, EventArgs e)
    {
        // Unchecking tab coloring also disables and unchecks the exec-animation option, so that
        // option is never saved as on while the tab isn't colored.
        this.chkExecAnim.Enabled = ((CheckBox)sender).Checked;

        if (!this.chkExecAnim.Enabled)
        {
            this.chkExecAnim.Checked = false;
        }
    }

    private void txtSize_TextChanged(object sender, EventArgs e)
    {
        string val = ((System.Windows.Forms.TextBox)sender).Text;

        // Empty text is allowed without a warning, so the field can be cleared and retyped.
        if (string.IsNullOrEmpty(val) == false)
        {
            int size = 0;
            
            // Non-numbers and values of 0 or less trigger a warning on each change, but the text
            // is not reverted. ApplySettings parses the value again when saving.
            if (int.TryParse(val, out size) == false || size <= 0)
            {
                MessageBox.Show(ColorizeStrings.Options_TXT_Reg_Posistion_Value_Alert);
            }
        }
    }

    #endregion  // End Event Handlers
}
