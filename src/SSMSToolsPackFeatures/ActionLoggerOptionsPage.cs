/*
 * Builds the action logger settings page: at construction every loader copies values from
 * ActionLoggerSettings.GetInstance() into the designer's controls, and ApplySettings copies them
 * back. Each save interval has a track bar and a text box kept in step: Scroll writes the text,
 * and TextChanged parses it, clamps it to the track bar's range and writes both. Hotkey choices
 * wait in three string fields until ApplySettings saves them. Database settings are saved first,
 * so a failed check returns before any other setting is written.
 */
using System;
using System.Windows.Forms;
using SSMSToolsPackFeatures.SqlHistory;

/// <summary>
/// Settings page of the action logger.
/// </summary>
internal sealed partial class ActionLoggerOptionsPage : SettingsDialogBase
{
    /// <summary>
    /// Holds a shortcut picked in the hotkey dialog until ApplySettings writes it;
    /// _loadHistorySettings fills it from the stored value.
    /// </summary>
    private string _currentWindowHistoryShortCut = "";
    private string _openHistoryShortCut = "";
    private string _tabSessionsWindowShortCut = "";

    /// <summary>
    /// Initializes a new instance of the <see cref="ActionLoggerOptionsPage"/> class.
    /// </summary>
    public ActionLoggerOptionsPage()
        : base()
    {
        // Must run before _loadSettings, because the loaders write into the controls it creates.
        InitializeComponent();
        _loadSettings();
    }

    /// <summary>
    /// assign settings for editing.
    /// </summary>
    private void _loadSettings()
    {
        base.LocalSettings = ActionLoggerSettings.GetInstance();
        _loadFileSettings();
        _loadDbSettings();
        _loadTabSessionSettings();
        _loadHistorySettings();
    }

    private void _loadFileSettings()
    {
        cbxFileSaveEnabled.Checked = ActionLoggerSettings.GetInstance().FileSaveEnabled;
        txtFileSaveMainPath.Text = ActionLoggerSettings.GetInstance().FileSaveMainPath;
        // Goes through the clamp, so a stored value outside the track bar range (0 to 180) is
        // shown as the nearest bound; for example, 300 becomes 180.
        _setFileSaveInterval(ActionLoggerSettings.GetInstance().FileSaveInterval);
    }

    private void _loadTabSessionSettings()
    {
        cbxSaveOeServersInTabSession.Checked = ActionLoggerSettings.GetInstance().SaveOeServersInTabSession;
        cbxTabContentSaveEnabled.Checked = ActionLoggerSettings.GetInstance().TabContentSaveEnabled;
        cbxAskForRestoreTabSession.Checked = ActionLoggerSettings.GetInstance().AskForRestoreTabSession;
        cbxAutoSaveExistingFiles.Checked = ActionLoggerSettings.GetInstance().AutoSaveExistingFiles;
        // Clamped to the track bar range of 1 to 153, so a stored 0 is shown as 1.
        _setTabContentSaveInterval(ActionLoggerSettings.GetInstance().TabContentSaveInterval);
        txtTabSessionsSaveMainPath.Text = ActionLoggerSettings.GetInstance().TabSessionsSaveMainPath;
        txtTabContentSaveMainPath.Text = ActionLoggerSettings.GetInstance().TabContentSaveMainPath;
    }

