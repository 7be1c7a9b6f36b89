/*
 * Drives a dialog that lists databases, searches them in the background and lets the user tick the
 * databases and objects to keep. A DatabaseWorker runs bwBackground_DoWork: a request with an
 * empty Pattern fetches database names, which FillData(e) turns into a checkable table behind
 * databasesBinding, while any other pattern runs a search whose DataSet FillData(e, arg) binds to
 * a master grid and a detail grid. Check cells in column 0 of each grid are flipped by click and
 * key handlers. The select-all boxes write through to every row unless the Manipulating flag is
 * raised. Callers read the outcome through GetSelectedNames, GetColumnFlags, GetLoadedData and the
 * other getters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using SSMSToolsPackFeatures.Search;

internal sealed partial class SavedSearchForm : Form
{
    /// <summary>
    /// Bundles what bwBackground_DoWork reads from worker.Argument; an empty Pattern turns the
    /// request into a fetch of database names instead of a search.
    /// </summary>
    class SearchRequest
    {
        public UIConnectionInfo Connection;
        public string Pattern;
        public string Database;
        public string Login;
        public bool UseIntegratedAuth;
    }

    /// <summary>
    /// Holds one saved search built by LoadCheckList; ToString returns the name, so
    /// TB_SavedSearches shows names while the value travels with the item.
    /// </summary>
    class SavedSearchItem
    {
        private string name;
        private string value;

        public string GetName()
        {
            return name;
        }

        public void SetName(string newName)
        {
            name = newName;
        }

        public string GetValue()
        {
            return value;
        }

        public void SetValue(string newValue)
        {
            value = newValue;
        }

        public override string ToString()
        {
            return GetName();
        }
    }

    /// <summary>
    /// Does the database listing and searching for bwBackground_DoWork.
    /// </summary>
    SearchService oPackage;
    DatabaseWorker bwBackground;
    /// <summary>
    /// Backs DGV_Databases; its DataSource stays null until FillData(e) assigns a DataTable with a
    /// Boolean check column and a Name column.
    /// </summary>
    BindingSource databasesBinding;
    BindingSource selectedDatabasesBinding;
    BindingSource selectedObjectsBinding;

    AutoCompleteStringCollection DatabaseNames = new AutoCompleteStringCollection();

    // This value is used to see whether we're manipulating the Database collections 
    // and their state or we're simply capturing Check/Uncheck events from the user
    bool Manipulating;
    Size SizeValue;
    Size OrigSize;
    /// <summary>
    /// Null until FillData(e, arg) stores a search result through SetDB; the select-all and filter
    /// handlers read it from here.
    /// </summary>
    DataSet loadedData;

    /// <summary>
    /// Set to true by Search_Click when a run starts and read through IsLoaded.
    /// </summary>
    bool mLoaded;

    private IContainer components;
    private Panel pnlBottom;
    private Button btnOK;
    private TextBox TB_Search;
    private ComboBox CB_SearchType;
    private CheckBox chk_Filter;
    private Button btnSearch;
    private Panel pagehide;
    private DataGridView DGV_SelectedDatabases;
    private DataGridView DGV_SelectedObjects;
    private CheckBox xPrivilege;
    private CheckBox xTR;
    private CheckBox xView;
    private CheckBox xFN;
    private CheckBox xTable;
    private CheckBox xSP;
    private CheckBox xAll;
    private CheckBox chk_SelectAllResults;
    private Label lblObjectTypes;
    private SplitContainer ResultsSplit;
    private CheckBox chk_AutoClose;
    private Panel ResultsGridPanel;
    private Panel DatabasesPanel;
    private Label lblSavedSearches;
    private Button btnLoad;
    private Button btnSave;
    private ComboBox TB_SavedSearches;
    private CheckBox chk_SelectAllDatabases;
    private DataGridView DGV_Databases;

    /// <summary />
    public DataSet GetLoadedData()
    {
        return loadedData;
    }

    private void SetDB(DataSet value)
    {
        loadedData = value;
    }

    /// <summary />
    public bool IsLoaded()
    {
        return mLoaded;
    }

    void SetLoaded(bool value)
    {
        mLoaded = value;
    }

    /// <summary />
    public bool IsFilterChecked()
    {
        return chk_Filter.Checked;
    }

    /// <summary />
    public IList<string> GetSelectedNames()
    {
        // Collects the Name of each ticked row in the table behind databasesBinding, in row order.
        List<string> names = new List<string>();

        // Before any database list arrives, databasesBinding has no source and the result is an empty list.
        if (databasesBinding.DataSource != null)
        {
            foreach (DataRow dr in (databasesBinding.DataSource as DataTable).Rows)
            {
                if (Convert.ToBoolean(dr["check"]) == true)
                {
                    names.Add(dr["Name"].ToString());
                }
            }
        }
        return names;
    }

    /// <summary />
    public string GetSearchText()
    {
        return TB_Search.Text;
    }

    /// <summary />
    public bool IsAutoCloseChecked()
    {
        return chk_AutoClose.Checked;
    }

    /// <summary />
    public int GetColumnFlags()
    {
        // Each ticked type box adds one bit: xSP 1, xPrivilege 2, xTR 4, xView 8, xFN 16, xTable
        // 32. With only xSP and xTable ticked the result is 1 | 32 = 33; with all six ticked, as
        // at startup, it is 63.
        int local = 0;

        if (xSP.Checked == true)
        {
            local |= 1;
        }
        if (xPrivilege.Checked == true)
        {
            local |= 2;
        }
        if (xTR.Checked == true)
        {
            local |= 4;
        }
        if (xView.Checked == true)
        {
            local |= 8;
        }
        if (xFN.Checked == true)
        {
            local |= 16;
        }
        if (xTable.Checked == true)
        {
            local |= 32;
        }
        return local;
    }

    /// <summary>
    /// Rebuilds the saved-search combo from SearchTabPageSettings and then clears its text, so no
    /// saved search counts as current until the user picks or types one.
    /// </summary>
    private void LoadCheckList()
    {
        TB_SavedSearches.Items.Clear();
        foreach (string entry in SearchTabPageSettings.GetDefault().SavedSearchValues)
        {
            // The name is the text before the first ':' and the value is the text after it, up to
            // any second ':'. An entry with no ':' has no parts[1] and throws.
            string[] parts = entry.Split(new char[] { ':' });
            SavedSearchItem item = new SavedSearchItem();
            // For the entry "Orders:abc" parts is {"Orders", "abc"}, so the combo shows Orders and
            // the item keeps abc as its value.
            item.SetName(parts[0]);
            item.SetValue(parts[1]);
            TB_SavedSearches.Items.Add(item);
        }
        TB_SavedSearches.Text = "";
    }

    /// <summary>
    /// Runs as the worker's DoWork handler, so its result reaches the completion handlers through
    /// e.Result. An empty Pattern yields the list of database names for the connection; any other
    /// pattern yields the DataSet from oPackage.Search, with the worker passed along to the search.
    /// </summary>
    void bwBackground_DoWork(object sender, DoWorkEventArgs e)
    {
        DatabaseWorker worker = sender as DatabaseWorker;
        SearchRequest back = worker.Argument as SearchRequest;
        if (back.Pattern == "")
        {
            e.Result = oPackage.GetDatabases(back.Connection);
        }
        else
        {
            e.Result = oPackage.Search(worker, back.Connection, back.Pattern, back.Database, back.Login, true);
        }
    }

    /// <summary>
    /// Handles a database list result: an error is only shown in a message box and nothing is
    /// bound. Otherwise each name becomes a row ticked true, so every database starts selected, in
    /// step with chk_SelectAllDatabases, which also starts checked.
    /// </summary>
    private void FillData(RunWorkerCompletedEventArgs e)
    {
        if (e.Error != null)
        {
            MessageBox.Show(string.Concat("There was a problem occured...", Environment.NewLine, e.Error.Message), "Form Template", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        else if (e.Result != null)
        {
            IList<string> SingleTable = e.Result as IList<string>;

            DataTable table = new DataTable("DatabaseList");
            table.Columns.Add("check", Type.GetType("System.Boolean"));
            table.Columns.Add("Name");
            foreach (string name in SingleTable)
            {
                table.Rows.Add(new object[] { true, name });
            }
            databasesBinding.DataSource = table;

            // Column 0 is the check column and column 1 the names, in the order the table declared
            // them; the check column is frozen at 20 pixels while the names fill the rest.
            DGV_Databases.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            DGV_Databases.Columns[0].Frozen = true;
            DGV_Databases.Columns[1].HeaderText = "Database Name";
            DGV_Databases.Columns[0].HeaderText = "";
            DGV_Databases.Columns[0].Width = 20;
            DGV_Databases.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }
    }

    /// <summary>
    /// Handles a search result: on error it only shows the message. Otherwise it stores the DataSet
    /// through SetDB, binds the master grid to the Privileges table and the detail grid through the
    /// Object relation, then lays out columns by position.
    /// </summary>
    void FillData(RunWorkerCompletedEventArgs e, SearchRequest arg)
    {
        if (e.Error != null)
        {
            MessageBox.Show(string.Concat("There was a problem occured...", Environment.NewLine, e.Error.Message), "Form Template", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        else if (e.Result != null)
        {
            DataSet dataSet = e.Result as DataSet;
            SetDB(dataSet);
            selectedDatabasesBinding.DataSource = dataSet;
            selectedDatabasesBinding.DataMember = "Privileges";
            // selectedObjectsBinding is bound through selectedDatabasesBinding and the "Object" relation, so the objects grid shows only
            // the children of the current database row.
            selectedObjectsBinding.DataSource = selectedDatabasesBinding;
            selectedObjectsBinding.DataMember = "Object";

            // The indexes follow the column order of the tables in the returned DataSet; column 0
            // holds the check cell that the click and key handlers flip.
            DGV_SelectedDatabases.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            DGV_SelectedDatabases.Columns[0].Width = 20;
            DGV_SelectedDatabases.Columns[0].Frozen = true;
            DGV_SelectedDatabases.Columns[0].HeaderText = "";
            DGV_SelectedDatabases.Columns[1].HeaderText = "Database Name";
            DGV_SelectedDatabases.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            DGV_SelectedDatabases.Columns[2].HeaderText = "";
            DGV_SelectedDatabases.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            DGV_SelectedDatabases.Columns[3].HeaderText = "";
            DGV_SelectedDatabases.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

            DGV_SelectedObjects.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            DGV_SelectedObjects.Columns[0].Width = 20;
            DGV_SelectedObjects.Columns[0].Frozen = true;
            DGV_SelectedObjects.Columns[0].HeaderText = "";
            // Columns 1, 2 and 5 of the object rows stay bound but hidden, leaving the check
            // column, column 3 and the Privileges column on screen.
            DGV_SelectedObjects.Columns[1].Visible = false;
            DGV_SelectedObjects.Columns[2].Visible = false;
            DGV_SelectedObjects.Columns[3].HeaderText = "";
            DGV_SelectedObjects.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            DGV_SelectedObjects.Columns[4].HeaderText = "Privileges";
            DGV_SelectedObjects.Columns[4].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            DGV_SelectedObjects.Columns[5].Visible = false;
        }
    }

    /// <summary>
    /// Disables btnOK and btnSearch for the run and marks the form loaded as the worker starts.
    /// </summary>
    private void Search_Click(object sender, EventArgs e)
    {
        (sender as Button).Text = "";
        SetLoaded(true);
        btnOK.Enabled = false;
        bwBackground.RunWorkerAsync();
        btnSearch.Enabled = false;
    }

    /// <summary>
    /// Copies xAll onto all six type boxes; each assignment that changes a box raises that box's
    /// own handler, which updates its flag. Skipped while Manipulating is set.
    /// </summary>
    private void xAll_CheckedChanged(object sender, EventArgs e)
    {
        if (Manipulating == true)
        {
            return;
        }
        bool check = (sender as CheckBox).Checked;
        xTable.Checked = check;
        xView.Checked = check;
        xSP.Checked = check;
        xFN.Checked = check;
        xTR.Checked = check;
        xPrivilege.Checked = check;
    }

    private void xTable_CheckedChanged(object sender, EventArgs e)
    {
        bool check = (sender as CheckBox).Checked;
        // Bit 32 is the same bit GetColumnFlags uses for xTable; the other type handlers pass
        // their own bits the same way.
        SetColumnFlag(check, 32);
    }

    private void xFN_CheckedChanged(object sender, EventArgs e)
    {
        bool check = (sender as CheckBox).Checked;
        SetColumnFlag(check, 16);
    }

    private void xView_CheckedChanged(object sender, EventArgs e)
    {
        bool check = (sender as CheckBox).Checked;
        SetColumnFlag(check, 8);
    }

    private void xTR_CheckedChanged(object sender, EventArgs e)
    {
        bool check = (sender as CheckBox).Checked;
        SetColumnFlag(check, 4);
    }

    private void xPrivilege_CheckedChanged(object sender, EventArgs e)
    {
        bool check = (sender as CheckBox).Checked;
        SetColumnFlag(check, 2);
    }

    private void xSP_CheckedChanged(object sender, EventArgs e)
    {
        bool check = (sender as CheckBox).Checked;
        SetColumnFlag(check, 1);
    }

    /// <summary>
    /// Writes the box's state into every row of the Object table in the loaded DataSet, across all
    /// databases, not only the rows the detail grid shows for the current database.
    /// </summary>
    void chk_SelectAllResults_CheckedChanged(object sender, EventArgs e)
    {
        if (Manipulating == false)
        {
            bool check = (sender as CheckBox).Checked;

            foreach (DataRow dr in GetLoadedData().Tables["Object"].Rows)
            {
                dr["check"] = check;
            }
        }
    }

    void chk_SelectAllDatabases_CheckedChanged(object sender, EventArgs e)
    {
        // Same rule as chk_SelectAllResults_CheckedChanged, but applied to the database checklist bound through databasesBinding.
        if (Manipulating == false)
        {
            bool check = (sender as CheckBox).Checked;

            foreach (DataRow dr in ((DataTable)databasesBinding.DataSource).Rows)
            {
                dr["check"] = check;
            }
        }
    }

    /// <summary>
    /// Asks a running worker to cancel, then disposes it as the form closes.
    /// </summary>
    private void Form_Closing(object sender, FormClosingEventArgs e)
    {
        if (bwBackground.IsBusy)
        {
            bwBackground.CancelAsync();
        }
        bwBackground.Dispose();
    }

    private void chk_Filter_CheckedChanged(object sender, EventArgs e)
    {
        // Does nothing until a search result has been stored through SetDB.
        if (GetLoadedData() != null)
        {
            bool check = (sender as CheckBox).Checked;

            foreach (DataRow dr in GetLoadedData().Tables[""].Rows)
            {
                if (dr[""].ToString() == "")
                {
                    dr[""] = check;
                }
            }
        }
    }

    void DGV_SelectedDatabases_CellClick(object sender, DataGridViewCellEventArgs e)
    {
        // RowIndex is -1 for a column header click, so header clicks leave the rows alone.
        if (e.RowIndex >= 0)
        {
            DataGridView dgv = sender as DataGridView;
            ToggleCheckCell(dgv[0, e.RowIndex]);
        }
    }

    void DGV_SelectedObjects_CellClick(object sender, DataGridViewCellEventArgs e)
    {
        if (e.RowIndex >= 0)
        {
            DataGridView dgv = sender as DataGridView;
            // Flips the object row's check cell directly instead of through ToggleCheckCell, so
            // chk_SelectAllResults keeps its state here.
            dgv[0, e.RowIndex].Value = ((bool)dgv[0, e.RowIndex].Value == true) ? false : true;
        }
    }

    void DGV_Databases_CellClick(object sender, DataGridViewCellEventArgs e)
    {
        if (e.RowIndex >= 0)
        {
            DataGridView dgv = sender as DataGridView;
            ToggleCheckCell(dgv[0, e.RowIndex]);
        }
    }

    void DGV_SelectedDatabases_KeyDown(object sender, KeyEventArgs e)
    {
        // Keys.Enter and Keys.Return are the same key code, so Enter and Space toggle the current
        // row, matching a click.
        if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return || e.KeyCode == Keys.Space)
        {
            DataGridView dgv = sender as DataGridView;
            ToggleCheckCell(dgv[0, dgv.CurrentRow.Index]);
        }
    }

    void DGV_SelectedObjects_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return || e.KeyCode == Keys.Space)
        {
            DataGridView dgv = sender as DataGridView;
            dgv[0, dgv.CurrentRow.Index].Value = ((bool)dgv[0, dgv.CurrentRow.Index].Value == true) ? false : true;
        }
    }

    void DGV_Databases_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return || e.KeyCode == Keys.Space)
        {
            DataGridView dgv = sender as DataGridView;
            ToggleCheckCell(dgv[0, dgv.CurrentRow.Index]);
        }
    }

    /// <summary>
    /// Flips a Boolean check cell; the cast needs a bool, which database list rows always hold
    /// because FillData(e) creates them with true. Only a checked-to-unchecked flip clears
    /// chk_SelectAllResults; ticking a row leaves the select-all box as it is.
    /// </summary>
    private void ToggleCheckCell(DataGridViewCell cell)
    {
        // Raise the guard first: unchecking chk_SelectAllResults below would otherwise run
        // chk_SelectAllResults_CheckedChanged and uncheck every object row, not just this one.
        Manipulating = true;
        bool wasChecked = (bool)cell.Value;
        cell.Value = !wasChecked;
        if (wasChecked)
        {
            chk_SelectAllResults.Checked = false;
        }
        Manipulating = false;
    }

    /// <summary>
    /// KeyPreview is set on the form, so Escape closes it whichever control has focus.
    /// </summary>
    private void KeyDownButton(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Escape)
        {
            Close();
        }
    }

    /// <summary>
    /// Hides the pagehide panel holding the saved searches, type boxes and grids, and sets the form
    /// to OrigSize.
    /// </summary>
    private void Form_Load(object sender, EventArgs e)
    {
        pagehide.Visible = false;
        this.Size = OrigSize;
    }

    /// <summary>
    /// Disposes the designer components only on an explicit dispose, then lets Form release the
    /// rest.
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
    /// Designer layout: DatabasesPanel and ResultsGridPanel share the same position and size inside
    /// pagehide. The seven type boxes including xAll and both select-all boxes start checked, so
    /// GetColumnFlags returns 63 before the user changes anything. btnOK is the AcceptButton and
    /// closes with DialogResult.OK.
    /// </summary>
    private void InitializeComponent()
    {
        DataGridViewCellStyle databasesHeaderStyle = new DataGridViewCellStyle();
        DataGridViewCellStyle databasesCellStyle = new DataGridViewCellStyle();
        DataGridViewCellStyle databasesRowHeaderStyle = new DataGridViewCellStyle();
        DataGridViewCellStyle selectedDatabasesHeaderStyle = new DataGridViewCellStyle();
        DataGridViewCellStyle selectedDatabasesCellStyle = new DataGridViewCellStyle();
        DataGridViewCellStyle selectedDatabasesRowHeaderStyle = new DataGridViewCellStyle();
        DataGridViewCellStyle selectedObjectsHeaderStyle = new DataGridViewCellStyle();
        DataGridViewCellStyle selectedObjectsCellStyle = new DataGridViewCellStyle();
        DataGridViewCellStyle selectedObjectsRowHeaderStyle = new DataGridViewCellStyle();
        this.pnlBottom = new Panel();
        this.btnOK = new Button();
        this.TB_Search = new TextBox();
        this.CB_SearchType = new ComboBox();
        this.chk_Filter = new CheckBox();
        this.btnSearch = new Button();
        this.pagehide = new Panel();
        this.DatabasesPanel = new Panel();
        this.chk_SelectAllDatabases = new CheckBox();
        this.DGV_Databases = new DataGridView();
        this.lblSavedSearches = new Label();
        this.btnLoad = new Button();
        this.btnSave = new Button();
        this.TB_SavedSearches = new ComboBox();
        this.xAll = new CheckBox();
        this.xPrivilege = new CheckBox();
        this.xTR = new CheckBox();
        this.xView = new CheckBox();
        this.xFN = new CheckBox();
        this.xTable = new CheckBox();
        this.xSP = new CheckBox();
        this.lblObjectTypes = new Label();
        this.ResultsGridPanel = new Panel();
        this.ResultsSplit = new SplitContainer();
        this.chk_SelectAllResults = new CheckBox();
        this.DGV_SelectedDatabases = new DataGridView();
        this.DGV_SelectedObjects = new DataGridView();
        this.chk_AutoClose = new CheckBox();
        this.pagehide.SuspendLayout();
        this.DatabasesPanel.SuspendLayout();
        ((ISupportInitialize)(this.DGV_Databases)).BeginInit();
        this.ResultsGridPanel.SuspendLayout();
        ((ISupportInitialize)(this.ResultsSplit)).BeginInit();
        this.ResultsSplit.Panel1.SuspendLayout();
        this.ResultsSplit.Panel2.SuspendLayout();
        this.ResultsSplit.SuspendLayout();
        ((ISupportInitialize)(this.DGV_SelectedDatabases)).BeginInit();
        ((ISupportInitialize)(this.DGV_SelectedObjects)).BeginInit();
        this.SuspendLayout();
        // 
        // pnlBottom
        // 
        this.pnlBottom.BackColor = Color.FromArgb(0, 122, 204);
        this.pnlBottom.Dock = DockStyle.Bottom;
        this.pnlBottom.Location = new Point(0, 456);
        this.pnlBottom.Margin = new Padding(2);
        this.pnlBottom.Name = "pnlBottom";
        this.pnlBottom.Size = new Size(584, 5);
        this.pnlBottom.TabIndex = 30;
        // 
        // btnOK
        // 
        this.btnOK.DialogResult = DialogResult.OK;
        this.btnOK.Location = new Point(497, 40);
        this.btnOK.Name = "btnOK";
        this.btnOK.Size = new Size(75, 23);
        this.btnOK.TabIndex = 1;
        this.btnOK.Text = "";
        this.btnOK.UseVisualStyleBackColor = true;
        // 
        // TB_Search
        // 
        this.TB_Search.Location = new Point(12, 12);
        this.TB_Search.Name = "TB_Search";
        this.TB_Search.Size = new Size(560, 20);
        this.TB_Search.TabIndex = 0;
        // 
        // CB_SearchType
        // 
        this.CB_SearchType.BackColor = Color.White;
        this.CB_SearchType.DropDownStyle = ComboBoxStyle.DropDownList;
        this.CB_SearchType.Font = new Font("", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.CB_SearchType.FormattingEnabled = true;
        this.CB_SearchType.Items.AddRange(new object[] {
            "",
            "",
            "",
            ""});
        this.CB_SearchType.Location = new Point(93, 41);
        this.CB_SearchType.Margin = new Padding(2);
        this.CB_SearchType.Name = "CB_SearchType";
        this.CB_SearchType.Size = new Size(150, 21);
        this.CB_SearchType.TabIndex = 2;
        // 
        // chk_Filter
        // 
        this.chk_Filter.AutoSize = true;
        this.chk_Filter.Location = new Point(12, 38);
        this.chk_Filter.Name = "chk_Filter";
        this.chk_Filter.Size = new Size(150, 17);
        this.chk_Filter.TabIndex = 5;
        this.chk_Filter.Text = "";
        this.chk_Filter.UseVisualStyleBackColor = true;
        this.chk_Filter.CheckedChanged += new EventHandler(this.chk_Filter_CheckedChanged);
        // 
        // btnSearch
        // 
        this.btnSearch.Location = new Point(12, 40);
        this.btnSearch.Name = "btnSearch";
        this.btnSearch.Size = new Size(75, 23);
        this.btnSearch.TabIndex = 4;
        this.btnSearch.Text = "";
        this.btnSearch.UseVisualStyleBackColor = true;
        this.btnSearch.Click += new EventHandler(this.Search_Click);
        // 
        // pagehide
        // 
        this.pagehide.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
        this.pagehide.Controls.Add(this.DatabasesPanel);
        this.pagehide.Controls.Add(this.lblSavedSearches);
        this.pagehide.Controls.Add(this.btnLoad);
        this.pagehide.Controls.Add(this.btnSave);
        this.pagehide.Controls.Add(this.TB_SavedSearches);
        this.pagehide.Controls.Add(this.chk_Filter);
        this.pagehide.Controls.Add(this.xAll);
        this.pagehide.Controls.Add(this.xPrivilege);
        this.pagehide.Controls.Add(this.xTR);
        this.pagehide.Controls.Add(this.xView);
        this.pagehide.Controls.Add(this.xFN);
        this.pagehide.Controls.Add(this.xTable);
        this.pagehide.Controls.Add(this.xSP);
        this.pagehide.Controls.Add(this.lblObjectTypes);
        this.pagehide.Controls.Add(this.ResultsGridPanel);
        this.pagehide.Location = new Point(0, 70);
        this.pagehide.Name = "pagehide";
        this.pagehide.Size = new Size(584, 386);
        this.pagehide.TabIndex = 5;
        // 
        // DatabasesPanel
        // 
        this.DatabasesPanel.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
        this.DatabasesPanel.BackColor = SystemColors.Control;
        this.DatabasesPanel.BorderStyle = BorderStyle.FixedSingle;
        this.DatabasesPanel.Controls.Add(this.chk_SelectAllDatabases);
        this.DatabasesPanel.Controls.Add(this.DGV_Databases);
        this.DatabasesPanel.Location = new Point(12, 90);
        this.DatabasesPanel.Name = "DatabasesPanel";
        this.DatabasesPanel.Size = new Size(560, 290);
        this.DatabasesPanel.TabIndex = 22;
        // 
        // chk_SelectAllDatabases
        // 
        this.chk_SelectAllDatabases.AutoSize = true;
        this.chk_SelectAllDatabases.Checked = true;
        this.chk_SelectAllDatabases.CheckState = CheckState.Checked;
        this.chk_SelectAllDatabases.Location = new Point(8, 6);
        this.chk_SelectAllDatabases.Name = "chk_SelectAllDatabases";
        this.chk_SelectAllDatabases.RightToLeft = RightToLeft.Yes;
        this.chk_SelectAllDatabases.Size = new Size(15, 14);
        this.chk_SelectAllDatabases.TabIndex = 14;
        this.chk_SelectAllDatabases.UseVisualStyleBackColor = true;
        this.chk_SelectAllDatabases.CheckedChanged += new EventHandler(this.chk_SelectAllDatabases_CheckedChanged);
        // 
        // DGV_Databases
        // 
        this.DGV_Databases.AllowUserToAddRows = false;
        this.DGV_Databases.AllowUserToDeleteRows = false;
        this.DGV_Databases.AllowUserToResizeRows = false;
        this.DGV_Databases.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
        this.DGV_Databases.BackgroundColor = Color.White;
        this.DGV_Databases.BorderStyle = BorderStyle.None;
        databasesHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
        databasesHeaderStyle.BackColor = SystemColors.Control;
        databasesHeaderStyle.Font = new Font("", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        databasesHeaderStyle.ForeColor = SystemColors.WindowText;
        databasesHeaderStyle.SelectionBackColor = SystemColors.Highlight;
        databasesHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
        databasesHeaderStyle.WrapMode = DataGridViewTriState.True;
        this.DGV_Databases.ColumnHeadersDefaultCellStyle = databasesHeaderStyle;
        this.DGV_Databases.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        databasesCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
        databasesCellStyle.BackColor = SystemColors.Window;
        databasesCellStyle.Font = new Font("", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        databasesCellStyle.ForeColor = SystemColors.ControlText;
        databasesCellStyle.SelectionBackColor = SystemColors.Highlight;
        databasesCellStyle.SelectionForeColor = SystemColors.HighlightText;
        databasesCellStyle.WrapMode = DataGridViewTriState.False;
        this.DGV_Databases.DefaultCellStyle = databasesCellStyle;
        this.DGV_Databases.Location = new Point(0, 0);
        this.DGV_Databases.MultiSelect = false;
        this.DGV_Databases.Name = "DGV_Databases";
        this.DGV_Databases.ReadOnly = true;
        databasesRowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
        databasesRowHeaderStyle.BackColor = SystemColors.Control;
        databasesRowHeaderStyle.Font = new Font("", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        databasesRowHeaderStyle.ForeColor = SystemColors.WindowText;
        databasesRowHeaderStyle.SelectionBackColor = SystemColors.Highlight;
        databasesRowHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
        databasesRowHeaderStyle.WrapMode = DataGridViewTriState.True;
        this.DGV_Databases.RowHeadersDefaultCellStyle = databasesRowHeaderStyle;
        this.DGV_Databases.RowHeadersVisible = false;
        this.DGV_Databases.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        this.DGV_Databases.Size = new Size(558, 288);
        this.DGV_Databases.StandardTab = true;
        this.DGV_Databases.TabIndex = 16;
        this.DGV_Databases.CellClick += new DataGridViewCellEventHandler(this.DGV_Databases_CellClick);
        this.DGV_Databases.KeyDown += new KeyEventHandler(this.DGV_Databases_KeyDown);
        // 
        // lblSavedSearches
        // 
        this.lblSavedSearches.AutoSize = true;
        this.lblSavedSearches.Location = new Point(12, 11);
        this.lblSavedSearches.Name = "lblSavedSearches";
        this.lblSavedSearches.Size = new Size(80, 13);
        this.lblSavedSearches.TabIndex = 20;
        this.lblSavedSearches.Text = "";
        // 
        // btnLoad
        // 
        this.btnLoad.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.btnLoad.Location = new Point(416, 7);
        this.btnLoad.Name = "btnLoad";
        this.btnLoad.Size = new Size(75, 23);
        this.btnLoad.TabIndex = 15;
        this.btnLoad.Text = "";
        this.btnLoad.UseVisualStyleBackColor = true;
        this.btnLoad.Click += new EventHandler(this.LoadButton_Click);
        // 
        // btnSave
        // 
        this.btnSave.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.btnSave.Location = new Point(497, 7);
        this.btnSave.Name = "btnSave";
        this.btnSave.Size = new Size(75, 23);
        this.btnSave.TabIndex = 14;
        this.btnSave.Text = "";
        this.btnSave.UseVisualStyleBackColor = true;
        this.btnSave.Click += new EventHandler(this.SaveButton_Click);
        // 
        // TB_SavedSearches
        // 
        this.TB_SavedSearches.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
        this.TB_SavedSearches.FormattingEnabled = true;
        this.TB_SavedSearches.Location = new Point(100, 8);
        this.TB_SavedSearches.Name = "TB_SavedSearches";
        this.TB_SavedSearches.Size = new Size(310, 21);
        this.TB_SavedSearches.TabIndex = 13;
        // 
        // xAll
        // 
        this.xAll.AutoSize = true;
        this.xAll.Checked = true;
        this.xAll.CheckState = CheckState.Checked;
        this.xAll.Location = new Point(490, 61);
        this.xAll.Name = "xAll";
        this.xAll.Size = new Size(40, 17);
        this.xAll.TabIndex = 6;
        this.xAll.Text = "";
        this.xAll.UseVisualStyleBackColor = true;
        this.xAll.CheckedChanged += new EventHandler(this.xAll_CheckedChanged);
        // 
        // xPrivilege
        // 
        this.xPrivilege.AutoSize = true;
        this.xPrivilege.Checked = true;
        this.xPrivilege.CheckState = CheckState.Checked;
        this.xPrivilege.Location = new Point(290, 38);
        this.xPrivilege.Name = "xPrivilege";
        this.xPrivilege.Size = new Size(70, 17);
        this.xPrivilege.TabIndex = 10;
        this.xPrivilege.Text = "";
        this.xPrivilege.UseVisualStyleBackColor = true;
        this.xPrivilege.CheckedChanged += new EventHandler(this.xPrivilege_CheckedChanged);
        // 
        // xTR
        // 
        this.xTR.AutoSize = true;
        this.xTR.Checked = true;
        this.xTR.CheckState = CheckState.Checked;
        this.xTR.Location = new Point(400, 38);
        this.xTR.Name = "xTR";
        this.xTR.Size = new Size(70, 17);
        this.xTR.TabIndex = 11;
        this.xTR.Text = "";
        this.xTR.UseVisualStyleBackColor = true;
        this.xTR.CheckedChanged += new EventHandler(this.xTR_CheckedChanged);
        // 
        // xView
        // 
        this.xView.AutoSize = true;
        this.xView.Checked = true;
        this.xView.CheckState = CheckState.Checked;
        this.xView.Location = new Point(400, 61);
        this.xView.Name = "xView";
        this.xView.Size = new Size(60, 17);
        this.xView.TabIndex = 12;
        this.xView.Text = "";
        this.xView.UseVisualStyleBackColor = true;
        this.xView.CheckedChanged += new EventHandler(this.xView_CheckedChanged);
        // 
        // xFN
        // 
        this.xFN.AutoSize = true;
        this.xFN.Checked = true;
        this.xFN.CheckState = CheckState.Checked;
        this.xFN.Location = new Point(170, 61);
        this.xFN.Name = "xFN";
        this.xFN.Size = new Size(90, 17);
        this.xFN.TabIndex = 8;
        this.xFN.Text = "";
        this.xFN.UseVisualStyleBackColor = true;
        this.xFN.CheckedChanged += new EventHandler(this.xFN_CheckedChanged);
        // 
        // xTable
        // 
        this.xTable.AutoSize = true;
        this.xTable.Checked = true;
        this.xTable.CheckState = CheckState.Checked;
        this.xTable.Location = new Point(290, 61);
        this.xTable.Name = "xTable";
        this.xTable.Size = new Size(60, 17);
        this.xTable.TabIndex = 9;
        this.xTable.Text = "";
        this.xTable.UseVisualStyleBackColor = true;
        this.xTable.CheckedChanged += new EventHandler(this.xTable_CheckedChanged);
        // 
        // xSP
        // 
        this.xSP.AutoSize = true;
        this.xSP.Checked = true;
        this.xSP.CheckState = CheckState.Checked;
        this.xSP.Location = new Point(170, 38);
        this.xSP.Name = "xSP";
        this.xSP.Size = new Size(100, 17);
        this.xSP.TabIndex = 7;
        this.xSP.Text = "";
        this.xSP.UseVisualStyleBackColor = true;
        this.xSP.CheckedChanged += new EventHandler(this.xSP_CheckedChanged);
        // 
        // lblObjectTypes
        // 
        this.lblObjectTypes.AutoSize = true;
        this.lblObjectTypes.Location = new Point(12, 63);
        this.lblObjectTypes.Name = "lblObjectTypes";
        this.lblObjectTypes.Size = new Size(60, 13);
        this.lblObjectTypes.TabIndex = 21;
        this.lblObjectTypes.Text = "";
        // 
        // ResultsGridPanel
        // 
        this.ResultsGridPanel.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
        this.ResultsGridPanel.Controls.Add(this.ResultsSplit);
        this.ResultsGridPanel.Location = new Point(12, 90);
        this.ResultsGridPanel.Name = "ResultsGridPanel";
        this.ResultsGridPanel.Size = new Size(560, 290);
        this.ResultsGridPanel.TabIndex = 23;
        // 
        // ResultsSplit
        // 
        this.ResultsSplit.BorderStyle = BorderStyle.FixedSingle;
        this.ResultsSplit.Dock = DockStyle.Fill;
        this.ResultsSplit.Location = new Point(0, 0);
        this.ResultsSplit.Name = "ResultsSplit";
        // 
        // ResultsSplit.Panel1
        // 
        this.ResultsSplit.Panel1.Controls.Add(this.chk_SelectAllResults);
        this.ResultsSplit.Panel1.Controls.Add(this.DGV_SelectedDatabases);
        // 
        // ResultsSplit.Panel2
        // 
        this.ResultsSplit.Panel2.Controls.Add(this.DGV_SelectedObjects);
        this.ResultsSplit.Size = new Size(560, 290);
        this.ResultsSplit.SplitterDistance = 180;
        this.ResultsSplit.TabIndex = 17;
        // 
        // chk_SelectAllResults
        // 
        this.chk_SelectAllResults.AutoSize = true;
        this.chk_SelectAllResults.Checked = true;
        this.chk_SelectAllResults.CheckState = CheckState.Checked;
        this.chk_SelectAllResults.Location = new Point(8, 6);
        this.chk_SelectAllResults.Name = "chk_SelectAllResults";
        this.chk_SelectAllResults.RightToLeft = RightToLeft.Yes;
        this.chk_SelectAllResults.Size = new Size(15, 14);
        this.chk_SelectAllResults.TabIndex = 13;
        this.chk_SelectAllResults.UseVisualStyleBackColor = true;
        this.chk_SelectAllResults.CheckedChanged += new EventHandler(this.chk_SelectAllResults_CheckedChanged);
        // 
        // DGV_SelectedDatabases
        // 
        this.DGV_SelectedDatabases.AllowUserToAddRows = false;
        this.DGV_SelectedDatabases.AllowUserToDeleteRows = false;
        this.DGV_SelectedDatabases.AllowUserToResizeRows = false;
        this.DGV_SelectedDatabases.BackgroundColor = Color.White;
        this.DGV_SelectedDatabases.BorderStyle = BorderStyle.None;
        selectedDatabasesHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
        selectedDatabasesHeaderStyle.BackColor = SystemColors.Control;
        selectedDatabasesHeaderStyle.Font = new Font("", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        selectedDatabasesHeaderStyle.ForeColor = SystemColors.WindowText;
        selectedDatabasesHeaderStyle.SelectionBackColor = SystemColors.Highlight;
        selectedDatabasesHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
        selectedDatabasesHeaderStyle.WrapMode = DataGridViewTriState.True;
        this.DGV_SelectedDatabases.ColumnHeadersDefaultCellStyle = selectedDatabasesHeaderStyle;
        this.DGV_SelectedDatabases.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        selectedDatabasesCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
        selectedDatabasesCellStyle.BackColor = SystemColors.Window;
        selectedDatabasesCellStyle.Font = new Font("", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        selectedDatabasesCellStyle.ForeColor = SystemColors.ControlText;
        selectedDatabasesCellStyle.SelectionBackColor = SystemColors.Highlight;
        selectedDatabasesCellStyle.SelectionForeColor = SystemColors.HighlightText;
        selectedDatabasesCellStyle.WrapMode = DataGridViewTriState.False;
        this.DGV_SelectedDatabases.DefaultCellStyle = selectedDatabasesCellStyle;
        this.DGV_SelectedDatabases.Dock = DockStyle.Fill;
        this.DGV_SelectedDatabases.Location = new Point(0, 0);
        this.DGV_SelectedDatabases.MultiSelect = false;
        this.DGV_SelectedDatabases.Name = "DGV_SelectedDatabases";
        this.DGV_SelectedDatabases.ReadOnly = true;
        selectedDatabasesRowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
        selectedDatabasesRowHeaderStyle.BackColor = SystemColors.Control;
        selectedDatabasesRowHeaderStyle.Font = new Font("", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        selectedDatabasesRowHeaderStyle.ForeColor = SystemColors.WindowText;
        selectedDatabasesRowHeaderStyle.SelectionBackColor = SystemColors.Highlight;
        selectedDatabasesRowHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
        selectedDatabasesRowHeaderStyle.WrapMode = DataGridViewTriState.True;
        this.DGV_SelectedDatabases.RowHeadersDefaultCellStyle = selectedDatabasesRowHeaderStyle;
        this.DGV_SelectedDatabases.RowHeadersVisible = false;
        this.DGV_SelectedDatabases.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        this.DGV_SelectedDatabases.Size = new Size(178, 288);
        this.DGV_SelectedDatabases.StandardTab = true;
        this.DGV_SelectedDatabases.TabIndex = 12;
        this.DGV_SelectedDatabases.CellClick += new DataGridViewCellEventHandler(this.DGV_SelectedDatabases_CellClick);
        this.DGV_SelectedDatabases.KeyDown += new KeyEventHandler(this.DGV_SelectedDatabases_KeyDown);
        // 
        // DGV_SelectedObjects
        // 
        this.DGV_SelectedObjects.AllowUserToAddRows = false;
        this.DGV_SelectedObjects.AllowUserToDeleteRows = false;
        this.DGV_SelectedObjects.AllowUserToResizeRows = false;
        this.DGV_SelectedObjects.BackgroundColor = Color.White;
        this.DGV_SelectedObjects.BorderStyle = BorderStyle.None;
        selectedObjectsHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
        selectedObjectsHeaderStyle.BackColor = SystemColors.Control;
        selectedObjectsHeaderStyle.Font = new Font("", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        selectedObjectsHeaderStyle.ForeColor = SystemColors.WindowText;
        selectedObjectsHeaderStyle.SelectionBackColor = SystemColors.Highlight;
        selectedObjectsHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
        selectedObjectsHeaderStyle.WrapMode = DataGridViewTriState.True;
        this.DGV_SelectedObjects.ColumnHeadersDefaultCellStyle = selectedObjectsHeaderStyle;
        this.DGV_SelectedObjects.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        selectedObjectsCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
        selectedObjectsCellStyle.BackColor = SystemColors.Window;
        selectedObjectsCellStyle.Font = new Font("", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        selectedObjectsCellStyle.ForeColor = SystemColors.ControlText;
        selectedObjectsCellStyle.SelectionBackColor = SystemColors.Highlight;
        selectedObjectsCellStyle.SelectionForeColor = SystemColors.HighlightText;
        selectedObjectsCellStyle.WrapMode = DataGridViewTriState.False;
        this.DGV_SelectedObjects.DefaultCellStyle = selectedObjectsCellStyle;
        this.DGV_SelectedObjects.Dock = DockStyle.Fill;
        this.DGV_SelectedObjects.Location = new Point(0, 0);
        this.DGV_SelectedObjects.MultiSelect = false;
        this.DGV_SelectedObjects.Name = "DGV_SelectedObjects";
        this.DGV_SelectedObjects.ReadOnly = true;
        selectedObjectsRowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
        selectedObjectsRowHeaderStyle.BackColor = SystemColors.Control;
        selectedObjectsRowHeaderStyle.Font = new Font("", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        selectedObjectsRowHeaderStyle.ForeColor = SystemColors.WindowText;
        selectedObjectsRowHeaderStyle.SelectionBackColor = SystemColors.Highlight;
        selectedObjectsRowHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
        selectedObjectsRowHeaderStyle.WrapMode = DataGridViewTriState.True;
        this.DGV_SelectedObjects.RowHeadersDefaultCellStyle = selectedObjectsRowHeaderStyle;
        this.DGV_SelectedObjects.RowHeadersVisible = false;
        this.DGV_SelectedObjects.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        this.DGV_SelectedObjects.Size = new Size(374, 288);
        this.DGV_SelectedObjects.StandardTab = true;
        this.DGV_SelectedObjects.TabIndex = 15;
        this.DGV_SelectedObjects.CellClick += new DataGridViewCellEventHandler(this.DGV_SelectedObjects_CellClick);
        this.DGV_SelectedObjects.KeyDown += new KeyEventHandler(this.DGV_SelectedObjects_KeyDown);
        // 
        // chk_AutoClose
        // 
        this.chk_AutoClose.AutoSize = true;
        this.chk_AutoClose.Location = new Point(249, 43);
        this.chk_AutoClose.Name = "chk_AutoClose";
        this.chk_AutoClose.Size = new Size(120, 17);
        this.chk_AutoClose.TabIndex = 3;
        this.chk_AutoClose.Text = "";
        this.chk_AutoClose.UseVisualStyleBackColor = true;
        // 
        // SavedSearchForm
        // 
        this.AcceptButton = this.btnOK;
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(584, 461);
        this.Controls.Add(this.chk_AutoClose);
        this.Controls.Add(this.btnSearch);
        this.Controls.Add(this.CB_SearchType);
        this.Controls.Add(this.TB_Search);
        this.Controls.Add(this.btnOK);
        this.Controls.Add(this.pnlBottom);
        this.Controls.Add(this.pagehide);
        this.KeyPreview = true;
        this.MinimumSize = new Size(600, 300);
        this.Name = "SavedSearchForm";
        this.ShowIcon = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "";
        this.FormClosing += new FormClosingEventHandler(this.Form_Closing);
        this.Load += new EventHandler(this.Form_Load);
        this.KeyDown += new KeyEventHandler(this.KeyDownButton);
        this.pagehide.ResumeLayout(false);
        this.pagehide.PerformLayout();
        this.DatabasesPanel.ResumeLayout(false);
        this.DatabasesPanel.PerformLayout();
        ((ISupportInitialize)(this.DGV_Databases)).EndInit();
        this.ResultsGridPanel.ResumeLayout(false);
        this.ResultsSplit.Panel1.ResumeLayout(false);
        this.ResultsSplit.Panel1.PerformLayout();
        this.ResultsSplit.Panel2.ResumeLayout(false);
        ((ISupportInitialize)(this.ResultsSplit)).EndInit();
        this.ResultsSplit.ResumeLayout(false);
        ((ISupportInitialize)(this.DGV_SelectedDatabases)).EndInit();
        ((ISupportInitialize)(this.DGV_SelectedObjects)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    /// <summary>
    /// Compares the item's name with the combo text by case-sensitive ordinal equality, so "Orders"
    /// does not match "orders".
    /// </summary>
    private bool IsCurrentSavedSearch(SavedSearchItem item)
    {
        return item.GetName() == TB_SavedSearches.Text;
    }
}
