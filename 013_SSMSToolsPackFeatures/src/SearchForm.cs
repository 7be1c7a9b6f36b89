/*
 * Implements a form that searches saved files in a date range for plain text or a regular
 * expression, with an optional duration filter. StartBackgroundSearch checks the input, builds a
 * SearchArguments from the controls and passes it to bw.RunWorkerAsync. BgWorkThreadDoWork then
 * runs three phases in order (.execplan files, .txt history files, then tab content), and each
 * phase stores its output in that same argument object. The regex field is set when a search
 * starts and is reused by the highlighting code, so no text is highlighted before the first
 * search. The date pickers keep From no later than To, and closing the form saves the duration
 * filter settings and calls bw.CancelAsync.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SSMSToolsPackFeatures.SqlHistory;

internal sealed partial class SearchForm : Form
{
    string fileQueries;
    string filePlans;
    string fileTabs;
    FileSearcher searcher;
    Triple bw;
    Regex regex;

    /// <summary>
    /// Holds designer components; Dispose releases it only when it is non-null.
    /// </summary>
    private IContainer components = null;
    private Panel panelBottom;
    private Panel panelTop;
    private TextBox tbSearch;
    private Button buttonCancel;
    private Button buttonSearch;
    private DateTimePicker dTPPeriodTo;
    private DateTimePicker dTPPeriodFrom;
    private Label labelPeriodSeparator;
    private LinkLabel linkLabel;
    private Label labelSearch;
    private CheckBox checkBoxRegExp;
    private TabControl tabControl2;
    private TabPage tabSearchResults;
    private SplitContainer splitContainer1;
    private DataGridView dataGridViewSearchResult;
    private RichTextBox richTextBoxQuery;
    private TabPage tabLogMatches;
    private SplitContainer splitContainer2;
    private DataGridView dataGridViewLogMatches;
    private DataGridViewTextBoxColumn columnFileName;
    private RichTextBox richTextBoxLogEntry;
    private TabPage tabRegexSearch;
    private RegexSearchView regexSearchView;
    private Label labelLastSearch;
    private Button buttonClearCache;
    private ComboBox comboBoxFilterUnit;
    private NumericUpDown numFilterValue;
    private ComboBox comboBoxFilterType;
    private CheckBox checkBoxFilterDuration;
    private Panel panelFilterType;
    private Panel panelFilterUnit;

    /// <summary>
    /// Builds one string per table entry, most of them followed by a newline and a common tail, and
    /// returns one of them at random. It is used both as the label text shown during a search and
    /// as the message for the form opened by buttonClearCache.
    /// </summary>
    string GetQueryDurationFilterString()
    {
        int rand = 0;
        string qdur = string.Empty;
        string tail = Environment.NewLine + StringTable.GetString(2222);

        string[] v = new string[] {
            StringTable.GetString(2255) + tail,
            StringTable.GetString(2239),
            StringTable.GetString(2153) + tail,
            StringTable.GetString(2160) + tail,
            StringTable.GetString(2128) + tail,
            StringTable.GetString(2060) + tail,
            StringTable.GetString(2065) + tail,
            StringTable.GetString(3021) + tail,
            StringTable.GetString(2986) + tail,
            StringTable.GetString(2947) + tail,
            StringTable.GetString(2918) + tail,
            StringTable.GetString(2894) + tail,
            StringTable.GetString(2858) + tail,
            StringTable.GetString(2824) + tail,
            StringTable.GetString(2832) + tail,
            StringTable.GetString(2802) + tail,
            StringTable.GetString(2720) + tail,
            StringTable.GetString(2697) + tail,
            StringTable.GetString(2677) + tail,
            StringTable.GetString(2626) + tail,
            StringTable.GetString(2592) + tail,
            StringTable.GetString(1517) + DateTime.Now.ToString() + StringTable.GetString(1488) + tail,
            StringTable.GetString(1490) + tail,
            StringTable.GetString(1456) + tail,
            StringTable.GetString(1437) + tail,
            StringTable.GetString(1386) + tail,
            StringTable.GetString(1344) + tail,
            StringTable.GetString(1360) + tail,
            StringTable.GetString(1289) + tail,
            StringTable.GetString(1253) + tail,
            StringTable.GetString(1268) + tail,
            StringTable.GetString(1163) + tail,
            StringTable.GetString(1100) + tail,
            StringTable.GetString(1107) + tail,
            StringTable.GetString(1050) + tail,
            StringTable.GetString(1988) + tail,
            StringTable.GetString(1937) + tail,
            StringTable.GetString(1910) + tail };

        // The Random seed is the current millisecond (0 to 999), so two calls in the same
        // millisecond return the same entry; Next's upper bound is exclusive, so every index of v
        // can be picked.
        DateTime b = DateTime.Now;
        rand = new Random(b.Millisecond).Next(0, v.Length);
        qdur = v[rand];

        return qdur;
    }

    /// <summary>
    /// Carries the search inputs to the worker and collects its outputs; the worker's phases
    /// overwrite Results and FilePaths in place.
    /// </summary>
    private class SearchArguments
    {
        public DateTime From;
        public DateTime To;
        public Regex Pattern;
        public int DurationOperator;
        public int DurationValue;
        public DataTable Results;
        public IList<string> FilePaths;
        public IList<string> TabPaths;
    }

    /// <summary>
    /// Handles the Click event of the buttonSearch control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void buttonSearch_Click(object sender, EventArgs e)
    {
        //Check condition
        if (dTPPeriodFrom.Value > dTPPeriodTo.Value)
        {
            MessageBox.Show("Invalid period." + Environment.NewLine + "Start can not exceed finish.", "Warning!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            dTPPeriodFrom.Focus();
            return;
        }

        //Call method
        StartBackgroundSearch();
    }

    /// <summary>
    /// Ignores the request while bw reports IsBusy, so pressing Enter repeatedly cannot start
    /// overlapping searches.
    /// </summary>
    private void StartBackgroundSearch()
    {
        SearchArguments arg;
        if (bw.IsBusy) return;

        //Prepare regex
        try
        {
            // Without the RegExp box the text is escaped, so "a.b" matches only the literal three
            // characters; both modes ignore case.
            if (checkBoxRegExp.Checked)
                regex = new Regex(tbSearch.Text, RegexOptions.IgnoreCase);
            else
                regex = new Regex(Regex.Escape(tbSearch.Text), RegexOptions.IgnoreCase);
        }
        catch (ArgumentException ex)
        {
            // An invalid pattern raises ArgumentException; its message is shown and the search
            // does not start.
            MessageBox.Show(ex.Message, "Warning!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            tbSearch.Focus();
            return;
        }

        // While a search runs, the fill-docked label takes the place of the hidden tab control.
        labelLastSearch.Text = GetQueryDurationFilterString();
        labelLastSearch.Visible = true;
        tabControl2.Visible = false;
        buttonSearch.Enabled = false;
        buttonCancel.Enabled = true;
        regexSearchView.ClearContents();

        //Reset fields
        this.dataGridViewLogMatches.Rows.Clear();
        // Clearing the old results here means a cancelled search never shows rows from the
        // previous run.
        this.dataGridViewSearchResult.DataSource = null;

        //Reset bindings
        this.richTextBoxQuery.DataBindings.Clear();
        this.richTextBoxQuery.Text = "";
        this.richTextBoxLogEntry.Text = "";
        tabControl2.SelectedTab = tabSearchResults;

        // Every collection starts empty, so any phase skipped by cancellation leaves an empty
        // result instead of null.
        arg = new SearchArguments();
        arg.From = this.dTPPeriodFrom.Value;
        arg.To = this.dTPPeriodTo.Value;

        arg.Pattern = regex;
        // With the filter unchecked, the operator comes from a table value and the dropdown's
        // index is ignored.
        if (this.checkBoxFilterDuration.Checked)
            arg.DurationOperator = this.comboBoxFilterType.SelectedIndex;
        else
            arg.DurationOperator = ArrayDataAccess.GetIntElement(207);
        // Unit index 0 multiplies by 60,000 and index 1 by 1,000; any other index uses the number
        // as entered. For example, 5 with index 0 gives 300000.
        int step = comboBoxFilterUnit.SelectedIndex;
        if (step == 0)
            arg.DurationValue = Convert.ToInt32(this.numFilterValue.Value) * 1000 * 60;
        else if (step == 1)
            arg.DurationValue = Convert.ToInt32(this.numFilterValue.Value) * 1000;
        else arg.DurationValue = Convert.ToInt32(this.numFilterValue.Value);

        arg.Results = new DataTable();
        arg.FilePaths = new List<string>();
        arg.TabPaths = new List<string>();
        bw.RunWorkerAsync(arg);
    }

    /// <summary>
    /// Handles the CheckedChanged event of the checkBoxFilterDuration control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void checkBoxFilterDuration_CheckedChanged(object sender, EventArgs e)
    {
        // The operator, value and unit controls are enabled or disabled together, following the
        // check box.
        bool state = (sender as CheckBox).Checked;
        this.comboBoxFilterType.Enabled = state;
        this.numFilterValue.Enabled = state;
        this.comboBoxFilterUnit.Enabled = state;
    }

    /// <summary>
    /// Checks for cancellation between phases and still sets e.Result to the argument, so the
    /// partial results reach whatever consumes the result.
    /// </summary>
    private void BgWorkThreadDoWork(object sender, DoWorkEventArgs e)
    {
        SearchArguments argument = e.Argument as SearchArguments;
        FindMathes(argument);
        if (bw.CancellationPending)
        {
            e.Result = argument;
            return;
        }
        FindMathesInHistoryLog(argument);
        if (bw.CancellationPending)
        {
            e.Result = argument;
            return;
        }
        FindMathesInTabContent(argument);
        e.Result = argument;
    }

    private void FindMathes(SearchArguments argument)
    {
        if (bw.CancellationPending)
        {
            return;
        }

        // Lists the .execplan files dated between From and To under the main save path, then has
        // searcher build the result table from them.
        IList<string> files = searcher.GetFilesBetween(
            argument.From,
            argument.To,
            ActionLoggerSettings.Settings.FileSaveMainPath, ".execplan"
            );

        // Checked again after listing the files, because the listing can take time before
        // BuildTable starts.
        if (bw.CancellationPending)
        {
            return;
        }

        argument.Results = searcher.BuildTable(
            files.ToArray(),
            argument.Pattern,
            argument.DurationOperator,
            argument.DurationValue,
            bw
            );
    }

    private void FindMathesInHistoryLog(SearchArguments argument)
    {
        if (bw.CancellationPending)
        {
            return;
        }

        //List of files
        IList<string> files = searcher.GetFilesBetween(
            argument.From,
            argument.To,
            ActionLoggerSettings.Settings.TabContentSaveMainPath, ".txt"
            );

        if (bw.CancellationPending)
        {
            return;
        }

        // Replaces FilePaths with the .txt files that FilterLines keeps for the pattern.
        argument.FilePaths = searcher.FilterLines(files, argument.Pattern, bw);
    }

    /// <summary>
    /// Colours every cell in the result grid whose text matches the given pattern.
    /// </summary>
    private void HighlightMatchesInList(Regex regex)
    {
        foreach (DataGridViewRow row in this.dataGridViewSearchResult.Rows)
        {
            foreach (DataGridViewCell cell in row.Cells)
            {
                if (regex.IsMatch(cell.Value.ToString()))
                {
                    cell.Style.ForeColor = Color.DarkRed;
                    cell.Style.BackColor = Color.WhiteSmoke;
                }
            }
        }
    }

    /// <summary>
    /// Does nothing when no search is running or a cancel has already been requested.
    /// </summary>
    private void buttonCancel_Click(object sender, EventArgs e)
    {
        //Check thread condition
        if (!bw.IsBusy)
        {
            return;
        }

        //Check command condition
        if (bw.CancellationPending)
        {
            return;
        }


        //Cancel work
        this.bw.CancelAsync();
    }

    private void dataGridViewSearchResult_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
        DataGridView dataGridView=(DataGridView)sender;
        DataGridViewCell cell;
        // Column 2 values are read as milliseconds; 90061000 gives the tooltip "01:01:01:01"
        // (days, hours, minutes, seconds). Values that are not double get no tooltip.
        if (e.ColumnIndex == 2)
        {
            cell = dataGridView[e.ColumnIndex, e.RowIndex];
            if (!(cell.Value is double))
            {
                return;
            }
            TimeSpan wtime = TimeSpan.FromMilliseconds(Convert.ToDouble(cell.Value));
            cell.ToolTipText = wtime.ToString(@"dd\:hh\:mm\:ss");
            return;
        }
        // Only text longer than 300 characters is replaced: its tabs become spaces and it is cut
        // to 300 characters followed by " ...".
        if (e.ColumnIndex == 0)
        {
            string txt = (e.Value.ToString()).Replace('\t', ' ');
            if (txt.Length > 300)
            {
                e.Value = string.Concat(txt.Substring(0, 300), " ...");
                e.FormattingApplied = true;
            }
        }
    }

    private void buttonClearCache_Click(object sender, EventArgs e)
    {
        using (MessageForm messageForm = new MessageForm(GetQueryDurationFilterString()))
        {
            messageForm.ShowDialog();
        }
    }

    private void tbSearch_KeyUp(object sender, KeyEventArgs e)
    {
        // Enter in the search box, or in either date picker below, starts a search without going
        // through the date check in buttonSearch_Click.
        if (e.KeyData == Keys.Enter || e.KeyData == Keys.Return)
        {
            this.StartBackgroundSearch();
        }
    }

    private void dTPPeriodFrom_KeyUp(object sender, KeyEventArgs e)
    {
        if (e.KeyData == Keys.Enter || e.KeyData == Keys.Return)
        {
            this.StartBackgroundSearch();
        }
    }

    private void dTPPeriodTo_KeyUp(object sender, KeyEventArgs e)
    {
        if (e.KeyData == Keys.Enter || e.KeyData == Keys.Return)
        {
            this.StartBackgroundSearch();
        }
    }

    private void dataGridViewLogMatches_CellEnter(object sender, DataGridViewCellEventArgs e)
    {
        // A negative row index means the column header, which has no file to show.
        if (e.RowIndex < 0) return;
        DataGridView dgv = sender as DataGridView;
        dgv.EndEdit();
        // Column 0 holds a file path; the whole file is loaded into the viewer and then
        // highlighted.
        this.richTextBoxLogEntry.Text = System.IO.File.ReadAllText((dgv[0, e.RowIndex].Value.ToString()));
        this.UpdateTabAreaWithDgvLogContent(this.richTextBoxLogEntry);
    }

    private void richTextBoxQuery_TextChanged(object sender, EventArgs e)
    {
        this.UpdateTabAreaWithDgvLogContent(sender as RichTextBox);
    }
    
    /// <summary>
    /// First paints the whole text black on white to drop old highlights, then marks each match. It
    /// returns at once if no search has built regex yet.
    /// </summary>
    private void UpdateTabAreaWithDgvLogContent(RichTextBox rtb)
    {
        //Check condition
        if (regex == null) return;

        rtb.SelectAll();
        rtb.SelectionBackColor = Color.White;
        rtb.SelectionColor = Color.Black;

        foreach (Match match in regex.Matches(rtb.Text))
        {
            rtb.Select(match.Index, match.Length);
            rtb.SelectionBackColor = Color.DarkRed;
            rtb.SelectionColor = Color.WhiteSmoke;

        }
        // Collapses the selection to the start and resets its colours so later text does not take
        // on the highlight.
        rtb.Select(0, 0);
        rtb.SelectionBackColor = Color.White;
        rtb.SelectionColor = Color.Black;
    }

    private void SearchForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Saved as "type,value,unit", for example "1,30,2", where type and unit are dropdown
        // indexes.
        string p = 
            string.Format("{0},{1},{2}", 
            this.comboBoxFilterType.SelectedIndex,
            Convert.ToInt32(this.numFilterValue.Value), 
            this.comboBoxFilterUnit.SelectedIndex);

        ActionLoggerSettings.Settings.QueryDurationFilterValues = p;
        this.bw.CancelAsync();
    }

    /// <summary>
    /// The grid's own sorting has already turned the order when the click event comes, so the
    /// column is sorted in the direction the grid now shows.
    /// </summary>
    private void dataGridViewSearchResult_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
    {
        DataGridView dataGridView = sender as DataGridView;
        if (dataGridView.SortOrder == SortOrder.Ascending)
            dataGridView.Sort(this.dataGridViewSearchResult.Columns[e.ColumnIndex], ListSortDirection.Ascending);
        else
            dataGridView.Sort(this.dataGridViewSearchResult.Columns[e.ColumnIndex], ListSortDirection.Descending);
    }

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        // Escape closes the form; returning true marks the key as handled so it is not processed
        // further.
        if (keyData == Keys.Escape)
        {
            this.Close();
            return true;
        }
        return base.ProcessCmdKey(ref msg, keyData);
    }

    /// <summary>
    /// If From is moved past To, To is moved up to match, so the range never inverts.
    /// </summary>
    private void dTPPeriodFrom_Leave(object sender, EventArgs e)
    {
        DateTimePicker picker = (DateTimePicker)sender;
        if (picker.Value > dTPPeriodTo.Value)
        {
            dTPPeriodTo.Value = picker.Value;
        }
    }

    /// <summary>
    /// If To is moved before From, From is moved back to match.
    /// </summary>
    private void dTPPeriodTo_Leave(object sender, EventArgs e)
    {
        DateTimePicker picker = (DateTimePicker)sender;
        if (picker.Value < dTPPeriodFrom.Value)
        {
            dTPPeriodFrom.Value = picker.Value;
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the control tree with layout suspended and resumes it at the end. The filter value
    /// and both filter dropdowns start disabled to match the unchecked filter box, both pickers
    /// start on the same date, and labelLastSearch starts hidden behind the fill-docked tab
    /// control.
    /// </summary>
    private void InitializeComponent()
    {
        DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
        this.panelBottom = new Panel();
        this.panelTop = new Panel();
        this.numFilterValue = new NumericUpDown();
        this.panelFilterType = new Panel();
        this.comboBoxFilterType = new ComboBox();
        this.panelFilterUnit = new Panel();
        this.comboBoxFilterUnit = new ComboBox();
        this.checkBoxFilterDuration = new CheckBox();
        this.buttonClearCache = new Button();
        this.tbSearch = new TextBox();
        this.buttonCancel = new Button();
        this.buttonSearch = new Button();
        this.dTPPeriodTo = new DateTimePicker();
        this.dTPPeriodFrom = new DateTimePicker();
        this.labelPeriodSeparator = new Label();
        this.linkLabel = new LinkLabel();
        this.labelSearch = new Label();
        this.checkBoxRegExp = new CheckBox();
        this.tabControl2 = new TabControl();
        this.tabSearchResults = new TabPage();
        this.splitContainer1 = new SplitContainer();
        this.dataGridViewSearchResult = new DataGridView();
        this.richTextBoxQuery = new RichTextBox();
        this.tabLogMatches = new TabPage();
        this.splitContainer2 = new SplitContainer();
        this.dataGridViewLogMatches = new DataGridView();
        this.columnFileName = new DataGridViewTextBoxColumn();
        this.richTextBoxLogEntry = new RichTextBox();
        this.tabRegexSearch = new TabPage();
        this.regexSearchView = new RegexSearchView();
        this.labelLastSearch = new Label();
        this.panelTop.SuspendLayout();
        ((ISupportInitialize)(this.numFilterValue)).BeginInit();
        this.panelFilterType.SuspendLayout();
        this.panelFilterUnit.SuspendLayout();
        this.tabControl2.SuspendLayout();
        this.tabSearchResults.SuspendLayout();
        ((ISupportInitialize)(this.splitContainer1)).BeginInit();
        this.splitContainer1.Panel1.SuspendLayout();
        this.splitContainer1.Panel2.SuspendLayout();
        this.splitContainer1.SuspendLayout();
        ((ISupportInitialize)(this.dataGridViewSearchResult)).BeginInit();
        this.tabLogMatches.SuspendLayout();
        ((ISupportInitialize)(this.splitContainer2)).BeginInit();
        this.splitContainer2.Panel1.SuspendLayout();
        this.splitContainer2.Panel2.SuspendLayout();
        this.splitContainer2.SuspendLayout();
        ((ISupportInitialize)(this.dataGridViewLogMatches)).BeginInit();
        this.tabRegexSearch.SuspendLayout();
        this.SuspendLayout();
        // 
        // panelBottom
        // 
        this.panelBottom.BackColor = Color.FromArgb(0, ArrayDataAccess.GetIntElement(127), ArrayDataAccess.GetIntElement(128));
        this.panelBottom.Dock = DockStyle.Bottom;
        this.panelBottom.Location = new Point(0, ArrayDataAccess.GetIntElement(289));
        this.panelBottom.Margin = new Padding(2);
        this.panelBottom.Name = StringTable.GetString(381);
        this.panelBottom.Size = new Size(ArrayDataAccess.GetIntElement(290), 5);
        this.panelBottom.TabIndex = ArrayDataAccess.GetIntElement(291);
        // 
        // panelTop
        // 
        this.panelTop.Controls.Add(this.numFilterValue);
        this.panelTop.Controls.Add(this.panelFilterType);
        this.panelTop.Controls.Add(this.panelFilterUnit);
        this.panelTop.Controls.Add(this.checkBoxFilterDuration);
        this.panelTop.Controls.Add(this.buttonClearCache);
        this.panelTop.Controls.Add(this.tbSearch);
        this.panelTop.Controls.Add(this.buttonCancel);
        this.panelTop.Controls.Add(this.buttonSearch);
        this.panelTop.Controls.Add(this.dTPPeriodTo);
        this.panelTop.Controls.Add(this.dTPPeriodFrom);
        this.panelTop.Controls.Add(this.labelPeriodSeparator);
        this.panelTop.Controls.Add(this.linkLabel);
        this.panelTop.Controls.Add(this.labelSearch);
        this.panelTop.Controls.Add(this.checkBoxRegExp);
        this.panelTop.Dock = DockStyle.Top;
        this.panelTop.Location = new Point(0, 0);
        this.panelTop.Name = StringTable.GetString(378);
        this.panelTop.Size = new Size(ArrayDataAccess.GetIntElement(290), ArrayDataAccess.GetIntElement(69));
        this.panelTop.TabIndex = ArrayDataAccess.GetIntElement(38);
        // 
        // numFilterValue
        // 
        this.numFilterValue.Enabled = false;
        this.numFilterValue.Location = new Point(ArrayDataAccess.GetIntElement(292), 38);
        this.numFilterValue.Maximum = new decimal(new int[] { ArrayDataAccess.GetIntElement(293), 0, 0, 0 });
        this.numFilterValue.Name = StringTable.GetString(371);
        this.numFilterValue.Size = new Size(ArrayDataAccess.GetIntElement(294), 20);
        this.numFilterValue.TabIndex = 6;
        this.numFilterValue.TextAlign = HorizontalAlignment.Center;
        this.numFilterValue.Value = new decimal(new int[] { ArrayDataAccess.GetIntElement(293), 0, 0, 0 });
        // 
        // panelFilterType
        // 
        this.panelFilterType.BorderStyle = BorderStyle.FixedSingle;
        this.panelFilterType.Controls.Add(this.comboBoxFilterType);
        this.panelFilterType.Location = new Point(ArrayDataAccess.GetIntElement(295), 38);
        this.panelFilterType.Name = StringTable.GetString(322);
        this.panelFilterType.Size = new Size(ArrayDataAccess.GetIntElement(211), 20);
        this.panelFilterType.TabIndex = ArrayDataAccess.GetIntElement(98);
        // 
        // comboBoxFilterType
        // 
        this.comboBoxFilterType.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.comboBoxFilterType.BackColor = Color.White;
        this.comboBoxFilterType.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboBoxFilterType.Enabled = false;
        this.comboBoxFilterType.FormattingEnabled = true;
        this.comboBoxFilterType.Items.AddRange(new object[] {
            StringTable.GetString(347),
            StringTable.GetString(300),
            StringTable.GetString(289)});
        this.comboBoxFilterType.Location = new Point(-1, -1);
        this.comboBoxFilterType.Name = StringTable.GetString(314);
        this.comboBoxFilterType.Size = new Size(ArrayDataAccess.GetIntElement(211), 21);
        this.comboBoxFilterType.TabIndex = 5;
        // 
        // panelFilterUnit
        // 
        this.panelFilterUnit.BorderStyle = BorderStyle.FixedSingle;
        this.panelFilterUnit.Controls.Add(this.comboBoxFilterUnit);
        this.panelFilterUnit.Location = new Point(ArrayDataAccess.GetIntElement(296), 38);
        this.panelFilterUnit.Name = StringTable.GetString(262);
        this.panelFilterUnit.Size = new Size(ArrayDataAccess.GetIntElement(126), 20);
        this.panelFilterUnit.TabIndex = ArrayDataAccess.GetIntElement(96);
        // 
        // comboBoxFilterUnit
        // 
        this.comboBoxFilterUnit.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.comboBoxFilterUnit.BackColor = Color.White;
        this.comboBoxFilterUnit.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboBoxFilterUnit.Enabled = false;
        this.comboBoxFilterUnit.FormattingEnabled = true;
        this.comboBoxFilterUnit.Items.AddRange(new object[] {
            StringTable.GetString(287),
            StringTable.GetString(283),
            StringTable.GetString(277)});
        this.comboBoxFilterUnit.Location = new Point(-1, -1);
        this.comboBoxFilterUnit.Name = StringTable.GetString(278);
        this.comboBoxFilterUnit.Size = new Size(ArrayDataAccess.GetIntElement(126), 21);
        this.comboBoxFilterUnit.TabIndex = 7;
        // 
        // checkBoxFilterDuration
        // 
        this.checkBoxFilterDuration.AutoSize = true;
        this.checkBoxFilterDuration.Location = new Point(ArrayDataAccess.GetIntElement(295), 16);
        this.checkBoxFilterDuration.Name = StringTable.GetString(230);
        this.checkBoxFilterDuration.Size = new Size(ArrayDataAccess.GetIntElement(97), 17);
        this.checkBoxFilterDuration.TabIndex = 4;
        this.checkBoxFilterDuration.Text = StringTable.GetString(206);
        this.checkBoxFilterDuration.UseVisualStyleBackColor = true;
        this.checkBoxFilterDuration.CheckedChanged += new EventHandler(this.checkBoxFilterDuration_CheckedChanged);
        // 
        // buttonClearCache
        // 
        this.buttonClearCache.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.buttonClearCache.BackColor = SystemColors.Control;
        this.buttonClearCache.BackgroundImageLayout = ImageLayout.Center;
        this.buttonClearCache.Location = new Point(ArrayDataAccess.GetIntElement(297), 12);
        this.buttonClearCache.Name = StringTable.GetString(173);
        this.buttonClearCache.Size = new Size(ArrayDataAccess.GetIntElement(180), ArrayDataAccess.GetIntElement(219));
        this.buttonClearCache.TabIndex = ArrayDataAccess.GetIntElement(70);
        this.buttonClearCache.Text = StringTable.GetString(162);
        this.buttonClearCache.UseVisualStyleBackColor = false;
        this.buttonClearCache.Click += new EventHandler(this.buttonClearCache_Click);
        // 
        // tbSearch
        // 
        this.tbSearch.Location = new Point(12, 38);
        this.tbSearch.Name = StringTable.GetString(176);
        this.tbSearch.Size = new Size(ArrayDataAccess.GetIntElement(298), 20);
        this.tbSearch.TabIndex = 0;
        this.tbSearch.KeyUp += new KeyEventHandler(this.tbSearch_KeyUp);
        // 
        // buttonCancel
        // 
        this.buttonCancel.BackColor = SystemColors.Control;
        this.buttonCancel.BackgroundImageLayout = ImageLayout.None;
        this.buttonCancel.Enabled = false;
        this.buttonCancel.Location = new Point(ArrayDataAccess.GetIntElement(299), 15);
        this.buttonCancel.Name = StringTable.GetString(134);
        this.buttonCancel.Size = new Size(ArrayDataAccess.GetIntElement(148), ArrayDataAccess.GetIntElement(199));
        this.buttonCancel.TabIndex = ArrayDataAccess.GetIntElement(243);
        this.buttonCancel.Text = StringTable.GetString(152);
        this.buttonCancel.UseVisualStyleBackColor = false;
        this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
        // 
        // buttonSearch
        // 
        this.buttonSearch.BackColor = SystemColors.Control;
        this.buttonSearch.BackgroundImageLayout = ImageLayout.Center;
        this.buttonSearch.Location = new Point(ArrayDataAccess.GetIntElement(300), 12);
        this.buttonSearch.Name = StringTable.GetString(145);
        this.buttonSearch.Size = new Size(ArrayDataAccess.GetIntElement(148), ArrayDataAccess.GetIntElement(240));
        this.buttonSearch.TabIndex = 8;
        this.buttonSearch.Text = StringTable.GetString(107);
        this.buttonSearch.UseVisualStyleBackColor = false;
        this.buttonSearch.Click += new EventHandler(this.buttonSearch_Click);
        // 
        // dTPPeriodTo
        // 
        this.dTPPeriodTo.CustomFormat = StringTable.GetString(96);
        this.dTPPeriodTo.Format = DateTimePickerFormat.Custom;
        this.dTPPeriodTo.Location = new Point(ArrayDataAccess.GetIntElement(75), 12);
        this.dTPPeriodTo.Name = StringTable.GetString(117);
        this.dTPPeriodTo.Size = new Size(ArrayDataAccess.GetIntElement(77), 20);
        this.dTPPeriodTo.TabIndex = 2;
        this.dTPPeriodTo.Value = new DateTime(ArrayDataAccess.GetIntElement(301), 12, 31, 0, 0, 0, 0);
        this.dTPPeriodTo.KeyUp += new KeyEventHandler(this.dTPPeriodTo_KeyUp);
        this.dTPPeriodTo.Leave += new EventHandler(this.dTPPeriodTo_Leave);
        // 
        // dTPPeriodFrom
        // 
        this.dTPPeriodFrom.CustomFormat = StringTable.GetString(96);
        this.dTPPeriodFrom.Format = DateTimePickerFormat.Custom;
        this.dTPPeriodFrom.Location = new Point(12, 12);
        this.dTPPeriodFrom.Name = StringTable.GetString(115);
        this.dTPPeriodFrom.Size = new Size(ArrayDataAccess.GetIntElement(77), 20);
        this.dTPPeriodFrom.TabIndex = 1;
        this.dTPPeriodFrom.Value = new DateTime(ArrayDataAccess.GetIntElement(301), 12, 31, 0, 0, 0, 0);
        this.dTPPeriodFrom.KeyUp += new KeyEventHandler(this.dTPPeriodFrom_KeyUp);
        this.dTPPeriodFrom.Leave += new EventHandler(this.dTPPeriodFrom_Leave);
        // 
        // labelPeriodSeparator
        // 
        this.labelPeriodSeparator.Font = new Font(StringTable.GetString(75), ArrayDataAccess.GetFloatElement(13), FontStyle.Bold, GraphicsUnit.Point, ((byte)(ArrayDataAccess.GetIntElement(60))));
        this.labelPeriodSeparator.Location = new Point(ArrayDataAccess.GetIntElement(138), 12);
        this.labelPeriodSeparator.Name = StringTable.GetString(86);
        this.labelPeriodSeparator.Size = new Size(12, 16);
        this.labelPeriodSeparator.TabIndex = ArrayDataAccess.GetIntElement(79);
        this.labelPeriodSeparator.Text = StringTable.GetString(47);
        this.labelPeriodSeparator.TextAlign = ContentAlignment.MiddleCenter;
        // 
        // linkLabel
        // 
        this.linkLabel.ActiveLinkColor = SystemColors.ControlText;
        this.linkLabel.AutoSize = true;
        this.linkLabel.Font = new Font(StringTable.GetString(75), ArrayDataAccess.GetFloatElement(6), FontStyle.Bold);
        this.linkLabel.LinkArea = new LinkArea(0, ArrayDataAccess.GetIntElement(66));
        this.linkLabel.LinkColor = SystemColors.ControlText;
        this.linkLabel.Location = new Point(ArrayDataAccess.GetIntElement(302), ArrayDataAccess.GetIntElement(71));
        this.linkLabel.Name = StringTable.GetString(41);
        this.linkLabel.Size = new Size(ArrayDataAccess.GetIntElement(49), 17);
        this.linkLabel.TabIndex = 10;
        this.linkLabel.TabStop = true;
        this.linkLabel.Text = StringTable.GetString(61);
        this.linkLabel.UseCompatibleTextRendering = true;
        this.linkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
        // 
        // labelSearch
        // 
        this.labelSearch.AutoSize = true;
        this.labelSearch.Location = new Point(ArrayDataAccess.GetIntElement(303), 18);
        this.labelSearch.Name = StringTable.GetString(52);
        this.labelSearch.Size = new Size(ArrayDataAccess.GetIntElement(304), 13);
        this.labelSearch.TabIndex = ArrayDataAccess.GetIntElement(77);
        this.labelSearch.Text = StringTable.GetString(30);
        // 
        // checkBoxRegExp
        // 
        this.checkBoxRegExp.AutoSize = true;
        this.checkBoxRegExp.FlatStyle = FlatStyle.Flat;
        this.checkBoxRegExp.Location = new Point(ArrayDataAccess.GetIntElement(218), 15);
        this.checkBoxRegExp.Name = StringTable.GetString(1021);
        this.checkBoxRegExp.Size = new Size(ArrayDataAccess.GetIntElement(69), 17);
        this.checkBoxRegExp.TabIndex = 3;
        this.checkBoxRegExp.Text = StringTable.GetString(1014);
        this.checkBoxRegExp.UseVisualStyleBackColor = true;
        // 
        // tabControl2
        // 
        this.tabControl2.Controls.Add(this.tabSearchResults);
        this.tabControl2.Controls.Add(this.tabLogMatches);
        this.tabControl2.Controls.Add(this.tabRegexSearch);
        this.tabControl2.Dock = DockStyle.Fill;
        this.tabControl2.Location = new Point(0, ArrayDataAccess.GetIntElement(69));
        this.tabControl2.Name = StringTable.GetString(969);
        this.tabControl2.SelectedIndex = 0;
        this.tabControl2.Size = new Size(ArrayDataAccess.GetIntElement(290), ArrayDataAccess.GetIntElement(305));
        this.tabControl2.TabIndex = ArrayDataAccess.GetIntElement(132);
        // 
        // tabSearchResults
        // 
        this.tabSearchResults.Controls.Add(this.splitContainer1);
        this.tabSearchResults.Location = new Point(4, 22);
        this.tabSearchResults.Name = StringTable.GetString(990);
        this.tabSearchResults.Padding = new Padding(3);
        this.tabSearchResults.Size = new Size(ArrayDataAccess.GetIntElement(306), ArrayDataAccess.GetIntElement(307));
        this.tabSearchResults.TabIndex = 0;
        this.tabSearchResults.Text = StringTable.GetString(940);
        this.tabSearchResults.UseVisualStyleBackColor = true;
        // 
        // splitContainer1
        // 
        this.splitContainer1.BorderStyle = BorderStyle.FixedSingle;
        this.splitContainer1.Dock = DockStyle.Fill;
        this.splitContainer1.Font = new Font(StringTable.GetString(75), ArrayDataAccess.GetFloatElement(6), FontStyle.Regular, GraphicsUnit.Point, ((byte)(ArrayDataAccess.GetIntElement(60))));
        this.splitContainer1.Location = new Point(3, 3);
        this.splitContainer1.Name = StringTable.GetString(948);
        this.splitContainer1.Orientation = Orientation.Horizontal;
        this.splitContainer1.Panel1.Controls.Add(this.dataGridViewSearchResult);
        this.splitContainer1.Panel2.Controls.Add(this.richTextBoxQuery);
        this.splitContainer1.Size = new Size(ArrayDataAccess.GetIntElement(308), ArrayDataAccess.GetIntElement(309));
        this.splitContainer1.SplitterDistance = ArrayDataAccess.GetIntElement(310);
        this.splitContainer1.TabIndex = 17;
        // 
        // dataGridViewSearchResult
        // 
        this.dataGridViewSearchResult.AllowUserToAddRows = false;
        this.dataGridViewSearchResult.AllowUserToDeleteRows = false;
        this.dataGridViewSearchResult.BackgroundColor = Color.White;
        this.dataGridViewSearchResult.BorderStyle = BorderStyle.None;
        this.dataGridViewSearchResult.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        this.dataGridViewSearchResult.Dock = DockStyle.Fill;
        this.dataGridViewSearchResult.Location = new Point(0, 0);
        this.dataGridViewSearchResult.MultiSelect = false;
        this.dataGridViewSearchResult.Name = StringTable.GetString(900);
        this.dataGridViewSearchResult.ReadOnly = true;
        this.dataGridViewSearchResult.RowHeadersVisible = false;
        this.dataGridViewSearchResult.SelectionMode = DataGridViewSelectionMode.CellSelect;
        this.dataGridViewSearchResult.Size = new Size(ArrayDataAccess.GetIntElement(311), ArrayDataAccess.GetIntElement(251));
        this.dataGridViewSearchResult.TabIndex = 0;
        this.dataGridViewSearchResult.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dataGridViewSearchResult_CellFormatting);
        this.dataGridViewSearchResult.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.dataGridViewSearchResult_ColumnHeaderMouseClick);
        // 
        // richTextBoxQuery
        // 
        this.richTextBoxQuery.BackColor = Color.White;
        this.richTextBoxQuery.BorderStyle = BorderStyle.None;
        this.richTextBoxQuery.Dock = DockStyle.Fill;
        this.richTextBoxQuery.Font = new Font(StringTable.GetString(924), ArrayDataAccess.GetFloatElement(9), FontStyle.Regular, GraphicsUnit.Point, ((byte)(ArrayDataAccess.GetIntElement(60))));
        this.richTextBoxQuery.Location = new Point(0, 0);
        this.richTextBoxQuery.Name = StringTable.GetString(912);
        this.richTextBoxQuery.ReadOnly = true;
        this.richTextBoxQuery.Size = new Size(ArrayDataAccess.GetIntElement(311), ArrayDataAccess.GetIntElement(312));
        this.richTextBoxQuery.TabIndex = 16;
        this.richTextBoxQuery.Text = "";
        this.richTextBoxQuery.WordWrap = false;
        this.richTextBoxQuery.TextChanged += new EventHandler(this.richTextBoxQuery_TextChanged);
        // 
        // tabLogMatches
        // 
        this.tabLogMatches.Controls.Add(this.splitContainer2);
        this.tabLogMatches.Location = new Point(4, 22);
        this.tabLogMatches.Name = StringTable.GetString(868);
        this.tabLogMatches.Padding = new Padding(3);
        this.tabLogMatches.Size = new Size(ArrayDataAccess.GetIntElement(306), ArrayDataAccess.GetIntElement(307));
        this.tabLogMatches.TabIndex = 1;
        this.tabLogMatches.Text = StringTable.GetString(880);
        this.tabLogMatches.UseVisualStyleBackColor = true;
        // 
        // splitContainer2
        // 
        this.splitContainer2.BorderStyle = BorderStyle.FixedSingle;
        this.splitContainer2.Dock = DockStyle.Fill;
        this.splitContainer2.Location = new Point(3, 3);
        this.splitContainer2.Name = StringTable.GetString(860);
        this.splitContainer2.Panel1.Controls.Add(this.dataGridViewLogMatches);
        this.splitContainer2.Panel2.Controls.Add(this.richTextBoxLogEntry);
        this.splitContainer2.Size = new Size(ArrayDataAccess.GetIntElement(308), ArrayDataAccess.GetIntElement(309));
        this.splitContainer2.SplitterDistance = ArrayDataAccess.GetIntElement(313);
        this.splitContainer2.TabIndex = 18;
        // 
        // dataGridViewLogMatches
        // 
        this.dataGridViewLogMatches.AllowUserToAddRows = false;
        this.dataGridViewLogMatches.AllowUserToDeleteRows = false;
        this.dataGridViewLogMatches.AllowUserToResizeRows = false;
        this.dataGridViewLogMatches.BackgroundColor = Color.White;
        this.dataGridViewLogMatches.BorderStyle = BorderStyle.None;
        this.dataGridViewLogMatches.CausesValidation = false;
        this.dataGridViewLogMatches.Columns.AddRange(new DataGridViewColumn[] {
            this.columnFileName});
        dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle1.BackColor = Color.White;
        dataGridViewCellStyle1.Font = new Font(StringTable.GetString(75), ArrayDataAccess.GetFloatElement(6), FontStyle.Regular, GraphicsUnit.Point, ((byte)(ArrayDataAccess.GetIntElement(60))));
        dataGridViewCellStyle1.ForeColor = SystemColors.ControlText;
        dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
        dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
        dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
        this.dataGridViewLogMatches.DefaultCellStyle = dataGridViewCellStyle1;
        this.dataGridViewLogMatches.Dock = DockStyle.Fill;
        this.dataGridViewLogMatches.Location = new Point(0, 0);
        this.dataGridViewLogMatches.MultiSelect = false;
        this.dataGridViewLogMatches.Name = StringTable.GetString(812);
        this.dataGridViewLogMatches.RowHeadersVisible = false;
        this.dataGridViewLogMatches.RowTemplate.DefaultCellStyle.Font = new Font(StringTable.GetString(75), ArrayDataAccess.GetFloatElement(6), FontStyle.Regular, GraphicsUnit.Point, ((byte)(ArrayDataAccess.GetIntElement(60))));
        this.dataGridViewLogMatches.SelectionMode = DataGridViewSelectionMode.CellSelect;
        this.dataGridViewLogMatches.Size = new Size(ArrayDataAccess.GetIntElement(189), ArrayDataAccess.GetIntElement(314));
        this.dataGridViewLogMatches.TabIndex = 1;
        this.dataGridViewLogMatches.CellEnter += new DataGridViewCellEventHandler(this.dataGridViewLogMatches_CellEnter);
        // 
        // columnFileName
        // 
        this.columnFileName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        this.columnFileName.HeaderText = StringTable.GetString(822);
        this.columnFileName.Name = StringTable.GetString(776);
        this.columnFileName.ReadOnly = true;
        // 
        // richTextBoxLogEntry
        // 
        this.richTextBoxLogEntry.BackColor = Color.White;
        this.richTextBoxLogEntry.BorderStyle = BorderStyle.None;
        this.richTextBoxLogEntry.Dock = DockStyle.Fill;
        this.richTextBoxLogEntry.Font = new Font(StringTable.GetString(924), ArrayDataAccess.GetFloatElement(9), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.richTextBoxLogEntry.Location = new Point(0, 0);
        this.richTextBoxLogEntry.Name = StringTable.GetString(771);
        this.richTextBoxLogEntry.ReadOnly = true;
        this.richTextBoxLogEntry.Size = new Size(ArrayDataAccess.GetIntElement(315), ArrayDataAccess.GetIntElement(314));
        this.richTextBoxLogEntry.TabIndex = 17;
        this.richTextBoxLogEntry.Text = "";
        // 
        // tabRegexSearch
        // 
        this.tabRegexSearch.Controls.Add(this.regexSearchView);
        this.tabRegexSearch.Location = new Point(4, 22);
        this.tabRegexSearch.Name = StringTable.GetString(745);
        this.tabRegexSearch.Size = new Size(ArrayDataAccess.GetIntElement(306), ArrayDataAccess.GetIntElement(307));
        this.tabRegexSearch.TabIndex = 2;
        this.tabRegexSearch.Text = StringTable.GetString(757);
        this.tabRegexSearch.UseVisualStyleBackColor = true;
        // 
        // regexSearchView
        // 
        this.regexSearchView.Dock = DockStyle.Fill;
        this.regexSearchView.Location = new Point(0, 0);
        this.regexSearchView.Name = StringTable.GetString(704);
        this.regexSearchView.Size = new Size(ArrayDataAccess.GetIntElement(306), ArrayDataAccess.GetIntElement(307));
        this.regexSearchView.TabIndex = 0;
        // 
        // labelLastSearch
        // 
        this.labelLastSearch.BackColor = Color.White;
        this.labelLastSearch.Dock = DockStyle.Fill;
        this.labelLastSearch.Font = new Font(StringTable.GetString(75), ArrayDataAccess.GetFloatElement(14), FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        this.labelLastSearch.ForeColor = Color.DarkRed;
        this.labelLastSearch.Location = new Point(0, 0);
        this.labelLastSearch.Name = StringTable.GetString(681);
        this.labelLastSearch.Size = new Size(ArrayDataAccess.GetIntElement(290), ArrayDataAccess.GetIntElement(316));
        this.labelLastSearch.TabIndex = ArrayDataAccess.GetIntElement(41);
        this.labelLastSearch.Text = StringTable.GetString(699);
        this.labelLastSearch.TextAlign = ContentAlignment.MiddleCenter;
        this.labelLastSearch.Visible = false;
        // 
        // SearchForm
        // 
        this.AutoScaleDimensions = new SizeF(ArrayDataAccess.GetFloatElement(7), ArrayDataAccess.GetFloatElement(8));
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(ArrayDataAccess.GetIntElement(290), ArrayDataAccess.GetIntElement(316));
        this.Controls.Add(this.tabControl2);
        this.Controls.Add(this.panelTop);
        this.Controls.Add(this.panelBottom);
        this.Controls.Add(this.labelLastSearch);
        this.MinimumSize = new Size(ArrayDataAccess.GetIntElement(317), 300);
        this.Name = StringTable.GetString(662);
        this.ShowIcon = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = StringTable.GetString(637);
        this.FormClosing += new FormClosingEventHandler(this.SearchForm_FormClosing);
        this.panelTop.ResumeLayout(false);
        this.panelTop.PerformLayout();
        ((ISupportInitialize)(this.numFilterValue)).EndInit();
        this.panelFilterType.ResumeLayout(false);
        this.panelFilterUnit.ResumeLayout(false);
        this.tabControl2.ResumeLayout(false);
        this.tabSearchResults.ResumeLayout(false);
        this.splitContainer1.Panel1.ResumeLayout(false);
        this.splitContainer1.Panel2.ResumeLayout(false);
        ((ISupportInitialize)(this.splitContainer1)).EndInit();
        this.splitContainer1.ResumeLayout(false);
        ((ISupportInitialize)(this.dataGridViewSearchResult)).EndInit();
        this.tabLogMatches.ResumeLayout(false);
        this.splitContainer2.Panel1.ResumeLayout(false);
        this.splitContainer2.Panel2.ResumeLayout(false);
        ((ISupportInitialize)(this.splitContainer2)).EndInit();
        this.splitContainer2.ResumeLayout(false);
        ((ISupportInitialize)(this.dataGridViewLogMatches)).EndInit();
        this.tabRegexSearch.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
