/*
 * Shows one SQL Server instance's databases so the user can tick which ones a script should run
 * against, and keeps named groups of ticked databases for each server in the shared settings
 * object. The constructor loads databases through SMO, loads this server's groups from the DBSaves
 * strings, and restores option checkboxes from settings. Choosing a group ticks its databases.
 * Ticking a database updates the selected group's IncludedDatabases. On close, every group in the
 * combo box is written back into DBSaves along with the options, and the settings are saved.
 * Callers read the checked databases and options through the public getters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo;

internal sealed class RunScriptTargetsForm : Form
{
    /// <summary>
    /// Matched against the first field of each DBSaves entry when loading, and written as that
    /// field when saving.
    /// </summary>
    private string serverName;
    /// <summary>
    /// Chooses SaveGroup's branch: true after Edit (rename the selected group), false after New
    /// (append a group).
    /// </summary>
    private bool isEditing;
    /// <summary>
    /// System databases with normal status are kept out of the list until the system-database
    /// checkbox adds these same instances.
    /// </summary>
    private List<ScriptBuilder> systemDatabases = new List<ScriptBuilder>();
    /// <summary>
    /// Set only when Execute is clicked, so IsScriptInNewWindow is false if the dialog closed any
    /// other way.
    /// </summary>
    private bool scriptInNewWindow;
    private IContainer components;
    private CheckedListBox databaseList;
    private Label selectLabel;
    private Label saveAsLabel;
    private Button executeButton;
    private ToolTip toolTip;
    private CheckBox invertCheckBox;
    private Label invertLabel;
    private Panel invertPanel;
    private ComboBox groupComboBox;
    private CheckBox newWindowPerDbCheckBox;
    private Button deleteGroupButton;
    private Panel bottomPanel;
    private CheckBox newGroupCheckBox;
    private Button newGroupButton;
    private Button editGroupButton;
    private TextBox groupNameTextBox;
    private Button saveGroupButton;
    private CheckBox showSystemDbsCheckBox;
    private Label serverNameLabel;
    private RadioButton openNewWindowRadioButton;
    private RadioButton runAllRadioButton;
    private CheckBox addProgressTrackingCheckBox;
    private LinkLabel invalidDbsLinkLabel;
    private ListView invalidDbsListView;
    private ColumnHeader nameColumnHeader;
    private ColumnHeader stateColumnHeader;
    private CheckBox addUseDbNameCheckBox;

    public RunScriptTargetsForm(Server server)
    {
        serverName = server.Name;
        InitializeComponent();
        serverNameLabel.Text = serverName;
        PopulateDbList(server);
        PopulateGroupList();
        // Settings are stored as integers (see Form_FormClosing), so any nonzero value turns the
        // option on.
        addProgressTrackingCheckBox.Checked = Convert.ToBoolean(SSMSToolsPackFeatures.RunScriptOnMultipleTargets.RunScriptOnMultipleTargetsSettings.GetDefault().AddProgressTracking);
        // Setting Checked raises ShowSystemDbsCheckBox_CheckedChanged, which adds the held-back
        // system databases to the list.
        showSystemDbsCheckBox.Checked |= Convert.ToBoolean(SSMSToolsPackFeatures.RunScriptOnMultipleTargets.RunScriptOnMultipleTargetsSettings.GetDefault().ShowSystemDbs);
        newWindowPerDbCheckBox.Checked = Convert.ToBoolean(SSMSToolsPackFeatures.RunScriptOnMultipleTargets.RunScriptOnMultipleTargetsSettings.GetDefault().ScriptInNewWindowForEveryDb);
        // ExecuteScriptOption 1 selects "Run in all databases"; the other radio button is set to
        // the opposite.
        runAllRadioButton.Checked = Convert.ToBoolean(SSMSToolsPackFeatures.RunScriptOnMultipleTargets.RunScriptOnMultipleTargetsSettings.GetDefault().ExecuteScriptOption);
        openNewWindowRadioButton.Checked = !runAllRadioButton.Checked;
        invalidDbsListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
        addUseDbNameCheckBox.Checked = SSMSToolsPackFeatures.RunScriptOnMultipleTargets.RunScriptOnMultipleTargetsSettings.GetDefault().AddUseDbName;
    }
    /// <summary>
    /// Fills the combo with a placeholder string at index 0, then one TargetEntry per DBSaves entry
    /// whose first field is this server. Entries have the form server||||name||||flag||||db1--db2.
    /// GetSelectedEntry returns null while the placeholder is selected.
    /// </summary>
    private void PopulateGroupList()
    {
        groupComboBox.Items.Clear();
        groupComboBox.Items.Add("- Create new group  -");
        for (int num = 0; num < SSMSToolsPackFeatures.RunScriptOnMultipleTargets.RunScriptOnMultipleTargetsSettings.GetDefault().DBSaves.Count; num++)
        {
            string esta = SSMSToolsPackFeatures.RunScriptOnMultipleTargets.RunScriptOnMultipleTargetsSettings.GetDefault().DBSaves[num];
            // For example, "SRV1||||Nightly||||NP||||dbA--dbB" splits into SRV1, Nightly, NP and
            // dbA--dbB.
            var basicStringList = esta.Split(new[] { "||||" }, StringSplitOptions.None).ToList<string>();
            if (basicStringList[0] == serverName)
            {
                // Upgrades a three-field entry such as "SRV1||||Nightly||||dbA--dbB" in memory to
                // "SRV1||||Nightly||||*IG||||dbA--dbB". Settings are saved only on close or on
                // delete.
                if (basicStringList.Count == 3)
                {
                    basicStringList.Insert(2, "*IG");
                    SSMSToolsPackFeatures.RunScriptOnMultipleTargets.RunScriptOnMultipleTargetsSettings.GetDefault().DBSaves[num] = string.Concat(basicStringList[0], "||||", basicStringList[1], "||||", basicStringList[2], "||||", basicStringList[3]);
                }

                // SaveIndex records this entry's position in the full DBSaves list, which also
                // holds other servers' entries. Any flag other than "*IG" counts as enabled.
                TargetEntry entry = new TargetEntry()
                {
                    SaveIndex = num,
                    GroupName = basicStringList[1],
                    IsEnabled = basicStringList[2] != "*IG"
                };
                // Removing empty entries turns an empty database field into an empty list. Both
                // lists start as separate copies of the same names.
                List<string> databases = basicStringList[3].Split(new[] { "--" }, StringSplitOptions.RemoveEmptyEntries).ToList<string>();
                entry.ExcludedDatabases = databases;
                entry.IncludedDatabases = new List<string>(databases);
                groupComboBox.Items.Add(entry);
            }
        }
        // Selecting the placeholder unchecks all items. Setting Text then reselects the last-used
        // group by its displayed name, which is the GroupName from ToString.
        groupComboBox.SelectedIndex = 0;
        invertCheckBox.Checked = false;
        newGroupCheckBox.Checked = false;
        groupComboBox.Text = SSMSToolsPackFeatures.RunScriptOnMultipleTargets.RunScriptOnMultipleTargetsSettings.GetDefault().LastSelectedGroup;
    }
    private void PopulateDbList(Server server)
    {
        // Tells SMO to fetch Name and IsSystemObject together while enumerating, instead of
        // loading each property separately later.
        server.SetDefaultInitFields(typeof(Database), new string[] { "Name", "IsSystemObject" });
        foreach (Database database in server.Databases)
        {
            // Only databases whose status includes the Normal flag become selectable. All others
            // are listed with their status text.
            if ((database.Status & DatabaseStatus.Normal) == DatabaseStatus.Normal)
            {
                ScriptBuilder scriptBuilder = new ScriptBuilder(server.Name, database.Name);
                if (database.IsSystemObject)
                    systemDatabases.Add(scriptBuilder);
                else
                    databaseList.Items.Add(scriptBuilder);
            }
            else
            {
                ListViewItem listViewItem = new ListViewItem(database.Name);
                listViewItem.SubItems.Add(database.Status.ToString());
                invalidDbsListView.Items.Add(listViewItem);
            }
        }

        // The link to the invalid-database list appears only when at least one database was not
        // normal.
        if (invalidDbsListView.Items.Count > 0)
        {
            invalidDbsListView.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            invalidDbsListView.Columns[1].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            invalidDbsLinkLabel.Visible = true;
        }
    }
    public List<ScriptBuilder> GetCheckedDatabases()
    {
        // CheckedItems covers only items currently in the list, so hidden system databases are
        // never returned.
        return databaseList.CheckedItems.OfType<ScriptBuilder>().ToList<ScriptBuilder>();
    }
    private TargetEntry GetSelectedEntry()
    {
        return groupComboBox.SelectedItem as TargetEntry;
    }
    public bool IsScriptInNewWindow()
    {
        return scriptInNewWindow;
    }
    private void SetScriptInNewWindow(bool value)
    {
        scriptInNewWindow = value;
    }
    public bool IsSingleScript()
    {
        return openNewWindowRadioButton.Checked;
    }
    public bool IsProgressTracking()
    {
        return addProgressTrackingCheckBox.Checked;
    }
    /// <summary>
    /// Swaps the group combo for the name textbox and Save button while editing. The enabled-flag
    /// checkbox can be changed only in this mode.
    /// </summary>
    private void SetEditMode(bool editing)
    {
        groupComboBox.Visible = !editing;
        groupNameTextBox.Visible = editing;
        saveGroupButton.Visible = editing;
        newGroupButton.Visible = !editing;
        editGroupButton.Visible = !editing;
        deleteGroupButton.Visible = !editing;
        newGroupCheckBox.Enabled = editing;
        groupNameTextBox.Focus();
    }
    private void SetAllChecked(bool checkAll)
    {
        for (int i = 0; i < this.databaseList.Items.Count; i++)
            this.databaseList.SetItemChecked(i, checkAll);
    }
    /// <summary>
    /// In edit mode, renames the selected group and copies its current IncludedDatabases into
    /// ExcludedDatabases. Removing the entry and reinserting it at the same index makes the combo
    /// show the new name. Otherwise, adds a new group from the checked databases with SaveIndex -1,
    /// so Form_FormClosing appends it.
    /// </summary>
    private void SaveGroup()
    {
        if (isEditing)
        {
            int selectedIndex = groupComboBox.SelectedIndex;
            TargetEntry entry = GetSelectedEntry();
            entry.ExcludedDatabases = new List<string>(entry.IncludedDatabases);
            entry.GroupName = groupNameTextBox.Text;
            entry.IsEnabled = newGroupCheckBox.Checked;
            groupComboBox.Items.Remove(entry);
            groupComboBox.Items.Insert(selectedIndex, entry);
            groupComboBox.SelectedIndex = selectedIndex;
        }
        else
        {
            var list = GetCheckedDatabases().Select((ScriptBuilder a) => a.GetDatabaseName()).ToList();
            var saveTarget = new TargetEntry()
            {
                SaveIndex = -1,
                GroupName = groupNameTextBox.Text,
                IsEnabled = newGroupCheckBox.Checked,
                ExcludedDatabases = new List<string>(list),
                IncludedDatabases = list
            };
            int num = groupComboBox.Items.Add(saveTarget);
            groupComboBox.SelectedIndex = num;
        }
        SetEditMode(false);
    }
    /// <summary>
    /// ItemCheck fires before the state changes, so e.NewValue is used. It keeps the selected
    /// group's IncludedDatabases in step with the ticks, does nothing while the placeholder is
    /// selected, and its Contains checks prevent duplicate names.
    /// </summary>
    private void DatabaseList_ItemCheck(object sender, ItemCheckEventArgs e)
    {
        if (this.GetSelectedEntry() == null)
            return;

        ScriptBuilder co = (sender as CheckedListBox).Items[e.Index] as ScriptBuilder;
        if (e.NewValue == CheckState.Checked)
        {
            if (!this.GetSelectedEntry().IncludedDatabases.Contains(co.GetDatabaseName()))
                this.GetSelectedEntry().IncludedDatabases.Add(co.GetDatabaseName());
        }
        else if (this.GetSelectedEntry().IncludedDatabases.Contains(co.GetDatabaseName()))
            this.GetSelectedEntry().IncludedDatabases.Remove(co.GetDatabaseName());
    }
    /// <summary>
    /// Sets every item to the checkbox's state rather than flipping each item.
    /// </summary>
    private void InvertCheckBox_CheckedChanged(object sender, EventArgs e)
    {
        this.SetAllChecked((sender as CheckBox).Checked);
    }
    /// <summary>
    /// With the placeholder selected, only clears all ticks. For a group, ticks exactly its
    /// IncludedDatabases. SetItemChecked re-enters DatabaseList_ItemCheck, which leaves that list
    /// unchanged.
    /// </summary>
    private void GroupComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (this.GetSelectedEntry() == null)
        {
            this.SetAllChecked(false);
            return;
        }
        this.newGroupCheckBox.Checked = this.GetSelectedEntry().IsEnabled;
        // If the group includes a system database while system databases are hidden, they are
        // shown first so that database exists in the list to be ticked.
        if (!this.showSystemDbsCheckBox.Checked)
        {
            foreach (string str in this.GetSelectedEntry().IncludedDatabases)
            {
                if (this.systemDatabases.Any<ScriptBuilder>((ScriptBuilder a) => a.GetDatabaseName() == str))
                {
                    this.showSystemDbsCheckBox.Checked = true;
                    break;
                }
            }
        }

        for (int nour = 0; nour < this.databaseList.Items.Count; nour++)
        {
            ScriptBuilder dbObj = this.databaseList.Items[nour] as ScriptBuilder;
            if (this.GetSelectedEntry().IncludedDatabases.Contains(dbObj.GetDatabaseName()))
                this.databaseList.SetItemChecked(nour, true);
            else
                this.databaseList.SetItemChecked(nour, false);
        }
    }
    /// <summary>
    /// Deletes the group from DBSaves and saves at once if it was stored. An unsaved group
    /// (SaveIndex -1) is only removed from the combo.
    /// </summary>
    private void DeleteGroupButton_Click(object sender, EventArgs e)
    {
        if (groupComboBox.Text == "") return;

        if (this.GetSelectedEntry() == null) return;
        
        if (MessageBox.Show(string.Concat("Are you sure you want to delete ", groupComboBox.Text, "?"), "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;

        int removedIndex = this.GetSelectedEntry().SaveIndex;
        if (removedIndex >= 0)
        {
            SSMSToolsPackFeatures.RunScriptOnMultipleTargets.RunScriptOnMultipleTargetsSettings.GetDefault().DBSaves.RemoveAt(removedIndex);
            SSMSToolsPackFeatures.RunScriptOnMultipleTargets.RunScriptOnMultipleTargetsSettings.GetDefault().Save();
            // Shifts later indexes down to match the removal. For example, deleting index 2 turns
            // indexes 3 and 4 into 2 and 3.
            foreach (var entry in groupComboBox.Items.OfType<TargetEntry>())
            {
                if (entry.SaveIndex > removedIndex)
                    entry.SaveIndex--;
            }
        }

        groupComboBox.Items.Remove(GetSelectedEntry());
        groupComboBox.SelectedIndex = 0;
    }
    /// <summary>
    /// Selects the placeholder before clearing ticks so ItemCheck changes no existing group, then
    /// marks the next save as a new group.
    /// </summary>
    private void NewGroupButton_Click(object sender, EventArgs e)
    {
        SetEditMode(true);
        groupComboBox.SelectedIndex = 0;
        invertCheckBox.Checked = false;
        SetAllChecked(false);
        isEditing = false;
    }

    private void EditGroupButton_Click(object sender, EventArgs e)
    {
        if (this.GetSelectedEntry() == null)
            return;

        this.SetEditMode(true);
        this.groupNameTextBox.Text = this.GetSelectedEntry().GroupName;
        this.isEditing = true;
    }
    private void SaveGroupButton_Click(object sender, EventArgs e) => SaveGroup();

    /// <summary>
    /// Execute's DialogResult of OK closes the form. With nothing checked, the result becomes
    /// Cancel instead.
    /// </summary>
    private void ExecuteButton_Click(object sender, EventArgs e)
    {
        SetScriptInNewWindow(newWindowPerDbCheckBox.Checked);
        if (GetCheckedDatabases().Count == 0) DialogResult = DialogResult.Cancel;
    }
    /// <summary>
    /// Runs on every close, including cancel. Enabled groups store "NP" with ExcludedDatabases, and
    /// the others store "*IG" with IncludedDatabases. Names are sorted and joined by "--". For
    /// example, an enabled group Nightly holding dbB and dbA on SRV1 becomes
    /// "SRV1||||Nightly||||NP||||dbA--dbB".
    /// </summary>
    private void Form_FormClosing(object sender, FormClosingEventArgs e)
    {
        foreach (var save in groupComboBox.Items.OfType<TargetEntry>())
        {
            string value = string.Concat(serverName, "||||", save.GroupName, "||||");

            if (save.IsEnabled)
                value = string.Concat(value, "NP", "||||", string.Join("--", save.ExcludedDatabases.OrderBy((string a) => a).ToArray()));
            else
                value = string.Concat(value, "*IG", "||||", string.Join("--", save.IncludedDatabases.Select<string, string>((string a) => a).OrderBy((string a) => a).ToArray()));

            // New groups are appended. Loaded groups overwrite their original slot.
            if (save.SaveIndex == -1)
                SSMSToolsPackFeatures.RunScriptOnMultipleTargets.RunScriptOnMultipleTargetsSettings.GetDefault().DBSaves.Add(value);
            else
                SSMSToolsPackFeatures.RunScriptOnMultipleTargets.RunScriptOnMultipleTargetsSettings.GetDefault().DBSaves[save.SaveIndex] = value;
        }

        // Options are stored as 0 or 1, matching the conversions in the constructor.
        SSMSToolsPackFeatures.RunScriptOnMultipleTargets.RunScriptOnMultipleTargetsSettings.GetDefault().AddProgressTracking = Convert.ToInt32(addProgressTrackingCheckBox.Checked);
        SSMSToolsPackFeatures.RunScriptOnMultipleTargets.RunScriptOnMultipleTargetsSettings.GetDefault().ShowSystemDbs = Convert.ToInt32(showSystemDbsCheckBox.Checked);
        SSMSToolsPackFeatures.RunScriptOnMultipleTargets.RunScriptOnMultipleTargetsSettings.GetDefault().ScriptInNewWindowForEveryDb = Convert.ToInt32(this.newWindowPerDbCheckBox.Checked);
        SSMSToolsPackFeatures.RunScriptOnMultipleTargets.RunScriptOnMultipleTargetsSettings.GetDefault().ExecuteScriptOption = Convert.ToInt32(runAllRadioButton.Checked);
        SSMSToolsPackFeatures.RunScriptOnMultipleTargets.RunScriptOnMultipleTargetsSettings.GetDefault().LastSelectedGroup = groupComboBox.Text;
        SSMSToolsPackFeatures.RunScriptOnMultipleTargets.RunScriptOnMultipleTargetsSettings.GetDefault().AddUseDbName = addUseDbNameCheckBox.Checked;
        SSMSToolsPackFeatures.RunScriptOnMultipleTargets.RunScriptOnMultipleTargetsSettings.GetDefault().Save();
    }
    /// <summary>
    /// Pressing Enter in the name box saves like the Save button.
    /// </summary>
    private void GroupNameTextBox_KeyUp(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
            SaveGroup();
    }
    /// <summary>
    /// Shown system databases are added with the invert checkbox's current state as their tick.
    /// </summary>
    private void ShowSystemDbsCheckBox_CheckedChanged(object sender, EventArgs e)
    {
        bool flag = this.invertCheckBox.Checked;
        if ((sender as CheckBox).Checked)
        {
            foreach (ScriptBuilder co in this.systemDatabases)
            {
                if (!this.databaseList.Items.Contains(co))
                    this.databaseList.Items.Add(co, flag);
            }
            return;
        }

        foreach (ScriptBuilder co in this.systemDatabases)
        {
            if (!this.databaseList.Items.Contains(co))
                continue;

            // Unchecking before removal lets ItemCheck drop the database from the selected group's
            // IncludedDatabases.
            int num = this.databaseList.Items.IndexOf(co);
            this.databaseList.SetItemChecked(num, false);
            this.databaseList.Items.Remove(co);
        }
    }

    private void InvertLabel_Click(object sender, EventArgs e)
    {
        invertCheckBox.Checked = !invertCheckBox.Checked;
    }

    private void InvalidDbsLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        this.invalidDbsListView.Visible = !this.invalidDbsListView.Visible;
    }

    /// <summary>
    /// Cancels any selection at once, so the invalid-database list only displays.
    /// </summary>
    private void InvalidDbsListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
    {
        if (e.IsSelected)
            e.Item.Selected = false;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();

        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout and wires every event handler this form uses. Some control Name strings
    /// differ from their field names.
    /// </summary>
    private void InitializeComponent()
    {
        var resources = new ComponentResourceManager(typeof(RunScriptTargetsForm));
        components = new Container();
        databaseList = new CheckedListBox();
        selectLabel = new Label();
        saveAsLabel = new Label();
        executeButton = new Button();
        toolTip = new ToolTip(components);
        newWindowPerDbCheckBox = new CheckBox();
        newGroupCheckBox = new CheckBox();
        showSystemDbsCheckBox = new CheckBox();
        addProgressTrackingCheckBox = new CheckBox();
        addUseDbNameCheckBox = new CheckBox();
        invertCheckBox = new CheckBox();
        invertLabel = new Label();
        invertPanel = new Panel();
        groupComboBox = new ComboBox();
        deleteGroupButton = new Button();
        bottomPanel = new Panel();
        newGroupButton = new Button();
        editGroupButton = new Button();
        groupNameTextBox = new TextBox();
        saveGroupButton = new Button();
        serverNameLabel = new Label();
        openNewWindowRadioButton = new RadioButton();
        runAllRadioButton = new RadioButton();
        invalidDbsLinkLabel = new LinkLabel();
        invalidDbsListView = new ListView();
        nameColumnHeader = new ColumnHeader();
        stateColumnHeader = new ColumnHeader();
        invertPanel.SuspendLayout();
        SuspendLayout();
        databaseList.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
        databaseList.BackColor = Color.White;
        databaseList.CheckOnClick = true;
        databaseList.Font = new Font("Calibri", 9f);
        databaseList.ForeColor = SystemColors.ControlText;
        databaseList.FormattingEnabled = true;
        databaseList.IntegralHeight = false;
        databaseList.Location = new Point(47, 127);
        databaseList.Name = "clb_dbs";
        databaseList.Size = new Size(389, 390);
        databaseList.Sorted = true;
        databaseList.TabIndex = 0;
        databaseList.ItemCheck += new ItemCheckEventHandler(DatabaseList_ItemCheck);
        selectLabel.AutoSize = true;
        selectLabel.BackColor = SystemColors.Control;
        selectLabel.Font = new Font("Calibri", 9f);
        selectLabel.ForeColor = SystemColors.ControlText;
        selectLabel.Location = new Point(52, 109);
        selectLabel.Name = "lbl_select_db";
        selectLabel.Size = new Size(391, 13);
        selectLabel.TabIndex = 1;
        selectLabel.Text = "Select user Databases and click on Execute to run script:";
        saveAsLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
        saveAsLabel.AutoSize = true;
        saveAsLabel.BackColor = SystemColors.Control;
        saveAsLabel.Font = new Font("Calibri", 9f);
        saveAsLabel.ForeColor = SystemColors.ControlText;
        saveAsLabel.Location = new Point(52, 35);
        saveAsLabel.Name = "lbl_save_as";
        saveAsLabel.Size = new Size(142, 13);
        saveAsLabel.TabIndex = 3;
        saveAsLabel.Text = "Save current as";
        executeButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
        executeButton.BackColor = SystemColors.Control;
        executeButton.DialogResult = DialogResult.OK;
        executeButton.Font = new Font("Calibri", 9f);
        executeButton.ImageAlign = ContentAlignment.MiddleLeft;
        executeButton.Location = new Point(32, 115);
        executeButton.Name = "btn_save";
        executeButton.Size = new Size(62, 100);
        executeButton.TabIndex = 2;
        executeButton.Text = "Execute";
        executeButton.UseVisualStyleBackColor = false;
        executeButton.Click += new EventHandler(ExecuteButton_Click);
        toolTip.AutomaticDelay = 66;
        toolTip.AutoPopDelay = 392;
        toolTip.InitialDelay = 66;
        toolTip.ReshowDelay = 22;
        newWindowPerDbCheckBox.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
        newWindowPerDbCheckBox.AutoSize = true;
        newWindowPerDbCheckBox.Font = new Font("Calibri", 9f);
        newWindowPerDbCheckBox.Location = new Point(47, 393);
        newWindowPerDbCheckBox.Name = "ckb_new_window_per_db";
        newWindowPerDbCheckBox.Size = new Size(394, 76);
        newWindowPerDbCheckBox.TabIndex = 1;
        newWindowPerDbCheckBox.Text = "Script in new window for every database";
        toolTip.SetToolTip(newWindowPerDbCheckBox, "Creates new query tab for each db. Will be disabled if 'Add progress tracking' is checked.");
        newWindowPerDbCheckBox.UseVisualStyleBackColor = true;
        newGroupCheckBox.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
        newGroupCheckBox.AutoSize = true;
        newGroupCheckBox.Enabled = false;
        newGroupCheckBox.Location = new Point(395, 396);
        newGroupCheckBox.Name = "ckb_new_group_save";
        newGroupCheckBox.RightToLeft = RightToLeft.Yes;
        newGroupCheckBox.Size = new Size(77, 76);
        newGroupCheckBox.TabIndex = 8;
        newGroupCheckBox.Text = "Create new group";
        toolTip.SetToolTip(newGroupCheckBox, resources.GetString("ckb_group_create.ToolTip"));
        newGroupCheckBox.UseVisualStyleBackColor = true;
        showSystemDbsCheckBox.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
        showSystemDbsCheckBox.AutoSize = true;
        showSystemDbsCheckBox.Font = new Font("Calibri", 9f);
        showSystemDbsCheckBox.Location = new Point(47, 379);
        showSystemDbsCheckBox.Name = "ckb_ssms_db_list";
        showSystemDbsCheckBox.Size = new Size(284, 76);
        showSystemDbsCheckBox.TabIndex = 92;
        showSystemDbsCheckBox.Text = "Show system databases";
        toolTip.SetToolTip(showSystemDbsCheckBox, "Disable 'Script in new window for every database' to use this option.");
        showSystemDbsCheckBox.UseVisualStyleBackColor = true;
        showSystemDbsCheckBox.CheckedChanged += new EventHandler(ShowSystemDbsCheckBox_CheckedChanged);
        addProgressTrackingCheckBox.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
        addProgressTrackingCheckBox.AutoSize = true;
        addProgressTrackingCheckBox.Checked = true;
        addProgressTrackingCheckBox.CheckState = CheckState.Checked;
        addProgressTrackingCheckBox.Font = new Font("Calibri", 9f);
        addProgressTrackingCheckBox.Location = new Point(47, 397);
        addProgressTrackingCheckBox.Name = "addProgressTrackingCheckBox";
        addProgressTrackingCheckBox.Size = new Size(169, 76);
        addProgressTrackingCheckBox.TabIndex = 87;
        addProgressTrackingCheckBox.Text = "Add progress tracking";
        toolTip.SetToolTip(addProgressTrackingCheckBox, "Disable 'Script in new window for every database' to use this option.");
        addProgressTrackingCheckBox.UseVisualStyleBackColor = true;
        addUseDbNameCheckBox.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
        addUseDbNameCheckBox.AutoSize = true;
        addUseDbNameCheckBox.Font = new Font("Calibri", 9f);
        addUseDbNameCheckBox.Location = new Point(43, 398);
        addUseDbNameCheckBox.Name = "replaceDbNameCheckBox";
        addUseDbNameCheckBox.Size = new Size(399, 76);
        addUseDbNameCheckBox.TabIndex = 146;
        addUseDbNameCheckBox.Text = "Add USE <DBNAME> at the top and GO at the end of the script";
        toolTip.SetToolTip(addUseDbNameCheckBox, "Disable 'Script in new window for every database' to use this option.");
        addUseDbNameCheckBox.UseVisualStyleBackColor = true;
        invertCheckBox.BackColor = Color.White;
        invertCheckBox.CheckAlign = ContentAlignment.MiddleCenter;
        invertCheckBox.FlatAppearance.BorderColor = Color.Black;
        invertCheckBox.Location = new Point(-1, -1);
        invertCheckBox.Name = "ckb_invert_db_sel";
        invertCheckBox.Size = new Size(22, 22);
        invertCheckBox.TabIndex = 9;
        invertCheckBox.UseVisualStyleBackColor = false;
        invertCheckBox.CheckedChanged += new EventHandler(InvertCheckBox_CheckedChanged);
        invertLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
        invertLabel.BackColor = Color.White;
        invertLabel.Font = new Font("Calibri", 9f);
        invertLabel.Location = new Point(16, -1);
        invertLabel.Name = "lbl_invert";
        invertLabel.Size = new Size(400, 122);
        invertLabel.TabIndex = 13;
        invertLabel.Text = "Invert selection";
        invertLabel.TextAlign = ContentAlignment.MiddleLeft;
        invertLabel.Click += new EventHandler(InvertLabel_Click);
        invertPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
        invertPanel.BackColor = Color.White;
        invertPanel.BorderStyle = BorderStyle.FixedSingle;
        invertPanel.Controls.Add(invertLabel);
        invertPanel.Controls.Add(invertCheckBox);
        invertPanel.Font = new Font("Calibri", 9f);
        invertPanel.Location = new Point(47, 196);
        invertPanel.Name = "pnl_invert";
        invertPanel.Size = new Size(389, 92);
        invertPanel.TabIndex = 14;
        groupComboBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
        groupComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        groupComboBox.Font = new Font("Calibri", 9f);
        groupComboBox.FormattingEnabled = true;
        groupComboBox.Location = new Point(47, 113);
        groupComboBox.Margin = new Padding(2);
        groupComboBox.MaxDropDownItems = 15;
        groupComboBox.Name = "cbx_db_saved_query";
        groupComboBox.Size = new Size(401, 56);
        groupComboBox.TabIndex = 3;
        groupComboBox.SelectedIndexChanged += new EventHandler(GroupComboBox_SelectedIndexChanged);
        deleteGroupButton.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
        deleteGroupButton.BackColor = SystemColors.Control;
        deleteGroupButton.Font = new Font("Calibri", 9f);
        deleteGroupButton.Location = new Point(334, 59);
        deleteGroupButton.Name = "btn_delete";
        deleteGroupButton.Size = new Size(172, 87);
        deleteGroupButton.TabIndex = 7;
        deleteGroupButton.Text = "Delete";
        deleteGroupButton.UseVisualStyleBackColor = false;
        deleteGroupButton.Click += new EventHandler(DeleteGroupButton_Click);
        bottomPanel.BackColor = Color.FromArgb(0, 127, 128);
        bottomPanel.Dock = DockStyle.Bottom;
        bottomPanel.Location = new Point(0, 129);
        bottomPanel.Margin = new Padding(2);
        bottomPanel.Name = "pnl_top";
        bottomPanel.Size = new Size(397, 5);
        bottomPanel.TabIndex = 122;
        newGroupButton.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
        newGroupButton.BackColor = SystemColors.Control;
        newGroupButton.Font = new Font("Calibri", 9f);
        newGroupButton.Location = new Point(334, 63);
        newGroupButton.Name = "btn_edit";
        newGroupButton.Size = new Size(172, 87);
        newGroupButton.TabIndex = 6;
        newGroupButton.Text = "Edit";
        newGroupButton.UseVisualStyleBackColor = false;
        newGroupButton.Click += new EventHandler(NewGroupButton_Click);
        editGroupButton.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
        editGroupButton.BackColor = SystemColors.Control;
        editGroupButton.Font = new Font("Calibri", 9f);
        editGroupButton.Location = new Point(279, 63);
        editGroupButton.Name = "btn_change_save";
        editGroupButton.Size = new Size(172, 87);
        editGroupButton.TabIndex = 5;
        editGroupButton.Text = "Save changes";
        editGroupButton.UseVisualStyleBackColor = false;
        editGroupButton.Click += new EventHandler(EditGroupButton_Click);
        groupNameTextBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
        groupNameTextBox.Location = new Point(47, 113);
        groupNameTextBox.Name = "tbx_qry_name";
        groupNameTextBox.Size = new Size(401, 22);
        groupNameTextBox.TabIndex = 4;
        groupNameTextBox.Visible = false;
        groupNameTextBox.KeyUp += new KeyEventHandler(GroupNameTextBox_KeyUp);
        saveGroupButton.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
        saveGroupButton.BackColor = SystemColors.Control;
        saveGroupButton.Font = new Font("Calibri", 9f);
        saveGroupButton.Location = new Point(279, 63);
        saveGroupButton.Name = "btn_save_new";
        saveGroupButton.Size = new Size(172, 87);
        saveGroupButton.TabIndex = 5;
        saveGroupButton.Text = "Save";
        saveGroupButton.UseVisualStyleBackColor = false;
        saveGroupButton.Visible = false;
        saveGroupButton.Click += new EventHandler(SaveGroupButton_Click);
        serverNameLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
        serverNameLabel.AutoSize = true;
        serverNameLabel.BackColor = SystemColors.Control;
        serverNameLabel.Font = new Font("Calibri", 9f, FontStyle.Bold);
        serverNameLabel.ForeColor = SystemColors.ControlText;
        serverNameLabel.Location = new Point(132, 109);
        serverNameLabel.Name = "lbl_target_list_db_name";
        serverNameLabel.Size = new Size(269, 13);
        serverNameLabel.TabIndex = 22;
        serverNameLabel.Text = "target DB goes here";
        openNewWindowRadioButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
        openNewWindowRadioButton.AutoSize = true;
        openNewWindowRadioButton.Checked = true;
        openNewWindowRadioButton.Location = new Point(402, 389);
        openNewWindowRadioButton.Name = "rbtn_open_new_window";
        openNewWindowRadioButton.RightToLeft = RightToLeft.Yes;
        openNewWindowRadioButton.Size = new Size(403, 76);
        openNewWindowRadioButton.TabIndex = 2;
        openNewWindowRadioButton.TabStop = true;
        openNewWindowRadioButton.Text = "Open new query tab for each database";
        openNewWindowRadioButton.UseVisualStyleBackColor = true;
        runAllRadioButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
        runAllRadioButton.AutoSize = true;
        runAllRadioButton.Location = new Point(404, 140);
        runAllRadioButton.Name = "rbtn_run_all_dbs";
        runAllRadioButton.RightToLeft = RightToLeft.Yes;
        runAllRadioButton.Size = new Size(70, 76);
        runAllRadioButton.TabIndex = 42;
        runAllRadioButton.Text = "Run in all databases";
        runAllRadioButton.UseVisualStyleBackColor = true;
        invalidDbsLinkLabel.ActiveLinkColor = Color.DarkRed;
        invalidDbsLinkLabel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
        invalidDbsLinkLabel.BackColor = Color.White;
        invalidDbsLinkLabel.BorderStyle = BorderStyle.FixedSingle;
        invalidDbsLinkLabel.LinkColor = Color.DarkRed;
        invalidDbsLinkLabel.Location = new Point(135, 405);
        invalidDbsLinkLabel.Name = "linkLabel1";
        invalidDbsLinkLabel.Size = new Size(130, 56);
        invalidDbsLinkLabel.TabIndex = 113;
        invalidDbsLinkLabel.TabStop = true;
        invalidDbsLinkLabel.Text = "(invalid/removed DBs)";
        invalidDbsLinkLabel.TextAlign = ContentAlignment.MiddleCenter;
        invalidDbsLinkLabel.Visible = false;
        invalidDbsLinkLabel.VisitedLinkColor = Color.DarkRed;
        invalidDbsLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(InvalidDbsLinkLabel_LinkClicked);
        invalidDbsListView.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
        invalidDbsListView.BackColor = Color.WhiteSmoke;
        invalidDbsListView.BorderStyle = BorderStyle.FixedSingle;
        invalidDbsListView.Columns.AddRange(new ColumnHeader[] { nameColumnHeader, stateColumnHeader });
        invalidDbsListView.GridLines = true;
        invalidDbsListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
        invalidDbsListView.HideSelection = false;
        invalidDbsListView.Location = new Point(135, 380);
        invalidDbsListView.MultiSelect = false;
        invalidDbsListView.Name = "lstv_ItemPluginSkipList";
        invalidDbsListView.Size = new Size(130, 406);
        invalidDbsListView.TabIndex = 264;
        invalidDbsListView.UseCompatibleStateImageBehavior = false;
        invalidDbsListView.View = View.Details;
        invalidDbsListView.Visible = false;
        invalidDbsListView.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(InvalidDbsListView_ItemSelectionChanged);
        nameColumnHeader.Text = "Name";
        nameColumnHeader.Width = 66;
        stateColumnHeader.Text = "State";
        stateColumnHeader.Width = 336;
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(397, 103);
        Controls.Add(addUseDbNameCheckBox);
        Controls.Add(invalidDbsListView);
        Controls.Add(invalidDbsLinkLabel);
        Controls.Add(addProgressTrackingCheckBox);
        Controls.Add(runAllRadioButton);
        Controls.Add(openNewWindowRadioButton);
        Controls.Add(serverNameLabel);
        Controls.Add(showSystemDbsCheckBox);
        Controls.Add(editGroupButton);
        Controls.Add(bottomPanel);
        Controls.Add(deleteGroupButton);
        Controls.Add(newWindowPerDbCheckBox);
        Controls.Add(databaseList);
        Controls.Add(invertPanel);
        Controls.Add(executeButton);
        Controls.Add(saveAsLabel);
        Controls.Add(selectLabel);
        Controls.Add(newGroupButton);
        Controls.Add(newGroupCheckBox);
        Controls.Add(saveGroupButton);
        Controls.Add(groupComboBox);
        Controls.Add(groupNameTextBox);
        MinimumSize = new Size(288, 407);
        Name = "frmRunScriptOnMultipleTargets";
        ShowIcon = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "RunScriptOnMultipleTargets";
        FormClosing += new FormClosingEventHandler(Form_FormClosing);
        invertPanel.ResumeLayout(false);
        ResumeLayout(false);
        PerformLayout();
    }

    /// <summary>
    /// One saved group of databases. ToString supplies the combo's display text, which is also used
    /// to restore the last selected group.
    /// </summary>
    private class TargetEntry
    {
        public string GroupName;
        public bool IsEnabled;
        /// <summary>
        /// Tracks the current ticks through DatabaseList_ItemCheck and is written on close when the
        /// group's flag is "*IG".
        /// </summary>
        public IList<string> IncludedDatabases;
        /// <summary>
        /// Index into the full DBSaves list, or -1 until the group is first written on close.
        /// </summary>
        public int SaveIndex;
        /// <summary>
        /// A copy taken at load or at save, written on close for enabled groups.
        /// </summary>
        public IList<string> ExcludedDatabases;

        public override string ToString()
        {
            return this.GroupName;
        }
    }
}
