/*
 * A search form for stored SQL history, with date, text and query-duration filters. A search click
 * or Enter in a filter field calls LoadHistory, which checks the pattern, clears the result views
 * and packs the filters into a SearchCriteria. The worker then runs three stages in a fixed order:
 * action-log rows into a table, SQL files filtered by content, then object changes. Between stages
 * it checks for a pending cancel. searchRegex is kept on the form so the text panes can later
 * highlight the same pattern the search used.
 */
using SSMSToolsPackFeatures.SqlHistory;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.ComponentModel;

internal sealed partial class HistoryViewerForm : Form
{
	private string summaryText = "";

	private string historyText = "";

	private string changesText = "";

	private FileScanner fileScanner;

	/// <summary>
	/// Drives the load. LoadHistory starts it with RunWorkerAsync, IsBusy stops a second start
	/// while one is running, and CancellationPending is checked between the stages.
	/// </summary>
	private Duo worker = new Duo();

	/// <summary>
	/// Rebuilt on each search and read by HighlightMatches. It stays null until the first search
	/// passes validation, so no highlighting happens before then.
	/// </summary>
	private Regex searchRegex;

	private IContainer components;

	private Panel pnlStatus;

	private Panel pnlHead;

	private TextBox txtSearch;

	private Button btnCancel;

	private Button btnSearch;

	private DateTimePicker dtpTo;

	private DateTimePicker dtpFrom;

	private Label lblDateSeparator;

	private LinkLabel llShortcut;

	private Label lblShortcut;

	private CheckBox chkRegex;

	private TabControl tcHistory;

	private TabPage tabHistory;

	private SplitContainer splitHistory;

	private DataGridView dgvHistory;

	private RichTextBox rtbSql;

	private TabPage tabObjectChanges;

	private SplitContainer splitObjectChanges;

	private DataGridView dgvObjectChanges;

	private DataGridViewTextBoxColumn dcCaption;

	private RichTextBox rtbSqlChanges;

	private TabPage tabTabChanges;

	private SearchableLogViewer tabChangesViewer;

	private Label lblLoading;

	private Button btnShowStats;

	private ComboBox cboDurationUnit;

	private NumericUpDown nudDuration;

	private ComboBox cboDurationMode;

	private CheckBox chkDuration;

	private Panel pnlDurationMode;

	private Panel pnlDurationUnit;

	/// <summary>
	/// Picks one of the fixed messages at random, seeded by the current millisecond. Placeholders
	/// such as :=APPNAME:= are returned unreplaced. Both the loading label and the stats dialog get
	/// their text from here.
	/// </summary>
	private string GetLoadingMessage()
	{
		string result;
		string[] array = new string[]
		{
			":=APPNAME:=" + Environment.NewLine + "--------------------------------",
			"Summary of the issues/reasons for import of the SQL History and Changes.",
			":=APPNAME:=" + Environment.NewLine + DateTime.Now.ToString() + ": Started the import of SQL History events." + Environment.NewLine + "--------------------------------",
			":=APPNAME:= !!IMPORT OF HISTORY CAN BE VERY SLOW IF YOU HAVE LARGE LOG FILES (>200 MB). Exact speed defends mostly on the speed of your HDD." + Environment.NewLine + "--------------------------------",
			":=APPNAME:= Check ActionLogger-Debug.log file in the application data folder for extra details. Please include these in the bug report, if you have issues (also please add Studio logs from Help/Sql Server SSMS Tools Pack/View SSMS Tools Pack Log)." + Environment.NewLine + "--------------------------------",
			":=APPNAME:= " + Environment.NewLine + "--------------------------------",
			":=APPNAME:=Step 1: Filter a list of action log files. Avoid duplications, skip 0 byte files, and keep only those with proper names." + Environment.NewLine + "--------------------------------",
			":=APPNAME:= Step 2: Load Action Log files, parse them (separate queries), and calculate details like hash, query duration, and extension (.sql etc.)" + Environment.NewLine + "--------------------------------",
			":=APPNAME:= Step 3: Number of actions/queries found in ActionLogs: :=PARSING-EVENTS-AL:=" + Environment.NewLine + "--------------------------------",
			":=APPNAME:= Step 4: Load Sql Server Object Changes from the .sde files, and separate queries with the GO command. -------- भूल" + Environment.NewLine + "--------------------------------",
			":=APPNAME:= Step 5: Number of Object Change of types CREATE and ALTER of certain types (functions/SPs/tables): :=PARSING-EVENTS-QC" + Environment.NewLine + "--------------------------------",
			":=APPNAME:= Step 6: Filter by query duration any available number of q from the histories t.i. ActionLog directory. Also filter cases where duration is smaller than one." + Environment.NewLine + "--------------------------------",
			":=APPNAME:= Step 7: Filter duplications and cases where query length is less than 10 characters." + Environment.NewLine + "--------------------------------",
			":=APPNAME:= Step 8: Logged queries left after filtering: History-Debut: :=DEBUG-H:=" + Environment.NewLine + "--------------------------------"
		};
		result = array[new Random(DateTime.Now.Millisecond).Next(0, array.Length)];
		return result;
	}

