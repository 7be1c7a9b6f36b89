using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SSMSToolsPackFeatures.SqlHistory;

internal sealed partial class HistoryBrowserForm
{
    private readonly Action<string> loadText;

    /// <summary>
    /// The history's search window: the logged queries and the saved tab contents of a date range
    /// that match a text (the range from the settings' days before and after today). A query
    /// double-clicked goes to the callback.
    /// </summary>
    public HistoryBrowserForm(AddInConnector connector, Action<string> loadText)
    {
        this.loadText = loadText;
        this.InitializeComponent();
        this.dtpDateFrom.Value = DateTime.Today.AddDays(-ActionLoggerSettings.GetDefault().DaysBeforeToday);
        this.dtpDateTo.Value = DateTime.Today.AddDays(ActionLoggerSettings.GetDefault().DaysAfterToday);
        this._fileSearcher = new FileSearcher();
        this._worker = new ExportProgress();
        this._worker.WorkerSupportsCancellation = true;
        this._worker.DoWork += this.Worker_DoWork;
        this._worker.RunWorkerCompleted += this.Worker_Completed;
        this.dgRuns.CellDoubleClick += (sender, e) => { if (e.RowIndex >= 0) this.loadText(this.dgRuns[0, e.RowIndex].Value.ToString()); };
    }

    /// <summary>The saved tab contents of the range whose file names match.</summary>
    private void LoadFileNames(SearchContext context)
    {
        context.FileNames = _fileSearcher.GetFilesBetween(context.FromDate, context.ToDate,
            ActionLoggerSettings.GetDefault().TabContentSaveMainPath, "*.*").Where(file => context.Pattern.IsMatch(Path.GetFileName(file))).ToList();
    }

    /// <summary>The results go to the tabs: the queries to the grid (the text box follows its row), the files to the files' list.</summary>
    private void Worker_Completed(object sender, RunWorkerCompletedEventArgs e)
    {
        var context = (SearchContext)e.Result;
        this.lblSearching.Visible = false;
        this.tabResults.Visible = true;
        this.btnSearch.Enabled = true;
        this.btnCancel.Enabled = false;
        this.dgRuns.DataSource = context.Results;
        if (context.Results.Columns.Count > 0)
            this.txtSql.DataBindings.Add("Text", context.Results, context.Results.Columns[0].ColumnName);
        foreach (string file in context.SessionContent.Union(context.FileNames))
            this.dgFilesSql.Rows.Add(file);
        this.HighlightGrid(context.Pattern);
    }

    private void HelpLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        this.ShowMessage(sender, e);
    }
}
