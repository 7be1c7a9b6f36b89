/*
 * Searches files under two configured save paths by date range and a literal or regular-expression
 * pattern, then shows the matches in a result grid, a text pane and a file list. A click on
 * refresh, or Enter in a date or pattern box, reaches findMyFiles. That method builds
 * _filterRegexp, clears the views and hands a SearchRequest to the bwFindFiles worker.
 * bwFindFiles_DoWork runs the search steps in order, checks for cancellation between them and puts
 * the filled request in the result. Highlight reuses the same _filterRegexp to color matches in
 * the rich text panes. Closing the form saves the duration filter choices and cancels the worker.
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
using KeyEventArgs = System.Windows.Forms.KeyEventArgs;

/// <summary>
/// history of saved query logs
/// </summary>
internal sealed partial class HistoryViewerForm : Form
{
    private string QueryFilterRegexValue;
    private string GridFilterRegexValue;
    private string ExcludeRegexValue;
    private FileSearch _fileSearch;
    /// <summary>
    /// Runs the search off the UI thread. IsBusy keeps a second search from starting while one
    /// runs. CancellationPending is checked between steps, so Stop or closing the form can end a
    /// run early.
    /// </summary>
    private Triple bwFindFiles;
    #region input & output

    /// <summary>
    /// Shared by the search and by Highlight. It is rebuilt at the start of each search and stays
    /// null until the first one, which makes Highlight do nothing before then.
    /// </summary>
    private Regex _filterRegexp;

    #endregion

    private IContainer components;
    private Panel bottomPanel;
    private Panel topPanel;
    private TextBox ExcludeTextBox;
    private Button btStop;
    private Button btRefresh;
    private DateTimePicker QueryDurationPicker1;
    private DateTimePicker QueryDurationPicker2;
    private Label dateSeparatorLabel;
    private LinkLabel filterlabelLinkLabel;
    private Label filterLabel;
    private CheckBox ExcludeCheckBox;
    private TabControl tabControl1;
    private TabPage resultsTabPage;
    private SplitContainer resultsSplitContainer;
    private DataGridView resultGridView;
    private RichTextBox resultRichTextBox;
    private TabPage filesTabPage;
    private SplitContainer filesSplitContainer;
    private DataGridView filesGridView;
    private DataGridViewTextBoxColumn fileNameColumn;
    private RichTextBox tabContentRichTextBox;
    private TabPage regexSearchTabPage;
    private RegexSearchView regexSearchView;
    private Label labelMessage;
    private Button messageButton;
    private ComboBox queryDurationDimension;
    private NumericUpDown queryDurationValue;
    private ComboBox queryFilters;
    private CheckBox queryFilterCheckBox;
    private Panel queryFiltersPanel;
    private Panel queryDurationDimensionPanel;

    /// <summary>
    /// picks one of the waiting messages at random
    /// </summary>
    /// <returns>the message to show while searching</returns>
    private string makeRandomString()
    {
        string waitLine = "";
        string[] messages =
        {
            "" + Environment.NewLine + waitLine,
            "",
            "" + Environment.NewLine + waitLine,
            "" + Environment.NewLine + waitLine,
            "" + Environment.NewLine + waitLine,
            "" + Environment.NewLine + waitLine,
            "" + Environment.NewLine + waitLine,
            "" + Environment.NewLine + waitLine,
            "" + Environment.NewLine + waitLine,
            "" + Environment.NewLine + waitLine,
            "" + Environment.NewLine + waitLine,
            "" + Environment.NewLine + waitLine,
            "" + Environment.NewLine + waitLine,
            "" + Environment.NewLine + waitLine,
            "" + Environment.NewLine + waitLine,
            "" + Environment.NewLine + waitLine,
            "" + Environment.NewLine + waitLine,
            "" + Environment.NewLine + waitLine,
            "" + Environment.NewLine + waitLine,
            "" + Environment.NewLine + waitLine,
            "" + Environment.NewLine + waitLine,
            "" + DateTime.Now + "" + Environment.NewLine + waitLine,
            "" + Environment.NewLine + waitLine,
            "" + Environment.NewLine + waitLine,
            "" + Environment.NewLine + waitLine,
            "" + Environment.NewLine + waitLine,
            "" + Environment.NewLine + waitLine,
            "" + Environment.NewLine + waitLine,
            "" + Environment.NewLine + waitLine,
            "" + Environment.NewLine + waitLine,
            "" + Environment.NewLine + waitLine,
            "" + Environment.NewLine + waitLine,
            "" + Environment.NewLine + waitLine,
            "" + Environment.NewLine + waitLine,
            "" + Environment.NewLine + waitLine,
            "" + Environment.NewLine + waitLine,
            "" + Environment.NewLine + waitLine,
            "" + Environment.NewLine + waitLine
        };
        DateTime now = DateTime.Now;
        // Next(0, Length) returns an index from 0 to Length - 1, so it is always a valid index
        // into messages.
        int rand = new Random(now.Millisecond).Next(0, messages.Length);
        string result = messages[rand];
        return result;
    }

    /// <summary>
    /// QueryDurationPicker2 is the start of the range and QueryDurationPicker1 is the end. The
    /// search runs only when the start is not later than the end.
    /// </summary>
    private void btRefreshClick(object sender, EventArgs e)
    {
        if (QueryDurationPicker2.Value > QueryDurationPicker1.Value)
        {
            MessageBox.Show(@"Initial date" + Environment.NewLine + @" is less than initial date.",@"Date error",MessageBoxButtons.OK, MessageBoxIcon.Warning);
            QueryDurationPicker2.Focus();
        }
        else
        {
            findMyFiles();
        }
    }

    /// <summary>
    /// The IsBusy guard makes repeated clicks or Enter presses do nothing while a search runs. On a
    /// bad pattern the method returns before any view is cleared or any work starts.
    /// </summary>
    private void findMyFiles()
    {
        if (!bwFindFiles.IsBusy)
        {
            // When the box is unchecked, the text is escaped and matched literally, ignoring case.
            // When it is checked, the text is used as a regular expression, and an invalid pattern
            // is reported at this point and no search starts.
            if (!ExcludeCheckBox.Checked)
                _filterRegexp = new Regex(Regex.Escape(ExcludeTextBox.Text), RegexOptions.IgnoreCase);
            else
            {
                try
                {
                    _filterRegexp = new Regex(ExcludeTextBox.Text, RegexOptions.IgnoreCase);
                }
                catch (ArgumentException ex)
                {
                    MessageBox.Show(ex.Message, @"Pattern error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    ExcludeTextBox.Focus();
                    return;
                }
            }
            // The label fills the form while tabControl1 is hidden, so it stands in for the
            // results during the search.
            labelMessage.Text = makeRandomString();

            labelMessage.Visible = true;
            tabControl1.Visible = false;
            btRefresh.Enabled = false;
            btStop.Enabled = true;
            regexSearchView.Reset();
            // Clears every view before the run, so nothing from a previous search stays on screen
            // next to the new results.
            filesGridView.Rows.Clear();
            resultGridView.DataSource = null;
            resultRichTextBox.DataBindings.Clear();
            resultRichTextBox.Text = "";
            tabContentRichTextBox.Text = "";
            tabControl1.SelectedTab = resultsTabPage;

            // FromDate comes from the left picker and ToDate from the right one, the same order
            // that btRefreshClick checks.
            var searchObject = new SearchRequest
            {
                FromDate = QueryDurationPicker2.Value,
                ToDate = QueryDurationPicker1.Value,
                Pattern = _filterRegexp
            };

            // FilterType -1 means no query filter. Otherwise it is the index chosen in the
            // queryFilters list.
            if (queryFilterCheckBox.Checked)
                searchObject.FilterType = queryFilters.SelectedIndex;
            else
                searchObject.FilterType = -1;

            // Index 0 multiplies by 60,000, index 1 by 1,000, and any other index by 1. For
            // example, 5 at index 0 gives 300000. The largest value, 1000 at index 0, gives
            // 60,000,000, which still fits in an int.
            int dimension = queryDurationDimension.SelectedIndex;
            if (dimension == 0)
                searchObject.Amount = (int)queryDurationValue.Value * 1000 * 60;
            else if (dimension == 1)
                searchObject.Amount = (int)queryDurationValue.Value * 1000;
            else
                searchObject.Amount = (int)queryDurationValue.Value;

            // A new table and new lists for each run, so results are never added onto an earlier
            // request.
            searchObject.Rows = new DataTable();
            searchObject.TabContents = new List<string>();
            searchObject.FileNames = new List<string>();

            bwFindFiles.RunWorkerAsync(searchObject);
        }
    }

    /// <summary>
    /// find the files
    /// </summary>
    private void findFiles(SearchRequest searchObject)
    {
        if (bwFindFiles.CancellationPending)
        {
            return;
        }
        IList<string> files = _fileSearch.GetFilesInDateRange(searchObject.FromDate,
            searchObject.ToDate,
            ActionLoggerSettings.GetInstance().FileSaveMainPath,
            "");

        // A cancel that arrives while the file list is being read skips the scan and leaves Rows
        // as the empty table.
        if (bwFindFiles.CancellationPending)
        {
            return;
        }

        searchObject.Rows = _fileSearch.BuildMatchTable(files.ToArray(),
            searchObject.Pattern,
            searchObject.FilterType,
            searchObject.Amount,
            bwFindFiles);
    }

    /// <summary>
    /// find the saved tab contents that match the pattern
    /// </summary>
    private void FindFilesNode(SearchRequest searchObject)
    {
        if (bwFindFiles.CancellationPending)
        {
            return;
        }
        IList<string> files = _fileSearch.GetFilesInDateRange(searchObject.FromDate,
            searchObject.ToDate,
            ActionLoggerSettings.GetInstance().TabContentSaveMainPath,
            "");

        if (bwFindFiles.CancellationPending)
        {
            return;
        }
        searchObject.TabContents = _fileSearch.FindFilesWithMatch(files,
            searchObject.Pattern,
            bwFindFiles);
    }

    /// <summary>
    /// colors the result cells that match the filter
    /// </summary>
    private void HighlightCells(Regex filter)
    {
        foreach (DataGridViewRow row in resultGridView.Rows)
            foreach (DataGridViewCell cell in row.Cells)
            {
                if (filter.IsMatch(cell.Value.ToString()))
                {
                    cell.Style.ForeColor = Color.DarkRed;
                    cell.Style.BackColor = Color.WhiteSmoke;
                }
            }
    }

    /// <summary>
    /// Runs the steps in a fixed order. e.Result is set to the request on every exit path,
    /// including a cancel, so whatever was filled in before the cancel is still returned.
    /// </summary>
    private void bwFindFiles_DoWork(object sender, DoWorkEventArgs e)
    {
        var searchObject = e.Argument as SearchRequest;
        findFiles(searchObject);
        if (bwFindFiles.CancellationPending)
        {
            e.Result = searchObject;
            return;
        }
        FindFilesNode(searchObject);

        if (bwFindFiles.CancellationPending)
        {
            e.Result = searchObject;
            return;
        }

        LoadFilesByQueryName(searchObject);
        e.Result = searchObject;
    }

    /// <summary>
    /// stops the running search
    /// </summary>
    private void btStopClick(object sender, EventArgs e)
    {
        // The CancellationPending check keeps repeated clicks from calling CancelAsync again on a
        // run that is already stopping.
        if (bwFindFiles.IsBusy && !bwFindFiles.CancellationPending)
        {
            bwFindFiles.CancelAsync();
        }
    }

    private void QueryDurationPicker2_KeyUp(object sender, KeyEventArgs e)
    {
        if (e.KeyData == Keys.Enter || e.KeyData == Keys.Enter)
            findMyFiles();
    }

    private void QueryDurationPicker1_KeyUp(object sender, KeyEventArgs e)
    {
        if (e.KeyData == Keys.Enter || e.KeyData == Keys.Enter)
            findMyFiles();
    }

    private void ExcludeTextBox_KeyUp(object sender, KeyEventArgs e)
    {
        if (e.KeyData == Keys.Enter || e.KeyData == Keys.Enter)
            findMyFiles();
    }

    /// <summary>
    /// Column 2 gets a time tooltip, and column 0 is shortened for display.
    /// </summary>
    private void resultGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
        var senderGrid = sender as DataGridView;
        if (e.ColumnIndex == 2)
        {
            var _cell = senderGrid[e.ColumnIndex, e.RowIndex];
            if (!(_cell.Value is double))
                return;

            // The cell value is read as milliseconds. For example, 3723500 becomes
            // "01:02:03:5000": 1 hour, 2 minutes and 3.5 seconds, with ffff showing
            // ten-thousandths of a second.
            _cell.ToolTipText = TimeSpan.FromMilliseconds(Convert.ToDouble(_cell.Value)).ToString(@"hh\:mm\:ss\:ffff");
        }
        else if (e.ColumnIndex == 0)
        {
            string actualText = e.Value.ToString()
                .Replace('\t', ' ');

            // Only text longer than 500 characters is replaced. A 620-character query shows its
            // first 500 characters plus "...", and FormattingApplied is set only in that case.
            if (actualText.Length > 500)
            {
                e.Value = actualText.Substring(0, 500) + "...";
                e.FormattingApplied = true;
            }
        }
    }

    /// <summary>
    /// The filter list, the amount and its unit can be edited only while the checkbox is ticked.
    /// findMyFiles also ignores them when it is not ticked.
    /// </summary>
    private void queryFilter_CheckedChanged(object sender, EventArgs e)
    {
        var ck = sender as CheckBox;
        bool isChecked = ck.Checked;

        queryFilters.Enabled = isChecked;
        queryDurationValue.Enabled = isChecked;
        queryDurationDimension.Enabled = isChecked;
    }

    /// <summary>
    /// sort the results by the clicked column
    /// </summary>
    private void resultGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
    {
        var senderGrid = sender as DataGridView;

        // If the grid is currently sorted ascending, the clicked column is sorted ascending. If it
        // is unsorted or descending, the clicked column is sorted descending.
        if (senderGrid.SortOrder == SortOrder.Ascending)
            senderGrid.Sort(resultGridView.Columns[e.ColumnIndex], ListSortDirection.Ascending);
        else
            senderGrid.Sort(resultGridView.Columns[e.ColumnIndex], ListSortDirection.Descending);
    }

    /// <summary>
    /// show the file content
    /// </summary>
    private void filesGridView_CellEnter(object sender, DataGridViewCellEventArgs e)
    {
        // Row index -1 is the header row, which has no file path.
        if (e.RowIndex >= 0)
        {
            var senderGrid = sender as DataGridView;

            senderGrid.EndEdit();

            // Column 0 holds a full file path. The whole file is read and put in the pane, which
            // fires no highlight by itself, so Highlight is called next.
            tabContentRichTextBox.Text = File.ReadAllText(senderGrid[0, e.RowIndex].Value.ToString());

            Highlight(tabContentRichTextBox);
        }
    }

    /// <summary>
    /// Fires for every change, including when findMyFiles clears the text, so the pane is
    /// highlighted again whenever its content changes.
    /// </summary>
    private void resultRichTextBox_TextChanged(object sender, EventArgs e)
    {
        Highlight(sender as RichTextBox);
    }

    /// <summary>
    /// highlights the filter matches in the text
    /// </summary>
    private void Highlight(RichTextBox richTextBox)
    {
        if (_filterRegexp == null)
        {
            return; 
        }

        // Resets the whole text to black on white first, so marks left by an earlier pattern do
        // not stay visible.
        richTextBox.SelectAll();
        richTextBox.SelectionBackColor = System.Drawing.Color.White;
        richTextBox.SelectionColor = System.Drawing.Color.Black;

        // Each match is selected by its index and length and colored separately. Overlapping
        // colors are not possible, because Matches returns matches that do not overlap.
        foreach (Match m in _filterRegexp.Matches(richTextBox.Text))
        {
            richTextBox.Select(m.Index, m.Length);
            richTextBox.SelectionBackColor = System.Drawing.Color.DarkRed;
            richTextBox.SelectionColor = System.Drawing.Color.WhiteSmoke;
        }

        // Collapses the selection to the start and resets its colors, so the pane does not open
        // with the last match still selected.
        richTextBox.Select(0, 0);
        richTextBox.SelectionBackColor = System.Drawing.Color.White;
        richTextBox.SelectionColor = System.Drawing.Color.Black;
    }

    /// <summary>
    /// saves the filter values and cancels the search
    /// </summary>
    private void HistoryViewerForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Stored as "filterIndex;amount;unitIndex", for example "1;30;0". The decimal amount is
        // rounded to an int.
        string cfgData = string.Format("{0};{1};{2}",
            queryFilters.SelectedIndex,
            Convert.ToInt32(queryDurationValue.Value),
            queryDurationDimension.SelectedIndex);

        ActionLoggerSettings.GetInstance().QueryDurationFilterValues = cfgData;
        // Asks a running search to stop. It only sets a flag, which the worker checks between its
        // steps.
        bwFindFiles.CancelAsync();
    }

    /// <summary>
    /// shows a random message
    /// </summary>
    private void messageButton_Click(object sender, EventArgs e)
    {
        // The dialog is modal, and the using block disposes it once it closes.
        using (var messageForm = new DraggableMessageForm(makeRandomString()))
        {
            messageForm.ShowDialog();
        }
    }

    /// <summary>
    /// closes the form on Escape
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        // Returning true marks Escape as handled, so the key goes no further. Every other key goes
        // to the base handling.
        if (keyData == Keys.Escape)
        {
            Close();
            return true;
        }
        return base.ProcessCmdKey(ref msg, keyData);
    }

    /// <summary>
    /// select by period
    /// </summary>
    /// <param name="sender">the object sending the event</param>
    /// <param name="e"></param>
    private void QueryDurationPicker2_Leave(object sender, EventArgs e)
    {
        var pick = (DateTimePicker) sender;
        if (pick.Value > QueryDurationPicker1.Value)
            QueryDurationPicker1.Value = pick.Value;
    }

    /// <summary>
    /// select by period
    /// </summary>
    /// <param name="sender">the object sending the event</param>
    /// <param name="e"></param>
    private void QueryDurationPicker1_Leave(object sender, EventArgs e)
    {
        var pick = (DateTimePicker) sender;
        if (pick.Value < QueryDurationPicker2.Value)
            QueryDurationPicker2.Value = pick.Value;
    }

    protected override void Dispose(bool disposing)
    {
        // components holds designer resources; it is disposed only on an explicit Dispose and only
        // when it was created.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds and lays out all controls and connects their events. The duration controls start
    /// disabled and are enabled by queryFilterCheckBox. The amount box allows 0 to 1000 and starts
    /// at 1000. labelMessage fills the form and starts hidden until a search shows it.
    /// </summary>
    private void InitializeComponent()
    {
        var filesCellStyle = new DataGridViewCellStyle();
        bottomPanel = new Panel();
        topPanel = new Panel();
        queryDurationValue = new NumericUpDown();
        queryFiltersPanel = new Panel();
        queryFilters = new ComboBox();
        queryDurationDimensionPanel = new Panel();
        queryDurationDimension = new ComboBox();
        queryFilterCheckBox = new CheckBox();
        messageButton = new Button();
        ExcludeTextBox = new TextBox();
        btStop = new Button();
        btRefresh = new Button();
        QueryDurationPicker1 = new DateTimePicker();
        QueryDurationPicker2 = new DateTimePicker();
        dateSeparatorLabel = new Label();
        filterlabelLinkLabel = new LinkLabel();
        filterLabel = new Label();
        ExcludeCheckBox = new CheckBox();
        tabControl1 = new TabControl();
        resultsTabPage = new TabPage();
        resultsSplitContainer = new SplitContainer();
        resultGridView = new DataGridView();
        resultRichTextBox = new RichTextBox();
        filesTabPage = new TabPage();
        filesSplitContainer = new SplitContainer();
        filesGridView = new DataGridView();
        fileNameColumn = new DataGridViewTextBoxColumn();
        tabContentRichTextBox = new RichTextBox();
        regexSearchTabPage = new TabPage();
        regexSearchView = new RegexSearchView();
        labelMessage = new Label();
        topPanel.SuspendLayout();
        ((ISupportInitialize)queryDurationValue).BeginInit();
        queryFiltersPanel.SuspendLayout();
        queryDurationDimensionPanel.SuspendLayout();
        tabControl1.SuspendLayout();
        resultsTabPage.SuspendLayout();
        ((ISupportInitialize)resultsSplitContainer).BeginInit();
        resultsSplitContainer.Panel1.SuspendLayout();
        resultsSplitContainer.Panel2.SuspendLayout();
        resultsSplitContainer.SuspendLayout();
        ((ISupportInitialize)resultGridView).BeginInit();
        filesTabPage.SuspendLayout();
        ((ISupportInitialize)filesSplitContainer).BeginInit();
        filesSplitContainer.Panel1.SuspendLayout();
        filesSplitContainer.Panel2.SuspendLayout();
        filesSplitContainer.SuspendLayout();
        ((ISupportInitialize)filesGridView).BeginInit();
        regexSearchTabPage.SuspendLayout();
        SuspendLayout();
        // 
        // bottomPanel
        // 
        bottomPanel.BackColor = Color.FromArgb(0, 122, 204);
        bottomPanel.Dock = DockStyle.Bottom;
        bottomPanel.Location = new Point(0, 595);
        bottomPanel.Margin = new Padding(2);
        bottomPanel.Name = "bottomPanel";
        bottomPanel.Size = new Size(1000, 5);
        bottomPanel.TabIndex = 20;
        // 
        // topPanel
        // 
        topPanel.Controls.Add(queryDurationValue);
        topPanel.Controls.Add(queryFiltersPanel);
        topPanel.Controls.Add(queryDurationDimensionPanel);
        topPanel.Controls.Add(queryFilterCheckBox);
        topPanel.Controls.Add(messageButton);
        topPanel.Controls.Add(ExcludeTextBox);
        topPanel.Controls.Add(btStop);
        topPanel.Controls.Add(btRefresh);
        topPanel.Controls.Add(QueryDurationPicker1);
        topPanel.Controls.Add(QueryDurationPicker2);
        topPanel.Controls.Add(dateSeparatorLabel);
        topPanel.Controls.Add(filterlabelLinkLabel);
        topPanel.Controls.Add(filterLabel);
        topPanel.Controls.Add(ExcludeCheckBox);
        topPanel.Dock = DockStyle.Top;
        topPanel.Location = new Point(0, 0);
        topPanel.Name = "topPanel";
        topPanel.Size = new Size(1000, 66);
        topPanel.TabIndex = 19;
        // 
        // queryDurationValue
        // 
        queryDurationValue.Enabled = false;
        queryDurationValue.Location = new Point(630, 38);
        queryDurationValue.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
        queryDurationValue.Name = "queryDurationValue";
        queryDurationValue.Size = new Size(70, 20);
        queryDurationValue.TabIndex = 6;
        queryDurationValue.TextAlign = HorizontalAlignment.Center;
        queryDurationValue.Value = new decimal(new int[] { 1000, 0, 0, 0 });
        // 
        // queryFiltersPanel
        // 
        queryFiltersPanel.BorderStyle = BorderStyle.FixedSingle;
        queryFiltersPanel.Controls.Add(queryFilters);
        queryFiltersPanel.Location = new Point(520, 38);
        queryFiltersPanel.Name = "queryFiltersPanel";
        queryFiltersPanel.Size = new Size(100, 20);
        queryFiltersPanel.TabIndex = 11;
        // 
        // queryFilters
        // 
        queryFilters.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        queryFilters.BackColor = Color.White;
        queryFilters.DropDownStyle = ComboBoxStyle.DropDownList;
        queryFilters.Enabled = false;
        queryFilters.FormattingEnabled = true;
        queryFilters.Items.AddRange(new object[] { "", "", "" });
        queryFilters.Location = new Point(-1, -1);
        queryFilters.Name = "queryFilters";
        queryFilters.Size = new Size(100, 21);
        queryFilters.TabIndex = 5;
        // 
        // queryDurationDimensionPanel
        // 
        queryDurationDimensionPanel.BorderStyle = BorderStyle.FixedSingle;
        queryDurationDimensionPanel.Controls.Add(queryDurationDimension);
        queryDurationDimensionPanel.Location = new Point(710, 38);
        queryDurationDimensionPanel.Name = "queryDurationDimensionPanel";
        queryDurationDimensionPanel.Size = new Size(100, 20);
        queryDurationDimensionPanel.TabIndex = 12;
        // 
        // queryDurationDimension
        // 
        queryDurationDimension.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        queryDurationDimension.BackColor = Color.White;
        queryDurationDimension.DropDownStyle = ComboBoxStyle.DropDownList;
        queryDurationDimension.Enabled = false;
        queryDurationDimension.FormattingEnabled = true;
        queryDurationDimension.Items.AddRange(new object[] { "", "", "" });
        queryDurationDimension.Location = new Point(-1, -1);
        queryDurationDimension.Name = "queryDurationDimension";
        queryDurationDimension.Size = new Size(100, 21);
        queryDurationDimension.TabIndex = 7;
        // 
        // queryFilterCheckBox
        // 
        queryFilterCheckBox.AutoSize = true;
        queryFilterCheckBox.Location = new Point(520, 16);
        queryFilterCheckBox.Name = "queryFilterCheckBox";
        queryFilterCheckBox.Size = new Size(88, 17);
        queryFilterCheckBox.TabIndex = 4;
        queryFilterCheckBox.Text = "";
        queryFilterCheckBox.UseVisualStyleBackColor = true;
        queryFilterCheckBox.CheckedChanged += queryFilter_CheckedChanged;
        // 
        // messageButton
        // 
        messageButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        messageButton.BackColor = SystemColors.Control;
        messageButton.BackgroundImageLayout = ImageLayout.Center;
        messageButton.Location = new Point(940, 12);
        messageButton.Name = "messageButton";
        messageButton.Size = new Size(48, 48);
        messageButton.TabIndex = 13;
        messageButton.Text = "";
        messageButton.UseVisualStyleBackColor = false;
        messageButton.Click += messageButton_Click;
        // 
        // ExcludeTextBox
        // 
        ExcludeTextBox.Location = new Point(12, 38);
        ExcludeTextBox.Name = "ExcludeTextBox";
        ExcludeTextBox.Size = new Size(276, 20);
        ExcludeTextBox.TabIndex = 0;
        ExcludeTextBox.KeyUp += ExcludeTextBox_KeyUp;
        // 
        // btStop
        // 
        btStop.BackColor = SystemColors.Control;
        btStop.BackgroundImageLayout = ImageLayout.None;
        btStop.Enabled = false;
        btStop.Location = new Point(446, 15);
        btStop.Name = "btStop";
        btStop.Size = new Size(60, 23);
        btStop.TabIndex = 9;
        btStop.Text = "";
        btStop.UseVisualStyleBackColor = false;
        btStop.Click += btStopClick;
        // 
        // btRefresh
        // 
        btRefresh.BackColor = SystemColors.Control;
        btRefresh.BackgroundImageLayout = ImageLayout.Center;
        btRefresh.Location = new Point(380, 12);
        btRefresh.Name = "btRefresh";
        btRefresh.Size = new Size(60, 23);
        btRefresh.TabIndex = 8;
        btRefresh.Text = "";
        btRefresh.UseVisualStyleBackColor = false;
        btRefresh.Click += btRefreshClick;
        // 
        // QueryDurationPicker1
        // 
        QueryDurationPicker1.CustomFormat = "";
        QueryDurationPicker1.Format = DateTimePickerFormat.Custom;
        QueryDurationPicker1.Location = new Point(158, 12);
        QueryDurationPicker1.Name = "QueryDurationPicker1";
        QueryDurationPicker1.Size = new Size(130, 20);
        QueryDurationPicker1.TabIndex = 2;
        QueryDurationPicker1.Value = new DateTime(2015, 12, 31, 0, 0, 0, 0);
        QueryDurationPicker1.KeyUp += QueryDurationPicker1_KeyUp;
        QueryDurationPicker1.Leave += QueryDurationPicker1_Leave;
        // 
        // QueryDurationPicker2
        // 
        QueryDurationPicker2.CustomFormat = "";
        QueryDurationPicker2.Format = DateTimePickerFormat.Custom;
        QueryDurationPicker2.Location = new Point(12, 12);
        QueryDurationPicker2.Name = "QueryDurationPicker2";
        QueryDurationPicker2.Size = new Size(130, 20);
        QueryDurationPicker2.TabIndex = 1;
        QueryDurationPicker2.Value = new DateTime(2015, 12, 31, 0, 0, 0, 0);
        QueryDurationPicker2.KeyUp += QueryDurationPicker2_KeyUp;
        QueryDurationPicker2.Leave += QueryDurationPicker2_Leave;
        // 
        // dateSeparatorLabel
        // 
        dateSeparatorLabel.Font = new Font("", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 238);
        dateSeparatorLabel.Location = new Point(144, 12);
        dateSeparatorLabel.Name = "dateSeparatorLabel";
        dateSeparatorLabel.Size = new Size(12, 16);
        dateSeparatorLabel.TabIndex = 14;
        dateSeparatorLabel.Text = "";
        dateSeparatorLabel.TextAlign = ContentAlignment.MiddleCenter;
        // 
        // filterlabelLinkLabel
        // 
        filterlabelLinkLabel.ActiveLinkColor = SystemColors.ControlText;
        filterlabelLinkLabel.AutoSize = true;
        filterlabelLinkLabel.Font = new Font("", 8.25F, FontStyle.Bold);
        filterlabelLinkLabel.LinkArea = new LinkArea(0, 9);
        filterlabelLinkLabel.LinkColor = SystemColors.ControlText;
        filterlabelLinkLabel.Location = new Point(300, 40);
        filterlabelLinkLabel.Name = "filterlabelLinkLabel";
        filterlabelLinkLabel.Size = new Size(55, 17);
        filterlabelLinkLabel.TabIndex = 10;
        filterlabelLinkLabel.TabStop = true;
        filterlabelLinkLabel.Text = "";
        filterlabelLinkLabel.UseCompatibleTextRendering = true;
        filterlabelLinkLabel.LinkClicked += LabelLinkLabel_LinkClicked;
        // 
        // filterLabel
        // 
        filterLabel.AutoSize = true;
        filterLabel.Location = new Point(612, 18);
        filterLabel.Name = "filterLabel";
        filterLabel.Size = new Size(60, 13);
        filterLabel.TabIndex = 15;
        filterLabel.Text = "";
        // 
        // ExcludeCheckBox
        // 
        ExcludeCheckBox.AutoSize = true;
        ExcludeCheckBox.FlatStyle = FlatStyle.Flat;
        ExcludeCheckBox.Location = new Point(300, 15);
        ExcludeCheckBox.Name = "ExcludeCheckBox";
        ExcludeCheckBox.Size = new Size(66, 17);
        ExcludeCheckBox.TabIndex = 3;
        ExcludeCheckBox.Text = "";
        ExcludeCheckBox.UseVisualStyleBackColor = true;
        // 
        // tabControl1
        // 
        tabControl1.Controls.Add(resultsTabPage);
        tabControl1.Controls.Add(filesTabPage);
        tabControl1.Controls.Add(regexSearchTabPage);
        tabControl1.Dock = DockStyle.Fill;
        tabControl1.Location = new Point(0, 66);
        tabControl1.Name = "tabControl1";
        tabControl1.SelectedIndex = 0;
        tabControl1.Size = new Size(1000, 529);
        tabControl1.TabIndex = 21;
        // 
        // resultsTabPage
        // 
        resultsTabPage.Controls.Add(resultsSplitContainer);
        resultsTabPage.Location = new Point(4, 22);
        resultsTabPage.Name = "resultsTabPage";
        resultsTabPage.Padding = new Padding(3);
        resultsTabPage.Size = new Size(992, 503);
        resultsTabPage.TabIndex = 0;
        resultsTabPage.Text = "";
        resultsTabPage.UseVisualStyleBackColor = true;
        // 
        // resultsSplitContainer
        // 
        resultsSplitContainer.BorderStyle = BorderStyle.FixedSingle;
        resultsSplitContainer.Dock = DockStyle.Fill;
        resultsSplitContainer.Font = new Font("", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
        resultsSplitContainer.Location = new Point(3, 3);
        resultsSplitContainer.Name = "resultsSplitContainer";
        resultsSplitContainer.Orientation = Orientation.Horizontal;
        resultsSplitContainer.Panel1.Controls.Add(resultGridView);
        resultsSplitContainer.Panel2.Controls.Add(resultRichTextBox);
        resultsSplitContainer.Size = new Size(986, 497);
        resultsSplitContainer.SplitterDistance = 240;
        resultsSplitContainer.TabIndex = 17;
        // 
        // resultGridView
        // 
        resultGridView.AllowUserToAddRows = false;
        resultGridView.AllowUserToDeleteRows = false;
        resultGridView.BackgroundColor = Color.White;
        resultGridView.BorderStyle = BorderStyle.None;
        resultGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        resultGridView.Dock = DockStyle.Fill;
        resultGridView.Location = new Point(0, 0);
        resultGridView.MultiSelect = false;
        resultGridView.Name = "resultGridView";
        resultGridView.ReadOnly = true;
        resultGridView.RowHeadersVisible = false;
        resultGridView.SelectionMode = DataGridViewSelectionMode.CellSelect;
        resultGridView.Size = new Size(984, 240);
        resultGridView.TabIndex = 0;
        resultGridView.CellFormatting += resultGridView_CellFormatting;
        resultGridView.ColumnHeaderMouseClick += resultGridView_ColumnHeaderMouseClick;
        // 
        // resultRichTextBox
        // 
        resultRichTextBox.BackColor = Color.White;
        resultRichTextBox.BorderStyle = BorderStyle.None;
        resultRichTextBox.Dock = DockStyle.Fill;
        resultRichTextBox.Font = new Font("", 9F, FontStyle.Regular, GraphicsUnit.Point, 238);
        resultRichTextBox.Location = new Point(0, 0);
        resultRichTextBox.Name = "resultRichTextBox";
        resultRichTextBox.ReadOnly = true;
        resultRichTextBox.Size = new Size(984, 252);
        resultRichTextBox.TabIndex = 16;
        resultRichTextBox.Text = "";
        resultRichTextBox.WordWrap = false;
        resultRichTextBox.TextChanged += resultRichTextBox_TextChanged;
        // 
        // filesTabPage
        // 
        filesTabPage.Controls.Add(filesSplitContainer);
        filesTabPage.Location = new Point(4, 22);
        filesTabPage.Name = "filesTabPage";
        filesTabPage.Padding = new Padding(3);
        filesTabPage.Size = new Size(992, 503);
        filesTabPage.TabIndex = 1;
        filesTabPage.Text = "";
        filesTabPage.UseVisualStyleBackColor = true;
        // 
        // filesSplitContainer
        // 
        filesSplitContainer.BorderStyle = BorderStyle.FixedSingle;
        filesSplitContainer.Dock = DockStyle.Fill;
        filesSplitContainer.Location = new Point(3, 3);
        filesSplitContainer.Name = "filesSplitContainer";
        filesSplitContainer.Panel1.Controls.Add(filesGridView);
        filesSplitContainer.Panel2.Controls.Add(tabContentRichTextBox);
        filesSplitContainer.Size = new Size(986, 497);
        filesSplitContainer.SplitterDistance = 300;
        filesSplitContainer.TabIndex = 18;
        // 
        // filesGridView
        // 
        filesGridView.AllowUserToAddRows = false;
        filesGridView.AllowUserToDeleteRows = false;
        filesGridView.AllowUserToResizeRows = false;
        filesGridView.BackgroundColor = Color.White;
        filesGridView.BorderStyle = BorderStyle.None;
        filesGridView.CausesValidation = false;
        filesGridView.Columns.AddRange(new DataGridViewColumn[] { fileNameColumn });
        filesCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
        filesCellStyle.BackColor = Color.White;
        filesCellStyle.Font = new Font("", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
        filesCellStyle.ForeColor = SystemColors.ControlText;
        filesCellStyle.SelectionBackColor = SystemColors.Highlight;
        filesCellStyle.SelectionForeColor = SystemColors.HighlightText;
        filesCellStyle.WrapMode = DataGridViewTriState.False;
        filesGridView.DefaultCellStyle = filesCellStyle;
        filesGridView.Dock = DockStyle.Fill;
        filesGridView.Location = new Point(0, 0);
        filesGridView.MultiSelect = false;
        filesGridView.Name = "filesGridView";
        filesGridView.RowHeadersVisible = false;
        filesGridView.RowTemplate.DefaultCellStyle.Font = new Font("", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
        filesGridView.SelectionMode = DataGridViewSelectionMode.CellSelect;
        filesGridView.Size = new Size(300, 495);
        filesGridView.TabIndex = 1;
        filesGridView.CellEnter += filesGridView_CellEnter;
        // 
        // fileNameColumn
        // 
        fileNameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        fileNameColumn.HeaderText = "";
        fileNameColumn.Name = "fileNameColumn";
        fileNameColumn.ReadOnly = true;
        // 
        // tabContentRichTextBox
        // 
        tabContentRichTextBox.BackColor = Color.White;
        tabContentRichTextBox.BorderStyle = BorderStyle.None;
        tabContentRichTextBox.Dock = DockStyle.Fill;
        tabContentRichTextBox.Font = new Font("", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
        tabContentRichTextBox.Location = new Point(0, 0);
        tabContentRichTextBox.Name = "tabContentRichTextBox";
        tabContentRichTextBox.ReadOnly = true;
        tabContentRichTextBox.Size = new Size(680, 495);
        tabContentRichTextBox.TabIndex = 17;
        tabContentRichTextBox.Text = "";
        // 
        // regexSearchTabPage
        // 
        regexSearchTabPage.Controls.Add(regexSearchView);
        regexSearchTabPage.Location = new Point(4, 22);
        regexSearchTabPage.Name = "regexSearchTabPage";
        regexSearchTabPage.Size = new Size(992, 503);
        regexSearchTabPage.TabIndex = 2;
        regexSearchTabPage.Text = "";
        regexSearchTabPage.UseVisualStyleBackColor = true;
        // 
        // regexSearchView
        // 
        regexSearchView.Dock = DockStyle.Fill;
        regexSearchView.Location = new Point(0, 0);
        regexSearchView.Name = "regexSearchView";
        regexSearchView.Size = new Size(992, 503);
        regexSearchView.TabIndex = 0;
        // 
        // labelMessage
        // 
        labelMessage.BackColor = Color.White;
        labelMessage.Dock = DockStyle.Fill;
        labelMessage.Font = new Font("", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        labelMessage.ForeColor = Color.DarkRed;
        labelMessage.Location = new Point(0, 0);
        labelMessage.Name = "labelMessage";
        labelMessage.Size = new Size(1000, 600);
        labelMessage.TabIndex = 22;
        labelMessage.Text = "";
        labelMessage.TextAlign = ContentAlignment.MiddleCenter;
        labelMessage.Visible = false;
        // 
        // HistoryViewerForm
        // 
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(1000, 600);
        Controls.Add(tabControl1);
        Controls.Add(topPanel);
        Controls.Add(bottomPanel);
        Controls.Add(labelMessage);
        MinimumSize = new Size(800, 500);
        Name = "HistoryViewerForm";
        ShowIcon = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "";
        FormClosing += HistoryViewerForm_FormClosing;
        topPanel.ResumeLayout(false);
        topPanel.PerformLayout();
        ((ISupportInitialize)queryDurationValue).EndInit();
        queryFiltersPanel.ResumeLayout(false);
        queryDurationDimensionPanel.ResumeLayout(false);
        tabControl1.ResumeLayout(false);
        resultsTabPage.ResumeLayout(false);
        resultsSplitContainer.Panel1.ResumeLayout(false);
        resultsSplitContainer.Panel2.ResumeLayout(false);
        ((ISupportInitialize)resultsSplitContainer).EndInit();
        resultsSplitContainer.ResumeLayout(false);
        ((ISupportInitialize)resultGridView).EndInit();
        filesTabPage.ResumeLayout(false);
        filesSplitContainer.Panel1.ResumeLayout(false);
        filesSplitContainer.Panel2.ResumeLayout(false);
        ((ISupportInitialize)filesSplitContainer).EndInit();
        filesSplitContainer.ResumeLayout(false);
        ((ISupportInitialize)filesGridView).EndInit();
        regexSearchTabPage.ResumeLayout(false);
        ResumeLayout(false);
    }

    #region Nested declarations

    /// <summary>
    /// the search settings passed to the background worker
    /// </summary>
    private class SearchRequest
    {
        /// <summary>
        /// Start of the date range, taken from QueryDurationPicker2.
        /// </summary>
        public DateTime FromDate;
        public DateTime ToDate;
        public Regex Pattern;
        /// <summary>
        /// -1 turns the query filter off. Any other value is an index into queryFilters.
        /// </summary>
        public int FilterType;
        /// <summary>
        /// The duration amount after findMyFiles has scaled it by the chosen unit.
        /// </summary>
        public int Amount;
        /// <summary>
        /// Starts as an empty table. findFiles replaces it with the matches from BuildMatchTable.
        /// </summary>
        public DataTable Rows;
        /// <summary>
        /// Starts empty. FindFilesNode replaces it with the list that FindFilesWithMatch returns.
        /// </summary>
        public IList<string> TabContents;
        /// <summary>
        /// Set to a new empty list by findMyFiles for each run.
        /// </summary>
        public IList<string> FileNames;
    }

    #endregion
}