    private void _loadHistorySettings()
    {
        // history window
        {
            txtWindowHistoryRowHeight.Text = ActionLoggerSettings.GetInstance().WindowHistoryRowHeight.ToString();
            _currentWindowHistoryShortCut = ActionLoggerSettings.GetInstance().CurrentWindowHistoryShortCut;
            // A blank or whitespace-only shortcut leaves the label with its designer text, while
            // the field above still takes the stored value.
            if (!(ActionLoggerSettings.GetInstance().CurrentWindowHistoryShortCut.Trim() == ""))
            {
                lblhistoryShortcut.Text = ActionLoggerSettings.GetInstance().CurrentWindowHistoryShortCut;
            }
            _openHistoryShortCut = ActionLoggerSettings.GetInstance().OpenHistoryShortCut;
            if (!(ActionLoggerSettings.GetInstance().OpenHistoryShortCut.Trim() == ""))
            {
                lblOpenHistoryShortCut.Text = ActionLoggerSettings.GetInstance().OpenHistoryShortCut;
            }
            _tabSessionsWindowShortCut = ActionLoggerSettings.GetInstance().TabSessionsWindowShortCut;
            if (!(ActionLoggerSettings.GetInstance().TabSessionsWindowShortCut.Trim() == ""))
            {
                lblRestoreTabSessionShortCut.Text = ActionLoggerSettings.GetInstance().TabSessionsWindowShortCut;
            }
            chkShowOnFirstSQLWindowActivation.Checked = ActionLoggerSettings.GetInstance().ShowOnFirstSQLWindowActivation;
            chkEnableCurrentWindowHistory.Checked = ActionLoggerSettings.GetInstance().CurrentWindowHistoryEnabled;
            // NumericUpDown throws if the value lies outside its Minimum and Maximum, so the
            // stored value must fit the designer limits.
            numDaysAfterToday.Value = ActionLoggerSettings.GetInstance().DaysAfterToday;
        }
        // log clean up
        {
            numDeleteLogFilesValue.Value = ActionLoggerSettings.GetInstance().DeleteLogFilesValue;
            // The unit codes are 0 for minutes, 1 for hours and 2 for days. Any other code leaves
            // all three unchecked, and on save no branch matches, so that code is kept.
            radDeleteLogFilesTimeUnitMinutes.Checked = (ActionLoggerSettings.GetInstance().DeleteLogFilesTimeUnit == 0);
            radDeleteLogFilesTimeUnitHours.Checked = (ActionLoggerSettings.GetInstance().DeleteLogFilesTimeUnit == 1);
            radDeleteLogFilesTimeUnitDays.Checked = (ActionLoggerSettings.GetInstance().DeleteLogFilesTimeUnit == 2);
            // CheckedChanged fires only if this changes the box; if the stored flag is false, the
            // panel keeps its designer Enabled = false.
            chkDeleteLogFiles.Checked = ActionLoggerSettings.GetInstance().DeleteLogFiles;
            numDaysBeforeToday.Value = ActionLoggerSettings.GetInstance().DaysBeforeToday;
            // Caps the stored value at the control's Maximum so the assignment cannot throw; a
            // stored 12 shows as 5. The lower bound is not capped.
            numDeleteLogFilesMaxLOC.Value = Math.Min(numDeleteLogFilesMaxLOC.Maximum, ActionLoggerSettings.GetInstance().MaxLOC);
            chkEnableExclusions.Checked = ActionLoggerSettings.GetInstance().EnableExclusions;
            txtLogExclusionIdentifier.Text = ActionLoggerSettings.GetInstance().ExclusionIdentifier;
            // Set directly because the Checked assignment above raises CheckedChanged only on a
            // change; with a stored false and an unchecked box, the text box would stay enabled.
            txtLogExclusionIdentifier.Enabled = ActionLoggerSettings.GetInstance().EnableExclusions;
        }
    }

    /// <summary>
    /// Clamps to the track bar's Minimum and Maximum before assigning, since TrackBar.Value throws
    /// outside them. The text box then shows the clamped value.
    /// </summary>
    private void _setFileSaveInterval(int interval)
    {
        if (interval > trbFileSaveInterval.Maximum)
        {
            interval = trbFileSaveInterval.Maximum;
        }
        if (interval < trbFileSaveInterval.Minimum)
        {
            interval = trbFileSaveInterval.Minimum;
        }
        trbFileSaveInterval.Value = interval;
        txtFileSaveInterval.Text = interval.ToString();
    }

    /// <summary>
    /// Keeps the checkbox and the controls it governs in one state.
    /// </summary>
    private void _setFileSaveEnabled(bool enabled)
    {
        cbxFileSaveEnabled.Checked = enabled;
        txtFileSaveMainPath.Enabled = enabled;
        trbFileSaveInterval.Enabled = enabled;
        btnPickLogInsertFilePath.Enabled = enabled;
        txtFileSaveInterval.Enabled = enabled;
    }

    private void _setDbSaveEnabled(bool enabled)
    {
        cbxDbSaveEnabled.Checked = enabled;
        rtxDbSaveInsertScript.Enabled = enabled;
        txtDbSaveInterval.Enabled = enabled;
        trbDbSaveInterval.Enabled = enabled;
        txtDbSaveConnString.Enabled = enabled;
    }

    /// <summary>
    /// Same clamp as _setFileSaveInterval, over 1 to 153.
    /// </summary>
    private void _setDbSaveInterval(int interval)
    {
        if (interval > trbDbSaveInterval.Maximum)
        {
            interval = trbDbSaveInterval.Maximum;
        }
        if (interval < trbDbSaveInterval.Minimum)
        {
            interval = trbDbSaveInterval.Minimum;
        }
        trbDbSaveInterval.Value = interval;
        txtDbSaveInterval.Text = interval.ToString();
    }

