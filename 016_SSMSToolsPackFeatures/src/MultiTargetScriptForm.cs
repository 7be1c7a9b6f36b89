/*
 * Shows a dialog for choosing which databases of one SQL Server instance a script runs against,
 * and keeps named profiles of those choices in a shared settings object. The constructor reads the
 * server's databases through SMO. Healthy user databases go into the checked list, healthy system
 * databases are held back, and the rest are listed only with their status. It then loads this
 * server's stored profiles and restores the option checkboxes. Picking a profile checks its
 * databases, and checking boxes edits the selected profile's name list in place. On closing, every
 * profile in the combo box is written back to the settings list, either over its own slot or
 * appended, and the options are saved.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo;
using PostSharp.Patterns.Diagnostics;
using SSMSToolsPackFeatures.RunScriptOnMultipleTargets;

internal sealed class MultiTargetScriptForm : Form
{
	/// <summary>
	/// Holds one profile: its display name, the bundle flag, the database names checked for it, and
	/// its slot in the settings DBSaves list. ToString supplies the text the combo box shows.
	/// </summary>
	private class ScriptTargetEntry
	{
		public string groupName;

		public bool useDbNames;

		/// <summary>
		/// Live list that DatabaseList_ItemCheck adds to and removes from while this entry is
		/// selected.
		/// </summary>
		public IList<string> databaseNames;

		/// <summary>
		/// Slot in DBSaves, or -1 for an entry not yet stored; DeleteProfileButton_Click shifts
		/// later slots down after a removal so each entry still points at its own record.
		/// </summary>
		public int dbSaveIndex;

		/// <summary>
		/// Separate copy of the names, taken when the entry is loaded or saved; for bundled
		/// profiles Form_FormClosing writes this copy, so checks made after the last save are not
		/// stored.
		/// </summary>
		public IList<string> excludedDatabases;

		[Log]
		public ScriptTargetEntry()
		{
		}

		public override string ToString()
		{
			return groupName;
		}
	}

	private string serverName;

	/// <summary>
	/// True when the name box renames the selected profile, false when it names a new one;
	/// SaveProfile branches on it.
	/// </summary>
	private bool isEditing;

	/// <summary>
	/// Normal-status system databases, kept out of databaseList until the show-system checkbox is
	/// checked.
	/// </summary>
	private List<DatabaseItem> systemDatabases;

	/// <summary>
	/// Copied from the per-database window checkbox only when OK is clicked.
	/// </summary>
	private bool scriptInNewWindow;

	private IContainer components;

	private CheckedListBox databaseList;

	private Label userDatabasesLabel;

	private Label profileLabel;

	private Button okButton;

	private ToolTip toolTip;

	private CheckBox selectAllCheckBox;

	private Label selectAllLabel;

	private Panel selectAllPanel;

	private ComboBox profileComboBox;

	private CheckBox newWindowPerDbCheckBox;

	private Button deleteProfileButton;

	private Panel accentPanel;

	private CheckBox bundleCheckBox;

	private Button newProfileButton;

	private Button editProfileButton;

	private TextBox profileNameTextBox;

	private Button saveProfileButton;

	private CheckBox showSystemDbsCheckBox;

	private Label serverNameLabel;

	private RadioButton resultsToGridRadioButton;

	private RadioButton resultsToTextRadioButton;

	private ListView databaseStatusListView;

	private ColumnHeader nameColumnHeader;

	private ColumnHeader statusColumnHeader;

	private CheckBox addUseDbCheckBox;

	private CheckBox progressTrackingCheckBox;

	private LinkLabel viewDatabasesLink;

	[Log]
	public MultiTargetScriptForm(Server server)
	{
		systemDatabases = new List<DatabaseItem>();
		serverName = server.Name;
		InitializeComponent();
		serverNameLabel.Text = serverName;
		// Databases load before profiles, so the profile that LoadProfiles selects checks items
		// already in the list.
		LoadDatabases(server);
		LoadProfiles();
		// Each stored int option counts as on for any nonzero value.
		if (RunScriptOnMultipleTargetsSettings.GetInstance().AddProgressTracking != 0)
		{
			progressTrackingCheckBox.Checked = true;
		}
		else
		{
			progressTrackingCheckBox.Checked = false;
		}
		// A last profile holding system databases has shown them already; the setting doesn't hide them again.
		if (RunScriptOnMultipleTargetsSettings.GetInstance().ShowSystemDbs != 0 || showSystemDbsCheckBox.Checked)
		{
			showSystemDbsCheckBox.Checked = true;
		}
		else
		{
			showSystemDbsCheckBox.Checked = false;
		}
		if (RunScriptOnMultipleTargetsSettings.GetInstance().ScriptInNewWindowForEveryDb != 0)
		{
			newWindowPerDbCheckBox.Checked = true;
		}
		else
		{
			newWindowPerDbCheckBox.Checked = false;
		}
		if (RunScriptOnMultipleTargetsSettings.GetInstance().ExecuteScriptOption != 0)
		{
			resultsToTextRadioButton.Checked = true;
		}
		else
		{
			resultsToTextRadioButton.Checked = false;
		}
		// Grid is set as the opposite of text, so exactly one radio button ends up checked.
		resultsToGridRadioButton.Checked = (resultsToTextRadioButton.Checked ? false : true);
		databaseStatusListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
		if (RunScriptOnMultipleTargetsSettings.GetInstance().AddUseDbName)
		{
			addUseDbCheckBox.Checked = true;
		}
		else
		{
			addUseDbCheckBox.Checked = false;
		}
	}

	[Log]
	private void LoadProfiles()
	{
		// Index 0 is a plain resource string, not an entry, so GetSelectedEntry returns null while
		// it is selected.
		profileComboBox.Items.Clear();
		profileComboBox.Items.Add(OnStartup.ResourceString("cProfile"));
		for (int i = 0; i < RunScriptOnMultipleTargetsSettings.GetInstance().DBSaves.Count; i++)
		{
			string s = RunScriptOnMultipleTargetsSettings.GetInstance().DBSaves[i];
			// A stored record is server, profile name, bundle marker and database list, joined by
			// "-_*_-"; a record such as "SRV-_*_-Daily-_*_-M-_*_-a-_-_-_-b" splits into four
			// parts, the last one holding databases a and b.
			List<string> list = s.Split(new string[1] { "-_*_-" }, StringSplitOptions.None).ToList();
			// Records for other servers stay in the settings list but are not shown.
			if (list[0] != serverName)
			{
				continue;
			}
			// A three-part record lacks the marker, so the not-bundled marker is inserted at index
			// 2 and the record is rewritten in place; the entry then loads with useDbNames false.
			if (list.Count == 3)
			{
				list.Insert(2, OnStartup.ResourceString("cMisSingInfo"));
				RunScriptOnMultipleTargetsSettings.GetInstance().DBSaves[i] = list[0] + "-_*_-" + list[1] + "-_*_-" + list[2] + "-_*_-" + list[3];
			}
			ScriptTargetEntry entry = new ScriptTargetEntry
			{
				dbSaveIndex = i,
				groupName = list[1],
				useDbNames = list[2] != OnStartup.ResourceString("cMisSingInfo")
			};
			string[] separator = new string[1] { "-_-_-_-" };
			// Empty pieces are dropped, so an empty database part yields an empty list.
			List<string> databases = list[3].Split(separator, StringSplitOptions.RemoveEmptyEntries).ToList();
			entry.databaseNames = new List<string>(databases);
			// excludedDatabases keeps the split list itself and databaseNames gets a copy, so
			// later checkbox edits change only databaseNames.
			entry.excludedDatabases = databases;
			profileComboBox.Items.Add(entry);
		}
		// Selecting index 0 fires the selection handler, which clears every check before the last
		// group is restored.
		profileComboBox.SelectedIndex = 0;
		selectAllCheckBox.Checked = false;
		bundleCheckBox.Checked = false;
		// In a drop-down list, setting Text selects the item with matching text, which fires the
		// selection handler and checks that profile's databases.
		profileComboBox.Text = RunScriptOnMultipleTargetsSettings.GetInstance().LastSelectedGroup;
	}

	[Log]
	private void LoadDatabases(Server server)
	{
		// Asks SMO to fetch Name and Status when it fills the Databases collection.
		server.SetDefaultInitFields(typeof(Database), "Name", "Status");
		foreach (Database section in server.Databases)
		{
			DatabaseStatus status = section.Status;
			// A database is selectable when its Status flags include Normal, even if other flags
			// are set as well.
			if ((status & DatabaseStatus.Normal) == DatabaseStatus.Normal)
			{
				DatabaseItem databaseItem = new DatabaseItem(server.Name, section.Name);
				if (section.IsSystemObject)
				{
					systemDatabases.Add(databaseItem);
				}
				else
				{
					databaseList.Items.Add(databaseItem);
				}
			}
			else
			{
				// Databases without the Normal flag only appear, with their status text, in the
				// status list, which starts hidden.
				ListViewItem listViewItem = new ListViewItem(section.Name);
				listViewItem.SubItems.Add(section.Status.ToString());
				databaseStatusListView.Items.Add(listViewItem);
			}
		}
		// The link that reveals the status list is shown only when at least one such database
		// exists.
		if (databaseStatusListView.Items.Count > 0)
		{
			databaseStatusListView.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
			databaseStatusListView.Columns[1].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
			viewDatabasesLink.Visible = true;
		}
	}

	[Log]
	public List<DatabaseItem> GetCheckedDatabases()
	{
		// System databases count only while they are shown in the list.
		return databaseList.CheckedItems.OfType<DatabaseItem>().ToList();
	}

	[Log]
	private ScriptTargetEntry GetSelectedEntry()
	{
		return profileComboBox.SelectedItem as ScriptTargetEntry;
	}

	[Log]
	public bool GetScriptInNewWindow()
	{
		return scriptInNewWindow;
	}

	[Log]
	private void SetScriptInNewWindow(bool value)
	{
		int num = 0;
		num = (value ? 1 : 0);
		scriptInNewWindow = (byte)num != 0;
	}

	[Log]
	public bool IsPrimaryRadioChecked()
	{
		// True means results to grid.
		return resultsToGridRadioButton.Checked;
	}

	[Log]
	public bool IsProgressTrackingChecked()
	{
		return progressTrackingCheckBox.Checked;
	}

	[Log]
	private void SetEditMode(bool show)
	{
		// Swaps the combo box and its buttons for the name box and Save button, or back again; the
		// bundle checkbox can be changed only while editing.
		profileComboBox.Visible = !show;
		profileNameTextBox.Visible = show;
		saveProfileButton.Visible = show;
		newProfileButton.Visible = !show;
		editProfileButton.Visible = !show;
		deleteProfileButton.Visible = !show;
		bundleCheckBox.Enabled = show;
		profileNameTextBox.Focus();
	}

	[Log]
	private void SetAllChecked(bool isChecked)
	{
		for (int i = 0; i < databaseList.Items.Count; i++)
		{
			databaseList.SetItemChecked(i, isChecked);
		}
	}

	[Log]
	private void SaveProfile()
	{
		if (isEditing)
		{
			int selectedIndex = profileComboBox.SelectedIndex;
			ScriptTargetEntry entry = GetSelectedEntry();
			// Snapshot of the current names, so a bundled profile stores what is checked now.
			entry.excludedDatabases = new List<string>(entry.databaseNames);
			entry.groupName = profileNameTextBox.Text;
			entry.useDbNames = bundleCheckBox.Checked;
			// Removing the entry and inserting it again at the same index makes the combo box show
			// the new name; selecting it again fires the selection handler.
			profileComboBox.Items.Remove(entry);
			profileComboBox.Items.Insert(selectedIndex, entry);
			profileComboBox.SelectedIndex = selectedIndex;
		}
		else
		{
			List<DatabaseItem> checkedDatabases = GetCheckedDatabases();
			// Names come from each item's c() value, the same value the check handler and the
			// profile matching compare.
			List<string> list = checkedDatabases.Select((DatabaseItem database) => database.c()).ToList();
			// dbSaveIndex -1 marks the entry as unsaved, so Form_FormClosing appends it to
			// DBSaves.
			ScriptTargetEntry createdEntry = new ScriptTargetEntry
			{
				groupName = profileNameTextBox.Text,
				useDbNames = bundleCheckBox.Checked,
				dbSaveIndex = -1,
				databaseNames = list
			};
			ScriptTargetEntry newEntry = createdEntry;
			newEntry.excludedDatabases = new List<string>(list);
			int index = profileComboBox.Items.Add(newEntry);
			profileComboBox.SelectedIndex = index;
		}
		SetEditMode(show: false);
	}

	[Log]
	private void DatabaseList_ItemCheck(object sender, ItemCheckEventArgs e)
	{
		// With the placeholder selected, checks change only the list itself.
		if (GetSelectedEntry() != null)
		{
			DatabaseItem databaseItem = (sender as CheckedListBox).Items[e.Index] as DatabaseItem;
			// NewValue is the state about to be applied, because ItemCheck fires before the item
			// changes; the Contains tests keep the name list free of duplicates.
			if (e.NewValue == CheckState.Checked)
			{
				if (!GetSelectedEntry().databaseNames.Contains(databaseItem.c()))
				{
					GetSelectedEntry().databaseNames.Add(databaseItem.c());
				}
			}
			else if (GetSelectedEntry().databaseNames.Contains(databaseItem.c()))
			{
				GetSelectedEntry().databaseNames.Remove(databaseItem.c());
			}
		}
	}

	[Log]
	private void SelectAllCheckBox_CheckedChanged(object sender, EventArgs e)
	{
		SetAllChecked((sender as CheckBox).Checked);
	}

	[Log]
	private void ProfileComboBox_SelectedIndexChanged(object sender, EventArgs e)
	{
		// Clearing every check here changes no profile, since ItemCheck finds no selected entry.
		if (GetSelectedEntry() == null)
		{
			SetAllChecked(false);
			return;
		}
		bundleCheckBox.Checked = GetSelectedEntry().useDbNames;
		// If the profile names a hidden system database, checking this box first adds the system
		// databases to the list, so the loop below can check them.
		if (!showSystemDbsCheckBox.Checked)
		{
			foreach (string item in GetSelectedEntry().databaseNames)
			{
				if (systemDatabases.Any((DatabaseItem database) => database.c() == item))
				{
					showSystemDbsCheckBox.Checked = true;
					break;
				}
			}
		}
		// Each SetItemChecked call also raises ItemCheck, whose Contains tests leave databaseNames
		// unchanged here.
		for (int i = 0; i < databaseList.Items.Count; i++)
		{
			DatabaseItem databaseItem = databaseList.Items[i] as DatabaseItem;
			if (GetSelectedEntry().databaseNames.Contains(databaseItem.c()))
			{
				databaseList.SetItemChecked(i, value: true);
			}
			else
			{
				databaseList.SetItemChecked(i, value: false);
			}
		}
	}

	[Log]
	private void DeleteProfileButton_Click(object sender, EventArgs e)
	{
		// Runs only when a real profile is selected and the user does not answer No.
		if (profileComboBox.Text != "" && GetSelectedEntry() != null && MessageBox.Show(OnStartup.ResourceString("cDelProfile") + profileComboBox.Text + OnStartup.ResourceString("cPromptQ"), OnStartup.ResourceString("cDialogBoxTitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No)
		{
			// Unsaved entries, with index -1, have no settings record to remove.
			if (GetSelectedEntry().dbSaveIndex >= 0)
			{
				RunScriptOnMultipleTargetsSettings.GetInstance().DBSaves.RemoveAt(GetSelectedEntry().dbSaveIndex);
				RunScriptOnMultipleTargetsSettings.GetInstance().Save();
				// Later slots move down by one; removing slot 2 turns slots 3 and 4 into 2 and 3.
				int removedIndex = GetSelectedEntry().dbSaveIndex;
				foreach (ScriptTargetEntry other in profileComboBox.Items.OfType<ScriptTargetEntry>())
				{
					if (other.dbSaveIndex > removedIndex)
					{
						other.dbSaveIndex--;
					}
				}
			}
			profileComboBox.Items.Remove(GetSelectedEntry());
			profileComboBox.SelectedIndex = 0;
		}
	}

	[Log]
	private void NewProfileButton_Click(object sender, EventArgs e)
	{
		SetEditMode(show: true);
		// With the placeholder selected, check changes touch no profile; SaveProfile later reads
		// the checked items directly.
		profileComboBox.SelectedIndex = 0;
		selectAllCheckBox.Checked = false;
		SetAllChecked(false);
		isEditing = false;
	}

	[Log]
	private void EditProfileButton_Click(object sender, EventArgs e)
	{
		// Only the name and bundle flag change here, since checking boxes already updates the
		// entry's list.
		if (GetSelectedEntry() != null)
		{
			SetEditMode(show: true);
			profileNameTextBox.Text = GetSelectedEntry().groupName;
			isEditing = true;
		}
	}

	[Log]
	private void SaveProfileButton_Click(object sender, EventArgs e)
	{
		SaveProfile();
	}

	[Log]
	private void OkButton_Click(object sender, EventArgs e)
	{
		SetScriptInNewWindow(newWindowPerDbCheckBox.Checked);
		// With nothing checked, the dialog closes as Cancel even though the button's DialogResult
		// is OK.
		if (GetCheckedDatabases().Count == 0)
		{
			DialogResult = DialogResult.Cancel;
		}
	}

	[Log]
	private void Form_FormClosing(object sender, FormClosingEventArgs e)
	{
		// Every entry is written, whether changed or not. The group name's braces are doubled
		// because the whole record is then used as a string.Format pattern.
		foreach (ScriptTargetEntry entry in profileComboBox.Items.OfType<ScriptTargetEntry>())
		{
			string save = serverName + OnStartup.ResourceString("cSaveSeparator") + entry.groupName.Replace("{", "{{").Replace("}", "}}") + OnStartup.ResourceString("cSaveFormat");
			// Bundled profiles store the excludedDatabases snapshot and the others store the live
			// databaseNames; either list is sorted by name before it is joined.
			if (entry.useDbNames)
			{
				save = string.Format(save, OnStartup.ResourceString("cSaveBundled"), string.Join(OnStartup.ResourceString("cSaveDbSeparator"), entry.excludedDatabases.OrderBy((string name) => name).ToArray()));
			}
			else
			{
				save = string.Format(save, OnStartup.ResourceString("cSaveNotBundled"), string.Join(OnStartup.ResourceString("cSaveDbSeparator"), entry.databaseNames.Select((string name) => name).OrderBy((string name) => name).ToArray()));
			}
			// New entries are appended, while loaded ones overwrite their own slot.
			if (entry.dbSaveIndex == -1)
			{
				RunScriptOnMultipleTargetsSettings.GetInstance().DBSaves.Add(save);
			}
			else
			{
				RunScriptOnMultipleTargetsSettings.GetInstance().DBSaves[entry.dbSaveIndex] = save;
			}
		}
		RunScriptOnMultipleTargetsSettings.GetInstance().AddProgressTracking = Convert.ToInt32(progressTrackingCheckBox.Checked);
		RunScriptOnMultipleTargetsSettings.GetInstance().ShowSystemDbs = Convert.ToInt32(showSystemDbsCheckBox.Checked);
		RunScriptOnMultipleTargetsSettings.GetInstance().ScriptInNewWindowForEveryDb = Convert.ToInt32(newWindowPerDbCheckBox.Checked);
		RunScriptOnMultipleTargetsSettings.GetInstance().ExecuteScriptOption = Convert.ToInt32(resultsToTextRadioButton.Checked);
		// When no profile is selected, this is the placeholder text.
		RunScriptOnMultipleTargetsSettings.GetInstance().LastSelectedGroup = profileComboBox.Text;
		RunScriptOnMultipleTargetsSettings.GetInstance().AddUseDbName = addUseDbCheckBox.Checked;
		RunScriptOnMultipleTargetsSettings.GetInstance().Save();
	}

	[Log]
	private void ProfileNameTextBox_KeyUp(object sender, KeyEventArgs e)
	{
		if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
		{
			SaveProfile();
		}
	}

	[Log]
	private void ShowSystemDbsCheckBox_CheckedChanged(object sender, EventArgs e)
	{
		CheckBox checkBox = sender as CheckBox;
		// Newly shown system databases take the select-all state as their check state.
		bool checked1 = selectAllCheckBox.Checked;
		if (checkBox.Checked)
		{
			foreach (DatabaseItem item in systemDatabases)
			{
				if (!databaseList.Items.Contains(item))
				{
					databaseList.Items.Add(item, checked1);
				}
			}
			return;
		}
		// Each item is unchecked before it is removed, which raises ItemCheck, so a hidden system
		// database also leaves the selected profile's name list.
		foreach (DatabaseItem item2 in systemDatabases)
		{
			if (databaseList.Items.Contains(item2))
			{
				int index = databaseList.Items.IndexOf(item2);
				databaseList.SetItemChecked(index, value: false);
				databaseList.Items.Remove(item2);
			}
		}
	}

	[Log]
	private void SelectAllLabel_Click(object sender, EventArgs e)
	{
		// A click on the label toggles the checkbox, whose handler then checks or clears every
		// database.
		selectAllCheckBox.Checked = ((!selectAllCheckBox.Checked) ? true : false);
	}

	[Log]
	private void ViewDatabasesLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		databaseStatusListView.Visible = ((!databaseStatusListView.Visible) ? true : false);
	}

	[Log]
	private void DatabaseStatusListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
	{
		if (e.IsSelected)
		{
			// Each selection is cleared at once, so rows in the status list never stay selected.
			e.Item.Selected = false;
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

	/// <summary>
	/// Builds and lays out the controls and attaches every event handler the methods above depend
	/// on; displayed texts come from OnStartup.ResourceString.
	/// </summary>
	[Log]
	private void InitializeComponent()
	{
		components = new Container();
		ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(MultiTargetScriptForm));
		databaseList = new CheckedListBox();
		userDatabasesLabel = new Label();
		profileLabel = new Label();
		okButton = new Button();
		toolTip = new ToolTip(components);
		newWindowPerDbCheckBox = new CheckBox();
		bundleCheckBox = new CheckBox();
		showSystemDbsCheckBox = new CheckBox();
		progressTrackingCheckBox = new CheckBox();
		addUseDbCheckBox = new CheckBox();
		selectAllCheckBox = new CheckBox();
		selectAllLabel = new Label();
		selectAllPanel = new Panel();
		profileComboBox = new ComboBox();
		deleteProfileButton = new Button();
		accentPanel = new Panel();
		newProfileButton = new Button();
		editProfileButton = new Button();
		profileNameTextBox = new TextBox();
		saveProfileButton = new Button();
		serverNameLabel = new Label();
		resultsToGridRadioButton = new RadioButton();
		resultsToTextRadioButton = new RadioButton();
		viewDatabasesLink = new LinkLabel();
		databaseStatusListView = new ListView();
		nameColumnHeader = new ColumnHeader();
		statusColumnHeader = new ColumnHeader();
		selectAllPanel.SuspendLayout();
		SuspendLayout();
		databaseList.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		databaseList.BackColor = Color.White;
		databaseList.CheckOnClick = true;
		databaseList.Font = new Font(OnStartup.ResourceString("cSegoeUI"), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		databaseList.ForeColor = SystemColors.ControlText;
		databaseList.FormattingEnabled = true;
		databaseList.IntegralHeight = false;
		databaseList.Location = new Point(10, 131);
		databaseList.Name = "auj";
		databaseList.Size = new Size(460, 180);
		databaseList.Sorted = true;
		databaseList.TabIndex = 0;
		databaseList.ItemCheck += DatabaseList_ItemCheck;
		userDatabasesLabel.AutoSize = true;
		userDatabasesLabel.BackColor = SystemColors.Control;
		userDatabasesLabel.Font = new Font(OnStartup.ResourceString("cSegoeUI"), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		userDatabasesLabel.ForeColor = SystemColors.ControlText;
		userDatabasesLabel.Location = new Point(10, 113);
		userDatabasesLabel.Name = "aui";
		userDatabasesLabel.Size = new Size(247, 13);
		userDatabasesLabel.TabIndex = 1;
		userDatabasesLabel.Text = OnStartup.ResourceString("cUserDB");
		profileLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		profileLabel.AutoSize = true;
		profileLabel.BackColor = SystemColors.Control;
		profileLabel.Font = new Font(OnStartup.ResourceString("cSegoeUI"), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		profileLabel.ForeColor = SystemColors.ControlText;
		profileLabel.Location = new Point(10, 6);
		profileLabel.Name = "auj";
		profileLabel.Size = new Size(96, 13);
		profileLabel.TabIndex = 3;
		profileLabel.Text = OnStartup.ResourceString("cPg2");
		okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		okButton.BackColor = SystemColors.Control;
		okButton.DialogResult = DialogResult.OK;
		okButton.Font = new Font(OnStartup.ResourceString("cSegoeUI"), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		okButton.ImageAlign = ContentAlignment.TopLeft;
		okButton.Location = new Point(10, 319);
		okButton.Name = "aum";
		okButton.Size = new Size(160, 32);
		okButton.TabIndex = 2;
		okButton.Text = OnStartup.ResourceString("cOk");
		okButton.UseVisualStyleBackColor = false;
		okButton.Click += OkButton_Click;
		toolTip.AutomaticDelay = 100;
		toolTip.AutoPopDelay = 10000;
		toolTip.InitialDelay = 100;
		toolTip.ReshowDelay = 20;
		newWindowPerDbCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		newWindowPerDbCheckBox.AutoSize = true;
		newWindowPerDbCheckBox.Font = new Font(OnStartup.ResourceString("cSegoeUI"), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		newWindowPerDbCheckBox.Location = new Point(10, 415);
		newWindowPerDbCheckBox.Name = "cbQueryWindowPerDB";
		newWindowPerDbCheckBox.Size = new Size(172, 17);
		newWindowPerDbCheckBox.TabIndex = 1;
		newWindowPerDbCheckBox.Text = OnStartup.ResourceString("cOpenOP");
		toolTip.SetToolTip(newWindowPerDbCheckBox, OnStartup.ResourceString("cSTTOP"));
		newWindowPerDbCheckBox.UseVisualStyleBackColor = true;
		bundleCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		bundleCheckBox.AutoSize = true;
		bundleCheckBox.Enabled = false;
		bundleCheckBox.Location = new Point(175, 415);
		bundleCheckBox.Name = "acbBundleThese";
		bundleCheckBox.RightToLeft = RightToLeft.Yes;
		bundleCheckBox.Size = new Size(103, 17);
		bundleCheckBox.TabIndex = 38;
		bundleCheckBox.Text = OnStartup.ResourceString("cBundleDB");
		toolTip.SetToolTip(bundleCheckBox, componentResourceManager.GetString("acbBundleThese.ToolTip"));
		bundleCheckBox.UseVisualStyleBackColor = true;
		showSystemDbsCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		showSystemDbsCheckBox.AutoSize = true;
		showSystemDbsCheckBox.Font = new Font(OnStartup.ResourceString("cSegoeUI"), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		showSystemDbsCheckBox.Location = new Point(10, 382);
		showSystemDbsCheckBox.Name = "acbShowSystemDB";
		showSystemDbsCheckBox.Size = new Size(125, 17);
		showSystemDbsCheckBox.TabIndex = 94;
		showSystemDbsCheckBox.Text = OnStartup.ResourceString("cSysDB");
		toolTip.SetToolTip(showSystemDbsCheckBox, OnStartup.ResourceString("cSckySysDB"));
		showSystemDbsCheckBox.UseVisualStyleBackColor = true;
		showSystemDbsCheckBox.CheckedChanged += ShowSystemDbsCheckBox_CheckedChanged;
		progressTrackingCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		progressTrackingCheckBox.AutoSize = true;
		progressTrackingCheckBox.Checked = true;
		progressTrackingCheckBox.CheckState = CheckState.Checked;
		progressTrackingCheckBox.Font = new Font(OnStartup.ResourceString("cSegoeUI"), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		progressTrackingCheckBox.Location = new Point(10, 480);
		progressTrackingCheckBox.Name = "acbProgressTracking";
		progressTrackingCheckBox.Size = new Size(158, 17);
		progressTrackingCheckBox.TabIndex = 89;
		progressTrackingCheckBox.Text = OnStartup.ResourceString("cProgTracking");
		toolTip.SetToolTip(progressTrackingCheckBox, OnStartup.ResourceString("cSckySysDB"));
		progressTrackingCheckBox.UseVisualStyleBackColor = true;
		addUseDbCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		addUseDbCheckBox.AutoSize = true;
		addUseDbCheckBox.Font = new Font(OnStartup.ResourceString("cSegoeUI"), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		addUseDbCheckBox.Location = new Point(32, 480);
		addUseDbCheckBox.Name = "accUseDB";
		addUseDbCheckBox.Size = new Size(143, 17);
		addUseDbCheckBox.TabIndex = 151;
		addUseDbCheckBox.Text = OnStartup.ResourceString("cAddUseDb");
		toolTip.SetToolTip(addUseDbCheckBox, OnStartup.ResourceString("cSckySysDB"));
		addUseDbCheckBox.UseVisualStyleBackColor = true;
		selectAllCheckBox.BackColor = Color.White;
		selectAllCheckBox.CheckAlign = ContentAlignment.MiddleCenter;
		selectAllCheckBox.FlatAppearance.BorderColor = Color.Black;
		selectAllCheckBox.Location = new Point(-1, -1);
		selectAllCheckBox.Name = "acbSelectAll";
		selectAllCheckBox.Size = new Size(20, 20);
		selectAllCheckBox.TabIndex = 10;
		selectAllCheckBox.UseVisualStyleBackColor = false;
		selectAllCheckBox.CheckedChanged += SelectAllCheckBox_CheckedChanged;
		selectAllLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		selectAllLabel.BackColor = Color.White;
		selectAllLabel.Font = new Font(OnStartup.ResourceString("cSegoeUI"), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		selectAllLabel.Location = new Point(34, -1);
		selectAllLabel.Name = "aup";
		selectAllLabel.Size = new Size(414, 45);
		selectAllLabel.TabIndex = 13;
		selectAllLabel.Text = OnStartup.ResourceString("cCommSel");
		selectAllLabel.TextAlign = ContentAlignment.MiddleLeft;
		selectAllLabel.Click += SelectAllLabel_Click;
		selectAllPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		selectAllPanel.BackColor = Color.White;
		selectAllPanel.BorderStyle = BorderStyle.FixedSingle;
		selectAllPanel.Controls.Add(selectAllLabel);
		selectAllPanel.Controls.Add(selectAllCheckBox);
		selectAllPanel.Font = new Font(OnStartup.ResourceString("cSegoeUI"), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		selectAllPanel.Location = new Point(10, 83);
		selectAllPanel.Name = "auq";
		selectAllPanel.Size = new Size(460, 44);
		selectAllPanel.TabIndex = 14;
		profileComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		profileComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		profileComboBox.Font = new Font(OnStartup.ResourceString("cSegoeUI"), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		profileComboBox.FormattingEnabled = true;
		profileComboBox.Location = new Point(10, 37);
		profileComboBox.Margin = new Padding(2);
		profileComboBox.MaxDropDownItems = 13;
		profileComboBox.Name = "aur";
		profileComboBox.Size = new Size(460, 25);
		profileComboBox.TabIndex = 3;
		profileComboBox.SelectedIndexChanged += ProfileComboBox_SelectedIndexChanged;
		deleteProfileButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		deleteProfileButton.BackColor = SystemColors.Control;
		deleteProfileButton.Font = new Font(OnStartup.ResourceString("cSegoeUI"), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		deleteProfileButton.Location = new Point(303, 319);
		deleteProfileButton.Name = "aut";
		deleteProfileButton.Size = new Size(167, 32);
		deleteProfileButton.TabIndex = 7;
		deleteProfileButton.Text = OnStartup.ResourceString("cNewProfile");
		deleteProfileButton.UseVisualStyleBackColor = false;
		deleteProfileButton.Click += DeleteProfileButton_Click;
		accentPanel.BackColor = Color.FromArgb(0, 131, 132);
		accentPanel.Dock = DockStyle.Bottom;
		accentPanel.Location = new Point(0, 131);
		accentPanel.Margin = new Padding(2);
		accentPanel.Name = "auu";
		accentPanel.Size = new Size(480, 5);
		accentPanel.TabIndex = 126;
		newProfileButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		newProfileButton.BackColor = SystemColors.Control;
		newProfileButton.Font = new Font(OnStartup.ResourceString("cSegoeUI"), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		newProfileButton.Location = new Point(303, 319);
		newProfileButton.Name = "auw";
		newProfileButton.Size = new Size(167, 32);
		newProfileButton.TabIndex = 6;
		newProfileButton.Text = OnStartup.ResourceString("cEditProfile");
		newProfileButton.UseVisualStyleBackColor = false;
		newProfileButton.Click += NewProfileButton_Click;
		editProfileButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		editProfileButton.BackColor = SystemColors.Control;
		editProfileButton.Font = new Font(OnStartup.ResourceString("cSegoeUI"), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		editProfileButton.Location = new Point(176, 319);
		editProfileButton.Name = "aux";
		editProfileButton.Size = new Size(167, 32);
		editProfileButton.TabIndex = 5;
		editProfileButton.Text = OnStartup.ResourceString("cClone");
		editProfileButton.UseVisualStyleBackColor = false;
		editProfileButton.Click += EditProfileButton_Click;
		profileNameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		profileNameTextBox.Location = new Point(10, 37);
		profileNameTextBox.Name = "auy";
		profileNameTextBox.Size = new Size(460, 20);
		profileNameTextBox.TabIndex = 4;
		profileNameTextBox.Visible = false;
		profileNameTextBox.KeyUp += ProfileNameTextBox_KeyUp;
		saveProfileButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		saveProfileButton.BackColor = SystemColors.Control;
		saveProfileButton.Font = new Font(OnStartup.ResourceString("cSegoeUI"), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		saveProfileButton.Location = new Point(176, 319);
		saveProfileButton.Name = "auz";
		saveProfileButton.Size = new Size(167, 32);
		saveProfileButton.TabIndex = 5;
		saveProfileButton.Text = OnStartup.ResourceString("cSave");
		saveProfileButton.UseVisualStyleBackColor = false;
		saveProfileButton.Visible = false;
		saveProfileButton.Click += SaveProfileButton_Click;
		serverNameLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		serverNameLabel.AutoSize = true;
		serverNameLabel.BackColor = SystemColors.Control;
		serverNameLabel.Font = new Font(OnStartup.ResourceString("cSegoeUI"), 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
		serverNameLabel.ForeColor = SystemColors.ControlText;
		serverNameLabel.Location = new Point(15, 113);
		serverNameLabel.Name = "avb";
		serverNameLabel.Size = new Size(321, 13);
		serverNameLabel.TabIndex = 20;
		serverNameLabel.Text = OnStartup.ResourceString("cGridContain");
		resultsToGridRadioButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		resultsToGridRadioButton.AutoSize = true;
		resultsToGridRadioButton.Checked = true;
		resultsToGridRadioButton.Location = new Point(10, 460);
		resultsToGridRadioButton.Name = "avc";
		resultsToGridRadioButton.RightToLeft = RightToLeft.Yes;
		resultsToGridRadioButton.Size = new Size(77, 17);
		resultsToGridRadioButton.TabIndex = 25;
		resultsToGridRadioButton.TabStop = true;
		resultsToGridRadioButton.Text = OnStartup.ResourceString("cResultsToGrid");
		resultsToGridRadioButton.UseVisualStyleBackColor = true;
		resultsToTextRadioButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		resultsToTextRadioButton.AutoSize = true;
		resultsToTextRadioButton.Location = new Point(336, 447);
		resultsToTextRadioButton.Name = "avd";
		resultsToTextRadioButton.RightToLeft = RightToLeft.Yes;
		resultsToTextRadioButton.Size = new Size(134, 17);
		resultsToTextRadioButton.TabIndex = 43;
		resultsToTextRadioButton.Text = OnStartup.ResourceString("cResultsToText");
		resultsToTextRadioButton.UseVisualStyleBackColor = true;
		viewDatabasesLink.ActiveLinkColor = Color.DarkRed;
		viewDatabasesLink.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		viewDatabasesLink.BackColor = Color.White;
		viewDatabasesLink.BorderStyle = BorderStyle.FixedSingle;
		viewDatabasesLink.LinkColor = Color.DarkRed;
		viewDatabasesLink.Location = new Point(176, 382);
		viewDatabasesLink.Name = "lnkViewSelectedDBs";
		viewDatabasesLink.Size = new Size(126, 25);
		viewDatabasesLink.TabIndex = 37;
		viewDatabasesLink.TabStop = true;
		viewDatabasesLink.Text = OnStartup.ResourceString("cViewSelDB");
		viewDatabasesLink.TextAlign = ContentAlignment.MiddleCenter;
		viewDatabasesLink.Visible = false;
		viewDatabasesLink.VisitedLinkColor = Color.DarkRed;
		viewDatabasesLink.LinkClicked += ViewDatabasesLink_LinkClicked;
		databaseStatusListView.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		databaseStatusListView.BackColor = Color.WhiteSmoke;
		databaseStatusListView.BorderStyle = BorderStyle.FixedSingle;
		databaseStatusListView.Columns.AddRange(new ColumnHeader[2] { nameColumnHeader, statusColumnHeader });
		databaseStatusListView.GridLines = true;
		databaseStatusListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
		databaseStatusListView.HideSelection = false;
		databaseStatusListView.Location = new Point(176, 382);
		databaseStatusListView.MultiSelect = false;
		databaseStatusListView.Name = "lvwSelectedDbs";
		databaseStatusListView.Size = new Size(126, 160);
		databaseStatusListView.TabIndex = 263;
		databaseStatusListView.UseCompatibleStateImageBehavior = false;
		databaseStatusListView.View = View.Details;
		databaseStatusListView.Visible = false;
		databaseStatusListView.ItemSelectionChanged += DatabaseStatusListView_ItemSelectionChanged;
		nameColumnHeader.Text = OnStartup.ResourceString("cStatus");
		nameColumnHeader.Width = 100;
		statusColumnHeader.Text = OnStartup.ResourceString("cName");
		statusColumnHeader.Width = 340;
		base.AutoScaleDimensions = new SizeF(96f, 96f);
		base.AutoScaleMode = AutoScaleMode.Font;
		base.ClientSize = new Size(480, 556);
		base.Controls.Add(addUseDbCheckBox);
		base.Controls.Add(databaseStatusListView);
		base.Controls.Add(viewDatabasesLink);
		base.Controls.Add(progressTrackingCheckBox);
		base.Controls.Add(resultsToTextRadioButton);
		base.Controls.Add(resultsToGridRadioButton);
		base.Controls.Add(serverNameLabel);
		base.Controls.Add(showSystemDbsCheckBox);
		base.Controls.Add(editProfileButton);
		base.Controls.Add(accentPanel);
		base.Controls.Add(deleteProfileButton);
		base.Controls.Add(newWindowPerDbCheckBox);
		base.Controls.Add(databaseList);
		base.Controls.Add(selectAllPanel);
		base.Controls.Add(okButton);
		base.Controls.Add(profileLabel);
		base.Controls.Add(userDatabasesLabel);
		base.Controls.Add(newProfileButton);
		base.Controls.Add(bundleCheckBox);
		base.Controls.Add(saveProfileButton);
		base.Controls.Add(profileComboBox);
		base.Controls.Add(profileNameTextBox);
		MinimumSize = new Size(344, 583);
		base.Name = "RunScriptOnMultipleTargets_SelectDatabase";
		ShowIcon = false;
		StartPosition = FormStartPosition.CenterScreen;
		Text = OnStartup.ResourceString("cSelDBDlgTitle");
		base.FormClosing += Form_FormClosing;
		selectAllPanel.ResumeLayout(performLayout: false);
		ResumeLayout(performLayout: false);
		PerformLayout();
	}
}
