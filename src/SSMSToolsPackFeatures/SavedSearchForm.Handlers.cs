using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using SSMSToolsPackFeatures.Search;

/// <summary>
/// The form's half that the first commit lacks (its constructor, the worker's end, the type boxes'
/// and the saved searches' handlers), written from the form's own calls.
/// </summary>
internal sealed partial class SavedSearchForm
{
    public SavedSearchForm(SearchService package, UIConnectionInfo connection)
    {
        InitializeComponent();
        oPackage = package;
        OrigSize = Size;
        databasesBinding = new BindingSource();
        selectedDatabasesBinding = new BindingSource();
        selectedObjectsBinding = new BindingSource();
        DGV_Databases.DataSource = databasesBinding;
        DGV_SelectedDatabases.DataSource = selectedDatabasesBinding;
        DGV_SelectedObjects.DataSource = selectedObjectsBinding;
        SearchRequest request = new SearchRequest { Connection = connection, Pattern = "", Database = "", Login = connection.UserName, UseIntegratedAuth = connection.AuthenticationType == 0 };
        bwBackground = new DatabaseWorker { WorkerSupportsCancellation = true, Argument = request };
        bwBackground.DoWork += bwBackground_DoWork;
        bwBackground.RunWorkerCompleted += bwBackground_RunWorkerCompleted;
        // The request takes the search text and the checked databases before the click starts the worker.
        btnSearch.Click -= Search_Click;
        btnSearch.Click += (sender, e) => { request.Pattern = TB_Search.Text; request.Database = string.Join(",", GetSelectedNames()); };
        btnSearch.Click += Search_Click;
        LoadCheckList();
    }

    /// <summary>
    /// An empty pattern's run fills the database list, a search's run the results; the page shows the
    /// one that came.
    /// </summary>
    void bwBackground_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        SearchRequest request = (SearchRequest)bwBackground.Argument;
        if (request.Pattern == "")
            FillData(e);
        else
            FillData(e, request);
        DatabasesPanel.Visible = request.Pattern == "";
        ResultsGridPanel.Visible = !DatabasesPanel.Visible;
        pagehide.Visible = true;
        btnSearch.Enabled = true;
        btnOK.Enabled = true;
    }

    /// <summary>
    /// A type box checks or unchecks the found objects of its type, and the all-types box follows the six.
    /// </summary>
    private void SetColumnFlag(bool check, int flag)
    {
        Manipulating = true;
        xAll.Checked = GetColumnFlags() == 63;
        Manipulating = false;
        if (GetLoadedData() == null)
            return;
        foreach (DataRow dr in GetLoadedData().Tables["Object"].Rows)
        {
            if (((int)dr["Type"] & flag) != 0)
                dr["check"] = check;
        }
    }

    /// <summary>The search text saved under the name in the box replaces any saved before under that name.</summary>
    private void SaveButton_Click(object sender, EventArgs e)
    {
        StringCollection values = SearchTabPageSettings.GetDefault().SavedSearchValues;
        foreach (SavedSearchItem item in TB_SavedSearches.Items)
        {
            if (IsCurrentSavedSearch(item))
                values.Remove(item.GetName() + ":" + item.GetValue());
        }
        values.Add(TB_SavedSearches.Text + ":" + TB_Search.Text);
        // Set again, so that Save writes it: a list read from its default and changed only in place is
        // written empty (Mono).
        SearchTabPageSettings.GetDefault().SavedSearchValues = values;
        SearchTabPageSettings.GetDefault().Save();
        LoadCheckList();
    }

    private void LoadButton_Click(object sender, EventArgs e)
    {
        foreach (SavedSearchItem item in TB_SavedSearches.Items)
        {
            if (IsCurrentSavedSearch(item))
                TB_Search.Text = item.GetValue();
        }
    }
}