    private void _setTabContentSaveInterval(int interval)
    {
        if (interval > trbTabContentSaveInterval.Maximum)
        {
            interval = trbTabContentSaveInterval.Maximum;
        }
        if (interval < trbTabContentSaveInterval.Minimum)
        {
            interval = trbTabContentSaveInterval.Minimum;
        }
        trbTabContentSaveInterval.Value = interval;
        txtTabContentSaveInterval.Text = interval.ToString();
    }

    /// <summary>
    /// GUI -> Instance
    /// </summary>
    private void _saveFileSettings()
    {
        ActionLoggerSettings.GetInstance().FileSaveEnabled = cbxFileSaveEnabled.Checked;
        ActionLoggerSettings.GetInstance().FileSaveMainPath = txtFileSaveMainPath.Text;
        // Reads the track bar, not the text box; the text handlers keep the bar current.
        ActionLoggerSettings.GetInstance().FileSaveInterval = trbFileSaveInterval.Value;
    }

    private bool _saveDbSettings()
    {
        // With saving disabled, the check is skipped and the values are stored as typed. With
        // saving enabled and a failed check, nothing is written.
        if (cbxDbSaveEnabled.Checked && !_checkDbSettings())
        {
            return false;
        }
        ActionLoggerSettings.GetInstance().DbSaveEnabled = cbxDbSaveEnabled.Checked;
        ActionLoggerSettings.GetInstance().DbSaveConnString = txtDbSaveConnString.Text;
        ActionLoggerSettings.GetInstance().DbSaveInterval = trbDbSaveInterval.Value;
        ActionLoggerSettings.GetInstance().DbSaveInsertScript = rtxDbSaveInsertScript.Text;
        return true;
    }

    private void _saveTabSessionSettings()
    {
        ActionLoggerSettings.GetInstance().TabContentSaveEnabled = cbxTabContentSaveEnabled.Checked;
        ActionLoggerSettings.GetInstance().SaveOeServersInTabSession = cbxSaveOeServersInTabSession.Checked;
        ActionLoggerSettings.GetInstance().TabContentSaveInterval = trbTabContentSaveInterval.Value;
        ActionLoggerSettings.GetInstance().TabContentSaveMainPath = txtTabContentSaveMainPath.Text;
        ActionLoggerSettings.GetInstance().TabSessionsSaveMainPath = txtTabSessionsSaveMainPath.Text;
        ActionLoggerSettings.GetInstance().AutoSaveExistingFiles = cbxAutoSaveExistingFiles.Checked;
        ActionLoggerSettings.GetInstance().AskForRestoreTabSession = cbxAskForRestoreTabSession.Checked;
    }

    private void _saveHistorySettings()
    {
        // history window
        {
            // Empty or non-numeric text keeps the stored row height. The TextChanged handler below
            // only warns and does not block such text.
            int windowHistoryRowHeight;
            if (int.TryParse(txtWindowHistoryRowHeight.Text, out windowHistoryRowHeight))
            {
                ActionLoggerSettings.GetInstance().WindowHistoryRowHeight = windowHistoryRowHeight;
            }
            ActionLoggerSettings.GetInstance().CurrentWindowHistoryShortCut = _currentWindowHistoryShortCut;
            ActionLoggerSettings.GetInstance().TabSessionsWindowShortCut = _tabSessionsWindowShortCut;
            ActionLoggerSettings.GetInstance().OpenHistoryShortCut = _openHistoryShortCut;
            // The control shows no decimals, so the conversion yields the whole number shown.
            ActionLoggerSettings.GetInstance().DaysAfterToday = Convert.ToInt32(numDaysAfterToday.Value);
            ActionLoggerSettings.GetInstance().ShowOnFirstSQLWindowActivation = chkShowOnFirstSQLWindowActivation.Checked;
            ActionLoggerSettings.GetInstance().CurrentWindowHistoryEnabled = chkEnableCurrentWindowHistory.Checked;
        }
        // clean up
        {
            ActionLoggerSettings.GetInstance().DeleteLogFilesValue = Convert.ToInt32(numDeleteLogFilesValue.Value);
            // The radio buttons share one panel, so at most one of them is checked.
            if (radDeleteLogFilesTimeUnitMinutes.Checked)
            {
                ActionLoggerSettings.GetInstance().DeleteLogFilesTimeUnit = 0;
            }
            else if (radDeleteLogFilesTimeUnitHours.Checked)
            {
                ActionLoggerSettings.GetInstance().DeleteLogFilesTimeUnit = 1;
            }
            else if (radDeleteLogFilesTimeUnitDays.Checked)
            {
                ActionLoggerSettings.GetInstance().DeleteLogFilesTimeUnit = 2;
            }
            ActionLoggerSettings.GetInstance().DeleteLogFiles = chkDeleteLogFiles.Checked;
            ActionLoggerSettings.GetInstance().DaysBeforeToday = Convert.ToInt32(numDaysBeforeToday.Value);
            // Stored as the decimal itself, which keeps the single decimal place the control
            // allows.
            ActionLoggerSettings.GetInstance().MaxLOC = numDeleteLogFilesMaxLOC.Value;
            ActionLoggerSettings.GetInstance().EnableExclusions = chkEnableExclusions.Checked;
            ActionLoggerSettings.GetInstance().ExclusionIdentifier = txtLogExclusionIdentifier.Text;
        }
    }