	/// <summary>
	/// Only the button path rejects a start date later than the end date. The Enter-key handlers
	/// call LoadHistory directly.
	/// </summary>
	private void SearchButtonClick(object sender, EventArgs e)
	{
		if (dtpFrom.Value > dtpTo.Value)
		{
			MessageBox.Show(string.Concat(new string[]
			{
				"Wrong date start input!",
				Environment.NewLine,
				"Date to earlier than date from. Don't be like Schwarzenegger from Terminator :)."
			}), "Check this out", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			dtpFrom.Focus();
		}
		else
		{
			this.LoadHistory();
		}
	}

	/// <summary>
	/// Does nothing while the worker is busy, so repeated Enter presses cannot start overlapping
	/// loads.
	/// </summary>
	private void LoadHistory()
	{
		if (!worker.IsBusy)
		{
			if (chkRegex.Checked)
			{
				// In pattern mode the text is used as given, so an invalid pattern is reported here,
				// before any controls are reset. In plain mode the text is escaped so it matches
				// literally. Both modes ignore case.
				try
				{
					this.searchRegex = new Regex(txtSearch.Text, RegexOptions.IgnoreCase);
				}
				catch (ArgumentException ex)
				{
					MessageBox.Show(ex.Message, "Check this out", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					txtSearch.Focus();
					return;
				}
			}
			else
			{
				this.searchRegex = new Regex(Regex.Escape(txtSearch.Text), RegexOptions.IgnoreCase);
			}

			lblLoading.Text = this.GetLoadingMessage();
			lblLoading.Visible = true;
			tcHistory.Visible = false;
			btnSearch.Enabled = false;
			btnCancel.Enabled = true;
			tabChangesViewer.ResetViews();
			dgvObjectChanges.Rows.Clear();
			dgvHistory.DataSource = null;
			rtbSql.DataBindings.Clear();
			rtbSql.Text = "";
			rtbSqlChanges.Text = "";
			tcHistory.SelectedTab = tabHistory;
			SearchCriteria criteria = new SearchCriteria();
			criteria.StartDate = dtpFrom.Value;
			criteria.EndDate = dtpTo.Value;
			criteria.Pattern = this.searchRegex;
			// ScopeIndex holds the selected duration mode (0 to 2). When the duration filter is
			// off it is set to 5, which lies outside the combo's range.
			criteria.ScopeIndex = cboDurationMode.SelectedIndex;
			if (!this.chkDuration.Checked)
			{
				criteria.ScopeIndex = 5;
			}

			// Converts the duration into milliseconds. For example, 5 with Minutes (index 0) gives
			// 5*1000*60 = 300000, and 5 with Seconds gives 5000. nudDuration's maximum of 1000
			// keeps the largest result, 60000000, well inside int.
			int unitIndex = cboDurationUnit.SelectedIndex;
			if (unitIndex == 0)
			{
				criteria.MaxItems = (int)nudDuration.Value * 1000 * 60;
			}
			else if (unitIndex == 1)
			{
				criteria.MaxItems = (int)nudDuration.Value * 1000;
			}
			else
			{
				criteria.MaxItems = (int)nudDuration.Value;
			}

			// Fresh containers are set before starting, so a stage skipped by a cancel still
			// leaves an empty, non-null value for whoever reads the result.
			criteria.Results = new DataTable();
			criteria.Entries = new List<string>();
			criteria.Paths = new List<string>();
			worker.RunWorkerAsync(criteria);
		}
	}

	/// <summary>
	/// Runs the three stages in order and checks for a pending cancel after each of the first two.
	/// Every exit path sets e.Result to the same criteria, so a cancelled run hands back whatever
	/// stages had finished.
	/// </summary>
	private void WorkerDoWork(object sender, DoWorkEventArgs e)
	{
		SearchCriteria criteria = e.Argument as SearchCriteria;
		this.LoadActions(criteria);
		if (worker.CancellationPending)
		{
			e.Result = criteria;
			return;
		}

		this.LoadQueries(criteria);
		if (worker.CancellationPending)
		{
			e.Result = criteria;
			return;
		}

		this.LoadObjectChanges(criteria);
		e.Result = criteria;
	}

	/// <summary>
	/// Colours every cell whose text matches the regex, row by row and cell by cell across the
	/// history grid.
	/// </summary>
	private void MarkMatchingCells(Regex regex)
	{
		foreach (DataGridViewRow dataGridViewRow in dgvHistory.Rows)
		{
			foreach (DataGridViewCell dataGridViewCell in dataGridViewRow.Cells)
			{
				if (regex.IsMatch(dataGridViewCell.Value.ToString()))
				{
					dataGridViewCell.Style.ForeColor = Color.DarkRed;
					dataGridViewCell.Style.BackColor = Color.WhiteSmoke;
				}
			}
		}
	}

	/// <summary>
	/// Lists files in the date range under the action-log save path, passing the literal "0ACTION"
	/// along. It then builds the result table from them, replacing criteria.Results. Cancellation
	/// is checked again between listing and building, so a cancel during listing skips the table
	/// pass.
	/// </summary>
	private void LoadActions(SearchCriteria criteria)
	{
		if (!worker.CancellationPending)
		{
			IList<string> files = this.fileScanner.ListFilesInRange(criteria.StartDate, criteria.EndDate, SSMSToolsPackFeatures.SqlHistory.ActionLoggerSettings.a().FileSaveMainPath, "0ACTION");
			if (!worker.CancellationPending)
			{
				criteria.Results = this.fileScanner.BuildTable(Enumerable.ToArray<string>(files), criteria.Pattern, criteria.ScopeIndex, criteria.MaxItems, worker);
			}
		}
	}

	/// <summary>
	/// Same two-step pattern as LoadActions, but over the tab-content save path with "1SQL". The
	/// filtered list replaces criteria.Entries.
	/// </summary>
	private void LoadQueries(SearchCriteria criteria)
	{
		if (!worker.CancellationPending)
		{
			IList<string> files = this.fileScanner.ListFilesInRange(criteria.StartDate, criteria.EndDate, SSMSToolsPackFeatures.SqlHistory.ActionLoggerSettings.a().TabContentSaveMainPath, "1SQL");
			if (!worker.CancellationPending)
			{
				criteria.Entries = this.fileScanner.FilterFilesByContent(files, criteria.Pattern, worker);
			}
		}
	}

	private void ShortcutLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		// The dialog starts from the label text and the saved shortcut. Only on OK is its value
		// stored, shown in the link and saved to settings. The finally block disposes the dialog
		// whether or not it was confirmed.
		Link shortcutDialog = new Link(this.lblShortcut.Text, SSMSToolsPackFeatures.SqlHistory.ActionLoggerSettings.a().OpenHistoryShortCut);
		try
		{
			if (shortcutDialog.ShowDialog(this) == DialogResult.OK)
			{
				SSMSToolsPackFeatures.SqlHistory.ActionLoggerSettings.a().OpenHistoryShortCut = shortcutDialog.x;
				llShortcut.Text = shortcutDialog.x;
				SSMSToolsPackFeatures.SqlHistory.ActionLoggerSettings.a().Save();
			}
		}
		finally
		{
			if (shortcutDialog != null)
			{
				((IDisposable)shortcutDialog).Dispose();
			}
		}
	}

	private void CancelButtonClick(object sender, EventArgs e)
	{
		// Requests cancellation only once, and only while a load is running.
		if (worker.IsBusy && !worker.CancellationPending)
		{
			worker.CancelAsync();
		}
	}

	private void DateFromKeyUp(object sender, KeyEventArgs e)
	{
		if (e.KeyData == Keys.Enter || e.KeyData == Keys.Return)
		{
			this.LoadHistory();
		}
	}

	private void DateToKeyUp(object sender, KeyEventArgs e)
	{
		if (e.KeyData == Keys.Enter || e.KeyData == Keys.Return)
		{
			this.LoadHistory();
		}
	}

	private void SearchTextKeyUp(object sender, KeyEventArgs e)
	{
		if (e.KeyData == Keys.Enter || e.KeyData == Keys.Return)
		{
			this.LoadHistory();
		}
	}

	private void HistoryColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
	{
		DataGridView dataGridView = sender as DataGridView;
		if (dataGridView.SortOrder == SortOrder.Ascending)
		{
			dataGridView.Sort(dgvHistory.Columns[e.ColumnIndex], ListSortDirection.Ascending);
		}
		else
		{
			dataGridView.Sort(dgvHistory.Columns[e.ColumnIndex], ListSortDirection.Descending);
		}
	}

	/// <summary>
	/// Negative row indices (header cells) are ignored. Column 0 of the row is read as a file path,
	/// and that whole file is loaded into the changes pane and then highlighted.
	/// </summary>
	private void ObjectChangesCellEnter(object sender, DataGridViewCellEventArgs e)
	{
		if (e.RowIndex >= 0)
		{
			DataGridView dataGridView = sender as DataGridView;
			dataGridView.EndEdit();
			this.rtbSqlChanges.Text = File.ReadAllText(dataGridView[0, e.RowIndex].Value.ToString());
			this.HighlightMatches(this.rtbSqlChanges);
		}
	}

	private void SqlTextChanged(object sender, EventArgs e)
	{
		this.HighlightMatches(sender as RichTextBox);
	}

	/// <summary>
	/// First paints the whole text black on white, which clears marks from an earlier search. It
	/// then colours each match. Finally it collapses the selection to the start and resets the
	/// colours so later selections are not left highlighted.
	/// </summary>
	private void HighlightMatches(RichTextBox textBox)
	{
		if (searchRegex != null)
		{
			textBox.SelectAll();
			textBox.SelectionBackColor = Color.White;
			textBox.SelectionColor = Color.Black;
			foreach (Match match in searchRegex.Matches(textBox.Text))
			{
				textBox.Select(match.Index, match.Length);
				textBox.SelectionBackColor = Color.DarkRed;
				textBox.SelectionColor = Color.WhiteSmoke;
			}

			textBox.Select(0, 0);
			textBox.SelectionBackColor = Color.White;
			textBox.SelectionColor = Color.Black;
		}
	}

	private void HistoryFormClosing(object sender, FormClosingEventArgs e)
	{
		// Stores the duration filter as "mode;value;unit". For example, mode 1, value 30 and
		// Seconds give "1;30;1". The worker is also asked to cancel as the form closes.
		string text = string.Format("{0};{1};{2}", this.cboDurationMode.SelectedIndex, Convert.ToInt32(nudDuration.Value), this.cboDurationUnit.SelectedIndex);
		SSMSToolsPackFeatures.SqlHistory.ActionLoggerSettings.a().QueryDurationFilterValues = text;
		worker.CancelAsync();
	}

	private void HistoryCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
	{
		DataGridView dataGridView = sender as DataGridView;
		// Column 2 gets a tooltip only when its value is a double, read as milliseconds. For
		// example, 61500 becomes "0:01:01.5" in TimeSpan's "g" format.
		if (e.ColumnIndex == 2)
		{
			DataGridViewCell dataGridViewCell = dataGridView[e.ColumnIndex, e.RowIndex];
			if (dataGridViewCell.Value is double)
			{
				dataGridViewCell.ToolTipText = TimeSpan.FromMilliseconds(Convert.ToDouble(dataGridViewCell.Value)).ToString("g");
			}
		}
		else if (e.ColumnIndex == 0)
		{
			// Texts longer than 300 characters, after tabs become spaces, are cut to 300
			// characters plus " ...". Shorter texts keep the grid's default formatting.
			string text = e.Value.ToString().Replace('\t', ' ');
			if (text.Length > 300)
			{
				e.Value = text.Substring(0, 300) + " ...";
				e.FormattingApplied = true;
			}
		}
	}

	private void ShowStatsClick(object sender, EventArgs e)
	{
		MessageDialog dialog = new MessageDialog(this.GetLoadingMessage());
		try
		{
			dialog.ShowDialog();
		}
		finally
		{
			if (dialog != null)
			{
				((IDisposable)dialog).Dispose();
			}
		}
	}

	protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
	{
		bool result;
		// Escape closes the form. Returning true marks the key as handled so it is not processed
		// further.
		if (keyData == Keys.Escape)
		{
			Close();
			result = true;
		}
		else
		{
			result = base.ProcessCmdKey(ref msg, keyData);
		}

		return result;
	}

	private void DurationCheckedChanged(object sender, EventArgs e)
	{
		// The unit, value and mode controls are enabled and disabled together with the checkbox.
		bool enabled = (sender as CheckBox).Checked;
		this.cboDurationUnit.Enabled = enabled;
		this.nudDuration.Enabled = enabled;
		cboDurationMode.Enabled = enabled;
	}

	/// <summary>
	/// Leaving the start picker with a value past the end pushes the end date forward to match,
	/// keeping the range ordered.
	/// </summary>
	private void DateFromLeave(object sender, EventArgs e)
	{
		DateTimePicker dateTimePicker = (DateTimePicker)sender;
		if (dateTimePicker.Value > dtpTo.Value)
		{
			dtpTo.Value = dateTimePicker.Value;
		}
	}

	/// <summary>
	/// The mirror case: an end date earlier than the start pulls the start date back to it.
	/// </summary>
	private void DateToLeave(object sender, EventArgs e)
	{
		DateTimePicker dateTimePicker = (DateTimePicker)sender;
		if (dateTimePicker.Value < dtpFrom.Value)
		{
			dtpFrom.Value = dateTimePicker.Value;
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds and lays out every control, with layout suspended until all are added, and wires the
	/// event handlers. The duration controls start disabled, matching the unchecked duration
	/// checkbox.
	/// </summary>
	private void InitializeComponent()
	{
		DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
		this.pnlStatus = new Panel();
		this.pnlHead = new Panel();
		this.nudDuration = new NumericUpDown();
		this.pnlDurationMode = new Panel();
		this.cboDurationMode = new ComboBox();
		this.pnlDurationUnit = new Panel();
		this.cboDurationUnit = new ComboBox();
		this.chkDuration = new CheckBox();
		this.btnShowStats = new Button();
		this.txtSearch = new TextBox();
		this.btnCancel = new Button();
		this.btnSearch = new Button();
		this.dtpTo = new DateTimePicker();
		this.dtpFrom = new DateTimePicker();
		this.lblDateSeparator = new Label();
		this.llShortcut = new LinkLabel();
		this.lblShortcut = new Label();
		this.chkRegex = new CheckBox();
		this.tcHistory = new TabControl();
		this.tabHistory = new TabPage();
		this.splitHistory = new SplitContainer();
		this.dgvHistory = new DataGridView();
		this.rtbSql = new RichTextBox();
		this.tabObjectChanges = new TabPage();
		this.splitObjectChanges = new SplitContainer();
		this.dgvObjectChanges = new DataGridView();
		this.dcCaption = new DataGridViewTextBoxColumn();
		this.rtbSqlChanges = new RichTextBox();
		this.tabTabChanges = new TabPage();
		this.tabChangesViewer = new SearchableLogViewer();
		this.lblLoading = new Label();
		this.pnlHead.SuspendLayout();
		((ISupportInitialize)this.nudDuration).BeginInit();
		this.pnlDurationMode.SuspendLayout();
		this.pnlDurationUnit.SuspendLayout();
		this.tcHistory.SuspendLayout();
		this.tabHistory.SuspendLayout();
		((ISupportInitialize)this.splitHistory).BeginInit();
		this.splitHistory.Panel1.SuspendLayout();
		this.splitHistory.Panel2.SuspendLayout();
		this.splitHistory.SuspendLayout();
		((ISupportInitialize)this.dgvHistory).BeginInit();
		this.tabObjectChanges.SuspendLayout();
		((ISupportInitialize)this.splitObjectChanges).BeginInit();
		this.splitObjectChanges.Panel1.SuspendLayout();
		this.splitObjectChanges.Panel2.SuspendLayout();
		this.splitObjectChanges.SuspendLayout();
		((ISupportInitialize)this.dgvObjectChanges).BeginInit();
		this.tabTabChanges.SuspendLayout();
		this.SuspendLayout();

		this.pnlStatus.BackColor = Color.FromArgb(0, 131, 132);
		this.pnlStatus.Dock = DockStyle.Bottom;
		this.pnlStatus.Location = new Point(0, 288);
		this.pnlStatus.Margin = new Padding(2);
		this.pnlStatus.Name = "pnlStatus";
		this.pnlStatus.Size = new Size(289, 5);
		this.pnlStatus.TabIndex = 290;

		this.pnlHead.Controls.Add(this.nudDuration);
		this.pnlHead.Controls.Add(this.pnlDurationMode);
		this.pnlHead.Controls.Add(this.pnlDurationUnit);
		this.pnlHead.Controls.Add(this.chkDuration);
		this.pnlHead.Controls.Add(this.btnShowStats);
		this.pnlHead.Controls.Add(this.txtSearch);
		this.pnlHead.Controls.Add(this.btnCancel);
		this.pnlHead.Controls.Add(this.btnSearch);
		this.pnlHead.Controls.Add(this.dtpTo);
		this.pnlHead.Controls.Add(this.dtpFrom);
		this.pnlHead.Controls.Add(this.lblDateSeparator);
		this.pnlHead.Controls.Add(this.llShortcut);
		this.pnlHead.Controls.Add(this.lblShortcut);
		this.pnlHead.Controls.Add(this.chkRegex);
		this.pnlHead.Dock = DockStyle.Top;
		this.pnlHead.Location = new Point(0, 0);
		this.pnlHead.Name = "pnlHead";
		this.pnlHead.Size = new Size(289, 71);
		this.pnlHead.TabIndex = 134;

		this.nudDuration.Enabled = false;
		this.nudDuration.Location = new Point(291, 38);
		this.nudDuration.Maximum = new decimal(new int[]
		{
			1000,
			0,
			0,
			0
		});
		this.nudDuration.Name = "nudMinMaxTimeSpanValue";
		this.nudDuration.Size = new Size(293, 20);
		this.nudDuration.TabIndex = 6;
		this.nudDuration.TextAlign = HorizontalAlignment.Center;
		this.nudDuration.Value = new decimal(new int[]
		{
			1000,
			0,
			0,
			0
		});

		this.pnlDurationMode.BorderStyle = BorderStyle.FixedSingle;
		this.pnlDurationMode.Controls.Add(this.cboDurationMode);
		this.pnlDurationMode.Location = new Point(294, 38);
		this.pnlDurationMode.Name = "pnlMinMaxTimeSpan";
		this.pnlDurationMode.Size = new Size(218, 20);
		this.pnlDurationMode.TabIndex = 100;
		this.cboDurationMode.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.cboDurationMode.BackColor = Color.White;
		this.cboDurationMode.DropDownStyle = ComboBoxStyle.DropDownList;
		this.cboDurationMode.Enabled = false;
		this.cboDurationMode.FormattingEnabled = true;
		this.cboDurationMode.Items.AddRange(new object[]
		{
			"Less than or equal to",
			"Longer than or equal to",
			"Between: (...;...)"
		});
		this.cboDurationMode.Location = new Point(-1, -1);
		this.cboDurationMode.Name = "cboQDEnum";
		this.cboDurationMode.Size = new Size(218, 21);
		this.cboDurationMode.TabIndex = 5;

		this.pnlDurationUnit.BorderStyle = BorderStyle.FixedSingle;
		this.pnlDurationUnit.Controls.Add(this.cboDurationUnit);
		this.pnlDurationUnit.Location = new Point(295, 38);
		this.pnlDurationUnit.Name = "pnlTimeSpanEdit";
		this.pnlDurationUnit.Size = new Size(130, 20);
		this.pnlDurationUnit.TabIndex = 98;
		this.cboDurationUnit.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.cboDurationUnit.BackColor = Color.White;
		this.cboDurationUnit.DropDownStyle = ComboBoxStyle.DropDownList;
		this.cboDurationUnit.Enabled = false;
		this.cboDurationUnit.FormattingEnabled = true;
		this.cboDurationUnit.Items.AddRange(new object[]
		{
			"Minutes",
			"Seconds",
			"Miliseconds"
		});
		this.cboDurationUnit.Location = new Point(-1, -1);
		this.cboDurationUnit.Name = "cboQDTimeSpan";
		this.cboDurationUnit.Size = new Size(130, 21);
		this.cboDurationUnit.TabIndex = 7;

		this.chkDuration.AutoSize = true;
		this.chkDuration.Location = new Point(294, 16);
		this.chkDuration.Name = "chkMinMaxTime";
		this.chkDuration.Size = new Size(99, 17);
		this.chkDuration.TabIndex = 4;
		this.chkDuration.Text = "Query duration";
		this.chkDuration.UseVisualStyleBackColor = true;
		this.chkDuration.CheckedChanged += new EventHandler(this.DurationCheckedChanged);

		this.btnShowStats.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.btnShowStats.BackColor = SystemColors.Control;
		this.btnShowStats.BackgroundImageLayout = ImageLayout.Center;
		this.btnShowStats.Location = new Point(296, 12);
		this.btnShowStats.Name = "btnShowStats";
		this.btnShowStats.Size = new Size(185, 225);
		this.btnShowStats.TabIndex = 72;
		this.btnShowStats.Text = "S";
		this.btnShowStats.UseVisualStyleBackColor = false;
		this.btnShowStats.Click += new EventHandler(this.ShowStatsClick);

		this.txtSearch.Location = new Point(12, 38);
		this.txtSearch.Name = "txtTest";
		this.txtSearch.Size = new Size(297, 20);
		this.txtSearch.TabIndex = 0;
		this.txtSearch.KeyUp += new KeyEventHandler(this.SearchTextKeyUp);

		this.btnCancel.BackColor = SystemColors.Control;
		this.btnCancel.BackgroundImageLayout = ImageLayout.None;
		this.btnCancel.Enabled = false;
		this.btnCancel.Location = new Point(298, 15);
		this.btnCancel.Name = "btnCancel";
		this.btnCancel.Size = new Size(153, 204);
		this.btnCancel.TabIndex = 244;
		this.btnCancel.Text = "K";
		this.btnCancel.UseVisualStyleBackColor = false;
		this.btnCancel.Click += new EventHandler(this.CancelButtonClick);

		this.btnSearch.BackColor = SystemColors.Control;
		this.btnSearch.BackgroundImageLayout = ImageLayout.Center;
		this.btnSearch.Location = new Point(299, 12);
		this.btnSearch.Name = "btnHiden";
		this.btnSearch.Size = new Size(153, 241);
		this.btnSearch.TabIndex = 8;
		this.btnSearch.Text = "P";
		this.btnSearch.UseVisualStyleBackColor = false;
		this.btnSearch.Click += new EventHandler(this.SearchButtonClick);

		this.dtpTo.CustomFormat = "d-M-yyyy HH:mm";
		this.dtpTo.Format = DateTimePickerFormat.Custom;
		this.dtpTo.Location = new Point(77, 12);
		this.dtpTo.Name = "dtpEditStart";
		this.dtpTo.Size = new Size(79, 20);
		this.dtpTo.TabIndex = 2;
		this.dtpTo.Value = new DateTime(2018, 12, 31, 0, 0, 0, 0);
		this.dtpTo.KeyUp += new KeyEventHandler(this.DateToKeyUp);
		this.dtpTo.Leave += new EventHandler(this.DateToLeave);

		this.dtpFrom.CustomFormat = "d-M-yyyy HH:mm";
		this.dtpFrom.Format = DateTimePickerFormat.Custom;
		this.dtpFrom.Location = new Point(12, 12);
		this.dtpFrom.Name = "dtpEditEnd";
		this.dtpFrom.Size = new Size(79, 20);
		this.dtpFrom.TabIndex = 1;
		this.dtpFrom.Value = new DateTime(2018, 12, 31, 0, 0, 0, 0);
		this.dtpFrom.KeyUp += new KeyEventHandler(this.DateFromKeyUp);
		this.dtpFrom.Leave += new EventHandler(this.DateFromLeave);

		this.lblDateSeparator.Font = new Font("Microsoft Sans Serif", 13f, FontStyle.Bold, GraphicsUnit.Point, 0);
		this.lblDateSeparator.Location = new Point(143, 12);
		this.lblDateSeparator.Name = "lbl";
		this.lblDateSeparator.Size = new Size(12, 16);
		this.lblDateSeparator.TabIndex = 81;
		this.lblDateSeparator.Text = "-";
		this.lblDateSeparator.TextAlign = ContentAlignment.MiddleCenter;

		this.llShortcut.ActiveLinkColor = SystemColors.ControlText;
		this.llShortcut.AutoSize = true;
		this.llShortcut.Font = new Font("Microsoft Sans Serif", 6f, FontStyle.Bold);
		this.llShortcut.LinkArea = new LinkArea(0, 68);
		this.llShortcut.LinkColor = SystemColors.ControlText;
		this.llShortcut.Location = new Point(301, 73);
		this.llShortcut.Name = "llShurtcut";
		this.llShortcut.Size = new Size(51, 17);
		this.llShortcut.TabIndex = 10;
		this.llShortcut.TabStop = true;
		this.llShortcut.Text = "Ctrl+Shit+M";
		this.llShortcut.UseCompatibleTextRendering = true;
		this.llShortcut.LinkClicked += new LinkLabelLinkClickedEventHandler(this.ShortcutLinkClicked);

		this.lblShortcut.AutoSize = true;
		this.lblShortcut.Location = new Point(302, 18);
		this.lblShortcut.Name = "lblShortcut";
		this.lblShortcut.Size = new Size(213, 13);
		this.lblShortcut.TabIndex = 79;
		this.lblShortcut.Text = "Press to open history filter:";
		this.chkRegex.AutoSize = true;
		this.chkRegex.FlatStyle = FlatStyle.Flat;
		this.chkRegex.Location = new Point(224, 15);
		this.chkRegex.Name = "chkTestFlat";
		this.chkRegex.Size = new Size(71, 17);
		this.chkRegex.TabIndex = 3;
		this.chkRegex.Text = "Flat";
		this.chkRegex.UseVisualStyleBackColor = true;
		this.tcHistory.Controls.Add(this.tabHistory);
		this.tcHistory.Controls.Add(this.tabObjectChanges);
		this.tcHistory.Controls.Add(this.tabTabChanges);
		this.tcHistory.Dock = DockStyle.Fill;
		this.tcHistory.Location = new Point(0, 71);
		this.tcHistory.Name = "tcHistory";
		this.tcHistory.SelectedIndex = 0;
		this.tcHistory.Size = new Size(289, 303);
		this.tcHistory.TabIndex = 137;
		this.tabHistory.Controls.Add(this.splitHistory);
		this.tabHistory.Location = new Point(4, 22);
		this.tabHistory.Name = "tabHistory";
		this.tabHistory.Padding = new Padding(3);
		this.tabHistory.Size = new Size(304, 305);
		this.tabHistory.TabIndex = 0;
		this.tabHistory.Text = "Query History";
		this.tabHistory.UseVisualStyleBackColor = true;
		this.splitHistory.BorderStyle = BorderStyle.FixedSingle;
		this.splitHistory.Dock = DockStyle.Fill;
		this.splitHistory.Font = new Font("Microsoft Sans Serif", 6f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.splitHistory.Location = new Point(3, 3);
		this.splitHistory.Name = "splitDuo";
		this.splitHistory.Orientation = Orientation.Horizontal;
		this.splitHistory.Panel1.Controls.Add(this.dgvHistory);
		this.splitHistory.Panel2.Controls.Add(this.rtbSql);
		this.splitHistory.Size = new Size(306, 307);
		this.splitHistory.SplitterDistance = 308;
		this.splitHistory.TabIndex = 17;
		this.dgvHistory.AllowUserToAddRows = false;
		this.dgvHistory.AllowUserToDeleteRows = false;
		this.dgvHistory.BackgroundColor = Color.White;
		this.dgvHistory.BorderStyle = BorderStyle.None;
		this.dgvHistory.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
		this.dgvHistory.Dock = DockStyle.Fill;
		this.dgvHistory.Location = new Point(0, 0);
		this.dgvHistory.MultiSelect = false;
		this.dgvHistory.Name = "dgvHistory";
		this.dgvHistory.ReadOnly = true;
		this.dgvHistory.RowHeadersVisible = false;
		this.dgvHistory.SelectionMode = DataGridViewSelectionMode.CellSelect;
		this.dgvHistory.Size = new Size(309, 251);
		this.dgvHistory.TabIndex = 0;
		this.dgvHistory.CellFormatting += new DataGridViewCellFormattingEventHandler(this.HistoryCellFormatting);
		this.dgvHistory.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.HistoryColumnHeaderMouseClick);
		this.rtbSql.BackColor = Color.White;
		this.rtbSql.BorderStyle = BorderStyle.None;
		this.rtbSql.Dock = DockStyle.Fill;
		this.rtbSql.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.rtbSql.Location = new Point(0, 0);
		this.rtbSql.Name = "rtbSql";
		this.rtbSql.ReadOnly = true;
		this.rtbSql.Size = new Size(309, 310);
		this.rtbSql.TabIndex = 16;
		this.rtbSql.Text = "";
		this.rtbSql.WordWrap = false;
		this.rtbSql.TextChanged += new EventHandler(this.SqlTextChanged);
		this.tabObjectChanges.Controls.Add(this.splitObjectChanges);
		this.tabObjectChanges.Location = new Point(4, 22);
		this.tabObjectChanges.Name = "tabObjectChanges";
		this.tabObjectChanges.Padding = new Padding(3);
		this.tabObjectChanges.Size = new Size(304, 305);
		this.tabObjectChanges.TabIndex = 1;
		this.tabObjectChanges.Text = "Sql Object Changes";
		this.tabObjectChanges.UseVisualStyleBackColor = true;
		this.splitObjectChanges.BorderStyle = BorderStyle.FixedSingle;
		this.splitObjectChanges.Dock = DockStyle.Fill;
		this.splitObjectChanges.Location = new Point(3, 3);
		this.splitObjectChanges.Name = "splitSearchResults";
		this.splitObjectChanges.Panel1.Controls.Add(this.dgvObjectChanges);
		this.splitObjectChanges.Panel2.Controls.Add(this.rtbSqlChanges);
		this.splitObjectChanges.Size = new Size(306, 307);
		this.splitObjectChanges.SplitterDistance = 311;
		this.splitObjectChanges.TabIndex = 18;
		this.dgvObjectChanges.AllowUserToAddRows = false;
		this.dgvObjectChanges.AllowUserToDeleteRows = false;
		this.dgvObjectChanges.AllowUserToResizeRows = false;
		this.dgvObjectChanges.BackgroundColor = Color.White;
		this.dgvObjectChanges.BorderStyle = BorderStyle.None;
		this.dgvObjectChanges.CausesValidation = false;
		this.dgvObjectChanges.Columns.AddRange(new DataGridViewColumn[]
		{
			this.dcCaption
		});

		dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
		dataGridViewCellStyle.BackColor = Color.White;
		dataGridViewCellStyle.Font = new Font("Microsoft Sans Serif", 6f, FontStyle.Regular, GraphicsUnit.Point, 0);
		dataGridViewCellStyle.ForeColor = SystemColors.ControlText;
		dataGridViewCellStyle.SelectionBackColor = SystemColors.Highlight;
		dataGridViewCellStyle.SelectionForeColor = SystemColors.HighlightText;
		dataGridViewCellStyle.WrapMode = DataGridViewTriState.False;
		this.dgvObjectChanges.DefaultCellStyle = dataGridViewCellStyle;
		this.dgvObjectChanges.Dock = DockStyle.Fill;
		this.dgvObjectChanges.Location = new Point(0, 0);
		this.dgvObjectChanges.MultiSelect = false;
		this.dgvObjectChanges.Name = "dgvSearchResults";
		this.dgvObjectChanges.RowHeadersVisible = false;
		this.dgvObjectChanges.RowTemplate.DefaultCellStyle.Font = new Font("Microsoft Sans Serif", 6f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.dgvObjectChanges.SelectionMode = DataGridViewSelectionMode.CellSelect;
		this.dgvObjectChanges.Size = new Size(194, 312);
		this.dgvObjectChanges.TabIndex = 1;
		this.dgvObjectChanges.CellEnter += new DataGridViewCellEventHandler(this.ObjectChangesCellEnter);
		this.dcCaption.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
		this.dcCaption.HeaderText = "Caption";
		this.dcCaption.Name = "dcCaption";
		this.dcCaption.ReadOnly = true;
		this.rtbSqlChanges.BackColor = Color.White;
		this.rtbSqlChanges.BorderStyle = BorderStyle.None;
		this.rtbSqlChanges.Dock = DockStyle.Fill;
		this.rtbSqlChanges.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.rtbSqlChanges.Location = new Point(0, 0);
		this.rtbSqlChanges.Name = "rtbSqlChanges";
		this.rtbSqlChanges.ReadOnly = true;
		this.rtbSqlChanges.Size = new Size(313, 312);
		this.rtbSqlChanges.TabIndex = 17;
		this.rtbSqlChanges.Text = "";
		this.tabTabChanges.Controls.Add(this.tabChangesViewer);
		this.tabTabChanges.Location = new Point(4, 22);
		this.tabTabChanges.Name = "tbTab";
		this.tabTabChanges.Size = new Size(304, 305);
		this.tabTabChanges.TabIndex = 2;
		this.tabTabChanges.Text = "Tab object changes";
		this.tabTabChanges.UseVisualStyleBackColor = true;
		this.tabChangesViewer.Dock = DockStyle.Fill;
		this.tabChangesViewer.Location = new Point(0, 0);
		this.tabChangesViewer.Name = "scctrlTabObjectChanges";
		this.tabChangesViewer.Size = new Size(304, 305);
		this.tabChangesViewer.TabIndex = 0;
		this.lblLoading.BackColor = Color.White;
		this.lblLoading.Dock = DockStyle.Fill;
		this.lblLoading.Font = new Font("Microsoft Sans Serif", 14f, FontStyle.Bold, GraphicsUnit.Point, 0);
		this.lblLoading.ForeColor = Color.DarkRed;
		this.lblLoading.Location = new Point(0, 0);
		this.lblLoading.Name = "lblLoading";
		this.lblLoading.Size = new Size(289, 314);
		this.lblLoading.TabIndex = 42;
		this.lblLoading.Text = "Loading...";
		this.lblLoading.TextAlign = ContentAlignment.MiddleCenter;
		this.lblLoading.Visible = false;
		this.AutoScaleDimensions = new SizeF(7f, 16f);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.ClientSize = new Size(289, 314);
		this.Controls.Add(this.tcHistory);
		this.Controls.Add(this.pnlHead);
		this.Controls.Add(this.pnlStatus);
		this.Controls.Add(this.lblLoading);
		this.MinimumSize = new Size(315, 287);
		this.Name = "SqlHistoryForm";
		this.ShowIcon = false;
		this.StartPosition = FormStartPosition.CenterScreen;
		this.Text = "SQL history";
		this.FormClosing += new FormClosingEventHandler(this.HistoryFormClosing);
		this.pnlHead.ResumeLayout(false);
		this.pnlHead.PerformLayout();

		((ISupportInitialize)this.nudDuration).EndInit();
		this.pnlDurationMode.ResumeLayout(false);
		this.pnlDurationUnit.ResumeLayout(false);
		this.tcHistory.ResumeLayout(false);
		this.tabHistory.ResumeLayout(false);
		this.splitHistory.Panel1.ResumeLayout(false);
		this.splitHistory.Panel2.ResumeLayout(false);

		((ISupportInitialize)this.splitHistory).EndInit();
		this.splitHistory.ResumeLayout(false);

		((ISupportInitialize)this.dgvHistory).EndInit();
		this.tabObjectChanges.ResumeLayout(false);
		this.splitObjectChanges.Panel1.ResumeLayout(false);
		this.splitObjectChanges.Panel2.ResumeLayout(false);

		((ISupportInitialize)this.splitObjectChanges).EndInit();
		this.splitObjectChanges.ResumeLayout(false);

		((ISupportInitialize)this.dgvObjectChanges).EndInit();
		this.tabTabChanges.ResumeLayout(false);
		this.ResumeLayout(false);
	}

	/// <summary>
	/// Carries the filters into the worker and the stage outputs back out through e.Result.
	/// </summary>
	private class SearchCriteria
	{
		public DateTime StartDate;

		public DateTime EndDate;

		public Regex Pattern;

		public int ScopeIndex;

		/// <summary>
		/// Holds the duration threshold in milliseconds as computed in LoadHistory, not a count of
		/// items.
		/// </summary>
		public int MaxItems;

		/// <summary>
		/// Replaced by the table that the action-log stage builds.
		/// </summary>
		public DataTable Results;

		/// <summary>
		/// Replaced by the list of files whose content passed the search pattern.
		/// </summary>
		public IList<string> Entries;

		public IList<string> Paths;
	}
}
