/*
 * Lists a server's databases in a checked list, keeps system databases aside, and shows databases
 * not in Normal status in a separate read-only list. Named groups of databases are loaded from the
 * RunScriptOnMultipleTargetsSettings singleton for this server only, and each group keeps a live
 * list that tracks the user's checks. When the form closes, every group is written back into the
 * DBSaves list of that singleton, along with the option checkboxes, and then saved. Callers read
 * the outcome through GetCheckedDatabases and the Is... methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo;
using SSMSToolsPackFeatures.RunScriptOnMultipleTargets;

internal sealed partial class RunScriptForm : Form
{
    /// <summary>
    /// Copied from server.Name at construction; it filters the saved entries on load and is the
    /// first field of every entry written on close.
    /// </summary>
    private string serverName;
    /// <summary>
    /// Set by the new and rename buttons; tells SaveGroup whether to update the selected group or
    /// add a new one.
    /// </summary>
    private bool isRenaming;
    /// <summary>
    /// System databases stay out of the list box until the show-system checkbox adds them from
    /// here.
    /// </summary>
    private List<TargetDescriptor> systemDatabases = new List<TargetDescriptor>();
    /// <summary>
    /// Captured only when OK is clicked, so it stays false if the form closes another way.
    /// </summary>
    private bool newWindowPerDatabase;

    #region Construction

    public RunScriptForm(Server server)
    {
        serverName = server.Name;
        InitializeComponent();
        serverNameLabel.Text = serverName;
        LoadDatabases(server);
        LoadSavedGroups();
        progressTrackingCheckBox.Checked = Convert.ToBoolean(RunScriptOnMultipleTargetsSettings.GetInstance().AddProgressTracking);
        // The stored value is ORed in, so a box already checked stays checked whatever the setting
        // says.
        showSystemDatabasesCheckBox.Checked |= Convert.ToBoolean(RunScriptOnMultipleTargetsSettings.GetInstance().ShowSystemDbs);
        newWindowPerDatabaseCheckBox.Checked = Convert.ToBoolean(RunScriptOnMultipleTargetsSettings.GetInstance().ScriptInNewWindowForEveryDb);
        executeRadioButton.Checked = Convert.ToBoolean(RunScriptOnMultipleTargetsSettings.GetInstance().ExecuteScriptOption);
        // Set to the opposite of the execute option so exactly one radio button starts checked.
        groupRadioButton.Checked = !executeRadioButton.Checked;
    }

    #endregion Construction

    /// <summary>
    /// Splits each DBSaves entry into server, group name, flag and database list. Entries for other
    /// servers are skipped, but i still counts them, so SaveIndex is an index into the whole
    /// DBSaves list.
    /// </summary>
    private void LoadSavedGroups()
    {
        groupsComboBox.Items.Clear();
        // The first item is a plain string, not a SavedGroup, so GetSelectedGroup returns null
        // while it is selected.
        groupsComboBox.Items.Add(StringTable.fh(9171));
        for (int i = 0; i < RunScriptOnMultipleTargetsSettings.GetInstance().DBSaves.Count; i++)
        {
            string save = RunScriptOnMultipleTargetsSettings.GetInstance().DBSaves[i];
            IList<string> parts = save.Split(new string[] { StringTable.fh(9192) }, StringSplitOptions.None).ToList();
            if (parts[0] != serverName)
            {
                continue;
            }
            // A three-field entry has no flag field. A marker is inserted at position 2 and the
            // entry is rewritten in the settings list, which keeps it in memory until a later
            // Save.
            if (parts.Count == 3)
            {
                parts.Insert(2, StringTable.fh(9197));
                RunScriptOnMultipleTargetsSettings.GetInstance().DBSaves[i] = string.Concat(
                    parts[0], StringTable.fh(9192),
                    parts[1], StringTable.fh(9192),
                    parts[2], StringTable.fh(9192),
                    parts[3]);
            }
            SavedGroup group = new SavedGroup
            {
                SaveIndex = i,
                GroupName = parts[1],
                CheckAllDbs = parts[2] != StringTable.fh(9197)
            };
            // Databases and SavedDatabases start with the same names but are separate lists:
            // Databases follows the user's checks, while SavedDatabases keeps the names as loaded.
            List<string> databaseNames = parts[3].Split(new string[] { StringTable.fh(9203) }, StringSplitOptions.RemoveEmptyEntries).ToList();
            group.Databases = new List<string>(databaseNames);
            group.SavedDatabases = databaseNames;
            groupsComboBox.Items.Add(group);
        }
        // Resets to the placeholder and clears both checkboxes before trying to restore the last
        // used group by its displayed text.
        groupsComboBox.SelectedIndex = 0;
        selectAllCheckBox.Checked = false;
        allDatabasesCheckBox.Checked = false;
        groupsComboBox.Text = RunScriptOnMultipleTargetsSettings.GetInstance().LastSelectedGroup;
    }

    private void LoadDatabases(Server server)
    {
        // Asks SMO to fetch the listed Database properties together when the collection is
        // enumerated, rather than one query per database.
        server.SetDefaultInitFields(typeof(Database), new string[] { StringTable.fh(9200), StringTable.fh(8961) });
        foreach (Database database in server.Databases)
        {
            // Status is a flags value, so any database whose status includes the Normal bit counts
            // as usable, even if other bits are set.
            if ((database.Status & DatabaseStatus.Normal) == DatabaseStatus.Normal)
            {
                TargetDescriptor target = new TargetDescriptor(server.Name, database.Name);
                if (database.IsSystemObject)
                {
                    systemDatabases.Add(target);
                }
                else
                {
                    databasesListBox.Items.Add(target);
                }
            }
            else
            {
                ListViewItem item = new ListViewItem(database.Name);
                item.SubItems.Add(database.Status.ToString());
                unavailableDatabasesListView.Items.Add(item);
            }
        }
        // The link for the unavailable list only appears when there is something to show, and both
        // columns are sized to their content.
        if (unavailableDatabasesListView.Items.Count > 0)
        {
            unavailableDatabasesListView.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            unavailableDatabasesListView.Columns[1].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            unavailableDatabasesLinkLabel.Visible = true;
        }
    }

    /// <summary>
    /// Returns the checked targets in list order; system databases appear only while they are shown
    /// in the list.
    /// </summary>
    public List<TargetDescriptor> GetCheckedDatabases()
    {
        return databasesListBox.CheckedItems.OfType<TargetDescriptor>().ToList();
    }

    private SavedGroup GetSelectedGroup()
    {
        return groupsComboBox.SelectedItem as SavedGroup;
    }

    public bool IsNewWindowPerDatabase()
    {
        return newWindowPerDatabase;
    }

    private void SetNewWindowPerDatabase(bool value)
    {
        newWindowPerDatabase = value;
    }

    /// <summary>
    /// Reports the group radio button, which starts as the opposite of the stored execute option.
    /// </summary>
    public bool IsNewGroupSelected()
    {
        return groupRadioButton.Checked;
    }

    public bool IsProgressTrackingEnabled()
    {
        return progressTrackingCheckBox.Checked;
    }

    /// <summary>
    /// Switches between picking a group (combo box and the new, rename and delete buttons) and
    /// editing a name (text box and save button). The all-databases flag can only be changed while
    /// editing.
    /// </summary>
    private void SetEditMode(bool editing)
    {
        groupsComboBox.Visible = !editing;
        groupNameTextBox.Visible = editing;
        saveGroupButton.Visible = editing;
        newGroupButton.Visible = !editing;
        renameGroupButton.Visible = !editing;
        deleteGroupButton.Visible = !editing;
        allDatabasesCheckBox.Enabled = editing;
        groupNameTextBox.Focus();
    }

    /// <summary>
    /// Each SetItemChecked call raises the list box's ItemCheck event, so a selected group's live
    /// list follows these changes.
    /// </summary>
    private void CheckAllDatabases(bool isChecked)
    {
        for (int i = 0; i < databasesListBox.Items.Count; i++)
        {
            databasesListBox.SetItemChecked(i, isChecked);
        }
    }

    private void SaveGroup()
    {
        // When renaming, the group is updated in place, and its current live list becomes the new
        // saved snapshot. Removing it and inserting it again at the same index makes the combo box
        // show the new name.
        if (isRenaming)
        {
            int index = groupsComboBox.SelectedIndex;
            SavedGroup group = GetSelectedGroup();
            group.SavedDatabases = new List<string>(group.Databases);
            group.GroupName = groupNameTextBox.Text;
            group.CheckAllDbs = allDatabasesCheckBox.Checked;
            groupsComboBox.Items.Remove(group);
            groupsComboBox.Items.Insert(index, group);
            groupsComboBox.SelectedIndex = index;
        }
        else
        {
            List<string> databaseNames = GetCheckedDatabases().Select(target => target.GetSubtitle()).ToList();
            SavedGroup group = new SavedGroup();
            // -1 marks a group that has no DBSaves entry yet; on close, it is appended instead of
            // overwriting a slot.
            group.SaveIndex = -1;
            group.GroupName = groupNameTextBox.Text;
            group.CheckAllDbs = allDatabasesCheckBox.Checked;
            group.SavedDatabases = new List<string>(databaseNames);
            group.Databases = databaseNames;
            int index = groupsComboBox.Items.Add(group);
            groupsComboBox.SelectedIndex = index;
        }
        SetEditMode(false);
    }

    /// <summary>
    /// Keeps the selected group's live list in step with the checks, keyed by target subtitle.
    /// NewValue is read because the event fires before the check state changes. A name already
    /// present is not added twice.
    /// </summary>
    void databasesListBox_ItemCheck(object sender, ItemCheckEventArgs e)
    {
        SavedGroup group = GetSelectedGroup();
        if (group == null)
        {
            return;
        }
        TargetDescriptor target = (sender as CheckedListBox).Items[e.Index] as TargetDescriptor;
        if (e.NewValue == CheckState.Checked)
        {
            if (!group.Databases.Contains(target.GetSubtitle()))
            {
                group.Databases.Add(target.GetSubtitle());
            }
        }
        else if (group.Databases.Contains(target.GetSubtitle()))
        {
            group.Databases.Remove(target.GetSubtitle());
        }
    }

    void selectAllCheckBox_CheckedChanged(object sender, EventArgs e)
    {
        CheckAllDatabases((sender as CheckBox).Checked);
    }

    void groupsComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The placeholder item clears all checks.
        if (GetSelectedGroup() == null)
        {
            CheckAllDatabases(false);
            return;
        }
        allDatabasesCheckBox.Checked = GetSelectedGroup().CheckAllDbs;
        // If the group names a hidden system database, the system databases are shown first so the
        // loop below can check them.
        if (!showSystemDatabasesCheckBox.Checked)
        {
            foreach (string databaseName in GetSelectedGroup().Databases)
            {
                if (systemDatabases.Any(target => target.GetSubtitle() == databaseName))
                {
                    showSystemDatabasesCheckBox.Checked = true;
                    break;
                }
            }
        }
        // Checks exactly the list items whose subtitle is in the group's live list and unchecks
        // the rest.
        for (int i = 0; i < databasesListBox.Items.Count; i++)
        {
            TargetDescriptor target = databasesListBox.Items[i] as TargetDescriptor;
            databasesListBox.SetItemChecked(i, GetSelectedGroup().Databases.Contains(target.GetSubtitle()));
        }
    }

    void deleteGroupButton_Click(object sender, EventArgs e)
    {
        if (groupsComboBox.Text == "" || GetSelectedGroup() == null)
        {
            return;
        }
        if (MessageBox.Show(string.Concat(StringTable.fh(8970), groupsComboBox.Text, StringTable.fh(9003)), StringTable.fh(9001), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
        {
            return;
        }
        SavedGroup group = GetSelectedGroup();
        // Only a group that was loaded or already written has a DBSaves entry to remove, and it is
        // saved at once. Later groups move down one slot: if entry 2 is deleted, a group at index
        // 5 becomes 4. Groups with -1 are only dropped from the combo box.
        if (group.SaveIndex >= 0)
        {
            int removedIndex = group.SaveIndex;
            RunScriptOnMultipleTargetsSettings.GetInstance().DBSaves.RemoveAt(removedIndex);
            RunScriptOnMultipleTargetsSettings.GetInstance().Save();
            foreach (SavedGroup other in groupsComboBox.Items.OfType<SavedGroup>())
            {
                if (other.SaveIndex > removedIndex)
                {
                    other.SaveIndex--;
                }
            }
        }
        groupsComboBox.Items.Remove(group);
        groupsComboBox.SelectedIndex = 0;
    }

    void newGroupButton_Click(object sender, EventArgs e)
    {
        SetEditMode(true);
        // Returning to the placeholder clears the checks; the new group will be built from
        // whatever the user checks next.
        groupsComboBox.SelectedIndex = 0;
        selectAllCheckBox.Checked = false;
        CheckAllDatabases(false);
        isRenaming = false;
    }

    void renameGroupButton_Click(object sender, EventArgs e)
    {
        if (GetSelectedGroup() == null)
        {
            return;
        }
        SetEditMode(true);
        isRenaming = true;
        // Prefills the current name so the user can edit it.
        groupNameTextBox.Text = GetSelectedGroup().GroupName;
    }

    void saveGroupButton_Click(object sender, EventArgs e)
    {
        SaveGroup();
    }

    void okButton_Click(object sender, EventArgs e)
    {
        SetNewWindowPerDatabase(newWindowPerDatabaseCheckBox.Checked);
        // With nothing checked, the form's result becomes Cancel, so the caller sees a cancelled
        // dialog.
        if (GetCheckedDatabases().Count == 0)
        {
            DialogResult = DialogResult.Cancel;
        }
    }

    /// <summary>
    /// Runs on every close, including cancel. Each group in the combo box becomes one DBSaves
    /// entry: a new entry if SaveIndex is -1, otherwise a replacement of its slot.
    /// </summary>
    void RunScriptForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        foreach (SavedGroup group in groupsComboBox.Items.OfType<SavedGroup>())
        {
            // The entry is then passed through string.Format as a template, so braces in the name
            // are doubled to keep them literal: a name "a{1}" becomes "a{{1}}", and Format turns
            // it back into "a{1}".
            string entry = string.Concat(serverName, StringTable.fh(9017), group.GroupName.Replace("{", "{{").Replace("}", "}}"), StringTable.fh(9022));
            // A group flagged for all databases writes its saved snapshot; any other group writes
            // its live list. Both are sorted by name.
            if (group.CheckAllDbs)
            {
                entry = string.Format(entry, StringTable.fh(9035),
                    string.Join(StringTable.fh(9033), group.SavedDatabases.OrderBy(name => name).ToArray()));
            }
            else
            {
                entry = string.Format(entry, StringTable.fh(9038),
                    string.Join(StringTable.fh(9033), group.Databases.OrderBy(name => name).ToArray()));
            }
            if (group.SaveIndex == -1)
            {
                RunScriptOnMultipleTargetsSettings.GetInstance().DBSaves.Add(entry);
            }
            else
            {
                RunScriptOnMultipleTargetsSettings.GetInstance().DBSaves[group.SaveIndex] = entry;
            }
        }
        // Flags are stored as 0 or 1, which Convert.ToBoolean reads back as false or true in the
        // constructor.
        RunScriptOnMultipleTargetsSettings.GetInstance().AddProgressTracking = Convert.ToInt32(progressTrackingCheckBox.Checked);
        RunScriptOnMultipleTargetsSettings.GetInstance().ShowSystemDbs = Convert.ToInt32(showSystemDatabasesCheckBox.Checked);
        RunScriptOnMultipleTargetsSettings.GetInstance().ScriptInNewWindowForEveryDb = Convert.ToInt32(newWindowPerDatabaseCheckBox.Checked);
        RunScriptOnMultipleTargetsSettings.GetInstance().ExecuteScriptOption = Convert.ToInt32(executeRadioButton.Checked);
        // Stored as display text; LoadSavedGroups restores it by setting the combo box's Text.
        RunScriptOnMultipleTargetsSettings.GetInstance().LastSelectedGroup = groupsComboBox.Text;
        RunScriptOnMultipleTargetsSettings.GetInstance().Save();
    }

    void groupNameTextBox_KeyUp(object sender, KeyEventArgs e)
    {
        // Enter in the name box saves, just as the save button does.
        if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
        {
            SaveGroup();
        }
    }

    void showSystemDatabasesCheckBox_CheckedChanged(object sender, EventArgs e)
    {
        CheckBox checkBox = sender as CheckBox;
        // System databases added to the list take the select-all state, so they match the rest of
        // the list.
        bool isChecked = selectAllCheckBox.Checked;
        if (checkBox.Checked)
        {
            foreach (TargetDescriptor target in systemDatabases)
            {
                if (!databasesListBox.Items.Contains(target))
                {
                    databasesListBox.Items.Add(target, isChecked);
                }
            }
            return;
        }
        // Each system database is unchecked before it is removed. The resulting ItemCheck event
        // drops its name from the selected group's live list.
        foreach (TargetDescriptor target in systemDatabases)
        {
            if (databasesListBox.Items.Contains(target))
            {
                int index = databasesListBox.Items.IndexOf(target);
                databasesListBox.SetItemChecked(index, false);
                databasesListBox.Items.Remove(target);
            }
        }
    }

    void selectAllLabel_Click(object sender, EventArgs e)
    {
        selectAllCheckBox.Checked = !selectAllCheckBox.Checked;
    }

    void unavailableDatabasesLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        unavailableDatabasesListView.Visible = !unavailableDatabasesListView.Visible;
    }

    void unavailableDatabasesListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
    {
        // Any selection is undone at once, so the unavailable list stays display-only.
        if (e.IsSelected)
        {
            e.Item.Selected = false;
        }
    }

    /// <summary>
    /// One saved group as shown in the combo box; ToString supplies the displayed name. Databases
    /// is the live list edited by checks. SavedDatabases is the snapshot that is written when
    /// CheckAllDbs is set. SaveIndex is the slot in DBSaves, or -1 if the group has no slot yet.
    /// </summary>
    private class SavedGroup
    {
        public string GroupName;
        public bool CheckAllDbs;
        public IList<string> Databases;
        public int SaveIndex;
        public IList<string> SavedDatabases;

        public override string ToString()
        {
            return GroupName;
        }
    }
}
