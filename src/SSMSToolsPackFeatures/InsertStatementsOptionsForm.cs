/*
 * Shows and edits the insert-statement generation settings in a dialog derived from
 * SettingsDialogBase. The constructor builds the controls, then copies every value read through
 * InsertStatementsSettings.Current() into them. ApplySettings writes the control values back and
 * then defers to the base implementation. Event handlers keep dependent controls consistent, reset
 * an unparsable batch size, and rebuild a text preview whenever a CSV prefix or suffix box
 * changes. Some handlers fire while data is being loaded, so the order of assignments in
 * InitializeData affects what the dialog shows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SSMSToolsPackFeatures.InsertStatements;

/// <summary>
/// The base class calls the ApplySettings override; this class only fills and reads the controls.
/// </summary>
internal sealed class InsertStatementsOptionsForm : SettingsDialogBase
{
    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    public InsertStatementsOptionsForm()
    {
        // This must run first: InitializeData dereferences the control fields created here and
        // would throw NullReferenceException if the order were swapped.
        InitializeComponent();

        InitializeData();
    }

    #endregion Constructors

    /// <summary>
    /// Loading runs after the event handlers are wired, so some assignments below raise
    /// CheckedChanged, SelectedIndexChanged or TextChanged and adjust other controls as a side
    /// effect.
    /// </summary>
    private void InitializeData()
    {
        // Hands the settings object to the base dialog before any control is filled.
        base.LocalSettings = InsertStatementsSettings.Current();

        this.chkEnabled.Checked = InsertStatementsSettings.Current().Enabled;

        //Results
        this.chkHaveTempTableForScriptResults.Checked = InsertStatementsSettings.Current().HaveTempTableForScriptResults;
        this.chkAddColumnNamesToSelect.Checked = InsertStatementsSettings.Current().AddColumnNamesToSelect;
        this.chkUseCultureInvariantFormat.Checked = InsertStatementsSettings.Current().UseCultureInvariantFormat;
        this.chkExcludeTemporalColumns.Checked = InsertStatementsSettings.Current().ExcludeTemporalColumns;
        this.chkNotifyClientAfterBatchEnd.Checked = InsertStatementsSettings.Current().NotifyClientAfterBatchEnd;
        this.chkWrapInTransaction.Checked = InsertStatementsSettings.Current().WrapInTransaction;

        //datetime formats
        DateTime now = DateTime.Now;
        // The single captured `now` gives every sample the same instant, so the entries differ
        // only by format. For example, "yyyy-MM-dd" is listed as today's date in that form.
        foreach (string item in InsertStatementsSettings.Current().DateTimeFormats)
        {
            DateFormatItem daf = new DateFormatItem(item, now.ToString(item));
            this.cboDateTimeFormat.Items.Add(daf);

            // The match is an exact string comparison, and with duplicate formats the last match
            // wins. If nothing matches, no entry is selected, and ApplySettings keeps the stored
            // format.
            if (daf.Format == InsertStatementsSettings.Current().SelectedDateTimeFormat)
            {
                this.cboDateTimeFormat.SelectedItem = daf;
            }
        }

        PopulateEncoding();

        //Advanced
        this.chkTrimGridValues.Checked = InsertStatementsSettings.Current().TrimGridValues;
        // Setting this to true fires chkUseValuesInsteadOfUnionALL_CheckedChanged, which unchecks
        // the column-names box set earlier. A stored true for both therefore shows column names as
        // off.
        this.chkUseValuesInsteadOfUnionALL.Checked = InsertStatementsSettings.Current().UseValuesInsteadOfUnionALL;
        // NumericUpDown.Value throws ArgumentOutOfRangeException outside the designer range of 0
        // to 10.
        this.numMaxBinarySize.Value = InsertStatementsSettings.Current().MaxBinarySize;
        // Checking this fires chkLimitBinarySize_CheckedChanged, which enables numMaxBinarySize
        // (the designer creates it disabled).
        this.chkLimitBinarySize.Checked = InsertStatementsSettings.Current().LimitBinarySize;
        // Each of these boxes raises TextChanged into GenerateData when its text changes. After
        // the grid boxes below are set, the preview reflects all loaded values.
        this.txtDataRowPrefix.Text = InsertStatementsSettings.Current().DataRowPrefix;
        this.txtDataRowSuffix.Text = InsertStatementsSettings.Current().DataRowSuffix;
        this.txtDataCellPrefix.Text = InsertStatementsSettings.Current().DataCellPrefix;
        this.txtDataCellSuffix.Text = InsertStatementsSettings.Current().DataCellSuffix;
        this.txtHeaderCellPrefix.Text = InsertStatementsSettings.Current().HeaderCellPrefix;
        this.txtHeaderCellSuffix.Text = InsertStatementsSettings.Current().HeaderCellSuffix;

        // CSV Grid Scripting
        this.txtGridPrefix.Text = InsertStatementsSettings.Current().GridPrefix;
        this.txtGridSuffix.Text = InsertStatementsSettings.Current().GridSuffix;
        this.txtHeaderRowPrefix.Text = InsertStatementsSettings.Current().HeaderRowPrefix;
        this.txtHeaderRowSuffix.Text = InsertStatementsSettings.Current().HeaderRowSuffix;
        // Valid indexes are -1, 0 and 1, and anything else throws. A change from the initial -1
        // fires cmbScriptCellsToCSV_SelectedIndexChanged. If -1 is stored, no event fires, and
        // both option check boxes stay visible at the same position.
        this.cmbScriptCellsToCSV.SelectedIndex = InsertStatementsSettings.Current().ScriptCellsToCSVOption;
        this.chkScriptCellsToCSVWithIn.Checked = InsertStatementsSettings.Current().ScriptCellsToCSVWithIn;
        this.chkScriptColumnNamesForRowCSV.Checked = InsertStatementsSettings.Current().ScriptColumnNamesForRowCSV;

        //Other
        this.chkClosePleaseWait.Checked = InsertStatementsSettings.Current().ClosePleaseWait;
        this.chkAddGO.Checked = InsertStatementsSettings.Current().AddGO;
        this.chkAddTruncate.Checked = InsertStatementsSettings.Current().AddTruncate;
        // txtBatchSize_Leave also uses this stored value as its fallback text.
        this.txtBatchSize.Text = InsertStatementsSettings.Current().BatchSize.ToString();
        this.chkIncludeIdentityColumns.Checked = InsertStatementsSettings.Current().IncludeIdentityColumns;
    }

    /// <summary>
    /// Copies every control back into the settings before calling the base implementation, whose
    /// result is returned unchanged.
    /// </summary>
    protected override bool ApplySettings()
    {
        InsertStatementsSettings.Current().Enabled = this.chkEnabled.Checked;

        //Results
        InsertStatementsSettings.Current().HaveTempTableForScriptResults = this.chkHaveTempTableForScriptResults.Checked;
        InsertStatementsSettings.Current().AddColumnNamesToSelect = this.chkAddColumnNamesToSelect.Checked;
        InsertStatementsSettings.Current().UseCultureInvariantFormat = this.chkUseCultureInvariantFormat.Checked;
        InsertStatementsSettings.Current().ExcludeTemporalColumns = this.chkExcludeTemporalColumns.Checked;
        InsertStatementsSettings.Current().NotifyClientAfterBatchEnd = this.chkNotifyClientAfterBatchEnd.Checked;
        InsertStatementsSettings.Current().WrapInTransaction = this.chkWrapInTransaction.Checked;

        //datetime format (a stored format that is not listed selects none, and stays)
        InsertStatementsSettings.Current().SelectedDateTimeFormat = (this.cboDateTimeFormat.SelectedItem as DateFormatItem)?.Format ?? InsertStatementsSettings.Current().SelectedDateTimeFormat;

        //encoding
        InsertStatementsSettings.Current().Encoding = this.cboNewStyleEncoding.Text;

        //Advanced
        InsertStatementsSettings.Current().TrimGridValues = this.chkTrimGridValues.Checked;
        InsertStatementsSettings.Current().UseValuesInsteadOfUnionALL = this.chkUseValuesInsteadOfUnionALL.Checked;
        InsertStatementsSettings.Current().MaxBinarySize = this.numMaxBinarySize.Value;
        InsertStatementsSettings.Current().LimitBinarySize = this.chkLimitBinarySize.Checked;
        InsertStatementsSettings.Current().DataRowPrefix = this.txtDataRowPrefix.Text;
        InsertStatementsSettings.Current().DataRowSuffix = this.txtDataRowSuffix.Text;
        InsertStatementsSettings.Current().DataCellPrefix = this.txtDataCellPrefix.Text;
        InsertStatementsSettings.Current().DataCellSuffix = this.txtDataCellSuffix.Text;
        InsertStatementsSettings.Current().HeaderCellPrefix = this.txtHeaderCellPrefix.Text;
        InsertStatementsSettings.Current().HeaderCellSuffix = this.txtHeaderCellSuffix.Text;

        // CSV Grid Scripting
        InsertStatementsSettings.Current().GridPrefix = this.txtGridPrefix.Text;
        InsertStatementsSettings.Current().GridSuffix = this.txtGridSuffix.Text;
        InsertStatementsSettings.Current().HeaderRowPrefix = this.txtHeaderRowPrefix.Text;
        InsertStatementsSettings.Current().HeaderRowSuffix = this.txtHeaderRowSuffix.Text;
        // The combo's position is stored as-is, so 0 means "Column values", 1 means "Row values",
        // and -1 means no selection.
        InsertStatementsSettings.Current().ScriptCellsToCSVOption = this.cmbScriptCellsToCSV.SelectedIndex;
        InsertStatementsSettings.Current().ScriptCellsToCSVWithIn = this.chkScriptCellsToCSVWithIn.Checked;
        InsertStatementsSettings.Current().ScriptColumnNamesForRowCSV = this.chkScriptColumnNamesForRowCSV.Checked;

        //Other
        InsertStatementsSettings.Current().ClosePleaseWait = this.chkClosePleaseWait.Checked;
        InsertStatementsSettings.Current().AddGO = this.chkAddGO.Checked;
        InsertStatementsSettings.Current().AddTruncate = this.chkAddTruncate.Checked;
        // This relies on txtBatchSize_Leave having replaced bad text. Convert.ToUInt64 throws
        // FormatException for non-numeric text and OverflowException for negatives or values above
        // 18446744073709551615.
        InsertStatementsSettings.Current().BatchSize = Convert.ToUInt64(this.txtBatchSize.Text);

        InsertStatementsSettings.Current().IncludeIdentityColumns = this.chkIncludeIdentityColumns.Checked;

        return base.ApplySettings();
    }

    /// <summary>
    /// Lists the EncodingName of six framework encodings. ApplySettings saves the chosen name as
    /// text, so a saved value reselects the same entry on the next load.
    /// </summary>
    private void PopulateEncoding()
    {
        //encoding
        cboNewStyleEncoding.Items.Add(System.Text.Encoding.ASCII.EncodingName);
        cboNewStyleEncoding.Items.Add(System.Text.Encoding.Unicode.EncodingName);
        cboNewStyleEncoding.Items.Add(System.Text.Encoding.BigEndianUnicode.EncodingName);
        cboNewStyleEncoding.Items.Add(System.Text.Encoding.UTF32.EncodingName);
        cboNewStyleEncoding.Items.Add(System.Text.Encoding.UTF7.EncodingName);
        cboNewStyleEncoding.Items.Add(System.Text.Encoding.UTF8.EncodingName);
        // If the stored string equals none of the six names, nothing is selected.
        cboNewStyleEncoding.SelectedItem = InsertStatementsSettings.Current().Encoding;
    }

    #region Event Handlers

    /// <summary>
    /// Check the key pressed
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void InsertStatementsSettingsForm_KeyPress(object sender, KeyEventArgs e)
    {
        //close based on Esc
        if (e.KeyCode == Keys.Escape)
        {
            base.Close();
        }
    }

    /// <summary>
    /// Handler for leaving the batch size box
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void txtBatchSize_Leave(object sender, EventArgs e)
    {
        //validate to the best of our abilities
        TextBox currentControl = sender as TextBox;

        // TryParse rejects empty text, signs, decimals and overflow. The box is then reset to the
        // stored batch size, not to the last valid value typed. For example, with 500 stored,
        // "abc" becomes "500".
        ulong value = 0;
        //is it correct?
        if (!UInt64.TryParse(currentControl.Text, out value))
        {
            //no, force to the generic value, which is reference data
            currentControl.Text = InsertStatementsSettings.Current().BatchSize.ToString();
        }
    }

    #endregion Event Handlers

    #region Value specification

    /// <summary>
    /// Wrapper class over the cboDateTimeFormat combo box
    /// </summary>
    private class DateFormatItem
    {
        /// <summary>
        /// This is the .NET format string that ApplySettings reads back from the selected item.
        /// </summary>
        public string Format;
        private string Date;

        public DateFormatItem(string format, string date)
        {
            this.Format = format;
            this.Date = date;
        }

        /// <summary>
        /// The combo displays ToString, so the user sees the formatted sample date instead of the
        /// format string.
        /// </summary>
        public override string ToString()
        {
            return Date;
        }
    }

    #endregion Value specification

    private void chkLimitBinarySize_CheckedChanged(object sender, EventArgs e)
    {
        // Only enablement follows the check box: ApplySettings still saves numMaxBinarySize while
        // it is disabled.
        numMaxBinarySize.Enabled = (sender as CheckBox).Checked;
    }

    private void chkUseValuesInsteadOfUnionALL_CheckedChanged(object sender, EventArgs e)
    {
        CheckBox cb = (sender as CheckBox);
        // The VALUES option and the column-names option exclude each other. Checking VALUES
        // disables and clears column names, and unchecking it re-enables the box without restoring
        // its earlier state.
        chkAddColumnNamesToSelect.Enabled = (cb.Checked) == true ? false : true;
        if (chkAddColumnNamesToSelect.Enabled == false)
        {
            chkAddColumnNamesToSelect.Checked = false;
        }
    }

    /// <summary>
    /// Generate a sample of CSV data so users can see affect of the various formatting options
    /// </summary>
    private void GenerateData()
    {
        // Builds a fixed sample with two header cells (ColumnA, ColumnB) and one data row (1, 2)
        // wrapped in the grid prefix and suffix. For example, with cell suffixes ",", row suffixes
        // "\n" and the rest empty, the result is "ColumnA,ColumnB," then a line break, then "1,2,"
        // and a final line break.
        string htmlCode = txtGridPrefix.Text + txtHeaderRowPrefix.Text + txtHeaderCellPrefix.Text + @"ColumnA" + txtHeaderCellSuffix.Text;
        htmlCode += txtHeaderCellPrefix.Text + @"ColumnB" + txtHeaderCellSuffix.Text + txtHeaderRowSuffix.Text;
        htmlCode += txtDataRowPrefix.Text + txtDataCellPrefix.Text + @"1" + txtDataCellSuffix.Text;
        htmlCode += txtDataCellPrefix.Text + @"2" + txtDataCellSuffix.Text + txtDataRowSuffix.Text;
        htmlCode += txtGridSuffix.Text;
        // Only the preview turns the two characters backslash-n into a real line break; the saved
        // settings keep the typed text.
        this.muGridPreview.Text = htmlCode.Replace(@"\n", Environment.NewLine);
    }

    /// <summary>
    /// Despite its name, the designer attaches this handler to all ten grid prefix and suffix
    /// boxes.
    /// </summary>
    private void txtGridPrefix_TextChanged(object sender, EventArgs e)
    {
        GenerateData();
    }

    private void cmbScriptCellsToCSV_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Index 1 ("Row values") shows the column-names box. Index 0 or -1 shows the IN box
        // instead. Both boxes share one position, so only one is visible, but ApplySettings saves
        // both.
        if (this.cmbScriptCellsToCSV.SelectedIndex == 1)
        {
            this.chkScriptCellsToCSVWithIn.Enabled = false;
            this.chkScriptColumnNamesForRowCSV.Enabled = true;
            this.chkScriptCellsToCSVWithIn.Visible = false;
            this.chkScriptColumnNamesForRowCSV.Visible = true;
        }
        else
        {
            chkScriptCellsToCSVWithIn.Enabled = true;
            chkScriptCellsToCSVWithIn.Visible = true;
            chkScriptColumnNamesForRowCSV.Visible = false;
            chkScriptColumnNamesForRowCSV.Enabled = false;
        }
    }

    #region Designer

    private System.ComponentModel.IContainer components = null;
    private CheckBox chkEnabled;
    private CheckBox chkTrimGridValues;
    private GroupBox grpResults;
    private GroupBox grpOptions;
    private CheckBox chkUseValuesInsteadOfUnionALL;
    /// <summary>
    /// Has one decimal place, a 0.1 step and a range of 0 to 10, shown next to an "MB" label.
    /// </summary>
    private NumericUpDown numMaxBinarySize;
    private CheckBox chkLimitBinarySize;
    private Label lblBinarySizeUnit;
    private TextBox txtBatchSize;
    private ComboBox cboDateTimeFormat;
    private CheckBox chkClosePleaseWait;
    private CheckBox chkAddGO;
    private CheckBox chkIncludeIdentityColumns;
    private CheckBox chkNotifyClientAfterBatchEnd;
    private CheckBox chkWrapInTransaction;
    private Label lblBatchSize;
    private Label lblDateTimeFormat;
    private Label lblEncoding;
    private ComboBox cboNewStyleEncoding;
    private CheckBox chkHaveTempTableForScriptResults;
    private CheckBox chkAddColumnNamesToSelect;
    private CheckBox chkUseCultureInvariantFormat;
    private CheckBox chkExcludeTemporalColumns;
    private GroupBox grpScriptCells;
    private Label lblScriptCellsToCSV;
    private ComboBox cmbScriptCellsToCSV;
    private GroupBox grpGridScripting;
    private TextBox txtGridPrefix;
    private Label lblDataRowHint;
    private Label lblGridPrefix;
    private TextBox txtHeaderRowPrefix;
    private TextBox txtGridSuffix;
    /// <summary>
    /// This read-only, multiline box is written only by GenerateData.
    /// </summary>
    private TextBox muGridPreview;
    private TextBox txtDataCellSuffix;
    private TextBox txtDataRowSuffix;
    private TextBox txtDataCellPrefix;
    private Label lblDataRow;
    private TextBox txtDataRowPrefix;
    private Label lblHeaderRowHint;
    private TextBox txtHeaderCellSuffix;
    private TextBox txtHeaderRowSuffix;
    private TextBox txtHeaderCellPrefix;
    private Label lblHeaderRow;
    private Label lblGridSuffix;
    private Label lblPreview;
    private CheckBox chkScriptCellsToCSVWithIn;
    private CheckBox chkScriptColumnNamesForRowCSV;
    private CheckBox chkAddTruncate;

    /// <summary>
    /// Disposes the designer component container when disposing, then lets the base form release
    /// its controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates, lays out and wires every control. The CheckedChanged, SelectedIndexChanged, Leave
    /// and TextChanged subscriptions made here must exist before InitializeData, so that loaded
    /// values drive the dependent controls.
    /// </summary>
    private void InitializeComponent()
    {
        this.chkEnabled = new CheckBox();
        this.chkTrimGridValues = new CheckBox();
        this.grpResults = new GroupBox();
        this.chkHaveTempTableForScriptResults = new CheckBox();
        this.grpOptions = new GroupBox();
        this.chkExcludeTemporalColumns = new CheckBox();
        this.chkUseCultureInvariantFormat = new CheckBox();
        this.chkAddColumnNamesToSelect = new CheckBox();
        this.chkUseValuesInsteadOfUnionALL = new CheckBox();
        this.numMaxBinarySize = new NumericUpDown();
        this.chkLimitBinarySize = new CheckBox();
        this.lblBinarySizeUnit = new Label();
        this.txtBatchSize = new TextBox();
        this.cboDateTimeFormat = new ComboBox();
        this.chkClosePleaseWait = new CheckBox();
        this.chkAddGO = new CheckBox();
        this.chkIncludeIdentityColumns = new CheckBox();
        this.chkNotifyClientAfterBatchEnd = new CheckBox();
        this.chkWrapInTransaction = new CheckBox();
        this.lblBatchSize = new Label();
        this.lblDateTimeFormat = new Label();
        this.lblEncoding = new Label();
        this.cboNewStyleEncoding = new ComboBox();
        this.grpScriptCells = new GroupBox();
        this.chkScriptColumnNamesForRowCSV = new CheckBox();
        this.chkScriptCellsToCSVWithIn = new CheckBox();
        this.lblScriptCellsToCSV = new Label();
        this.cmbScriptCellsToCSV = new ComboBox();
        this.grpGridScripting = new GroupBox();
        this.lblPreview = new Label();
        this.muGridPreview = new TextBox();
        this.txtDataCellSuffix = new TextBox();
        this.txtDataRowSuffix = new TextBox();
        this.txtDataCellPrefix = new TextBox();
        this.lblDataRow = new Label();
        this.txtDataRowPrefix = new TextBox();
        this.lblHeaderRowHint = new Label();
        this.txtHeaderCellSuffix = new TextBox();
        this.txtHeaderRowSuffix = new TextBox();
        this.txtHeaderCellPrefix = new TextBox();
        this.lblHeaderRow = new Label();
        this.lblGridSuffix = new Label();
        this.lblGridPrefix = new Label();
        this.txtHeaderRowPrefix = new TextBox();
        this.txtGridSuffix = new TextBox();
        this.txtGridPrefix = new TextBox();
        this.lblDataRowHint = new Label();
        this.chkAddTruncate = new CheckBox();
        this.grpResults.SuspendLayout();
        this.grpOptions.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numMaxBinarySize)).BeginInit();
        this.grpScriptCells.SuspendLayout();
        this.grpGridScripting.SuspendLayout();
        this.SuspendLayout();
        // 
        // chkEnabled
        // 
        this.chkEnabled.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.chkEnabled.AutoSize = true;
        this.chkEnabled.BackColor = SystemColors.Control;
        this.chkEnabled.FlatAppearance.BorderColor = Color.Black;
        this.chkEnabled.ForeColor = SystemColors.ControlText;
        this.chkEnabled.Location = new Point(12, 465);
        this.chkEnabled.Name = "chkEnabled";
        this.chkEnabled.Padding = new Padding(5, 0, 0, 0);
        this.chkEnabled.Size = new Size(70, 17);
        this.chkEnabled.TabIndex = 4;
        this.chkEnabled.Text = "Enabled";
        this.chkEnabled.UseVisualStyleBackColor = false;
        // 
        // chkTrimGridValues
        // 
        this.chkTrimGridValues.AutoSize = true;
        this.chkTrimGridValues.Location = new Point(16, 42);
        this.chkTrimGridValues.Name = "chkTrimGridValues";
        this.chkTrimGridValues.Size = new Size(104, 17);
        this.chkTrimGridValues.TabIndex = 1;
        this.chkTrimGridValues.Text = "Trim grid values";
        this.chkTrimGridValues.UseVisualStyleBackColor = true;
        // 
        // grpResults
        // 
        this.grpResults.Controls.Add(this.chkHaveTempTableForScriptResults);
        this.grpResults.Controls.Add(this.chkTrimGridValues);
        this.grpResults.Location = new Point(12, 12);
        this.grpResults.Name = "grpResults";
        this.grpResults.Size = new Size(400, 70);
        this.grpResults.TabIndex = 0;
        this.grpResults.TabStop = false;
        this.grpResults.Text = "Results";
        // 
        // chkHaveTempTableForScriptResults
        // 
        this.chkHaveTempTableForScriptResults.AutoSize = true;
        this.chkHaveTempTableForScriptResults.Location = new Point(16, 19);
        this.chkHaveTempTableForScriptResults.Name = "chkHaveTempTableForScriptResults";
        this.chkHaveTempTableForScriptResults.Size = new Size(230, 17);
        this.chkHaveTempTableForScriptResults.TabIndex = 0;
        this.chkHaveTempTableForScriptResults.Text = "Use a temporary table for script results";
        this.chkHaveTempTableForScriptResults.UseVisualStyleBackColor = true;
        // 
        // grpOptions
        // 
        this.grpOptions.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
        this.grpOptions.Controls.Add(this.chkAddTruncate);
        this.grpOptions.Controls.Add(this.chkExcludeTemporalColumns);
        this.grpOptions.Controls.Add(this.chkUseCultureInvariantFormat);
        this.grpOptions.Controls.Add(this.chkAddColumnNamesToSelect);
        this.grpOptions.Controls.Add(this.chkUseValuesInsteadOfUnionALL);
        this.grpOptions.Controls.Add(this.numMaxBinarySize);
        this.grpOptions.Controls.Add(this.chkLimitBinarySize);
        this.grpOptions.Controls.Add(this.lblBinarySizeUnit);
        this.grpOptions.Controls.Add(this.txtBatchSize);
        this.grpOptions.Controls.Add(this.cboDateTimeFormat);
        this.grpOptions.Controls.Add(this.chkClosePleaseWait);
        this.grpOptions.Controls.Add(this.chkAddGO);
        this.grpOptions.Controls.Add(this.chkIncludeIdentityColumns);
        this.grpOptions.Controls.Add(this.chkNotifyClientAfterBatchEnd);
        this.grpOptions.Controls.Add(this.chkWrapInTransaction);
        this.grpOptions.Controls.Add(this.lblBatchSize);
        this.grpOptions.Controls.Add(this.lblDateTimeFormat);
        this.grpOptions.Controls.Add(this.lblEncoding);
        this.grpOptions.Controls.Add(this.cboNewStyleEncoding);
        this.grpOptions.Location = new Point(12, 88);
        this.grpOptions.Name = "grpOptions";
        this.grpOptions.Size = new Size(400, 362);
        this.grpOptions.TabIndex = 1;
        this.grpOptions.TabStop = false;
        this.grpOptions.Text = "Options";
        // 
        // chkExcludeTemporalColumns
        // 
        this.chkExcludeTemporalColumns.AutoSize = true;
        this.chkExcludeTemporalColumns.Location = new Point(16, 307);
        this.chkExcludeTemporalColumns.Name = "chkExcludeTemporalColumns";
        this.chkExcludeTemporalColumns.Size = new Size(152, 17);
        this.chkExcludeTemporalColumns.TabIndex = 17;
        this.chkExcludeTemporalColumns.Text = "Exclude temporal columns";
        this.chkExcludeTemporalColumns.UseVisualStyleBackColor = true;
        // 
        // chkUseCultureInvariantFormat
        // 
        this.chkUseCultureInvariantFormat.AutoSize = true;
        this.chkUseCultureInvariantFormat.Checked = true;
        this.chkUseCultureInvariantFormat.CheckState = CheckState.Checked;
        this.chkUseCultureInvariantFormat.Location = new Point(16, 207);
        this.chkUseCultureInvariantFormat.Name = "chkUseCultureInvariantFormat";
        this.chkUseCultureInvariantFormat.Size = new Size(160, 17);
        this.chkUseCultureInvariantFormat.TabIndex = 12;
        this.chkUseCultureInvariantFormat.Text = "Use culture invariant format";
        this.chkUseCultureInvariantFormat.UseVisualStyleBackColor = true;
        // 
        // chkAddColumnNamesToSelect
        // 
        this.chkAddColumnNamesToSelect.AutoSize = true;
        this.chkAddColumnNamesToSelect.Location = new Point(16, 157);
        this.chkAddColumnNamesToSelect.Name = "chkAddColumnNamesToSelect";
        this.chkAddColumnNamesToSelect.Size = new Size(165, 17);
        this.chkAddColumnNamesToSelect.TabIndex = 10;
        this.chkAddColumnNamesToSelect.Text = "Add column names to SELECT";
        this.chkAddColumnNamesToSelect.UseVisualStyleBackColor = true;
        // 
        // chkUseValuesInsteadOfUnionALL
        // 
        this.chkUseValuesInsteadOfUnionALL.AutoSize = true;
        this.chkUseValuesInsteadOfUnionALL.Location = new Point(16, 134);
        this.chkUseValuesInsteadOfUnionALL.Name = "chkUseValuesInsteadOfUnionALL";
        this.chkUseValuesInsteadOfUnionALL.Size = new Size(190, 17);
        this.chkUseValuesInsteadOfUnionALL.TabIndex = 9;
        this.chkUseValuesInsteadOfUnionALL.Text = "Use VALUES instead of UNION ALL";
        this.chkUseValuesInsteadOfUnionALL.UseVisualStyleBackColor = true;
        this.chkUseValuesInsteadOfUnionALL.CheckedChanged += new EventHandler(this.chkUseValuesInsteadOfUnionALL_CheckedChanged);
        // 
        // numMaxBinarySize
        // 
        this.numMaxBinarySize.BorderStyle = BorderStyle.FixedSingle;
        this.numMaxBinarySize.DecimalPlaces = 1;
        this.numMaxBinarySize.Enabled = false;
        this.numMaxBinarySize.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
        this.numMaxBinarySize.Location = new Point(170, 283);
        this.numMaxBinarySize.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
        this.numMaxBinarySize.Name = "numMaxBinarySize";
        this.numMaxBinarySize.Size = new Size(60, 20);
        this.numMaxBinarySize.TabIndex = 16;
        // 
        // chkLimitBinarySize
        // 
        this.chkLimitBinarySize.AutoSize = true;
        this.chkLimitBinarySize.Location = new Point(16, 284);
        this.chkLimitBinarySize.Name = "chkLimitBinarySize";
        this.chkLimitBinarySize.Size = new Size(120, 17);
        this.chkLimitBinarySize.TabIndex = 15;
        this.chkLimitBinarySize.Text = "Limit binary size to";
        this.chkLimitBinarySize.UseVisualStyleBackColor = true;
        this.chkLimitBinarySize.CheckedChanged += new EventHandler(this.chkLimitBinarySize_CheckedChanged);
        // 
        // lblBinarySizeUnit
        // 
        this.lblBinarySizeUnit.AutoSize = true;
        this.lblBinarySizeUnit.Location = new Point(236, 286);
        this.lblBinarySizeUnit.Name = "lblBinarySizeUnit";
        this.lblBinarySizeUnit.Size = new Size(23, 13);
        this.lblBinarySizeUnit.TabIndex = 30;
        this.lblBinarySizeUnit.Text = "MB";
        // 
        // txtBatchSize
        // 
        this.txtBatchSize.Location = new Point(16, 257);
        this.txtBatchSize.Name = "txtBatchSize";
        this.txtBatchSize.Size = new Size(60, 20);
        this.txtBatchSize.TabIndex = 14;
        this.txtBatchSize.Leave += new EventHandler(this.txtBatchSize_Leave);
        // 
        // cboDateTimeFormat
        // 
        this.cboDateTimeFormat.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cboDateTimeFormat.FormattingEnabled = true;
        this.cboDateTimeFormat.Location = new Point(16, 180);
        this.cboDateTimeFormat.Name = "cboDateTimeFormat";
        this.cboDateTimeFormat.Size = new Size(200, 21);
        this.cboDateTimeFormat.TabIndex = 11;
        // 
        // chkClosePleaseWait
        // 
        this.chkClosePleaseWait.AutoSize = true;
        this.chkClosePleaseWait.Location = new Point(16, 19);
        this.chkClosePleaseWait.Name = "chkClosePleaseWait";
        this.chkClosePleaseWait.Size = new Size(180, 17);
        this.chkClosePleaseWait.TabIndex = 4;
        this.chkClosePleaseWait.Text = "Close the wait window when done";
        this.chkClosePleaseWait.UseVisualStyleBackColor = true;
        // 
        // chkAddGO
        // 
        this.chkAddGO.AutoSize = true;
        this.chkAddGO.Location = new Point(16, 42);
        this.chkAddGO.Name = "chkAddGO";
        this.chkAddGO.Size = new Size(150, 17);
        this.chkAddGO.TabIndex = 5;
        this.chkAddGO.Text = "Add GO after each batch";
        this.chkAddGO.UseVisualStyleBackColor = true;
        // 
        // chkIncludeIdentityColumns
        // 
        this.chkIncludeIdentityColumns.AutoSize = true;
        this.chkIncludeIdentityColumns.Location = new Point(16, 65);
        this.chkIncludeIdentityColumns.Name = "chkIncludeIdentityColumns";
        this.chkIncludeIdentityColumns.Size = new Size(140, 17);
        this.chkIncludeIdentityColumns.TabIndex = 6;
        this.chkIncludeIdentityColumns.Text = "Include identity columns";
        this.chkIncludeIdentityColumns.UseVisualStyleBackColor = true;
        // 
        // chkNotifyClientAfterBatchEnd
        // 
        this.chkNotifyClientAfterBatchEnd.AutoSize = true;
        this.chkNotifyClientAfterBatchEnd.Location = new Point(16, 88);
        this.chkNotifyClientAfterBatchEnd.Name = "chkNotifyClientAfterBatchEnd";
        this.chkNotifyClientAfterBatchEnd.Size = new Size(210, 17);
        this.chkNotifyClientAfterBatchEnd.TabIndex = 7;
        this.chkNotifyClientAfterBatchEnd.Text = "Notify the client after each batch ends";
        this.chkNotifyClientAfterBatchEnd.UseVisualStyleBackColor = true;
        // 
        // chkWrapInTransaction
        // 
        this.chkWrapInTransaction.AutoSize = true;
        this.chkWrapInTransaction.Location = new Point(16, 111);
        this.chkWrapInTransaction.Name = "chkWrapInTransaction";
        this.chkWrapInTransaction.Size = new Size(120, 17);
        this.chkWrapInTransaction.TabIndex = 8;
        this.chkWrapInTransaction.Text = "Wrap in transaction";
        this.chkWrapInTransaction.UseVisualStyleBackColor = true;
        // 
        // lblBatchSize
        // 
        this.lblBatchSize.AutoSize = true;
        this.lblBatchSize.Location = new Point(222, 260);
        this.lblBatchSize.Name = "lblBatchSize";
        this.lblBatchSize.Size = new Size(56, 13);
        this.lblBatchSize.TabIndex = 31;
        this.lblBatchSize.Text = "Batch size";
        // 
        // lblDateTimeFormat
        // 
        this.lblDateTimeFormat.Location = new Point(222, 183);
        this.lblDateTimeFormat.Name = "lblDateTimeFormat";
        this.lblDateTimeFormat.Size = new Size(100, 14);
        this.lblDateTimeFormat.TabIndex = 32;
        this.lblDateTimeFormat.Text = "Date format";
        // 
        // lblEncoding
        // 
        this.lblEncoding.AutoSize = true;
        this.lblEncoding.Location = new Point(222, 233);
        this.lblEncoding.Name = "lblEncoding";
        this.lblEncoding.Size = new Size(52, 13);
        this.lblEncoding.TabIndex = 33;
        this.lblEncoding.Text = "Encoding";
        // 
        // cboNewStyleEncoding
        // 
        this.cboNewStyleEncoding.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cboNewStyleEncoding.FormattingEnabled = true;
        this.cboNewStyleEncoding.Location = new Point(16, 230);
        this.cboNewStyleEncoding.Name = "cboNewStyleEncoding";
        this.cboNewStyleEncoding.Size = new Size(200, 21);
        this.cboNewStyleEncoding.TabIndex = 13;
        // 
        // grpScriptCells
        // 
        this.grpScriptCells.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.grpScriptCells.Controls.Add(this.chkScriptColumnNamesForRowCSV);
        this.grpScriptCells.Controls.Add(this.chkScriptCellsToCSVWithIn);
        this.grpScriptCells.Controls.Add(this.lblScriptCellsToCSV);
        this.grpScriptCells.Controls.Add(this.cmbScriptCellsToCSV);
        this.grpScriptCells.Location = new Point(426, 12);
        this.grpScriptCells.Name = "grpScriptCells";
        this.grpScriptCells.Size = new Size(380, 70);
        this.grpScriptCells.TabIndex = 1;
        this.grpScriptCells.TabStop = false;
        this.grpScriptCells.Text = "Script cells to CSV";
        // 
        // chkScriptColumnNamesForRowCSV
        // 
        this.chkScriptColumnNamesForRowCSV.AutoSize = true;
        this.chkScriptColumnNamesForRowCSV.BackColor = SystemColors.Control;
        this.chkScriptColumnNamesForRowCSV.FlatAppearance.BorderColor = Color.Black;
        this.chkScriptColumnNamesForRowCSV.ForeColor = SystemColors.ControlText;
        this.chkScriptColumnNamesForRowCSV.Location = new Point(14, 42);
        this.chkScriptColumnNamesForRowCSV.Name = "chkScriptColumnNamesForRowCSV";
        this.chkScriptColumnNamesForRowCSV.Padding = new Padding(5, 0, 0, 0);
        this.chkScriptColumnNamesForRowCSV.Size = new Size(130, 17);
        this.chkScriptColumnNamesForRowCSV.TabIndex = 3;
        this.chkScriptColumnNamesForRowCSV.Text = "Script column names";
        this.chkScriptColumnNamesForRowCSV.UseVisualStyleBackColor = false;
        // 
        // chkScriptCellsToCSVWithIn
        // 
        this.chkScriptCellsToCSVWithIn.AutoSize = true;
        this.chkScriptCellsToCSVWithIn.BackColor = SystemColors.Control;
        this.chkScriptCellsToCSVWithIn.FlatAppearance.BorderColor = Color.Black;
        this.chkScriptCellsToCSVWithIn.ForeColor = SystemColors.ControlText;
        this.chkScriptCellsToCSVWithIn.Location = new Point(14, 42);
        this.chkScriptCellsToCSVWithIn.Name = "chkScriptCellsToCSVWithIn";
        this.chkScriptCellsToCSVWithIn.Padding = new Padding(5, 0, 0, 0);
        this.chkScriptCellsToCSVWithIn.Size = new Size(100, 17);
        this.chkScriptCellsToCSVWithIn.TabIndex = 4;
        this.chkScriptCellsToCSVWithIn.Text = "Script with IN";
        this.chkScriptCellsToCSVWithIn.UseVisualStyleBackColor = false;
        // 
        // lblScriptCellsToCSV
        // 
        this.lblScriptCellsToCSV.AutoSize = true;
        this.lblScriptCellsToCSV.Location = new Point(16, 19);
        this.lblScriptCellsToCSV.Name = "lblScriptCellsToCSV";
        this.lblScriptCellsToCSV.Size = new Size(54, 13);
        this.lblScriptCellsToCSV.TabIndex = 5;
        this.lblScriptCellsToCSV.Text = "Script as:";
        // 
        // cmbScriptCellsToCSV
        // 
        this.cmbScriptCellsToCSV.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cmbScriptCellsToCSV.FormattingEnabled = true;
        this.cmbScriptCellsToCSV.Items.AddRange(new object[] {
            "Column values",
            "Row values"});
        this.cmbScriptCellsToCSV.Location = new Point(80, 16);
        this.cmbScriptCellsToCSV.Name = "cmbScriptCellsToCSV";
        this.cmbScriptCellsToCSV.Size = new Size(150, 21);
        this.cmbScriptCellsToCSV.TabIndex = 2;
        this.cmbScriptCellsToCSV.SelectedIndexChanged += new EventHandler(this.cmbScriptCellsToCSV_SelectedIndexChanged);
        // 
        // grpGridScripting
        // 
        this.grpGridScripting.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.grpGridScripting.Controls.Add(this.lblPreview);
        this.grpGridScripting.Controls.Add(this.muGridPreview);
        this.grpGridScripting.Controls.Add(this.txtDataCellSuffix);
        this.grpGridScripting.Controls.Add(this.txtDataRowSuffix);
        this.grpGridScripting.Controls.Add(this.txtDataCellPrefix);
        this.grpGridScripting.Controls.Add(this.lblDataRow);
        this.grpGridScripting.Controls.Add(this.txtDataRowPrefix);
        this.grpGridScripting.Controls.Add(this.lblHeaderRowHint);
        this.grpGridScripting.Controls.Add(this.txtHeaderCellSuffix);
        this.grpGridScripting.Controls.Add(this.txtHeaderRowSuffix);
        this.grpGridScripting.Controls.Add(this.txtHeaderCellPrefix);
        this.grpGridScripting.Controls.Add(this.lblHeaderRow);
        this.grpGridScripting.Controls.Add(this.lblGridSuffix);
        this.grpGridScripting.Controls.Add(this.lblGridPrefix);
        this.grpGridScripting.Controls.Add(this.txtHeaderRowPrefix);
        this.grpGridScripting.Controls.Add(this.txtGridSuffix);
        this.grpGridScripting.Controls.Add(this.txtGridPrefix);
        this.grpGridScripting.Controls.Add(this.lblDataRowHint);
        this.grpGridScripting.Location = new Point(426, 88);
        this.grpGridScripting.Name = "grpGridScripting";
        this.grpGridScripting.Size = new Size(380, 362);
        this.grpGridScripting.TabIndex = 3;
        this.grpGridScripting.TabStop = false;
        this.grpGridScripting.Text = "CSV grid scripting";
        // 
        // lblPreview
        // 
        this.lblPreview.AutoSize = true;
        this.lblPreview.Location = new Point(7, 200);
        this.lblPreview.Name = "lblPreview";
        this.lblPreview.Size = new Size(48, 13);
        this.lblPreview.TabIndex = 30;
        this.lblPreview.Text = "Preview:";
        // 
        // muGridPreview
        // 
        this.muGridPreview.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.muGridPreview.BackColor = Color.White;
        this.muGridPreview.Font = new Font("Courier New", 8.25F);
        this.muGridPreview.Location = new Point(10, 216);
        this.muGridPreview.Multiline = true;
        this.muGridPreview.Name = "muGridPreview";
        this.muGridPreview.ReadOnly = true;
        this.muGridPreview.ScrollBars = ScrollBars.Vertical;
        this.muGridPreview.Size = new Size(360, 136);
        this.muGridPreview.TabIndex = 29;
        // 
        // txtDataCellSuffix
        // 
        this.txtDataCellSuffix.Location = new Point(161, 126);
        this.txtDataCellSuffix.Name = "txtDataCellSuffix";
        this.txtDataCellSuffix.Size = new Size(70, 20);
        this.txtDataCellSuffix.TabIndex = 25;
        this.txtDataCellSuffix.TextChanged += new EventHandler(this.txtGridPrefix_TextChanged);
        // 
        // txtDataRowSuffix
        // 
        this.txtDataRowSuffix.Location = new Point(237, 126);
        this.txtDataRowSuffix.Name = "txtDataRowSuffix";
        this.txtDataRowSuffix.Size = new Size(70, 20);
        this.txtDataRowSuffix.TabIndex = 26;
        this.txtDataRowSuffix.TextChanged += new EventHandler(this.txtGridPrefix_TextChanged);
        // 
        // txtDataCellPrefix
        // 
        this.txtDataCellPrefix.Location = new Point(85, 126);
        this.txtDataCellPrefix.Name = "txtDataCellPrefix";
        this.txtDataCellPrefix.Size = new Size(70, 20);
        this.txtDataCellPrefix.TabIndex = 24;
        this.txtDataCellPrefix.TextChanged += new EventHandler(this.txtGridPrefix_TextChanged);
        // 
        // lblDataRow
        // 
        this.lblDataRow.AutoSize = true;
        this.lblDataRow.Location = new Point(6, 110);
        this.lblDataRow.Name = "lblDataRow";
        this.lblDataRow.Size = new Size(56, 13);
        this.lblDataRow.TabIndex = 35;
        this.lblDataRow.Text = "Data row:";
        // 
        // txtDataRowPrefix
        // 
        this.txtDataRowPrefix.Location = new Point(9, 126);
        this.txtDataRowPrefix.Name = "txtDataRowPrefix";
        this.txtDataRowPrefix.Size = new Size(70, 20);
        this.txtDataRowPrefix.TabIndex = 23;
        this.txtDataRowPrefix.TextChanged += new EventHandler(this.txtGridPrefix_TextChanged);
        // 
        // lblHeaderRowHint
        // 
        this.lblHeaderRowHint.AutoSize = true;
        this.lblHeaderRowHint.Location = new Point(110, 66);
        this.lblHeaderRowHint.Name = "lblHeaderRowHint";
        this.lblHeaderRowHint.Size = new Size(230, 13);
        this.lblHeaderRowHint.TabIndex = 34;
        this.lblHeaderRowHint.Text = "row prefix, cell prefix, cell suffix, row suffix";
        // 
        // txtHeaderCellSuffix
        // 
        this.txtHeaderCellSuffix.Location = new Point(161, 82);
        this.txtHeaderCellSuffix.Name = "txtHeaderCellSuffix";
        this.txtHeaderCellSuffix.Size = new Size(70, 20);
        this.txtHeaderCellSuffix.TabIndex = 21;
        this.txtHeaderCellSuffix.TextChanged += new EventHandler(this.txtGridPrefix_TextChanged);
        // 
        // txtHeaderRowSuffix
        // 
        this.txtHeaderRowSuffix.Location = new Point(237, 82);
        this.txtHeaderRowSuffix.Name = "txtHeaderRowSuffix";
        this.txtHeaderRowSuffix.Size = new Size(70, 20);
        this.txtHeaderRowSuffix.TabIndex = 22;
        this.txtHeaderRowSuffix.TextChanged += new EventHandler(this.txtGridPrefix_TextChanged);
        // 
        // txtHeaderCellPrefix
        // 
        this.txtHeaderCellPrefix.Location = new Point(85, 82);
        this.txtHeaderCellPrefix.Name = "txtHeaderCellPrefix";
        this.txtHeaderCellPrefix.Size = new Size(70, 20);
        this.txtHeaderCellPrefix.TabIndex = 20;
        this.txtHeaderCellPrefix.TextChanged += new EventHandler(this.txtGridPrefix_TextChanged);
        // 
        // lblHeaderRow
        // 
        this.lblHeaderRow.AutoSize = true;
        this.lblHeaderRow.Location = new Point(6, 66);
        this.lblHeaderRow.Name = "lblHeaderRow";
        this.lblHeaderRow.Size = new Size(67, 13);
        this.lblHeaderRow.TabIndex = 33;
        this.lblHeaderRow.Text = "Header row:";
        // 
        // lblGridSuffix
        // 
        this.lblGridSuffix.AutoSize = true;
        this.lblGridSuffix.Location = new Point(7, 154);
        this.lblGridSuffix.Name = "lblGridSuffix";
        this.lblGridSuffix.Size = new Size(60, 13);
        this.lblGridSuffix.TabIndex = 36;
        this.lblGridSuffix.Text = "Grid suffix:";
        // 
        // lblGridPrefix
        // 
        this.lblGridPrefix.AutoSize = true;
        this.lblGridPrefix.Location = new Point(6, 22);
        this.lblGridPrefix.Name = "lblGridPrefix";
        this.lblGridPrefix.Size = new Size(60, 13);
        this.lblGridPrefix.TabIndex = 32;
        this.lblGridPrefix.Text = "Grid prefix:";
        // 
        // txtHeaderRowPrefix
        // 
        this.txtHeaderRowPrefix.Location = new Point(9, 82);
        this.txtHeaderRowPrefix.Name = "txtHeaderRowPrefix";
        this.txtHeaderRowPrefix.Size = new Size(70, 20);
        this.txtHeaderRowPrefix.TabIndex = 19;
        this.txtHeaderRowPrefix.TextChanged += new EventHandler(this.txtGridPrefix_TextChanged);
        // 
        // txtGridSuffix
        // 
        this.txtGridSuffix.Location = new Point(10, 170);
        this.txtGridSuffix.Name = "txtGridSuffix";
        this.txtGridSuffix.Size = new Size(150, 20);
        this.txtGridSuffix.TabIndex = 27;
        this.txtGridSuffix.TextChanged += new EventHandler(this.txtGridPrefix_TextChanged);
        // 
        // txtGridPrefix
        // 
        this.txtGridPrefix.Location = new Point(9, 38);
        this.txtGridPrefix.Name = "txtGridPrefix";
        this.txtGridPrefix.Size = new Size(360, 20);
        this.txtGridPrefix.TabIndex = 18;
        this.txtGridPrefix.TextChanged += new EventHandler(this.txtGridPrefix_TextChanged);
        // 
        // lblDataRowHint
        // 
        this.lblDataRowHint.AutoSize = true;
        this.lblDataRowHint.Location = new Point(110, 110);
        this.lblDataRowHint.Name = "lblDataRowHint";
        this.lblDataRowHint.Size = new Size(230, 13);
        this.lblDataRowHint.TabIndex = 37;
        this.lblDataRowHint.Text = "row prefix, cell prefix, cell suffix, row suffix";
        // 
        // chkAddTruncate
        // 
        this.chkAddTruncate.AutoSize = true;
        this.chkAddTruncate.Location = new Point(16, 330);
        this.chkAddTruncate.Name = "chkAddTruncate";
        this.chkAddTruncate.Size = new Size(180, 17);
        this.chkAddTruncate.TabIndex = 18;
        this.chkAddTruncate.Text = "Add TRUNCATE TABLE statement";
        this.chkAddTruncate.UseVisualStyleBackColor = true;
        // 
        // InsertStatementsOptionsForm
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(818, 500);
        this.Controls.Add(this.grpGridScripting);
        this.Controls.Add(this.grpScriptCells);
        this.Controls.Add(this.grpOptions);
        this.Controls.Add(this.grpResults);
        this.Controls.Add(this.chkEnabled);
        this.Name = "InsertStatementsOptionsForm";
        this.Text = "Insert Statements Options";
        this.Controls.SetChildIndex(this.chkEnabled, 0);
        this.Controls.SetChildIndex(this.grpResults, 0);
        this.Controls.SetChildIndex(this.grpOptions, 0);
        this.Controls.SetChildIndex(this.grpScriptCells, 0);
        this.Controls.SetChildIndex(this.grpGridScripting, 0);
        this.grpResults.ResumeLayout(false);
        this.grpResults.PerformLayout();
        this.grpOptions.ResumeLayout(false);
        this.grpOptions.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numMaxBinarySize)).EndInit();
        this.grpScriptCells.ResumeLayout(false);
        this.grpScriptCells.PerformLayout();
        this.grpGridScripting.ResumeLayout(false);
        this.grpGridScripting.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion Designer
}