    /// <summary>
    /// Stores the edited settings.
    /// </summary>
    protected override bool ApplySettings()
    {
        // The database check runs first. On failure the page switches to the Database tab, focuses
        // the connection string, and returns false before any other group is written.
        if (!_saveDbSettings())
        {
            tabControl1.SelectedTab = tabPage_DbSaveSettings;
            txtDbSaveConnString.Focus();
            return false;
        }
        _saveFileSettings();
        _saveTabSessionSettings();
        _saveHistorySettings();
        // The page's result is whatever the base class returns once all groups are written.
        return base.ApplySettings();
    }

    private void _pickDirectory(TextBox senderTextBox)
    {
        FolderBrowserDialog pickDirectoryDialog = new FolderBrowserDialog();
        pickDirectoryDialog.ShowNewFolderButton = true;
        // On cancel the text box keeps its current path.
        if (pickDirectoryDialog.ShowDialog() == DialogResult.OK)
        {
            senderTextBox.Text = pickDirectoryDialog.SelectedPath;
        }
    }

    private void btnPickLogInsertFilePath_Click(object sender, EventArgs e)
    {
        _pickDirectory(txtFileSaveMainPath);
    }

    private void btnPickTabContentPath_Click(object sender, EventArgs e)
    {
        _pickDirectory(txtTabContentSaveMainPath);
    }

    private void btnPickTabSessionsPath_Click(object sender, EventArgs e)
    {
        _pickDirectory(txtTabSessionsSaveMainPath);
    }

    private void trbFileSaveInterval_Scroll(object sender, EventArgs e)
    {
        // Setting Text raises txtFileSaveInterval_TextChanged, which parses the value and assigns
        // it back to the track bar through the clamp.
        txtFileSaveInterval.Text = ((TrackBar)sender).Value.ToString();
    }

    private void trbTabContentSaveInterval_Scroll(object sender, EventArgs e)
    {
        txtTabContentSaveInterval.Text = ((TrackBar)sender).Value.ToString();
    }

    private void trbDbSaveInterval_Scroll(object sender, EventArgs e)
    {
        txtDbSaveInterval.Text = ((TrackBar)sender).Value.ToString();
    }

    private void txtFileSaveInterval_TextChanged(object sender, EventArgs e)
    {
        TextBox senderTextBox = sender as TextBox;
        // An empty box is reset to 0, the file track bar's minimum. Setting the text raises this
        // handler again, which then parses "0".
        if (senderTextBox.Text == string.Empty)
        {
            _setFileSaveInterval(0);
            return;
        }
        int interval = 0;
        // Text that does not parse, such as "ab", is replaced by the stored interval; the
        // replacement text re-enters this handler before the clamp below runs.
        if (!int.TryParse(senderTextBox.Text, out interval))
        {
            interval = ActionLoggerSettings.GetInstance().FileSaveInterval;
            senderTextBox.Text = interval.ToString();
        }
        // A typed "999" is clamped to 180 and written back into the box.
        _setFileSaveInterval(interval);
    }

    private void txtDbSaveInterval_TextChanged(object sender, EventArgs e)
    {
        TextBox senderTextBox = sender as TextBox;
        if (senderTextBox.Text == string.Empty)
        {
            // Resets to 1 because the database track bar's minimum is 1. MaxLength of 2 limits
            // typing to 99, but the track bar can still write up to 153 through Scroll.
            _setDbSaveInterval(1);
            return;
        }
        int interval = 0;
        if (!int.TryParse(senderTextBox.Text, out interval))
        {
            interval = ActionLoggerSettings.GetInstance().DbSaveInterval;
            senderTextBox.Text = interval.ToString();
        }
        _setDbSaveInterval(interval);
    }

