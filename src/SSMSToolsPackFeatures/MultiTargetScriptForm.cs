/*
 * Shows a server's usable databases in a checked list and lets the user pick targets, either by
 * hand or from named groups saved in settings as "server||name||mode||db1#;#db2" strings. The
 * constructor fills the list before loading groups, because selecting a group checks items that
 * must already be present. While a group is selected, each check or uncheck is mirrored into its
 * live name list. Closing the form writes every group and option back to settings. After the
 * dialog returns, the caller reads the checked databases and the option getters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo;
using SSMSToolsPackFeatures.RunScriptOnMultipleTargets;

internal sealed partial class MultiTargetScriptForm : Form
{
    private readonly string _serverName;
    /// <summary>
    /// Set true by Edit and false by New; SaveGroup reads it to choose between updating the
    /// selected group and adding a new one.
    /// </summary>
    private bool _isRenaming;
    /// <summary>
    /// System databases are kept out of the checked list until the system-databases box is checked.
    /// </summary>
    private readonly List<DatabaseItem> _systemDatabases = new List<DatabaseItem>();
    /// <summary>
    /// Captured only when Execute is clicked, so the getter reflects the box at that moment.
    /// </summary>
    private bool _newWindowForEveryDb;

    public MultiTargetScriptForm(Server server)
    {
        _serverName = server.Name;
        InitializeComponent();

        lblServerName.Text = _serverName;

        LoadDatabases(server);
        LoadSavedGroups();

        // Settings store these options as integers, so any nonzero value turns the box on.
        chkExecuteForEveryDB.Checked = Convert.ToBoolean(RunScriptOnMultipleTargetsSettings.GetInstance().AddProgressTracking);
        // A last group holding system databases has shown them already; the setting doesn't hide them again.
        chkLoadSystemDBsInSelector.Checked |= Convert.ToBoolean(RunScriptOnMultipleTargetsSettings.GetInstance().ShowSystemDbs);
        chkCreateNewSWindowForEveryDb.Checked = Convert.ToBoolean(RunScriptOnMultipleTargetsSettings.GetInstance().ScriptInNewWindowForEveryDb);
        radExecuteScriptOne.Checked = Convert.ToBoolean(RunScriptOnMultipleTargetsSettings.GetInstance().ExecuteScriptOption);
        radExecuteScriptMode.Checked = !radExecuteScriptOne.Checked;

        lvUnavailableDatabases.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);

        checkBox1.Checked = RunScriptOnMultipleTargetsSettings.GetInstance().AddUseDbName;
    }

    private void LoadSavedGroups()
    {
        cmbDbSaves.Items.Clear();

        // Index 0 is a plain string rather than a group, so GetSelectedGroup returns null for it
        // and check changes are not recorded anywhere.
        cmbDbSaves.Items.Add("noDbSaves");

        // saved groups of this server
        for (var i = 0; i < RunScriptOnMultipleTargetsSettings.GetInstance().DBSaves.Count; i++)
        {
            var selStr = RunScriptOnMultipleTargetsSettings.GetInstance().DBSaves[i];
            var selElems = selStr.Split(new[] { "||" }, StringSplitOptions.None).ToList();

            // DBSaves holds groups for all servers; only this server's entries are shown, but
            // SaveIndex keeps the position in the full list.
            if (selElems[0] != _serverName)
                continue;

            // A three-part entry has no mode field, e.g. "S||G||a#;#b" becomes "S||G||__User
            // selection__||a#;#b"; the rewritten string reaches disk only when settings are next
            // saved.
            if (selElems.Count == 3) // old save
            {
                selElems.Insert(2, "__User selection__"); // to convert to new form
                RunScriptOnMultipleTargetsSettings.GetInstance().DBSaves[i] = selElems[0] + "||" + selElems[1] + "||" + selElems[2] + "||" + selElems[3];
            }

            // Any mode text other than "__User selection__" counts as new-window mode.
            var item = new ScriptGroupItem() { SaveIndex = i, GroupName = selElems[1], UseNewWindow = selElems[2] != "__User selection__" };
            // Empty pieces are dropped, so a group saved with no databases loads as an empty list.
            var dbNames = selElems[3].Split(new[] { "#;#" }, StringSplitOptions.RemoveEmptyEntries).ToList();
            // DatabaseNames is a separate copy that follows live checks, while
            // OriginalDatabaseNames keeps the names as loaded or last saved.
            item.DatabaseNames = new List<string>(dbNames);
            item.OriginalDatabaseNames = dbNames;

            cmbDbSaves.Items.Add(item);
        }
        cmbDbSaves.SelectedIndex = 0;

        chkSelectAllNew.Checked = false;
        chkSelect.Checked = false;
        // Setting the text of a drop-down list selects the item with that text if one exists,
        // which runs the selection handler and checks that group's databases.
        cmbDbSaves.Text = RunScriptOnMultipleTargetsSettings.GetInstance().LastSelectedGroup;
    }

    private void LoadDatabases(Server server)
    {
        // Preloads IsSystemObject and Status with the database collection so the loop below reads
        // them without a query per database.
        server.SetDefaultInitFields(typeof(Database), nameof(Database.IsSystemObject), nameof(Database.Status));

        foreach (Database database in server.Databases)
        {
            // Status is a flag set; any database without the Normal flag is listed with its status
            // text and cannot be checked.
            if ((database.Status & DatabaseStatus.Normal) != DatabaseStatus.Normal)
            {
                // databases that can not be used are only listed
                var listItem = new ListViewItem(database.Name);
                listItem.SubItems.Add(database.Status.ToString());
                lvUnavailableDatabases.Items.Add(listItem);
                continue;
            }

            var item = new DatabaseItem(server.Name, database.Name);
            if (database.IsSystemObject)
                _systemDatabases.Add(item);
            else
                DGUserDatabases.Items.Add(item);
        }

        if (lvUnavailableDatabases.Items.Count > 0)
        {
            lvUnavailableDatabases.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            lvUnavailableDatabases.Columns[1].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            // The link only appears when there is something to show; it toggles the list view that
            // sits over the checked list.
            linkOpenSelectionView.Visible = true;
        }
    }

    public List<DatabaseItem> GetCheckedDatabases()
    {
        return DGUserDatabases.CheckedItems.OfType<DatabaseItem>().ToList();
    }

    private ScriptGroupItem GetSelectedGroup()
    {
        return cmbDbSaves.SelectedItem as ScriptGroupItem;
    }

    public bool IsAllSelected()
    {
        return _newWindowForEveryDb;
    }

    private void SetNewWindowForEveryDb(bool value)
    {
        _newWindowForEveryDb = value;
    }

    public bool IsSequential()
    {
        return radExecuteScriptMode.Checked;
    }

    public bool IsProgressTrackingEnabled()
    {
        return chkExecuteForEveryDB.Checked;
    }

    /// <summary>
    /// The combo and the name text box share one spot, as do Edit and Save, so exactly one of each
    /// pair is visible.
    /// </summary>
    private void SetEditMode(bool editing)
    {
        cmbDbSaves.Visible = !editing;
        textBoxSem.Visible = editing;
        btnSave.Visible = editing;
        btnSaveAsNew.Visible = !editing;
        btnEdit.Visible = !editing;
        btnDelete.Visible = !editing;
        chkSelect.Enabled = editing;
        textBoxSem.Focus();
    }

    /// <summary>
    /// Each SetItemChecked raises ItemCheck, so with a group selected its DatabaseNames follows
    /// every change.
    /// </summary>
    private void SetAllChecked(bool isChecked)
    {
        for (var i = 0; i < DGUserDatabases.Items.Count; i++)
        {
            DGUserDatabases.SetItemChecked(i, isChecked);
        }
    }

    // save action
    private void SaveGroup()
    {
        if (_isRenaming)
        {
            // rename the selected group
            var index = cmbDbSaves.SelectedIndex;
            var group = GetSelectedGroup();
            // After an edit the current checks become the group's saved snapshot, which new-window
            // groups persist on close.
            group.OriginalDatabaseNames = new List<string>(group.DatabaseNames);
            group.GroupName = textBoxSem.Text;
            group.UseNewWindow = chkSelect.Checked;
            // Removing and reinserting at the same index makes the combo display the new name from
            // ToString.
            cmbDbSaves.Items.Remove(group);
            cmbDbSaves.Items.Insert(index, group);
            cmbDbSaves.SelectedIndex = index;
        }
        else
        {
            // New was clicked with the placeholder selected, so the checks made since then exist
            // only in the list and are read here.
            var dbNames = GetCheckedDatabases().Select(p => p.GetDatabaseName()).ToList();

            var listData = new ScriptGroupItem();
            // -1 marks a group not yet in settings; closing the form appends it.
            listData.SaveIndex = -1;
            listData.GroupName = textBoxSem.Text;
            listData.UseNewWindow = chkSelect.Checked;
            listData.OriginalDatabaseNames = new List<string>(dbNames);
            listData.DatabaseNames = dbNames;

            var selId = cmbDbSaves.Items.Add(listData);
            cmbDbSaves.SelectedIndex = selId;
        }

        SetEditMode(false);
    }

    /// <summary>
    /// ItemCheck fires before the state changes, so the new state comes from e.NewValue rather than
    /// the item.
    /// </summary>
    private void DGUserDatabases_ItemCheck(object sender, ItemCheckEventArgs e)
    {
        if (GetSelectedGroup() == null) return;

        var item = (sender as CheckedListBox).Items[e.Index] as DatabaseItem;

        if (e.NewValue == CheckState.Checked)
        {
            // The Contains test keeps a name from being added twice when an already recorded item
            // is checked again.
            if (!GetSelectedGroup().DatabaseNames.Contains(item.GetDatabaseName()))
                GetSelectedGroup().DatabaseNames.Add(item.GetDatabaseName());
        }
        else if (GetSelectedGroup().DatabaseNames.Contains(item.GetDatabaseName()))
        {
            GetSelectedGroup().DatabaseNames.Remove(item.GetDatabaseName());
        }
    }

    private void chkSelectAllNew_CheckedChanged(object sender, EventArgs e)
    {
        SetAllChecked((sender as CheckBox).Checked);
    }

    private void cmbDbSaves_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (GetSelectedGroup() == null)
        {
            SetAllChecked(false);
            return;
        }

        chkSelect.Checked = GetSelectedGroup().UseNewWindow;

        // Checking the box adds the system databases to the list, so the loop below can tick the
        // ones this group names.
        if (!chkLoadSystemDBsInSelector.Checked)
        {
            // the group holds system databases, so they have to be shown
            foreach (var dbName in GetSelectedGroup().DatabaseNames)
            {
                if (_systemDatabases.Any(p => p.GetDatabaseName() == dbName))
                {
                    chkLoadSystemDBsInSelector.Checked = true;
                    break;
                }
            }
        }

        // Every item is set explicitly, so checks left over from the previous group are cleared.
        for (var i = 0; i < DGUserDatabases.Items.Count; i++)
        {
            var item = DGUserDatabases.Items[i] as DatabaseItem;
            if (GetSelectedGroup().DatabaseNames.Contains(item.GetDatabaseName()))
                DGUserDatabases.SetItemChecked(i, true);
            else
                DGUserDatabases.SetItemChecked(i, false);
        }
    }

    private void btnDelete_Click(object sender, EventArgs e)
    {
        if (cmbDbSaves.Text == "" || GetSelectedGroup() == null) return;

        if (MessageBox.Show($"Confirm deletion of {cmbDbSaves.Text} database selection preset", "Confirm deletion", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
        {
            return;
        }

        // Groups never written to settings have nothing to remove there and are only dropped from
        // the combo.
        if (GetSelectedGroup().SaveIndex >= 0)
        {
            // if selected item is in list, we delete its selection and update settings
            var removedIndex = GetSelectedGroup().SaveIndex;
            // The removal is saved at once rather than at close.
            RunScriptOnMultipleTargetsSettings.GetInstance().DBSaves.RemoveAt(removedIndex);
            RunScriptOnMultipleTargetsSettings.GetInstance().Save();

            foreach (var group in cmbDbSaves.Items.OfType<ScriptGroupItem>())
            {
                // Later positions in DBSaves shift down by one, e.g. groups at 2 and 5 become 4
                // after removing 2.
                if (group.SaveIndex > removedIndex)
                    group.SaveIndex--;
            }
        }

        // delete selected anyways
        cmbDbSaves.Items.Remove(GetSelectedGroup());
        cmbDbSaves.SelectedIndex = 0;
    }

    private void btnSaveAsNew_Click(object sender, EventArgs e)
    {
        SetEditMode(true);
        cmbDbSaves.SelectedIndex = 0;
        chkSelectAllNew.Checked = false;
        SetAllChecked(false);
        _isRenaming = false;
    }

    private void btnEdit_Click(object sender, EventArgs e)
    {
        if (GetSelectedGroup() == null) return;

        SetEditMode(true);
        textBoxSem.Text = GetSelectedGroup().GroupName;
        _isRenaming = true;
    }

    private void btnSave_Click(object sender, EventArgs e)
    {
        SaveGroup();
    }

    private void btnExecute_Click(object sender, EventArgs e)
    {
        SetNewWindowForEveryDb(chkCreateNewSWindowForEveryDb.Checked);
        if (GetCheckedDatabases().Count == 0)
        {
            // The button's result is OK; with nothing checked it is turned into Cancel so the
            // caller skips execution.
            DialogResult = DialogResult.Cancel;
        }
    }

    private void MultiTargetScriptForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        foreach (var item in cmbDbSaves.Items.OfType<ScriptGroupItem>())
        {
            // Braces in the name are doubled because the string is used as a format below, e.g.
            // "a{b}" becomes "a{{b}}" and formats back to "a{b}".
            var saveStr = string.Concat(_serverName, "||", item.GroupName.Replace("{", "{{").Replace("}", "}}"), "||{0}||{1}");

            // New-window groups persist their snapshot, while other groups persist their live
            // checks; names are sorted in both cases.
            if (item.UseNewWindow)
                saveStr = string.Format(saveStr, "__Multiple DBs__", string.Join("#;#", item.OriginalDatabaseNames.OrderBy(p => p).ToArray()));
            else
                saveStr = string.Format(saveStr, "__User selection__", string.Join("#;#", item.DatabaseNames.Select(p => p).OrderBy(p => p).ToArray()));

            // Unsaved groups are appended; others overwrite their own slot.
            if (item.SaveIndex == -1)
                RunScriptOnMultipleTargetsSettings.GetInstance().DBSaves.Add(saveStr);
            else
                RunScriptOnMultipleTargetsSettings.GetInstance().DBSaves[item.SaveIndex] = saveStr;
        }

        RunScriptOnMultipleTargetsSettings.GetInstance().AddProgressTracking = Convert.ToInt32(chkExecuteForEveryDB.Checked);
        RunScriptOnMultipleTargetsSettings.GetInstance().ShowSystemDbs = Convert.ToInt32(chkLoadSystemDBsInSelector.Checked);
        RunScriptOnMultipleTargetsSettings.GetInstance().ScriptInNewWindowForEveryDb = Convert.ToInt32(chkCreateNewSWindowForEveryDb.Checked);
        RunScriptOnMultipleTargetsSettings.GetInstance().ExecuteScriptOption = Convert.ToInt32(radExecuteScriptOne.Checked);
        RunScriptOnMultipleTargetsSettings.GetInstance().LastSelectedGroup = cmbDbSaves.Text;
        RunScriptOnMultipleTargetsSettings.GetInstance().AddUseDbName = checkBox1.Checked;

        RunScriptOnMultipleTargetsSettings.GetInstance().Save();
    }

    private void textBoxSem_KeyUp(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
        {
            SaveGroup();
        }
    }

    // system databases shown or hidden
    private void chkLoadSystemDBsInSelector_CheckedChanged(object sender, EventArgs e)
    {
        var checkBox = sender as CheckBox;

        var sel = chkSelectAllNew.Checked;

        if (checkBox.Checked)
        {
            foreach (var item in _systemDatabases)
            {
                if (!DGUserDatabases.Items.Contains(item))
                {
                    // Added system databases take the select-all state so they match the rest of
                    // the list.
                    DGUserDatabases.Items.Add(item, sel);
                }
            }
        }
        else
        {
            foreach (var item in _systemDatabases)
            {
                if (DGUserDatabases.Items.Contains(item))
                {
                    var index = DGUserDatabases.Items.IndexOf(item);
                    // Unchecking before removal raises ItemCheck, so a hidden system database is
                    // also dropped from the selected group's live names.
                    DGUserDatabases.SetItemChecked(index, false);
                    DGUserDatabases.Items.Remove(item);
                }
            }
        }
    }

    private void lbDatabasesHeader_Click(object sender, EventArgs e)
    {
        chkSelectAllNew.Checked = !chkSelectAllNew.Checked;
    }

    private void linkOpenSelectionView_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        lvUnavailableDatabases.Visible = !lvUnavailableDatabases.Visible;
    }

    private void lvUnavailableDatabases_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
    {
        if (e.IsSelected)
        {
            // Selection is cancelled at once, so the list view only displays unavailable
            // databases.
            e.Item.Selected = false;
        }
    }

    /// <summary>
    /// One saved group of database names; ToString supplies the text shown in the combo.
    /// </summary>
    private class ScriptGroupItem
    {
        public string GroupName;
        public bool UseNewWindow;
        public IList<string> DatabaseNames;
        /// <summary>
        /// -1 until written to settings; otherwise the entry's position in the full DBSaves list,
        /// across all servers.
        /// </summary>
        public int SaveIndex;
        public IList<string> OriginalDatabaseNames;

        public override string ToString()
        {
            return GroupName;
        }
    }
}
