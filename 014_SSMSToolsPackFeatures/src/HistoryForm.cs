/*
 * Searches saved history files between two dates for plain text or a regular expression, with an
 * optional query duration condition, and shows the hits on two result tabs. The search button or
 * Enter in a filter control calls StartSearch, which builds the shared searchRegex, clears old
 * results, packs the inputs into a SearchArguments object and hands it to the background worker.
 * On the worker thread the log files are turned into a DataTable first and the tab content files
 * into a list of matching paths second, with cancellation checked between steps. The same
 * searchRegex is later used by HighlightMatches to colour hits in the two rich text boxes. On
 * closing, the duration filter choices are saved to the settings and any running search is asked
 * to cancel.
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

internal sealed partial class HistoryForm : Form
{
    #region Fold
    private string firstValue;
    private string secondValue;
    private string thirdValue;
    /// <summary>
    /// Supplies both the date-bounded file lookup and the matching for both searches, and is called
    /// from the worker thread.
    /// </summary>
    private ReportBuilder reportBuilder;
    /// <summary>
    /// Used as a BackgroundWorker through a cast at every use: IsBusy guards StartSearch, and
    /// CancellationPending is checked between the search steps.
    /// </summary>
    private Trio searchWorker;
    /// <summary>
    /// Written by StartSearch and read by HighlightMatches; it stays null until the first search,
    /// so highlighting does nothing before then.
    /// </summary>
    private Regex searchRegex;
    private System.ComponentModel.IContainer components;
    private Panel footerPanel;
    private Panel filterPanel;
    private TextBox filterTextBox;
    private Button cancelButton;
    private Button searchButton;
    private DateTimePicker endDatePicker;
    private DateTimePicker startDatePicker;
    private Label dateSeparatorLabel;
    private LinkLabel linkLabel;
    private Label infoLabel;
    private CheckBox regexCheckBox;
    private TabControl resultTabs;
    private TabPage logTabPage;
    private SplitContainer logSplitContainer;
    private DataGridView logGrid;
    private RichTextBox logDetailTextBox;
    private TabPage tabContentTabPage;
    private SplitContainer tabContentSplitContainer;
    private DataGridView tabContentGrid;
    private DataGridViewTextBoxColumn fullPathColumn;
    private RichTextBox tabContentTextBox;
    private TabPage helpTabPage;
    private ContentHost helpHost;
    private Label waitLabel;
    private Button messageButton;
    private ComboBox durationUnitComboBox;
    private NumericUpDown durationNumericUpDown;
    private ComboBox durationOperatorComboBox;
    private CheckBox durationCheckBox;
    private Panel operatorPanel;
    private Panel unitPanel;
    #endregion

    /// <summary>
    /// Picks one entry from a fixed array to show in the wait label and in the message dialog.
    /// Because Next's upper bound is exclusive, the index always stays inside the array. Every
    /// entry except the second ends with a line break and the shared footer text.
    /// </summary>
    private string GetRandomMessage()
    {
        string empty = string.Empty;
        string footer = "restore_date DESC";
        string[] strArray = new string[]
        {
            string.Concat("  EXEC dbo.sp_whoisactive         @get_locks = 0, @get_additional_info = 1, @output_column_list = '[dd hh:mm:ss.mss][dd][hh:mm:ss.mss][session_id][sql_text][sql_command][login_name][wait_info][wait_locks][tasks][tran_log_writes][tran_start_time][percent_complete][host_name][database_name][start_time][collection_time][status][deadlocking_transaction_id][transaction_id][batch_text]'         @sort_order = '[start_time] ASC'  ", Environment.NewLine, footer),
            "Message 2",
            string.Concat("Message 3", Environment.NewLine, footer),
            string.Concat("Message 4", Environment.NewLine, footer),
            string.Concat("Message 5", Environment.NewLine, footer),
            string.Concat("Message 6", Environment.NewLine, footer),
            string.Concat("Message 7", Environment.NewLine, footer),
            string.Concat("Message 8", Environment.NewLine, footer),
            string.Concat("Message 9", Environment.NewLine, footer),
            string.Concat("Message 10", Environment.NewLine, footer),
            string.Concat("Message 11", Environment.NewLine, footer),
            string.Concat("Message 12", Environment.NewLine, footer),
            string.Concat("Message 13", Environment.NewLine, footer),
            string.Concat("Message 14", Environment.NewLine, footer),
            string.Concat("Message 15", Environment.NewLine, footer),
            string.Concat("Message 16", Environment.NewLine, footer),
            string.Concat("Message 17", Environment.NewLine, footer),
            string.Concat("Message 18", Environment.NewLine, footer),
            string.Concat("Message 19", Environment.NewLine, footer),
            string.Concat("Message 20", Environment.NewLine, footer),
            string.Concat("Message 21", Environment.NewLine, footer),
            string.Concat(new string[] { "SELECT dest_database_name, restore_type, replace, restore_date, ", DateTime.Now.ToString(), ", logical_server_name FROM msdb.dbo.restorehistory ORDER BY  ", Environment.NewLine, footer }),
            string.Concat("Message 23", Environment.NewLine, footer),
            string.Concat("Message 24", Environment.NewLine, footer),
            string.Concat("Message 25", Environment.NewLine, footer),
            string.Concat("Message 26", Environment.NewLine, footer),
            string.Concat("Message 27", Environment.NewLine, footer),
            string.Concat("Message 28", Environment.NewLine, footer),
            string.Concat("Message 29", Environment.NewLine, footer),
            string.Concat("Message 30", Environment.NewLine, footer),
            string.Concat("Message 31", Environment.NewLine, footer),
            string.Concat("Message 32", Environment.NewLine, footer),
            string.Concat("Message 33", Environment.NewLine, footer),
            string.Concat("Message 34", Environment.NewLine, footer),
            string.Concat("Message 35", Environment.NewLine, footer),
            string.Concat("Message 36", Environment.NewLine, footer),
            string.Concat("Message 37", Environment.NewLine, footer),
            string.Concat("Message 38", Environment.NewLine, footer)
        };
        string[] text = strArray;
        // The seed is the current millisecond, from 0 to 999, so two calls within the same
        // millisecond get the same seed and pick the same entry.
        int num = new Random(DateTime.Now.Millisecond).Next(0, (int)text.Length);
        empty = text[num];
        return empty;
    }

    /// <summary>
    /// The Enter-key handlers call StartSearch directly, so this date order check applies only to
    /// the button.
    /// </summary>
    private void SearchButtonClick(object sender, EventArgs e)
    {
        if (this.startDatePicker.Value > this.endDatePicker.Value)
        {
            MessageBox.Show(string.Concat("The start date is later than the end date.", Environment.NewLine, "Please choose a valid date range."), "Invalid date range", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            this.startDatePicker.Focus();
            return;
        }
        this.StartSearch();
    }

    /// <summary>
    /// Returns at once while a search is still running, so repeated Enter presses do not start a
    /// second run on the same worker.
    /// </summary>
    private void StartSearch()
    {
        if (((BackgroundWorker)this.searchWorker).IsBusy)
        {
            return;
        }
        if (this.regexCheckBox.Checked)
        {
            // In regex mode the text is used as a pattern directly, so an invalid pattern is
            // reported here on the UI thread before any controls are changed.
            try
            {
                this.searchRegex = new Regex(this.filterTextBox.Text, RegexOptions.IgnoreCase);
            }
            catch (ArgumentException argumentException)
            {
                MessageBox.Show(argumentException.Message, "Invalid regular expression", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.filterTextBox.Focus();
                return;
            }
        }
        else
        {
            // Outside regex mode the text is escaped so it matches literally and without regard to
            // case; for example "a.b" matches "A.B" but not "axb".
            this.searchRegex = new Regex(Regex.Escape(this.filterTextBox.Text), RegexOptions.IgnoreCase);
        }
        // The wait label replaces the hidden result tabs, and the buttons are switched so only
        // cancel can be used while the worker runs.
        this.waitLabel.Text = this.GetRandomMessage();
        this.waitLabel.Visible = true;
        this.resultTabs.Visible = false;
        this.searchButton.Enabled = false;
        this.cancelButton.Enabled = true;
        this.helpHost.c();
        // Old results are cleared from both tabs, and the detail box is unbound from the previous
        // table before its text is blanked.
        this.tabContentGrid.Rows.Clear();
        this.logGrid.DataSource = null;
        this.logDetailTextBox.DataBindings.Clear();
        this.logDetailTextBox.Text = "";
        this.tabContentTextBox.Text = "";
        this.resultTabs.SelectedTab = this.logTabPage;
        SearchArguments arguments = new SearchArguments()
        {
            StartDate = this.startDatePicker.Value,
            EndDate = this.endDatePicker.Value
        };
        arguments.Pattern = this.searchRegex;
        // -1 marks the duration filter as off; otherwise the operator combo's index is passed on
        // unchanged.
        arguments.OperatorIndex = (this.durationCheckBox.Checked ? this.durationOperatorComboBox.SelectedIndex : -1);
        int selectedIndex = this.durationUnitComboBox.SelectedIndex;
        if (selectedIndex != 2)
        {
            if (selectedIndex == 1)
            {
                // Seconds are converted to milliseconds, for example 90 becomes 90000. The value
                // is widened to long first, so the multiplication cannot overflow before the cap
                // is applied.
                arguments.DurationMs = (int)Math.Min((long)this.durationNumericUpDown.Value * 1000, int.MaxValue);
            }
            else
            {
                // Milliseconds are used as entered; the spin box maximum of 99999999 still fits in
                // an int.
                arguments.DurationMs = (int)this.durationNumericUpDown.Value;
            }
        }
        else
        {
            // Unit index 2 is treated as minutes here, 1 as seconds and anything else, including
            // -1 when no unit is selected, as milliseconds. Example: 5 with index 2 gives 5 * 1000
            // * 60 = 300000 ms. Products beyond the int range, such as for the maximum of
            // 99999999, are capped at int.MaxValue.
            arguments.DurationMs = (int)Math.Min((long)this.durationNumericUpDown.Value * 1000 * 60, int.MaxValue);
        }
        // These fresh, empty containers are what the form gets back if a search is cancelled
        // before the worker assigns its own results.
        arguments.ResultTable = new DataTable();
        arguments.ContentMatches = new List<string>();
        arguments.FileNames = new List<string>();
        ((BackgroundWorker)this.searchWorker).RunWorkerAsync(arguments);
    }

    /// <summary>
    /// Runs on the worker thread. The search steps run in a fixed order, and the same arguments
    /// object is set as the result whether the run finished or was cancelled, so any fields filled
    /// before cancellation are still available.
    /// </summary>
    private void SearchWorkerDoWork(object sender, DoWorkEventArgs e)
    {
        SearchArguments argument = e.Argument as SearchArguments;
        this.SearchLogFiles(argument);
        if (((BackgroundWorker)this.searchWorker).CancellationPending)
        {
            e.Result = argument;
            return;
        }
        this.SearchTabContentFiles(argument);
        if (((BackgroundWorker)this.searchWorker).CancellationPending)
        {
            e.Result = argument;
            return;
        }
        this.i(argument);
        e.Result = argument;
    }

    /// <summary>
    /// Tests each log grid cell's text against the pattern and gives matching cells dark red text
    /// on a light grey background.
    /// </summary>
    private void HighlightMatchingCells(Regex pattern)
    {
        foreach (DataGridViewRow row in this.logGrid.Rows)
        {
            foreach (DataGridViewCell cell in row.Cells)
            {
                if (!pattern.IsMatch(cell.Value.ToString()))
                {
                    continue;
                }
                cell.Style.ForeColor = Color.DarkRed;
                cell.Style.BackColor = Color.WhiteSmoke;
            }
        }
    }

    /// <summary>
    /// Cancellation is checked before and after the file lookup; an early return leaves ResultTable
    /// as the empty table created in StartSearch. The worker itself is passed on to BuildTable.
    /// </summary>
    private void SearchLogFiles(SearchArguments arguments)
    {
        if (((BackgroundWorker)this.searchWorker).CancellationPending)
        {
            return;
        }
        IList<string> strs = this.reportBuilder.FindFilesBetween(arguments.StartDate, arguments.EndDate, ActionLoggerSettings.a().FileSaveMainPath, "LOG");
        if (((BackgroundWorker)this.searchWorker).CancellationPending)
        {
            return;
        }
        arguments.ResultTable = this.reportBuilder.BuildTable(strs.ToArray<string>(), arguments.Pattern, arguments.OperatorIndex, arguments.DurationMs, this.searchWorker);
    }

    /// <summary>
    /// Works like SearchLogFiles but uses the tab content save path and the "TC_ORIG" argument; an
    /// early return leaves ContentMatches as the empty list.
    /// </summary>
    private void SearchTabContentFiles(SearchArguments arguments)
    {
        if (((BackgroundWorker)this.searchWorker).CancellationPending)
        {
            return;
        }
        IList<string> strs = this.reportBuilder.FindFilesBetween(arguments.StartDate, arguments.EndDate, ActionLoggerSettings.a().TabContentSaveMainPath, "TC_ORIG");
        if (((BackgroundWorker)this.searchWorker).CancellationPending)
        {
            return;
        }
        arguments.ContentMatches = this.reportBuilder.FilterMatchingFiles(strs, arguments.Pattern, this.searchWorker);
    }

    /// <summary>
    /// Cancellation is requested only once, and only while the worker is running. CancelAsync only
    /// sets the pending flag, so the search stops at the next point that checks it.
    /// </summary>
    private void CancelButtonClick(object sender, EventArgs e)
    {
        if (!((BackgroundWorker)this.searchWorker).IsBusy)
        {
            return;
        }
        if (((BackgroundWorker)this.searchWorker).CancellationPending)
        {
            return;
        }
        ((BackgroundWorker)this.searchWorker).CancelAsync();
    }

    /// <summary>
    /// KeyData includes modifier keys, so Enter pressed together with Ctrl or Shift does not start
    /// a search.
    /// </summary>
    private void StartDateKeyUp(object sender, KeyEventArgs e)
    {
        if (e.KeyData == Keys.Enter || e.KeyData == Keys.Return)
        {
            this.StartSearch();
        }
    }

    private void EndDateKeyUp(object sender, KeyEventArgs e)
    {
        if (e.KeyData == Keys.Enter || e.KeyData == Keys.Return)
        {
            this.StartSearch();
        }
    }

    private void FilterTextKeyUp(object sender, KeyEventArgs e)
    {
        if (e.KeyData == Keys.Enter || e.KeyData == Keys.Return)
        {
            this.StartSearch();
        }
    }

    private void LogGridColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
    {
        DataGridView _dataGridView = sender as DataGridView;
        // The grid's own sorting has already turned the order when the click event comes, so the
        // column is sorted in the direction the grid now shows.
        if (_dataGridView.SortOrder == SortOrder.Ascending)
        {
            _dataGridView.Sort(this.logGrid.Columns[e.ColumnIndex], ListSortDirection.Ascending);
            return;
        }
        _dataGridView.Sort(this.logGrid.Columns[e.ColumnIndex], ListSortDirection.Descending);
    }

    /// <summary>
    /// Row index -1 is the header and is ignored. Column 0 holds a file path, and that file is read
    /// whole into the viewer. The highlighting is called directly here because this text box has no
    /// TextChanged handler.
    /// </summary>
    private void TabContentGridCellEnter(object sender, DataGridViewCellEventArgs e)
    {
        if (e.RowIndex < 0)
        {
            return;
        }
        DataGridView _dataGridView = sender as DataGridView;
        _dataGridView.EndEdit();
        this.tabContentTextBox.Text = File.ReadAllText(_dataGridView[0, e.RowIndex].Value.ToString());
        this.HighlightMatches(this.tabContentTextBox);
    }

    /// <summary>
    /// The log detail text is replaced through data binding, so highlighting hangs on TextChanged
    /// rather than on a grid event.
    /// </summary>
    private void DetailTextChanged(object sender, EventArgs e)
    {
        this.HighlightMatches(sender as RichTextBox);
    }

    /// <summary>
    /// First resets the whole text to black on white, then colours every match. For example, the
    /// pattern "sel" against "SELECT x" colours index 0, length 3, because the search ignores case.
    /// The final Select(0, 0) leaves no match selected and puts the selection colours back to their
    /// defaults.
    /// </summary>
    private void HighlightMatches(RichTextBox textBox)
    {
        if (this.searchRegex == null)
        {
            return;
        }
        textBox.SelectAll();
        textBox.SelectionBackColor = Color.White;
        textBox.SelectionColor = Color.Black;
        foreach (Match match in this.searchRegex.Matches(textBox.Text))
        {
            textBox.Select(match.Index, match.Length);
            textBox.SelectionBackColor = Color.DarkRed;
            textBox.SelectionColor = Color.WhiteSmoke;
        }
        textBox.Select(0, 0);
        textBox.SelectionBackColor = Color.White;
        textBox.SelectionColor = Color.Black;
    }

    /// <summary>
    /// Stores operator index, whole-number value and unit index as one string; for example operator
    /// 1, value 90 and seconds give "1;90;1". The cancel request stops a search that is still
    /// running when the form closes.
    /// </summary>
    private void HistoryFormFormClosing(object sender, FormClosingEventArgs e)
    {
        string str = string.Format("{0};{1};{2}", this.durationOperatorComboBox.SelectedIndex, Convert.ToInt32(this.durationNumericUpDown.Value), this.durationUnitComboBox.SelectedIndex);
        ActionLoggerSettings.a().QueryDurationFilterValues = str;
        ((BackgroundWorker)this.searchWorker).CancelAsync();
    }

    /// <summary>
    /// Column 2 gets a tooltip only when its value is a double, read as milliseconds. For example
    /// 90500 shows as 0:01:30.5, using the current culture's decimal separator. In column 0, a
    /// value longer than 288 characters is cut to 288 characters plus "..." (291 characters in
    /// all). Tabs become spaces only in that shortened text; shorter values keep the grid's default
    /// formatting.
    /// </summary>
    private void LogGridCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
        DataGridView _dataGridView = sender as DataGridView;
        if (e.ColumnIndex == 2)
        {
            DataGridViewCell item = _dataGridView[e.ColumnIndex, e.RowIndex];
            if (!(item.Value is double))
            {
                return;
            }
            item.ToolTipText = TimeSpan.FromMilliseconds(Convert.ToDouble(item.Value)).ToString("g");
            return;
        }
        if (e.ColumnIndex == 0)
        {
            string str = e.Value.ToString().Replace('\t', ' ');
            if (str.Length > 288)
            {
                e.Value = string.Concat(str.Substring(0, 288), "...");
                e.FormattingApplied = true;
            }
        }
    }

    /// <summary>
    /// The dialog is disposed in finally because a form shown with ShowDialog is not disposed when
    /// it closes.
    /// </summary>
    private void MessageButtonClick(object sender, EventArgs e)
    {
        MessageForm messageForm = new MessageForm(this.GetRandomMessage());
        try
        {
            messageForm.ShowDialog();
        }
        finally
        {
            if (messageForm != null)
            {
                ((IDisposable)messageForm).Dispose();
            }
        }
    }

    /// <summary>
    /// Escape closes the form from any focused control, and returning true marks the key as
    /// handled. Closing raises FormClosing, which saves the filter settings and cancels any running
    /// search.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        bool flag;
        if (keyData != Keys.Escape)
        {
            flag = base.ProcessCmdKey(ref msg, keyData);
        }
        else
        {
            this.Close();
            flag = true;
        }
        return flag;
    }

    /// <summary>
    /// The three duration controls start disabled in InitializeComponent and follow this checkbox
    /// from then on.
    /// </summary>
    private void DurationCheckBoxCheckedChanged(object sender, EventArgs e)
    {
        bool flag = (sender as CheckBox).Checked;
        this.durationNumericUpDown.Enabled = flag;
        this.durationOperatorComboBox.Enabled = flag;
        this.durationUnitComboBox.Enabled = flag;
    }

    /// <summary>
    /// Leaving the start picker with a date after the end date moves the end date up to match, so
    /// focus changes alone never leave an inverted range.
    /// </summary>
    private void StartDateLeave(object sender, EventArgs e)
    {
        DateTimePicker _dateTimePicker = (DateTimePicker)sender;
        if (_dateTimePicker.Value > this.endDatePicker.Value)
        {
            this.endDatePicker.Value = _dateTimePicker.Value;
        }
    }

    /// <summary>
    /// The mirror of StartDateLeave: an end date earlier than the start date pulls the start date
    /// back to match.
    /// </summary>
    private void EndDateLeave(object sender, EventArgs e)
    {
        DateTimePicker _dateTimePicker = (DateTimePicker)sender;
        if (_dateTimePicker.Value < this.startDatePicker.Value)
        {
            this.startDatePicker.Value = _dateTimePicker.Value;
        }
    }

    protected override void Dispose(bool disposing)
    {
        if ((disposing) && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout with layouts suspended until the end. The unit combo items are added in
    /// the order ms, s, min, which gives the indexes 0, 1 and 2 that StartSearch converts. The spin
    /// box maximum and starting value are both 99999999.
    /// </summary>
    private void InitializeComponent()
    {
        DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
        this.footerPanel = new Panel();
        this.filterPanel = new Panel();
        this.durationNumericUpDown = new NumericUpDown();
        this.operatorPanel = new Panel();
        this.durationOperatorComboBox = new ComboBox();
        this.unitPanel = new Panel();
        this.durationUnitComboBox = new ComboBox();
        this.durationCheckBox = new CheckBox();
        this.messageButton = new Button();
        this.filterTextBox = new TextBox();
        this.cancelButton = new Button();
        this.searchButton = new Button();
        this.endDatePicker = new DateTimePicker();
        this.startDatePicker = new DateTimePicker();
        this.dateSeparatorLabel = new Label();
        this.linkLabel = new LinkLabel();
        this.infoLabel = new Label();
        this.regexCheckBox = new CheckBox();
        this.resultTabs = new TabControl();
        this.logTabPage = new TabPage();
        this.logSplitContainer = new SplitContainer();
        this.logGrid = new DataGridView();
        this.logDetailTextBox = new RichTextBox();
        this.tabContentTabPage = new TabPage();
        this.tabContentSplitContainer = new SplitContainer();
        this.tabContentGrid = new DataGridView();
        this.fullPathColumn = new DataGridViewTextBoxColumn();
        this.tabContentTextBox = new RichTextBox();
        this.helpTabPage = new TabPage();
        this.helpHost = new ContentHost();
        this.waitLabel = new Label();
        this.filterPanel.SuspendLayout();
        this.durationNumericUpDown.BeginInit();
        this.operatorPanel.SuspendLayout();
        this.unitPanel.SuspendLayout();
        this.resultTabs.SuspendLayout();
        this.logTabPage.SuspendLayout();
        ((ISupportInitialize)this.logSplitContainer).BeginInit();
        this.logSplitContainer.Panel1.SuspendLayout();
        this.logSplitContainer.Panel2.SuspendLayout();
        this.logSplitContainer.SuspendLayout();
        ((ISupportInitialize)this.logGrid).BeginInit();
        this.tabContentTabPage.SuspendLayout();
        ((ISupportInitialize)this.tabContentSplitContainer).BeginInit();
        this.tabContentSplitContainer.Panel1.SuspendLayout();
        this.tabContentSplitContainer.Panel2.SuspendLayout();
        this.tabContentSplitContainer.SuspendLayout();
        ((ISupportInitialize)this.tabContentGrid).BeginInit();
        this.helpTabPage.SuspendLayout();
        base.SuspendLayout();
        this.footerPanel.BackColor = Color.FromArgb(0, 127, 128);
        this.footerPanel.Dock = DockStyle.Bottom;
        this.footerPanel.Location = new System.Drawing.Point(0, 289);
        this.footerPanel.Margin = new System.Windows.Forms.Padding(2);
        this.footerPanel.Name = "mrf_pnl_footer";
        this.footerPanel.Size = new System.Drawing.Size(290, 5);
        this.footerPanel.TabIndex = 291;
        this.filterPanel.Controls.Add(this.durationNumericUpDown);
        this.filterPanel.Controls.Add(this.operatorPanel);
        this.filterPanel.Controls.Add(this.unitPanel);
        this.filterPanel.Controls.Add(this.durationCheckBox);
        this.filterPanel.Controls.Add(this.messageButton);
        this.filterPanel.Controls.Add(this.filterTextBox);
        this.filterPanel.Controls.Add(this.cancelButton);
        this.filterPanel.Controls.Add(this.searchButton);
        this.filterPanel.Controls.Add(this.endDatePicker);
        this.filterPanel.Controls.Add(this.startDatePicker);
        this.filterPanel.Controls.Add(this.dateSeparatorLabel);
        this.filterPanel.Controls.Add(this.linkLabel);
        this.filterPanel.Controls.Add(this.infoLabel);
        this.filterPanel.Controls.Add(this.regexCheckBox);
        this.filterPanel.Dock = DockStyle.Top;
        this.filterPanel.Location = new System.Drawing.Point(0, 0);
        this.filterPanel.Name = "mrf_pnl_date_failureOnly";
        this.filterPanel.Size = new System.Drawing.Size(290, 69);
        this.filterPanel.TabIndex = 38;
        this.durationNumericUpDown.Enabled = false;
        this.durationNumericUpDown.Location = new System.Drawing.Point(292, 38);
        NumericUpDown numericUpDown = this.durationNumericUpDown;
        int[] numArray = new int[] { 99999999, 0, 0, 0 };
        numericUpDown.Maximum = new decimal(numArray);
        this.durationNumericUpDown.Name = "mrf_nud_qdur";
        this.durationNumericUpDown.Size = new System.Drawing.Size(36, 20);
        this.durationNumericUpDown.TabIndex = 6;
        this.durationNumericUpDown.TextAlign = HorizontalAlignment.Center;
        NumericUpDown numericUpDown1 = this.durationNumericUpDown;
        int[] numArray1 = new int[] { 99999999, 0, 0, 0 };
        numericUpDown1.Value = new decimal(numArray1);
        this.operatorPanel.BorderStyle = BorderStyle.FixedSingle;
        this.operatorPanel.Controls.Add(this.durationOperatorComboBox);
        this.operatorPanel.Location = new System.Drawing.Point(295, 38);
        this.operatorPanel.Name = "panel3";
        this.operatorPanel.Size = new System.Drawing.Size(211, 20);
        this.operatorPanel.TabIndex = 98;
        this.durationOperatorComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.durationOperatorComboBox.BackColor = Color.White;
        this.durationOperatorComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.durationOperatorComboBox.Enabled = false;
        this.durationOperatorComboBox.FormattingEnabled = true;
        this.durationOperatorComboBox.Items.AddRange(new object[] { "Any time", "Last 24 hours", "Last 3 days" });
        this.durationOperatorComboBox.Location = new System.Drawing.Point(-1, -1);
        this.durationOperatorComboBox.Name = "mrf_cmb_daterange_filter";
        this.durationOperatorComboBox.Size = new System.Drawing.Size(211, 21);
        this.durationOperatorComboBox.TabIndex = 5;
        this.unitPanel.BorderStyle = BorderStyle.FixedSingle;
        this.unitPanel.Controls.Add(this.durationUnitComboBox);
        this.unitPanel.Location = new System.Drawing.Point(296, 38);
        this.unitPanel.Name = "panel1";
        this.unitPanel.Size = new System.Drawing.Size(126, 20);
        this.unitPanel.TabIndex = 96;
        this.durationUnitComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.durationUnitComboBox.BackColor = Color.White;
        this.durationUnitComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.durationUnitComboBox.Enabled = false;
        this.durationUnitComboBox.FormattingEnabled = true;
        this.durationUnitComboBox.Items.AddRange(new object[] { "ms", "s", "min" });
        this.durationUnitComboBox.Location = new System.Drawing.Point(-1, -1);
        this.durationUnitComboBox.Name = "comboBox1";
        this.durationUnitComboBox.Size = new System.Drawing.Size(126, 21);
        this.durationUnitComboBox.TabIndex = 7;
        this.durationCheckBox.AutoSize = true;
        this.durationCheckBox.Location = new System.Drawing.Point(295, 16);
        this.durationCheckBox.Name = "checkBox1";
        this.durationCheckBox.Size = new System.Drawing.Size(97, 17);
        this.durationCheckBox.TabIndex = 4;
        this.durationCheckBox.Text = "mrf_chk_qdur";
        this.durationCheckBox.UseVisualStyleBackColor = true;
        this.durationCheckBox.CheckedChanged += new EventHandler(this.DurationCheckBoxCheckedChanged);
        this.messageButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.messageButton.BackColor = SystemColors.Control;
        this.messageButton.BackgroundImageLayout = ImageLayout.Center;
        this.messageButton.Location = new System.Drawing.Point(297, 12);
        this.messageButton.Name = "mrf_btn_open";
        this.messageButton.Size = new System.Drawing.Size(180, 219);
        this.messageButton.TabIndex = 70;
        this.messageButton.Text = "~Open Trace...";
        this.messageButton.UseVisualStyleBackColor = false;
        this.messageButton.Click += new EventHandler(this.MessageButtonClick);
        this.filterTextBox.Location = new System.Drawing.Point(12, 38);
        this.filterTextBox.Name = "mrf_tbx_filter";
        this.filterTextBox.Size = new System.Drawing.Size(298, 20);
        this.filterTextBox.TabIndex = 0;
        this.filterTextBox.KeyUp += new KeyEventHandler(this.FilterTextKeyUp);
        this.cancelButton.BackColor = SystemColors.Control;
        this.cancelButton.BackgroundImageLayout = ImageLayout.None;
        this.cancelButton.Enabled = false;
        this.cancelButton.Location = new System.Drawing.Point(299, 15);
        this.cancelButton.Name = "mrf_btn_cancel";
        this.cancelButton.Size = new System.Drawing.Size(148, 199);
        this.cancelButton.TabIndex = 243;
        this.cancelButton.Text = "mrf_btn_cancel";
        this.cancelButton.UseVisualStyleBackColor = false;
        this.cancelButton.Click += new EventHandler(this.CancelButtonClick);
        this.searchButton.BackColor = SystemColors.Control;
        this.searchButton.BackgroundImageLayout = ImageLayout.Center;
        this.searchButton.Location = new System.Drawing.Point(300, 12);
        this.searchButton.Name = "mrf_btn_search";
        this.searchButton.Size = new System.Drawing.Size(148, 240);
        this.searchButton.TabIndex = 8;
        this.searchButton.Text = "mrf_btn_search";
        this.searchButton.UseVisualStyleBackColor = false;
        this.searchButton.Click += new EventHandler(this.SearchButtonClick);
        this.endDatePicker.CustomFormat = "dd.MM.yyyy";
        this.endDatePicker.Format = DateTimePickerFormat.Custom;
        this.endDatePicker.Location = new System.Drawing.Point(75, 12);
        this.endDatePicker.Name = "mrf_dtp_date_start";
        this.endDatePicker.Size = new System.Drawing.Size(77, 20);
        this.endDatePicker.TabIndex = 2;
        this.endDatePicker.Value = new DateTime(2014, 12, 31, 0, 0, 0, 0);
        this.endDatePicker.KeyUp += new KeyEventHandler(this.EndDateKeyUp);
        this.endDatePicker.Leave += new EventHandler(this.EndDateLeave);
        this.startDatePicker.CustomFormat = "dd.MM.yyyy";
        this.startDatePicker.Format = DateTimePickerFormat.Custom;
        this.startDatePicker.Location = new System.Drawing.Point(12, 12);
        this.startDatePicker.Name = "mrf_dtp_date_end";
        this.startDatePicker.Size = new System.Drawing.Size(77, 20);
        this.startDatePicker.TabIndex = 1;
        this.startDatePicker.Value = new DateTime(2014, 12, 31, 0, 0, 0, 0);
        this.startDatePicker.KeyUp += new KeyEventHandler(this.StartDateKeyUp);
        this.startDatePicker.Leave += new EventHandler(this.StartDateLeave);
        this.dateSeparatorLabel.Font = new System.Drawing.Font("Trebuchet MS", 13.25f, FontStyle.Bold, GraphicsUnit.Point, 60);
        this.dateSeparatorLabel.Location = new System.Drawing.Point(138, 12);
        this.dateSeparatorLabel.Name = "mrf_lbl_lpad_2";
        this.dateSeparatorLabel.Size = new System.Drawing.Size(12, 16);
        this.dateSeparatorLabel.TabIndex = 79;
        this.dateSeparatorLabel.Text = "_";
        this.dateSeparatorLabel.TextAlign = ContentAlignment.MiddleCenter;
        this.linkLabel.ActiveLinkColor = SystemColors.ControlText;
        this.linkLabel.AutoSize = true;
        this.linkLabel.Font = new System.Drawing.Font("Trebuchet MS", 6.75f, FontStyle.Bold);
        this.linkLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 66);
        this.linkLabel.LinkColor = SystemColors.ControlText;
        this.linkLabel.Location = new System.Drawing.Point(302, 71);
        this.linkLabel.Name = "mrf_lnk_pad_right";
        this.linkLabel.Size = new System.Drawing.Size(49, 17);
        this.linkLabel.TabIndex = 10;
        this.linkLabel.TabStop = true;
        this.linkLabel.Text = "_";
        this.linkLabel.UseCompatibleTextRendering = true;
        this.linkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.j);
        this.infoLabel.AutoSize = true;
        this.infoLabel.Location = new System.Drawing.Point(303, 18);
        this.infoLabel.Name = "mrf_lbl_validString";
        this.infoLabel.Size = new System.Drawing.Size(304, 13);
        this.infoLabel.TabIndex = 77;
        this.infoLabel.Text = " ";
        this.regexCheckBox.AutoSize = true;
        this.regexCheckBox.FlatStyle = FlatStyle.Flat;
        this.regexCheckBox.Location = new System.Drawing.Point(218, 15);
        this.regexCheckBox.Name = "mrf_chk_regEx";
        this.regexCheckBox.Size = new System.Drawing.Size(69, 17);
        this.regexCheckBox.TabIndex = 3;
        this.regexCheckBox.Text = "mrf_chk_regEx";
        this.regexCheckBox.UseVisualStyleBackColor = true;
        this.resultTabs.Controls.Add(this.logTabPage);
        this.resultTabs.Controls.Add(this.tabContentTabPage);
        this.resultTabs.Controls.Add(this.helpTabPage);
        this.resultTabs.Dock = DockStyle.Fill;
        this.resultTabs.Location = new System.Drawing.Point(0, 69);
        this.resultTabs.Name = "mrf_qal_queryAnalysis";
        this.resultTabs.SelectedIndex = 0;
        this.resultTabs.Size = new System.Drawing.Size(290, 305);
        this.resultTabs.TabIndex = 132;
        this.logTabPage.Controls.Add(this.logSplitContainer);
        this.logTabPage.Location = new System.Drawing.Point(4, 22);
        this.logTabPage.Name = "mrf_qal_queryAnalysis_buffer";
        this.logTabPage.Padding = new System.Windows.Forms.Padding(3);
        this.logTabPage.Size = new System.Drawing.Size(306, 307);
        this.logTabPage.TabIndex = 0;
        this.logTabPage.Text = "Iteration list";
        this.logTabPage.UseVisualStyleBackColor = true;
        this.logSplitContainer.BorderStyle = BorderStyle.FixedSingle;
        this.logSplitContainer.Dock = DockStyle.Fill;
        this.logSplitContainer.Font = new System.Drawing.Font("Trebuchet MS", 6.75f, FontStyle.Regular, GraphicsUnit.Point, 60);
        this.logSplitContainer.Location = new System.Drawing.Point(3, 3);
        this.logSplitContainer.Name = "explode3000";
        this.logSplitContainer.Orientation = Orientation.Horizontal;
        this.logSplitContainer.Panel1.Controls.Add(this.logGrid);
        this.logSplitContainer.Panel2.Controls.Add(this.logDetailTextBox);
        this.logSplitContainer.Size = new System.Drawing.Size(308, 309);
        this.logSplitContainer.SplitterDistance = 166;
        this.logSplitContainer.TabIndex = 17;
        this.logGrid.AllowUserToAddRows = false;
        this.logGrid.AllowUserToDeleteRows = false;
        this.logGrid.BackgroundColor = Color.White;
        this.logGrid.BorderStyle = BorderStyle.None;
        this.logGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        this.logGrid.Dock = DockStyle.Fill;
        this.logGrid.Location = new System.Drawing.Point(0, 0);
        this.logGrid.MultiSelect = false;
        this.logGrid.Name = "profiler";
        this.logGrid.ReadOnly = true;
        this.logGrid.RowHeadersVisible = false;
        this.logGrid.SelectionMode = DataGridViewSelectionMode.CellSelect;
        this.logGrid.Size = new System.Drawing.Size(311, 251);
        this.logGrid.TabIndex = 0;
        this.logGrid.CellFormatting += new DataGridViewCellFormattingEventHandler(this.LogGridCellFormatting);
        this.logGrid.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.LogGridColumnHeaderMouseClick);
        this.logDetailTextBox.BackColor = Color.White;
        this.logDetailTextBox.BorderStyle = BorderStyle.None;
        this.logDetailTextBox.Dock = DockStyle.Fill;
        this.logDetailTextBox.Font = new System.Drawing.Font("Lucida Console", 9f, FontStyle.Regular, GraphicsUnit.Point, 60);
        this.logDetailTextBox.Location = new System.Drawing.Point(0, 0);
        this.logDetailTextBox.Name = "rb_adHocQueryInfo_payload";
        this.logDetailTextBox.ReadOnly = true;
        this.logDetailTextBox.Size = new System.Drawing.Size(311, 312);
        this.logDetailTextBox.TabIndex = 16;
        this.logDetailTextBox.Text = "";
        this.logDetailTextBox.WordWrap = false;
        this.logDetailTextBox.TextChanged += new EventHandler(this.DetailTextChanged);
        this.tabContentTabPage.Controls.Add(this.tabContentSplitContainer);
        this.tabContentTabPage.Location = new System.Drawing.Point(4, 22);
        this.tabContentTabPage.Name = "mrf_tpg_originalTC";
        this.tabContentTabPage.Padding = new System.Windows.Forms.Padding(3);
        this.tabContentTabPage.Size = new System.Drawing.Size(306, 307);
        this.tabContentTabPage.TabIndex = 1;
        this.tabContentTabPage.Text = "Original Tab Content";
        this.tabContentTabPage.UseVisualStyleBackColor = true;
        this.tabContentSplitContainer.BorderStyle = BorderStyle.FixedSingle;
        this.tabContentSplitContainer.Dock = DockStyle.Fill;
        this.tabContentSplitContainer.Location = new System.Drawing.Point(3, 3);
        this.tabContentSplitContainer.Name = "container";
        this.tabContentSplitContainer.Panel1.Controls.Add(this.tabContentGrid);
        this.tabContentSplitContainer.Panel2.Controls.Add(this.tabContentTextBox);
        this.tabContentSplitContainer.Size = new System.Drawing.Size(308, 309);
        this.tabContentSplitContainer.SplitterDistance = 313;
        this.tabContentSplitContainer.TabIndex = 18;
        this.tabContentGrid.AllowUserToAddRows = false;
        this.tabContentGrid.AllowUserToDeleteRows = false;
        this.tabContentGrid.AllowUserToResizeRows = false;
        this.tabContentGrid.BackgroundColor = Color.White;
        this.tabContentGrid.BorderStyle = BorderStyle.None;
        this.tabContentGrid.CausesValidation = false;
        this.tabContentGrid.Columns.AddRange(new DataGridViewColumn[] { this.fullPathColumn });
        dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle.BackColor = Color.White;
        dataGridViewCellStyle.Font = new System.Drawing.Font("Trebuchet MS", 6.75f, FontStyle.Regular, GraphicsUnit.Point, 60);
        dataGridViewCellStyle.ForeColor = SystemColors.ControlText;
        dataGridViewCellStyle.SelectionBackColor = SystemColors.Highlight;
        dataGridViewCellStyle.SelectionForeColor = SystemColors.HighlightText;
        dataGridViewCellStyle.WrapMode = DataGridViewTriState.False;
        this.tabContentGrid.DefaultCellStyle = dataGridViewCellStyle;
        this.tabContentGrid.Dock = DockStyle.Fill;
        this.tabContentGrid.Location = new System.Drawing.Point(0, 0);
        this.tabContentGrid.MultiSelect = false;
        this.tabContentGrid.Name = "_by_qsx_all_filter";
        this.tabContentGrid.RowHeadersVisible = false;
        this.tabContentGrid.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Trebuchet MS", 6.75f, FontStyle.Regular, GraphicsUnit.Point, 60);
        this.tabContentGrid.SelectionMode = DataGridViewSelectionMode.CellSelect;
        this.tabContentGrid.Size = new System.Drawing.Size(189, 314);
        this.tabContentGrid.TabIndex = 1;
        this.tabContentGrid.CellEnter += new DataGridViewCellEventHandler(this.TabContentGridCellEnter);
        this.fullPathColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        this.fullPathColumn.HeaderText = "File";
        this.fullPathColumn.Name = "FullPath";
        this.fullPathColumn.ReadOnly = true;
        this.tabContentTextBox.BackColor = Color.White;
        this.tabContentTextBox.BorderStyle = BorderStyle.None;
        this.tabContentTextBox.Dock = DockStyle.Fill;
        this.tabContentTextBox.Font = new System.Drawing.Font("Lucida Console", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.tabContentTextBox.Location = new System.Drawing.Point(0, 0);
        this.tabContentTextBox.Name = "mrf_rtb_orig_TC";
        this.tabContentTextBox.ReadOnly = true;
        this.tabContentTextBox.Size = new System.Drawing.Size(315, 314);
        this.tabContentTextBox.TabIndex = 17;
        this.tabContentTextBox.Text = "";
        this.helpTabPage.Controls.Add(this.helpHost);
        this.helpTabPage.Location = new System.Drawing.Point(4, 22);
        this.helpTabPage.Name = "page4";
        this.helpTabPage.Size = new System.Drawing.Size(306, 307);
        this.helpTabPage.TabIndex = 2;
        this.helpTabPage.Text = "Help";
        this.helpTabPage.UseVisualStyleBackColor = true;
        this.helpHost.Dock = DockStyle.Fill;
        this.helpHost.Location = new System.Drawing.Point(0, 0);
        this.helpHost.Name = "pr_information1";
        this.helpHost.Size = new System.Drawing.Size(306, 307);
        this.helpHost.TabIndex = 0;
        this.waitLabel.BackColor = Color.White;
        this.waitLabel.Dock = DockStyle.Fill;
        this.waitLabel.Font = new System.Drawing.Font("Trebuchet MS", 13.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.waitLabel.ForeColor = Color.DarkRed;
        this.waitLabel.Location = new System.Drawing.Point(0, 0);
        this.waitLabel.Name = "mr_lbl_results";
        this.waitLabel.Size = new System.Drawing.Size(290, 316);
        this.waitLabel.TabIndex = 41;
        this.waitLabel.Text = "mr_lbl_results";
        this.waitLabel.TextAlign = ContentAlignment.MiddleCenter;
        this.waitLabel.Visible = false;
        base.AutoScaleDimensions = new SizeF(7f, 14f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.ClientSize = new System.Drawing.Size(290, 316);
        base.Controls.Add(this.resultTabs);
        base.Controls.Add(this.filterPanel);
        base.Controls.Add(this.footerPanel);
        base.Controls.Add(this.waitLabel);
        base.MinimumSize = new System.Drawing.Size(317, 288);
        base.Name = "monitorRemoteFolder";
        base.ShowIcon = false;
        base.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "HistoryEraser";
        base.FormClosing += new FormClosingEventHandler(this.HistoryFormFormClosing);
        this.filterPanel.ResumeLayout(false);
        this.filterPanel.PerformLayout();
        this.durationNumericUpDown.EndInit();
        this.operatorPanel.ResumeLayout(false);
        this.unitPanel.ResumeLayout(false);
        this.resultTabs.ResumeLayout(false);
        this.logTabPage.ResumeLayout(false);
        this.logSplitContainer.Panel1.ResumeLayout(false);
        this.logSplitContainer.Panel2.ResumeLayout(false);
        ((ISupportInitialize)this.logSplitContainer).EndInit();
        this.logSplitContainer.ResumeLayout(false);
        ((ISupportInitialize)this.logGrid).EndInit();
        this.tabContentTabPage.ResumeLayout(false);
        this.tabContentSplitContainer.Panel1.ResumeLayout(false);
        this.tabContentSplitContainer.Panel2.ResumeLayout(false);
        ((ISupportInitialize)this.tabContentSplitContainer).EndInit();
        this.tabContentSplitContainer.ResumeLayout(false);
        ((ISupportInitialize)this.tabContentGrid).EndInit();
        this.helpTabPage.ResumeLayout(false);
        base.ResumeLayout(false);
    }

    /// <summary>
    /// A new instance is made for each search. It is filled with inputs on the UI thread, receives
    /// results on the worker thread, and comes back as the worker's result.
    /// </summary>
    private class SearchArguments
    {
        public DateTime StartDate;

        public DateTime EndDate;

        /// <summary>
        /// The same Regex instance that StartSearch also keeps in searchRegex for highlighting.
        /// </summary>
        public Regex Pattern;

        public int OperatorIndex;

        /// <summary>
        /// Already converted to milliseconds from the chosen unit, and capped at int.MaxValue.
        /// </summary>
        public int DurationMs;

        /// <summary>
        /// Replaced by the table from BuildTable unless the search is cancelled before that step.
        /// </summary>
        public DataTable ResultTable;

        /// <summary>
        /// Paths of tab content files that matched the pattern, as returned by FilterMatchingFiles.
        /// </summary>
        public IList<string> ContentMatches;

        public IList<string> FileNames;
    }
}
