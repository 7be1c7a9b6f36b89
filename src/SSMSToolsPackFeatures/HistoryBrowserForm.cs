/*
 * Searches saved query history and saved window content for text or a regular expression within a
 * date range, off the UI thread. Search checks the pattern, clears the previous results and packs
 * the inputs into a SearchContext for the background worker. Worker_DoWork runs SearchQueryFiles,
 * SearchTabContent and LoadFileNames in that order and checks for cancellation between them, so a
 * cancelled search returns whatever it gathered so far. The regex kept in _pattern is shared with
 * the highlighting methods, which colour matches in the grid and in the rich text boxes.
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

internal sealed partial class HistoryBrowserForm : Form
{
    /// <summary>
    /// Added on its own line under each text in WaitingTexts.
    /// </summary>
    private const string WaitingSuffix = "Please wait...";

    /// <summary>
    /// The pool GetRandomMessage picks from; it must keep at least 20 entries, or the Insert at
    /// index 21 there throws.
    /// </summary>
    private static readonly string[] WaitingTexts =
    {
        "Reading the query history.",
        "Looking for matches.",
        "Scanning saved query files.",
        "Matching the search text.",
        "Collecting results.",
        "Checking the date range.",
        "Opening history files.",
        "Sorting through queries.",
        "Going through old sessions.",
        "Comparing file contents.",
        "Reading saved window content.",
        "Almost there.",
        "Still searching.",
        "Working through the archive.",
        "Loading saved queries.",
        "Examining each file.",
        "Gathering matches.",
        "Preparing the results.",
        "Filtering by date.",
        "Checking every line.",
        "Browsing saved sessions.",
        "Reading the log.",
        "Counting matches.",
        "Reviewing file names.",
        "Following the search pattern.",
        "Walking the history folder.",
        "Scanning query text.",
        "Searching older entries.",
        "Searching newer entries.",
        "Putting results together.",
        "Looking in the archive.",
        "Going through the files one by one.",
        "Reading large files takes a while.",
        "Building the result table.",
        "Highlighting matches.",
        "Checking saved tabs."
    };

    private string _backupRestorePath;
    private string _sqlToolkitDataPath;
    private string _applicationLogFilesPath;
    private FileSearcher _fileSearcher;
    private ExportProgress _worker;
    /// <summary>
    /// Null until a search builds a pattern, so HighlightSearch does nothing before that; it only
    /// changes while the worker is idle, because Search returns early when the worker is busy.
    /// </summary>
    private Regex _pattern;

    /// <summary>
    /// The list is rebuilt on each call: 36 texts plus two inserted lines make 38, and Next(0, 38)
    /// picks an index from 0 to 37. The seed is the current millisecond, so two calls in the same
    /// millisecond pick the same message.
    /// </summary>
    private string GetRandomMessage()
    {
        var messages = new List<string>();
        foreach (var text in WaitingTexts)
        {
            messages.Add(text + Environment.NewLine + WaitingSuffix);
        }
        messages.Insert(1, "Searching the history.");
        messages.Insert(21, "Search started at " + DateTime.Now + "." + Environment.NewLine + WaitingSuffix);

        var random = new Random(DateTime.Now.Millisecond);
        return messages[random.Next(0, messages.Count)];
    }

    private void SearchClick(object sender, EventArgs e)
    {
        // The comparison includes the time of day as well as the date.
        if (this.dtpDateFrom.Value > this.dtpDateTo.Value)
        {
            MessageBox.Show("The start date is after the end date." + Environment.NewLine + "Please correct the date range.",
                "SQL History", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            this.dtpDateFrom.Focus();
            return;
        }

        Search();
    }

    private void Search()
    {
        // A second request while a search runs is dropped, not queued; this also keeps
        // RunWorkerAsync from throwing because the worker is busy.
        if (_worker.IsBusy) return;

        // The pattern is built on the UI thread before any state changes, so a regex that fails to
        // parse is reported here and leaves the form as it was.
        try
        {
            // With RegEx unchecked, the text is escaped, so "a.b" matches only a literal "a.b";
            // both modes ignore case.
            if (this.cbUseRegEx.Checked)
                _pattern = new Regex(this.txtFilter.Text, RegexOptions.IgnoreCase);
            else
                _pattern = new Regex(Regex.Escape(this.txtFilter.Text), RegexOptions.IgnoreCase);
        }
        catch (ArgumentException ex)
        {
            MessageBox.Show(ex.Message, "SQL History", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            this.txtFilter.Focus();
            return;
        }

        // The label fills the form and stands in for the hidden results while the worker runs.
        this.lblSearching.Text = GetRandomMessage();
        this.lblSearching.Visible = true;
        this.tabResults.Visible = false;
        this.btnSearch.Enabled = false;
        this.btnCancel.Enabled = true;
        // Everything from the previous search is cleared first, so no stale rows or text stay next
        // to the new results.
        this.searchResults.Reset();
        this.dgFilesSql.Rows.Clear();
        this.dgRuns.DataSource = null;
        this.txtSql.DataBindings.Clear();
        this.txtSql.Text = "";
        this.txtLog.Text = "";
        this.tabResults.SelectedTab = this.tabPageQueries;

        // The context carries the inputs to the worker and its results back; each result list is
        // new, so the worker shares no list with any control.
        var context = new SearchContext();
        context.FromDate = this.dtpDateFrom.Value;
        context.ToDate = this.dtpDateTo.Value;
        context.Pattern = _pattern;
        context.Results = new DataTable();
        context.SessionContent = new List<string>();
        context.FileNames = new List<string>();

        _worker.RunWorkerAsync(context);
    }

    /// <summary>
    /// Runs on the worker thread, so it must not touch controls. On cancellation it still sets
    /// Result to the partly filled context rather than setting e.Cancel.
    /// </summary>
    private void Worker_DoWork(object sender, DoWorkEventArgs e)
    {
        var context = e.Argument as SearchContext;

        SearchQueryFiles(context);
        if (_worker.CancellationPending)
        {
            e.Result = context;
            return;
        }

        SearchTabContent(context);
        if (_worker.CancellationPending)
        {
            e.Result = context;
            return;
        }

        LoadFileNames(context);
        e.Result = context;
    }

    /// <summary>
    /// Styles are only ever added here, never reset, so a cell keeps its highlight until its row is
    /// replaced.
    /// </summary>
    private void HighlightGrid(Regex pattern)
    {
        foreach (DataGridViewRow row in this.dgRuns.Rows)
        {
            foreach (DataGridViewCell cell in row.Cells)
            {
                if (pattern.IsMatch(cell.Value.ToString()))
                {
                    cell.Style.ForeColor = Color.DarkRed;
                    cell.Style.BackColor = Color.WhiteSmoke;
                }
            }
        }
    }

    /// <summary>
    /// Cancellation is checked both before and after listing the files, so a cancel during the
    /// listing skips BuildTable, and Results keeps the empty table from Search.
    /// </summary>
    private void SearchQueryFiles(SearchContext context)
    {
        if (_worker.CancellationPending) return;

        var files = _fileSearcher.GetFilesBetween(context.FromDate, context.ToDate,
            ActionLoggerSettings.GetDefault().FileSaveMainPath, "*.*");
        if (_worker.CancellationPending) return;

        context.Results = _fileSearcher.BuildTable(files.ToArray(), context.Pattern, -1, 0, _worker);
    }

    /// <summary>
    /// Same flow as SearchQueryFiles, but under the tab content path; on cancellation
    /// SessionContent stays the empty list from Search.
    /// </summary>
    private void SearchTabContent(SearchContext context)
    {
        if (_worker.CancellationPending) return;

        var files = _fileSearcher.GetFilesBetween(context.FromDate, context.ToDate,
            ActionLoggerSettings.GetDefault().TabContentSaveMainPath, "*.*");
        if (_worker.CancellationPending) return;

        context.SessionContent = _fileSearcher.FilterLines(files, context.Pattern, _worker);
    }

    /// <summary>
    /// Only asks the worker to stop; it ends at its next cancellation check. If the form is shown
    /// with ShowDialog, the button's DialogResult of Cancel also closes the form.
    /// </summary>
    private void CancelSearch(object sender, EventArgs e)
    {
        if (_worker.IsBusy && !_worker.CancellationPending)
        {
            _worker.CancelAsync();
        }
    }

    /// <summary>
    /// KeyData includes modifier keys, so Shift+Enter does not start a search.
    /// </summary>
    private void DateFromKeyUp(object sender, KeyEventArgs e)
    {
        if ((e.KeyData == Keys.Enter) || (e.KeyData == Keys.Return))
        {
            Search();
        }
    }

    private void DateToKeyUp(object sender, KeyEventArgs e)
    {
        if ((e.KeyData == Keys.Enter) || (e.KeyData == Keys.Return))
        {
            Search();
        }
    }

    private void FilterKeyUp(object sender, KeyEventArgs e)
    {
        if ((e.KeyData == Keys.Enter) || (e.KeyData == Keys.Return))
        {
            Search();
        }
    }

    /// <summary>
    /// Sorts by the clicked column. It sorts ascending only when the grid is already ascending, and
    /// descending otherwise, so the first click on an unsorted grid sorts descending.
    /// </summary>
    private void DataGrid_Sort(object sender, DataGridViewCellMouseEventArgs e)
    {
        var dgRuns = (DataGridView)sender;

        if (dgRuns.SortOrder == SortOrder.Ascending)
            dgRuns.Sort(this.dgRuns.Columns[e.ColumnIndex], ListSortDirection.Ascending);
        else
            dgRuns.Sort(this.dgRuns.Columns[e.ColumnIndex], ListSortDirection.Descending);
    }

    /// <summary>
    /// Runs on CellEnter; the first column holds a file path, whose whole content is read into
    /// txtLog.
    /// </summary>
    private void CellLoad(object sender, DataGridViewCellEventArgs e)
    {
        // Header row holds no file
        if (e.RowIndex < 0) return;

        var dgFiles = sender as DataGridView;
        // Ends any cell edit before the cell value is read.
        dgFiles.EndEdit();
        // File: txt content
        this.txtLog.Text = File.ReadAllText(dgFiles[0, e.RowIndex].Value.ToString());
        // Highlight search content
        HighlightSearch(this.txtLog);
    }

    /// <summary>
    /// Wired only to txtSql, so the highlight is redone each time its text is replaced; txtLog has
    /// no such handler, which is why CellLoad calls HighlightSearch itself.
    /// </summary>
    private void RichText_TextChanged(object sender, EventArgs e)
    {
        HighlightSearch(sender as RichTextBox);
    }

    /// <summary>
    /// First resets the whole text to black on white, which clears matches from earlier text, then
    /// colours each match.
    /// </summary>
    private void HighlightSearch(RichTextBox richTextBox)
    {
        if (_pattern == null) return;

        richTextBox.SelectAll();
        richTextBox.SelectionBackColor = Color.White;
        richTextBox.SelectionColor = Color.Black;

        foreach (Match match in _pattern.Matches(richTextBox.Text))
        {
            richTextBox.Select(match.Index, match.Length);
            richTextBox.SelectionBackColor = Color.DarkRed;
            richTextBox.SelectionColor = Color.WhiteSmoke;
        }

        // Collapses the selection to the start, so the last match is not left selected, and text
        // typed there would use the default colours.
        richTextBox.Select(0, 0);
        richTextBox.SelectionBackColor = Color.White;
        richTextBox.SelectionColor = Color.Black;
    }

    /// <summary>
    /// Only requests cancellation; closing does not wait for the worker to stop.
    /// </summary>
    private void Form_FormClosing(object sender, FormClosingEventArgs args)
    {
        _worker.CancelAsync();
    }

    /// <summary>
    /// Only the first column is changed: tabs become spaces, and a value of 700 characters is shown
    /// as its first 500 plus "...", 503 in all. FormattingApplied is set only when the value is
    /// cut, so shorter values keep the default formatting, tabs included.
    /// </summary>
    private void trimCell(object sender, DataGridViewCellFormattingEventArgs e)
    {
        // Only the first column is shortened
        if (e.ColumnIndex > 0) return;

        var clean = e.Value.ToString().Replace('\t', ' ');
        if (clean.Length > 500)
        {
            e.Value = clean.Substring(0, 500) + "...";
            e.FormattingApplied = true;
        }
    }

    private void ShowMessage(object sender, EventArgs e)
    {
        using (var messageForm = new MessageForm(GetRandomMessage()))
        {
            messageForm.ShowDialog();
        }
    }

    /// <summary>
    /// Escape closes the form whatever control has focus; returning true marks the key as handled.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        if (keyData == Keys.Escape)
        {
            Close();
            return true;
        }

        return base.ProcessCmdKey(ref msg, keyData);
    }

    /// <summary>
    /// Keeps the range ordered: if From is moved to a day after To, To moves up to match when focus
    /// leaves.
    /// </summary>
    private void DateFromLeave(object sender, EventArgs e)
    {
        var picker = (DateTimePicker)sender;
        if (picker.Value > this.dtpDateTo.Value)
        {
            this.dtpDateTo.Value = picker.Value;
        }
    }

    /// <summary>
    /// The same rule from the other side: a To earlier than From pulls From back to it.
    /// </summary>
    private void DateToLeave(object sender, EventArgs e)
    {
        var picker = (DateTimePicker)sender;
        if (picker.Value < this.dtpDateFrom.Value)
        {
            this.dtpDateFrom.Value = picker.Value;
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private IContainer components;
    private Panel pnlBottom;
    private Panel pnlTop;
    private TextBox txtFilter;
    private Button btnCancel;
    private Button btnSearch;
    private DateTimePicker dtpDateTo;
    private DateTimePicker dtpDateFrom;
    private Label lblDateSeparator;
    private LinkLabel lnkHelp;
    private Label lblHint;
    private CheckBox cbUseRegEx;
    private TabControl tabResults;
    private TabPage tabPageQueries;
    private SplitContainer splitQueries;
    private DataGridView dgRuns;
    private RichTextBox txtSql;
    private TabPage tabPageFiles;
    private SplitContainer splitFiles;
    private DataGridView dgFilesSql;
    private DataGridViewTextBoxColumn colFileName;
    private RichTextBox txtLog;
    private TabPage tabPageResults;
    private SearchResultsControl searchResults;
    private Label lblSearching;
    private Button btnInfo;

    /// <summary>
    /// Every SuspendLayout and BeginInit at the start is paired with a ResumeLayout or EndInit at
    /// the end. lblSearching is added last and starts hidden until Search shows it.
    /// </summary>
    private void InitializeComponent()
    {
        DataGridViewCellStyle runsCellStyle = new DataGridViewCellStyle();
        DataGridViewCellStyle filesCellStyle = new DataGridViewCellStyle();
        this.pnlBottom = new Panel();
        this.pnlTop = new Panel();
        this.btnInfo = new Button();
        this.txtFilter = new TextBox();
        this.btnCancel = new Button();
        this.btnSearch = new Button();
        this.dtpDateTo = new DateTimePicker();
        this.dtpDateFrom = new DateTimePicker();
        this.lblDateSeparator = new Label();
        this.lnkHelp = new LinkLabel();
        this.lblHint = new Label();
        this.cbUseRegEx = new CheckBox();
        this.tabResults = new TabControl();
        this.tabPageQueries = new TabPage();
        this.splitQueries = new SplitContainer();
        this.dgRuns = new DataGridView();
        this.txtSql = new RichTextBox();
        this.tabPageFiles = new TabPage();
        this.splitFiles = new SplitContainer();
        this.dgFilesSql = new DataGridView();
        this.colFileName = new DataGridViewTextBoxColumn();
        this.txtLog = new RichTextBox();
        this.tabPageResults = new TabPage();
        this.searchResults = new SearchResultsControl();
        this.lblSearching = new Label();
        this.pnlTop.SuspendLayout();
        this.tabResults.SuspendLayout();
        this.tabPageQueries.SuspendLayout();
        this.splitQueries.Panel1.SuspendLayout();
        this.splitQueries.Panel2.SuspendLayout();
        this.splitQueries.SuspendLayout();
        ((ISupportInitialize)this.dgRuns).BeginInit();
        this.tabPageFiles.SuspendLayout();
        this.splitFiles.Panel1.SuspendLayout();
        this.splitFiles.Panel2.SuspendLayout();
        this.splitFiles.SuspendLayout();
        ((ISupportInitialize)this.dgFilesSql).BeginInit();
        this.tabPageResults.SuspendLayout();
        this.SuspendLayout();
        //
        // pnlBottom
        //
        this.pnlBottom.BackColor = Color.FromArgb(0, 102, 204);
        this.pnlBottom.Dock = DockStyle.Bottom;
        this.pnlBottom.Location = new Point(0, 557);
        this.pnlBottom.Margin = new Padding(2);
        this.pnlBottom.Name = "pnlBottom";
        this.pnlBottom.Size = new Size(984, 5);
        this.pnlBottom.TabIndex = 110;
        //
        // pnlTop
        //
        this.pnlTop.Controls.Add(this.btnInfo);
        this.pnlTop.Controls.Add(this.txtFilter);
        this.pnlTop.Controls.Add(this.btnCancel);
        this.pnlTop.Controls.Add(this.btnSearch);
        this.pnlTop.Controls.Add(this.dtpDateTo);
        this.pnlTop.Controls.Add(this.dtpDateFrom);
        this.pnlTop.Controls.Add(this.lblDateSeparator);
        this.pnlTop.Controls.Add(this.lnkHelp);
        this.pnlTop.Controls.Add(this.lblHint);
        this.pnlTop.Controls.Add(this.cbUseRegEx);
        this.pnlTop.Dock = DockStyle.Top;
        this.pnlTop.Location = new Point(0, 0);
        this.pnlTop.Name = "pnlTop";
        this.pnlTop.Size = new Size(984, 60);
        this.pnlTop.TabIndex = 105;
        //
        // btnInfo
        //
        this.btnInfo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.btnInfo.BackColor = SystemColors.Control;
        this.btnInfo.BackgroundImageLayout = ImageLayout.Center;
        this.btnInfo.Location = new Point(897, 12);
        this.btnInfo.Name = "btnInfo";
        this.btnInfo.Size = new Size(75, 23);
        this.btnInfo.TabIndex = 42;
        this.btnInfo.Text = "Info";
        this.btnInfo.UseVisualStyleBackColor = false;
        this.btnInfo.Click += new EventHandler(this.ShowMessage);
        //
        // txtFilter
        //
        this.txtFilter.Location = new Point(12, 38);
        this.txtFilter.Name = "txtFilter";
        this.txtFilter.Size = new Size(400, 20);
        this.txtFilter.TabIndex = 0;
        this.txtFilter.KeyUp += new KeyEventHandler(this.FilterKeyUp);
        //
        // btnCancel
        //
        this.btnCancel.BackColor = SystemColors.Control;
        this.btnCancel.BackgroundImageLayout = ImageLayout.None;
        this.btnCancel.DialogResult = DialogResult.Cancel;
        this.btnCancel.Enabled = false;
        this.btnCancel.Location = new Point(501, 15);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new Size(75, 40);
        this.btnCancel.TabIndex = 9;
        this.btnCancel.Text = "Cancel";
        this.btnCancel.UseVisualStyleBackColor = false;
        this.btnCancel.Click += new EventHandler(this.CancelSearch);
        //
        // btnSearch
        //
        this.btnSearch.BackColor = SystemColors.Control;
        this.btnSearch.BackgroundImageLayout = ImageLayout.Center;
        this.btnSearch.Location = new Point(420, 12);
        this.btnSearch.Name = "btnSearch";
        this.btnSearch.Size = new Size(75, 46);
        this.btnSearch.TabIndex = 8;
        this.btnSearch.Text = "Search";
        this.btnSearch.UseVisualStyleBackColor = false;
        this.btnSearch.Click += new EventHandler(this.SearchClick);
        //
        // dtpDateTo
        //
        this.dtpDateTo.CustomFormat = "yyyy-MM-dd";
        this.dtpDateTo.Format = DateTimePickerFormat.Custom;
        this.dtpDateTo.Location = new Point(130, 12);
        this.dtpDateTo.Name = "dtpDateTo";
        this.dtpDateTo.Size = new Size(100, 20);
        this.dtpDateTo.TabIndex = 2;
        this.dtpDateTo.Value = new DateTime(2011, 12, 31, 0, 0, 0, 0);
        this.dtpDateTo.KeyUp += new KeyEventHandler(this.DateToKeyUp);
        this.dtpDateTo.Leave += new EventHandler(this.DateToLeave);
        //
        // dtpDateFrom
        //
        this.dtpDateFrom.CustomFormat = "yyyy-MM-dd";
        this.dtpDateFrom.Format = DateTimePickerFormat.Custom;
        this.dtpDateFrom.Location = new Point(12, 12);
        this.dtpDateFrom.Name = "dtpDateFrom";
        this.dtpDateFrom.Size = new Size(100, 20);
        this.dtpDateFrom.TabIndex = 1;
        this.dtpDateFrom.Value = new DateTime(2011, 12, 31, 0, 0, 0, 0);
        this.dtpDateFrom.KeyUp += new KeyEventHandler(this.DateFromKeyUp);
        this.dtpDateFrom.Leave += new EventHandler(this.DateFromLeave);
        //
        // lblDateSeparator
        //
        this.lblDateSeparator.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 238);
        this.lblDateSeparator.Location = new Point(116, 12);
        this.lblDateSeparator.Name = "lblDateSeparator";
        this.lblDateSeparator.Size = new Size(12, 16);
        this.lblDateSeparator.TabIndex = 41;
        this.lblDateSeparator.Text = "-";
        this.lblDateSeparator.TextAlign = ContentAlignment.MiddleCenter;
        //
        // lnkHelp
        //
        this.lnkHelp.ActiveLinkColor = SystemColors.ControlText;
        this.lnkHelp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.lnkHelp.AutoSize = true;
        this.lnkHelp.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
        this.lnkHelp.LinkArea = new LinkArea(0, 4);
        this.lnkHelp.LinkColor = SystemColors.ControlText;
        this.lnkHelp.Location = new Point(840, 40);
        this.lnkHelp.Name = "lnkHelp";
        this.lnkHelp.Size = new Size(35, 17);
        this.lnkHelp.TabIndex = 10;
        this.lnkHelp.TabStop = true;
        this.lnkHelp.Text = "Help";
        this.lnkHelp.UseCompatibleTextRendering = true;
        this.lnkHelp.LinkClicked += new LinkLabelLinkClickedEventHandler(this.HelpLink_LinkClicked);
        //
        // lblHint
        //
        this.lblHint.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.lblHint.AutoSize = true;
        this.lblHint.Location = new Point(700, 18);
        this.lblHint.Name = "lblHint";
        this.lblHint.Size = new Size(120, 13);
        this.lblHint.TabIndex = 100;
        this.lblHint.Text = "Enter text to search";
        //
        // cbUseRegEx
        //
        this.cbUseRegEx.AutoSize = true;
        this.cbUseRegEx.FlatStyle = FlatStyle.Flat;
        this.cbUseRegEx.Location = new Point(240, 15);
        this.cbUseRegEx.Name = "cbUseRegEx";
        this.cbUseRegEx.Size = new Size(60, 17);
        this.cbUseRegEx.TabIndex = 3;
        this.cbUseRegEx.Text = "RegEx";
        this.cbUseRegEx.UseVisualStyleBackColor = true;
        //
        // tabResults
        //
        this.tabResults.Controls.Add(this.tabPageQueries);
        this.tabResults.Controls.Add(this.tabPageFiles);
        this.tabResults.Controls.Add(this.tabPageResults);
        this.tabResults.Dock = DockStyle.Fill;
        this.tabResults.Location = new Point(0, 60);
        this.tabResults.Name = "tabResults";
        this.tabResults.SelectedIndex = 0;
        this.tabResults.Size = new Size(984, 497);
        this.tabResults.TabIndex = 108;
        //
        // tabPageQueries
        //
        this.tabPageQueries.Controls.Add(this.splitQueries);
        this.tabPageQueries.Location = new Point(4, 22);
        this.tabPageQueries.Name = "tabPageQueries";
        this.tabPageQueries.Padding = new Padding(3);
        this.tabPageQueries.Size = new Size(976, 471);
        this.tabPageQueries.TabIndex = 0;
        this.tabPageQueries.Text = "Queries";
        this.tabPageQueries.UseVisualStyleBackColor = true;
        //
        // splitQueries
        //
        this.splitQueries.BorderStyle = BorderStyle.FixedSingle;
        this.splitQueries.Dock = DockStyle.Fill;
        this.splitQueries.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
        this.splitQueries.Location = new Point(3, 3);
        this.splitQueries.Name = "splitQueries";
        this.splitQueries.Orientation = Orientation.Horizontal;
        this.splitQueries.Panel1.Controls.Add(this.dgRuns);
        this.splitQueries.Panel2.Controls.Add(this.txtSql);
        this.splitQueries.Size = new Size(970, 465);
        this.splitQueries.SplitterDistance = 250;
        this.splitQueries.TabIndex = 17;
        //
        // dgRuns
        //
        this.dgRuns.AllowUserToAddRows = false;
        this.dgRuns.AllowUserToDeleteRows = false;
        this.dgRuns.BackgroundColor = Color.White;
        this.dgRuns.BorderStyle = BorderStyle.None;
        this.dgRuns.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        runsCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
        runsCellStyle.BackColor = Color.White;
        runsCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
        runsCellStyle.ForeColor = SystemColors.ControlText;
        runsCellStyle.SelectionBackColor = SystemColors.Highlight;
        runsCellStyle.SelectionForeColor = SystemColors.HighlightText;
        runsCellStyle.WrapMode = DataGridViewTriState.False;
        this.dgRuns.DefaultCellStyle = runsCellStyle;
        this.dgRuns.Dock = DockStyle.Fill;
        this.dgRuns.Location = new Point(0, 0);
        this.dgRuns.MultiSelect = false;
        this.dgRuns.Name = "dgRuns";
        this.dgRuns.ReadOnly = true;
        this.dgRuns.RowHeadersVisible = false;
        this.dgRuns.SelectionMode = DataGridViewSelectionMode.CellSelect;
        this.dgRuns.Size = new Size(968, 248);
        this.dgRuns.TabIndex = 0;
        this.dgRuns.CellFormatting += new DataGridViewCellFormattingEventHandler(this.trimCell);
        this.dgRuns.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.DataGrid_Sort);
        //
        // txtSql
        //
        this.txtSql.BackColor = Color.White;
        this.txtSql.BorderStyle = BorderStyle.None;
        this.txtSql.Dock = DockStyle.Fill;
        this.txtSql.Font = new Font("Courier New", 9F, FontStyle.Regular, GraphicsUnit.Point, 238);
        this.txtSql.Location = new Point(0, 0);
        this.txtSql.Name = "txtSql";
        this.txtSql.ReadOnly = true;
        this.txtSql.Size = new Size(968, 209);
        this.txtSql.TabIndex = 16;
        this.txtSql.Text = "";
        this.txtSql.WordWrap = false;
        this.txtSql.TextChanged += new EventHandler(this.RichText_TextChanged);
        //
        // tabPageFiles
        //
        this.tabPageFiles.Controls.Add(this.splitFiles);
        this.tabPageFiles.Location = new Point(4, 22);
        this.tabPageFiles.Name = "tabPageFiles";
        this.tabPageFiles.Padding = new Padding(3);
        this.tabPageFiles.Size = new Size(976, 471);
        this.tabPageFiles.TabIndex = 1;
        this.tabPageFiles.Text = "Window Content";
        this.tabPageFiles.UseVisualStyleBackColor = true;
        //
        // splitFiles
        //
        this.splitFiles.BorderStyle = BorderStyle.FixedSingle;
        this.splitFiles.Dock = DockStyle.Fill;
        this.splitFiles.Location = new Point(3, 3);
        this.splitFiles.Name = "splitFiles";
        this.splitFiles.Panel1.Controls.Add(this.dgFilesSql);
        this.splitFiles.Panel2.Controls.Add(this.txtLog);
        this.splitFiles.Size = new Size(970, 465);
        this.splitFiles.SplitterDistance = 300;
        this.splitFiles.TabIndex = 18;
        //
        // dgFilesSql
        //
        this.dgFilesSql.AllowUserToAddRows = false;
        this.dgFilesSql.AllowUserToDeleteRows = false;
        this.dgFilesSql.AllowUserToResizeRows = false;
        this.dgFilesSql.BackgroundColor = Color.White;
        this.dgFilesSql.BorderStyle = BorderStyle.None;
        this.dgFilesSql.CausesValidation = false;
        this.dgFilesSql.Columns.AddRange(new DataGridViewColumn[] { this.colFileName });
        filesCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
        filesCellStyle.BackColor = Color.White;
        filesCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
        filesCellStyle.ForeColor = SystemColors.ControlText;
        filesCellStyle.SelectionBackColor = SystemColors.Highlight;
        filesCellStyle.SelectionForeColor = SystemColors.HighlightText;
        filesCellStyle.WrapMode = DataGridViewTriState.False;
        this.dgFilesSql.DefaultCellStyle = filesCellStyle;
        this.dgFilesSql.Dock = DockStyle.Fill;
        this.dgFilesSql.Location = new Point(0, 0);
        this.dgFilesSql.MultiSelect = false;
        this.dgFilesSql.Name = "dgFilesSql";
        this.dgFilesSql.RowHeadersVisible = false;
        this.dgFilesSql.RowTemplate.DefaultCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
        this.dgFilesSql.SelectionMode = DataGridViewSelectionMode.CellSelect;
        this.dgFilesSql.Size = new Size(298, 463);
        this.dgFilesSql.TabIndex = 1;
        this.dgFilesSql.CellEnter += new DataGridViewCellEventHandler(this.CellLoad);
        //
        // colFileName
        //
        this.colFileName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        this.colFileName.HeaderText = "File";
        this.colFileName.Name = "colFileName";
        this.colFileName.ReadOnly = true;
        //
        // txtLog
        //
        this.txtLog.BackColor = Color.White;
        this.txtLog.BorderStyle = BorderStyle.None;
        this.txtLog.Dock = DockStyle.Fill;
        this.txtLog.Font = new Font("Courier New", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.txtLog.Location = new Point(0, 0);
        this.txtLog.Name = "txtLog";
        this.txtLog.ReadOnly = true;
        this.txtLog.Size = new Size(664, 463);
        this.txtLog.TabIndex = 17;
        this.txtLog.Text = "";
        //
        // tabPageResults
        //
        this.tabPageResults.Controls.Add(this.searchResults);
        this.tabPageResults.Location = new Point(4, 22);
        this.tabPageResults.Name = "tabPageResults";
        this.tabPageResults.Size = new Size(976, 471);
        this.tabPageResults.TabIndex = 2;
        this.tabPageResults.Text = "Search Results";
        this.tabPageResults.UseVisualStyleBackColor = true;
        //
        // searchResults
        //
        this.searchResults.Dock = DockStyle.Fill;
        this.searchResults.Location = new Point(0, 0);
        this.searchResults.Name = "searchResults";
        this.searchResults.Size = new Size(976, 471);
        this.searchResults.TabIndex = 0;
        //
        // lblSearching
        //
        this.lblSearching.BackColor = Color.White;
        this.lblSearching.Dock = DockStyle.Fill;
        this.lblSearching.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.lblSearching.ForeColor = Color.DarkRed;
        this.lblSearching.Location = new Point(0, 0);
        this.lblSearching.Name = "lblSearching";
        this.lblSearching.Size = new Size(984, 562);
        this.lblSearching.TabIndex = 30;
        this.lblSearching.Text = "Searching...";
        this.lblSearching.TextAlign = ContentAlignment.MiddleCenter;
        this.lblSearching.Visible = false;
        //
        // HistoryBrowserForm
        //
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(984, 562);
        this.Controls.Add(this.tabResults);
        this.Controls.Add(this.pnlTop);
        this.Controls.Add(this.pnlBottom);
        this.Controls.Add(this.lblSearching);
        this.MinimumSize = new Size(800, 500);
        this.Name = "HistoryBrowserForm";
        this.ShowIcon = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "SQL History";
        this.FormClosing += new FormClosingEventHandler(this.Form_FormClosing);
        this.pnlTop.ResumeLayout(false);
        this.pnlTop.PerformLayout();
        this.tabResults.ResumeLayout(false);
        this.tabPageQueries.ResumeLayout(false);
        this.splitQueries.Panel1.ResumeLayout(false);
        this.splitQueries.Panel2.ResumeLayout(false);
        this.splitQueries.ResumeLayout(false);
        ((ISupportInitialize)this.dgRuns).EndInit();
        this.tabPageFiles.ResumeLayout(false);
        this.splitFiles.Panel1.ResumeLayout(false);
        this.splitFiles.Panel2.ResumeLayout(false);
        this.splitFiles.ResumeLayout(false);
        ((ISupportInitialize)this.dgFilesSql).EndInit();
        this.tabPageResults.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Passed to RunWorkerAsync as the argument and returned through e.Result; the worker stages
    /// replace Results and SessionContent with their own objects.
    /// </summary>
    private class SearchContext
    {
        public DateTime FromDate;
        public DateTime ToDate;
        public Regex Pattern;
        public DataTable Results;
        public IList<string> SessionContent;
        public IList<string> FileNames;
    }
}