    private void txtTabContentSaveInterval_TextChanged(object sender, EventArgs e)
    {
        TextBox senderTextBox = sender as TextBox;
        if (senderTextBox.Text == string.Empty)
        {
            // Resets to 1, the tab content track bar's minimum.
            _setTabContentSaveInterval(1);
            return;
        }
        int interval = 0;
        if (!int.TryParse(senderTextBox.Text, out interval))
        {
            interval = ActionLoggerSettings.GetInstance().TabContentSaveInterval;
            senderTextBox.Text = interval.ToString();
        }
        _setTabContentSaveInterval(interval);
    }

    private void txbWindowHistoryHeight_TextChanged(object sender, EventArgs e)
    {
        string rowHeightText = (sender as TextBox).Text;
        if (string.IsNullOrEmpty(rowHeightText))
        {
            return;
        }
        int rowHeight = 0;
        // Warns on every keystroke that leaves zero, a negative or non-numeric text, but keeps the
        // text; an empty box is allowed while typing.
        if (!int.TryParse(rowHeightText, out rowHeight) || rowHeight <= 0)
        {
            MessageBox.Show("Please enter a positive number.");
        }
    }

    private void btnPickDbConnString_Click(object sender, EventArgs e)
    {
        using (ItemPickerForm pickerForm = new ItemPickerForm())
        {
            pickerForm.ShowDialog();
            // Only an OK result replaces the connection string; any other result leaves it
            // unchanged.
            if (pickerForm.DialogResult == DialogResult.OK)
            {
                txtDbSaveConnString.Text = pickerForm.GetSelectedItem();
            }
        }
    }

    private void chkDeleteLogFiles_CheckedChanged(object sender, EventArgs e)
    {
        CheckBox senderCheckBox = sender as CheckBox;
        // Enables or disables the value and unit controls together, following the checkbox.
        pnlLoggerSettings.Enabled = senderCheckBox.Checked;
    }

    private void chkEnableExclusions_CheckedChanged(object sender, EventArgs e)
    {
        txtLogExclusionIdentifier.Enabled = (sender as CheckBox).Checked;
    }

    /// <summary>
    /// If shortcut of the current window history clicked.
    /// </summary>
    private void LinkSQLWindowHistoryShortcut_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        LinkLabel senderLabel = sender as LinkLabel;
        // The dialog gets the label text and the saved setting, not the pending field. On OK both
        // the label and the field change, but the setting changes only in ApplySettings.
        using (HotkeyForm inputForm = new HotkeyForm(senderLabel.Text, ActionLoggerSettings.GetInstance().CurrentWindowHistoryShortCut))
        {
            // Opens the dialog at the mouse pointer, next to the clicked label.
            inputForm.Location = Cursor.Position;
            if (inputForm.ShowDialog(this) == DialogResult.OK)
            {
                senderLabel.Text = inputForm.SelectedShortcut;
                _currentWindowHistoryShortCut = inputForm.SelectedShortcut;
            }
        }
    }

    /// <summary>
    /// If shortcut of the history window clicked.
    /// </summary>
    private void LinkOpenHistoryShortCut_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        LinkLabel senderLabel = sender as LinkLabel;
        // Same pattern as the current window shortcut; on OK only _openHistoryShortCut and this
        // label change.
        using (HotkeyForm inputForm = new HotkeyForm(senderLabel.Text, ActionLoggerSettings.GetInstance().OpenHistoryShortCut))
        {
            inputForm.Location = Cursor.Position;
            if (inputForm.ShowDialog(this) == DialogResult.OK)
            {
                senderLabel.Text = inputForm.SelectedShortcut;
                _openHistoryShortCut = inputForm.SelectedShortcut;
            }
        }
    }

    /// <summary>
    /// If shortcut of the tab sessions window clicked.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void lkl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        LinkLabel senderLabel = sender as LinkLabel;
        // Wired to lblRestoreTabSessionShortCut; on OK it updates that label and
        // _tabSessionsWindowShortCut.
        using (HotkeyForm inputForm = new HotkeyForm(senderLabel.Text, ActionLoggerSettings.GetInstance().TabSessionsWindowShortCut))
        {
            inputForm.Location = Cursor.Position;
            if (inputForm.ShowDialog(this) == DialogResult.OK)
            {
                senderLabel.Text = inputForm.SelectedShortcut;
                _tabSessionsWindowShortCut = inputForm.SelectedShortcut;
            }
        }
    }
}
