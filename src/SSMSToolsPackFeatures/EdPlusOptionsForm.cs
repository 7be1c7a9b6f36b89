/*
 * Edits the EdPlus feature settings in a dialog with four tab pages. The constructor builds the
 * controls, and then LoadSettings copies the stored values from EdPlusSettings.Default() into
 * them. Seven shortcut strings are kept in fields and change only through HotkeyForm dialogs
 * opened from link labels. ApplySettings, an override of the base method, writes the controls and
 * those fields back into the same settings object and returns the base result. Check-box handlers
 * enable or disable dependent controls, and the move buttons reorder a tab-sort list that is saved
 * as a joined string of keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

public class EdPlusOptionsForm : SettingsDialogBase
{
    /// <summary>
    /// Pending shortcut values. This field and the six that follow hold what the user picked in
    /// HotkeyForm until ApplySettings writes them to the settings. The link labels only display
    /// these values and are never read back.
    /// </summary>
    private string runStatementAtCursorShortcut;

    private string runStatementUpToCursorShortcut;

    private string findInObjectExplorerShortcut;

    private string renameTabShortcut;

    private string sortTabsShortcut;

    private string findTabShortcut;

    private string showObjectDefinitionShortcut;

    /// <summary>
    /// Container disposed in Dispose. Nothing in this form adds to it, so it stays null unless a
    /// component is registered elsewhere.
    /// </summary>
    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.CheckBox enabledCheckBox;

    private System.Windows.Forms.Label runStatementAtCursorLabel;

    private System.Windows.Forms.LinkLabel runStatementAtCursorLinkLabel;

    private System.Windows.Forms.LinkLabel renameTabLinkLabel;

    private System.Windows.Forms.Label renameTabLabel;

    private System.Windows.Forms.ComboBox showStartTimeComboBox;

    private System.Windows.Forms.Label showStartTimeLabel;

    private System.Windows.Forms.CheckBox switchDbAutomaticallyCheckBox;

    private System.Windows.Forms.CheckBox switchOnSystemDbOnlyCheckBox;

    private System.Windows.Forms.CheckBox runStatementAtCursorOnlyUpToCursorCheckBox;

    private System.Windows.Forms.CheckBox enableFindInObjectExplorerCheckBox;

    private System.Windows.Forms.Label expandStarLabel;

    private System.Windows.Forms.ComboBox enableExpandStarComboBox;

    private System.Windows.Forms.LinkLabel findInObjectExplorerLinkLabel;

    private System.Windows.Forms.Label expandStarSortLabel;

    private System.Windows.Forms.ComboBox expandStarSortComboBox;

    private System.Windows.Forms.LinkLabel sortTabsLinkLabel;

    private System.Windows.Forms.Label sortTabsLabel;

    private System.Windows.Forms.TabControl tabControl;

    private System.Windows.Forms.TabPage popularSettingsTabPage;

    private System.Windows.Forms.CheckBox ignoreTempTablesCheckBox;

    private System.Windows.Forms.CheckBox checkForDropTableCheckBox;

    private System.Windows.Forms.NumericUpDown maxLinesNumericUpDown;

    private System.Windows.Forms.Label maxLinesLabel;

    private System.Windows.Forms.CheckBox checkForUpdateNoWhereCheckBox;

    private System.Windows.Forms.RadioButton wholeScriptRadioButton;

    private System.Windows.Forms.RadioButton selectedTextOnlyRadioButton;

    private System.Windows.Forms.Label harmCheckLabel;

    private System.Windows.Forms.CheckBox checkForDeleteNoWhereCheckBox;

    private System.Windows.Forms.CheckBox checkForTruncateCheckBox;

    private System.Windows.Forms.TabPage expandStarTabPage;

    private System.Windows.Forms.TabPage objectExplorerTabPage;

    private System.Windows.Forms.CheckBox autoRenameTabsCheckBox;

    private System.Windows.Forms.ComboBox autoRenameTabsLinePositionComboBox;

    private System.Windows.Forms.NumericUpDown autoRenameTabsLineStartNumericUpDown;

    private System.Windows.Forms.Label autoRenameTabsLineStartLabel;

    private System.Windows.Forms.Button moveDownButton;

    private System.Windows.Forms.Button moveUpButton;

    private System.Windows.Forms.Label findTabLabel;

    private System.Windows.Forms.LinkLabel findTabLinkLabel;

    private System.Windows.Forms.ListBox tabSortOrderListBox;

    private System.Windows.Forms.Label tabSortOrderLabel;

    private System.Windows.Forms.TabPage otherTabPage;

    private System.Windows.Forms.CheckBox checkForOpenTxCheckBox;

    private System.Windows.Forms.LinkLabel runStatementUpToCursorLinkLabel;

    private System.Windows.Forms.NumericUpDown autoRenameTabsMaxCharsNumericUpDown;

    private System.Windows.Forms.Label autoRenameTabsMaxCharsLabel;

    private System.Windows.Forms.CheckBox runStatementAtCursorSelectQueryCheckBox;

    private System.Windows.Forms.CheckBox tabRenameShowOnlyObjectNameCheckBox;

    private System.Windows.Forms.TextBox autoRenameTabsRegexTextBox;

    private System.Windows.Forms.NumericUpDown autoRenameTabsRegexMaxLinesNumericUpDown;

    private System.Windows.Forms.Label autoRenameTabsRegexMaxLinesLabel;

    private System.Windows.Forms.RadioButton autoRenameTabsRegexRadioButton;

    private System.Windows.Forms.RadioButton autoRenameTabsBeginningOfScriptRadioButton;

    private System.Windows.Forms.Panel autoRenameTabsChoicePanel;

    private System.Windows.Forms.Label showObjectDefinitionLabel;

    private System.Windows.Forms.LinkLabel showObjectDefinitionLinkLabel;

    private System.Windows.Forms.CheckBox includeTableAliasCheckBox;

    /// <summary>
    /// Starts each pending shortcut as an empty string, then builds the controls. It must call
    /// InitializeComponent before LoadSettings, because LoadSettings writes straight into the
    /// control fields and would hit null references otherwise.
    /// </summary>
    public EdPlusOptionsForm()
    {
        runStatementAtCursorShortcut = "";
        runStatementUpToCursorShortcut = "";
        findInObjectExplorerShortcut = "";
        renameTabShortcut = "";
        sortTabsShortcut = "";
        findTabShortcut = "";
        showObjectDefinitionShortcut = "";
        try
        {
            InitializeComponent();
            LoadSettings();
        }
        catch (System.Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Copies the persisted settings into the controls and the pending shortcut fields. It also
    /// fills the start-time preview items and the tab-sort list, and sets the initial enabled state
    /// of dependent controls. Each value is read through EdPlusSettings.Default() again at the
    /// point of use.
    /// </summary>
    private void LoadSettings()
    {
        System.DateTime dateTime;
        try
        {
            // Gives the base dialog the same settings object that ApplySettings later writes into.
            base.LocalSettings = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default();
            runStatementAtCursorShortcut = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().RunStatementAtCursorShortcut;
            runStatementUpToCursorShortcut = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().RunStatementUpToCursorShortcut;
            findInObjectExplorerShortcut = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().FindInOEShortCut;
            renameTabShortcut = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().RenameTab;
            showObjectDefinitionShortcut = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().ShowObjectDefinitionShortCut;
            sortTabsShortcut = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().SortTabsShortCut;
            findTabShortcut = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().FindTabShortCut;
            enabledCheckBox.Checked = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().Enabled;
            // A link label shows the stored shortcut only when that shortcut has visible
            // characters. A blank or all-whitespace value leaves the designer text "click to
            // change" in place, while the pending field still holds the raw value.
            if (SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().RunStatementAtCursorShortcut.Trim() != "")
            {
                runStatementAtCursorLinkLabel.Text = runStatementAtCursorShortcut;
            }
            if (SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().RunStatementUpToCursorShortcut.Trim() != "")
            {
                runStatementUpToCursorLinkLabel.Text = runStatementUpToCursorShortcut;
            }
            if (SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().FindInOEShortCut.Trim() != "")
            {
                findInObjectExplorerLinkLabel.Text = findInObjectExplorerShortcut;
            }
            if (SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().RenameTab.Trim() != "")
            {
                renameTabLinkLabel.Text = renameTabShortcut;
            }
            if (SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().SortTabsShortCut.Trim() != "")
            {
                sortTabsLinkLabel.Text = sortTabsShortcut;
            }
            if (SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().FindTabShortCut.Trim() != "")
            {
                findTabLinkLabel.Text = findTabShortcut;
            }
            if (SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().ShowObjectDefinitionShortCut.Trim() != "")
            {
                showObjectDefinitionLinkLabel.Text = showObjectDefinitionShortcut;
            }
            checkForTruncateCheckBox.Checked = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().CheckForTruncate;
            checkForDeleteNoWhereCheckBox.Checked = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().CheckForDeleteNoWhere;
            checkForUpdateNoWhereCheckBox.Checked = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().CheckForUpdateNoWhere;
            checkForDropTableCheckBox.Checked = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().CheckForDropTable;
            ignoreTempTablesCheckBox.Checked = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().IgnoreTempTables;
            checkForOpenTxCheckBox.Checked = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().CheckForOpenTx;
            autoRenameTabsCheckBox.Checked = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().AutoRenameTabsToFirstNScriptChars;
            // NumericUpDown throws ArgumentOutOfRangeException when Value is outside
            // Minimum..Maximum. The stored count must therefore lie in 0..500 here, and in 1..300
            // for the three auto-rename numbers on the following lines.
            maxLinesNumericUpDown.Value = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().MaxLinesToAllow;
            tabRenameShowOnlyObjectNameCheckBox.Checked = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().TabRenameShowOnlyObjectName;
            autoRenameTabsMaxCharsNumericUpDown.Value = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().AutoRenameTabsTakeFirstNChars;
            autoRenameTabsLineStartNumericUpDown.Value = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().AutoRenameTabsToFirstNScriptCharsLineStart;
            // Captures the time once so that both formatted previews show the same moment. For
            // example, at 14:05:09 the second item reads "2:05:09 PM" and the third item uses the
            // culture's full date and time.
            dateTime = DateTime.Now;
            showStartTimeComboBox.Items.Add("Script Length: ");
            showStartTimeComboBox.Items.Add(dateTime.ToString("h:mm:ss tt"));
            showStartTimeComboBox.Items.Add(dateTime.ToString());
            // Stored integers are positions in the designer item lists: 0 Never, 1 Prompt, 2
            // Method 2 for expand star, and 0 Sort, 1 Unsorted for the sort box. A value outside
            // the item range (other than -1) makes the SelectedIndex setter throw.
            enableExpandStarComboBox.SelectedIndex = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().EnableExpandStar;
            expandStarSortComboBox.SelectedIndex = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().ExpandStarSort;
            switchDbAutomaticallyCheckBox.Checked = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().SwitchDbAutomatically;
            switchOnSystemDbOnlyCheckBox.Checked = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().SwitchOnSystemDbOnly;
            autoRenameTabsRegexMaxLinesNumericUpDown.Value = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().AutoRenameTabsRegexTopLinesRange;
            autoRenameTabsRegexTextBox.Text = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().AutoRenameTabsRegex;
            selectedTextOnlyRadioButton.Checked = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().CheckHarmWhenSelectedTextOnly;
            // Sets the partner radio button explicitly, so exactly one of the pair is checked
            // whatever the stored flag is.
            wholeScriptRadioButton.Checked = !selectedTextOnlyRadioButton.Checked;
            includeTableAliasCheckBox.Checked = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().IncludeTableAliasForSingleTable;
            enableFindInObjectExplorerCheckBox.Checked = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().EnableFindInOE;
            showStartTimeComboBox.SelectedIndex = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().ShowStartTime;
            // The index matches the item order "On Subsequent Line(s)" = 0 and "On Same Line" = 1,
            // and ApplySettings stores SelectedIndex back the same way.
            autoRenameTabsLinePositionComboBox.SelectedIndex = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().AutoRenameTabsToFirstNScriptCharsNextLine;
            // A choice of 0 selects the beginning-of-script mode; any other stored value selects
            // the regex mode. ApplySettings always writes it back as 0 or 1.
            autoRenameTabsBeginningOfScriptRadioButton.Checked = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().AutoRenameTabsChoice == 0;
            autoRenameTabsRegexRadioButton.Checked = !autoRenameTabsBeginningOfScriptRadioButton.Checked;
            runStatementAtCursorOnlyUpToCursorCheckBox.Checked = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().RunStatementAtCursorOnlyUpToCursor;
            runStatementAtCursorSelectQueryCheckBox.Checked = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().RunStatementAtCursorSelectQuery;
            // Set directly because CheckedChanged fires only when Checked actually changes. If the
            // stored flag is false, the check box never changes from its designer default, so
            // autoRenameTabsCheckBox_CheckedChanged would not run to disable these controls.
            autoRenameTabsMaxCharsNumericUpDown.Enabled = autoRenameTabsCheckBox.Checked;
            autoRenameTabsChoicePanel.Enabled = autoRenameTabsCheckBox.Checked;
            // Same reasoning: when auto-switch is stored as false no CheckedChanged event fires,
            // so the system-DB-only option has to be disabled here by hand.
            if (!switchDbAutomaticallyCheckBox.Checked)
            {
                switchOnSystemDbOnlyCheckBox.Enabled = false;
            }
            // One item per known key. The key is what gets persisted and the label is what the
            // ListBox shows through ToString.
            TabSortItem procsInEditorItem = new TabSortItem
            {
                Key = "PP",
                Label = "Procs in Editor"
            };
            TabSortItem procsUpToDateItem = new TabSortItem
            {
                Key = "PU",
                Label = "Procs Uptodate"
            };
            TabSortItem indexTuningItem = new TabSortItem
            {
                Key = "ITP",
                Label = "Index Tuning"
            };
            string[] entries = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().TabSortingOrder.Split('\u001d');
            for (int index = 0; index < entries.Length; index++)
            {
                string key = System.Linq.Enumerable.First(entries[index].Split(' '));
                // Unknown keys are skipped silently. A key that appears twice adds the same item
                // object a second time.
                if (key == "PP")
                {
                    tabSortOrderListBox.Items.Add(procsInEditorItem);
                }
                else if (key == "PU")
                {
                    tabSortOrderListBox.Items.Add(procsUpToDateItem);
                }
                else if (key == "ITP")
                {
                    tabSortOrderListBox.Items.Add(indexTuningItem);
                }
            }
        }
        catch (System.Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Writes every control value and pending shortcut into the shared settings object, then
    /// returns whatever the base implementation returns. Combo boxes are stored as their
    /// SelectedIndex, which is -1 if nothing is selected. Numeric boxes are converted from decimal
    /// to int.
    /// </summary>
    protected override bool ApplySettings()
    {
        SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().Enabled = enabledCheckBox.Checked;
        SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().RunStatementAtCursorOnlyUpToCursor = runStatementAtCursorOnlyUpToCursorCheckBox.Checked;
        SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().RunStatementAtCursorSelectQuery = runStatementAtCursorSelectQueryCheckBox.Checked;
        SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().RunStatementAtCursorShortcut = runStatementAtCursorShortcut;
        SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().RunStatementUpToCursorShortcut = runStatementUpToCursorShortcut;
        SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().FindInOEShortCut = findInObjectExplorerShortcut;
        SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().RenameTab = renameTabShortcut;
        SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().SortTabsShortCut = sortTabsShortcut;
        SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().FindTabShortCut = findTabShortcut;
        SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().ShowObjectDefinitionShortCut = showObjectDefinitionShortcut;
        SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().CheckForTruncate = checkForTruncateCheckBox.Checked;
        SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().CheckForDeleteNoWhere = checkForDeleteNoWhereCheckBox.Checked;
        // Only the "selected text only" button is saved. The whole-script button is its complement
        // and is rebuilt from this flag on load.
        SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().CheckHarmWhenSelectedTextOnly = selectedTextOnlyRadioButton.Checked;
        SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().CheckForUpdateNoWhere = checkForUpdateNoWhereCheckBox.Checked;
        SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().CheckForDropTable = checkForDropTableCheckBox.Checked;
        SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().IgnoreTempTables = ignoreTempTablesCheckBox.Checked;
        SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().CheckForOpenTx = checkForOpenTxCheckBox.Checked;
        SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().MaxLinesToAllow = System.Convert.ToInt32(maxLinesNumericUpDown.Value);
        SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().SwitchDbAutomatically = switchDbAutomaticallyCheckBox.Checked;
        SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().SwitchOnSystemDbOnly = switchOnSystemDbOnlyCheckBox.Checked;
        SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().TabRenameShowOnlyObjectName = tabRenameShowOnlyObjectNameCheckBox.Checked;
        SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().AutoRenameTabsTakeFirstNChars = System.Convert.ToInt32(autoRenameTabsMaxCharsNumericUpDown.Value);
        SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().AutoRenameTabsRegexTopLinesRange = System.Convert.ToInt32(autoRenameTabsRegexMaxLinesNumericUpDown.Value);
        SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().AutoRenameTabsRegex = autoRenameTabsRegexTextBox.Text;
        SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().EnableExpandStar = enableExpandStarComboBox.SelectedIndex;
        SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().ExpandStarSort = expandStarSortComboBox.SelectedIndex;
        // Reads the list in its current on-screen order, including any reordering done with the
        // move buttons, and keeps only TabSortItem entries.
        IEnumerable<TabSortItem> source = System.Linq.Enumerable.OfType<TabSortItem>(tabSortOrderListBox.Items);
        string[] value = System.Linq.Enumerable.ToArray(source.Select(item => item.Key + " "));
        SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().TabSortingOrder = string.Join("\u001d", value);
        SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().AutoRenameTabsChoice = (autoRenameTabsBeginningOfScriptRadioButton.Checked ? 0 : 1);
        SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().IncludeTableAliasForSingleTable = includeTableAliasCheckBox.Checked;
        SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().EnableFindInOE = enableFindInObjectExplorerCheckBox.Checked;
        SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().ShowStartTime = showStartTimeComboBox.SelectedIndex;
        SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().AutoRenameTabsToFirstNScriptChars = autoRenameTabsCheckBox.Checked;
        SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().AutoRenameTabsToFirstNScriptCharsLineStart = System.Convert.ToInt32(autoRenameTabsLineStartNumericUpDown.Value);
        SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().AutoRenameTabsToFirstNScriptCharsNextLine = autoRenameTabsLinePositionComboBox.SelectedIndex;
        return base.ApplySettings();
    }

    /// <summary>
    /// Opens HotkeyForm captioned with the label text and seeded with the current pending shortcut.
    /// Only an OK result updates the pending field and the link text; any other result leaves both
    /// unchanged. The dialog is disposed in the finally block whether it succeeds or throws. The
    /// other six LinkClicked handlers follow the same pattern.
    /// </summary>
    private void runStatementAtCursorLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            HotkeyForm form = new HotkeyForm(runStatementAtCursorLabel.Text, runStatementAtCursorShortcut);
            try
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    runStatementAtCursorShortcut = form.ShortCut;
                    runStatementAtCursorLinkLabel.Text = form.ShortCut;
                }
            }
            finally
            {
                if (form != null)
                {
                    form.Dispose();
                }
            }
        }
        catch (System.Exception)
        {
            throw;
        }
    }

    private void runStatementUpToCursorLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            // The caption for the up-to-cursor shortcut comes from the "Only before" check box
            // text, not from a separate label.
            HotkeyForm form = new HotkeyForm(runStatementAtCursorOnlyUpToCursorCheckBox.Text, runStatementUpToCursorShortcut);
            try
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    runStatementUpToCursorShortcut = form.ShortCut;
                    runStatementUpToCursorLinkLabel.Text = form.ShortCut;
                }
            }
            finally
            {
                if (form != null)
                {
                    form.Dispose();
                }
            }
        }
        catch (System.Exception)
        {
            throw;
        }
    }

    private void renameTabLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            HotkeyForm form = new HotkeyForm(renameTabLabel.Text, renameTabShortcut);
            try
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    renameTabShortcut = form.ShortCut;
                    renameTabLinkLabel.Text = form.ShortCut;
                }
            }
            finally
            {
                if (form != null)
                {
                    form.Dispose();
                }
            }
        }
        catch (System.Exception)
        {
            throw;
        }
    }

    private void findTabLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            HotkeyForm form = new HotkeyForm(findTabLabel.Text, findTabShortcut);
            try
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    findTabShortcut = form.ShortCut;
                    findTabLinkLabel.Text = form.ShortCut;
                }
            }
            finally
            {
                if (form != null)
                {
                    form.Dispose();
                }
            }
        }
        catch (System.Exception)
        {
            throw;
        }
    }

    private void sortTabsLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            HotkeyForm form = new HotkeyForm(sortTabsLabel.Text, sortTabsShortcut);
            try
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    sortTabsShortcut = form.ShortCut;
                    sortTabsLinkLabel.Text = form.ShortCut;
                }
            }
            finally
            {
                if (form != null)
                {
                    form.Dispose();
                }
            }
        }
        catch (System.Exception)
        {
            throw;
        }
    }

    private void findInObjectExplorerLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            // The caption for find-in-Object-Explorer comes from the enable check box text.
            HotkeyForm form = new HotkeyForm(enableFindInObjectExplorerCheckBox.Text, findInObjectExplorerShortcut);
            try
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    findInObjectExplorerShortcut = form.ShortCut;
                    findInObjectExplorerLinkLabel.Text = form.ShortCut;
                }
            }
            finally
            {
                if (form != null)
                {
                    form.Dispose();
                }
            }
        }
        catch (System.Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Enables the system-DB-only option only while automatic database switching is checked. The
    /// sender is assumed to be that check box; any other sender makes the cast null and throws.
    /// </summary>
    private void switchDbAutomaticallyCheckBox_CheckedChanged(object sender, System.EventArgs e)
    {
        try
        {
            switchOnSystemDbOnlyCheckBox.Enabled = (sender as System.Windows.Forms.CheckBox).Checked;
        }
        catch (System.Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Moves the selected tab-sort entry one place up, wrapping from the top to the bottom.
    /// </summary>
    private void moveUpButton_Click(object sender, System.EventArgs e)
    {
        try
        {
            MoveSelectedItem(-1);
        }
        catch (System.Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Moves the selected tab-sort entry one place down, wrapping from the bottom to the top.
    /// </summary>
    private void moveDownButton_Click(object sender, System.EventArgs e)
    {
        try
        {
            MoveSelectedItem(1);
        }
        catch (System.Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Moves the selected list item by offset and reselects it, so repeated clicks keep moving the
    /// same entry. The target index wraps around the ends. With no selection it does nothing.
    /// </summary>
    public void MoveSelectedItem(int offset)
    {
        try
        {
            if (tabSortOrderListBox.SelectedItem != null && tabSortOrderListBox.SelectedIndex >= 0)
            {
                // Computed against the count before removal. With [A,B,C], moving C down gives 3,
                // which is >= 3 and wraps to 0, producing [C,A,B]. Moving A up gives -1, which
                // wraps to 2: A is removed from [A,B,C], leaving [B,C], and inserting at 2 appends
                // it to give [B,C,A].
                int newIndex = tabSortOrderListBox.SelectedIndex + offset;
                if (newIndex < 0)
                {
                    newIndex = tabSortOrderListBox.Items.Count - 1;
                }
                else if (newIndex >= tabSortOrderListBox.Items.Count)
                {
                    newIndex = 0;
                }
                object selectedItem = tabSortOrderListBox.SelectedItem;
                tabSortOrderListBox.Items.Remove(selectedItem);
                tabSortOrderListBox.Items.Insert(newIndex, selectedItem);
                // Reselects the moved item because removing it cleared the selection.
                tabSortOrderListBox.SetSelected(newIndex, value: true);
            }
        }
        catch (System.Exception)
        {
            throw;
        }
    }

    private void runStatementAtCursorOnlyUpToCursorCheckBox_CheckedChanged(object sender, System.EventArgs e)
    {
        try
        {
            // Makes the up-to-cursor shortcut link clickable only while "Only before" is checked.
            runStatementUpToCursorLinkLabel.Enabled = (sender as System.Windows.Forms.CheckBox).Checked;
        }
        catch (System.Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Enables the choice panel, and with it every control placed on the panel, plus the max-chars
    /// box, only while auto-rename is checked.
    /// </summary>
    private void autoRenameTabsCheckBox_CheckedChanged(object sender, System.EventArgs e)
    {
        try
        {
            bool isChecked = (sender as System.Windows.Forms.CheckBox).Checked;
            autoRenameTabsChoicePanel.Enabled = isChecked;
            autoRenameTabsMaxCharsNumericUpDown.Enabled = isChecked;
        }
        catch (System.Exception)
        {
            throw;
        }
    }

    private void showObjectDefinitionLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            HotkeyForm form = new HotkeyForm(showObjectDefinitionLabel.Text, showObjectDefinitionShortcut);
            try
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    showObjectDefinitionShortcut = form.ShortCut;
                    showObjectDefinitionLinkLabel.Text = form.ShortCut;
                }
            }
            finally
            {
                if (form != null)
                {
                    form.Dispose();
                }
            }
        }
        catch (System.Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Disposes the designer container when disposing is true, then lets the base class release the
    /// form itself.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates all controls and nests them into the four tab pages and the choice panel. It wires
    /// the Click, CheckedChanged and LinkClicked handlers and sets the numeric ranges and defaults.
    /// Layout and ISupportInitialize are suspended while properties are set and resumed at the end.
    /// The order of the combo box Items lists fixes the meaning of the integer indices that
    /// LoadSettings and ApplySettings store.
    /// </summary>
    private void InitializeComponent()
    {
        try
        {
            enabledCheckBox = new System.Windows.Forms.CheckBox();
            runStatementAtCursorLabel = new System.Windows.Forms.Label();
            runStatementAtCursorLinkLabel = new System.Windows.Forms.LinkLabel();
            showStartTimeLabel = new System.Windows.Forms.Label();
            showStartTimeComboBox = new System.Windows.Forms.ComboBox();
            expandStarSortComboBox = new System.Windows.Forms.ComboBox();
            expandStarSortLabel = new System.Windows.Forms.Label();
            findInObjectExplorerLinkLabel = new System.Windows.Forms.LinkLabel();
            expandStarLabel = new System.Windows.Forms.Label();
            enableExpandStarComboBox = new System.Windows.Forms.ComboBox();
            enableFindInObjectExplorerCheckBox = new System.Windows.Forms.CheckBox();
            runStatementAtCursorOnlyUpToCursorCheckBox = new System.Windows.Forms.CheckBox();
            switchOnSystemDbOnlyCheckBox = new System.Windows.Forms.CheckBox();
            switchDbAutomaticallyCheckBox = new System.Windows.Forms.CheckBox();
            sortTabsLinkLabel = new System.Windows.Forms.LinkLabel();
            sortTabsLabel = new System.Windows.Forms.Label();
            renameTabLinkLabel = new System.Windows.Forms.LinkLabel();
            renameTabLabel = new System.Windows.Forms.Label();
            tabControl = new System.Windows.Forms.TabControl();
            popularSettingsTabPage = new System.Windows.Forms.TabPage();
            checkForOpenTxCheckBox = new System.Windows.Forms.CheckBox();
            ignoreTempTablesCheckBox = new System.Windows.Forms.CheckBox();
            checkForDropTableCheckBox = new System.Windows.Forms.CheckBox();
            harmCheckLabel = new System.Windows.Forms.Label();
            maxLinesNumericUpDown = new System.Windows.Forms.NumericUpDown();
            checkForTruncateCheckBox = new System.Windows.Forms.CheckBox();
            maxLinesLabel = new System.Windows.Forms.Label();
            checkForDeleteNoWhereCheckBox = new System.Windows.Forms.CheckBox();
            checkForUpdateNoWhereCheckBox = new System.Windows.Forms.CheckBox();
            selectedTextOnlyRadioButton = new System.Windows.Forms.RadioButton();
            wholeScriptRadioButton = new System.Windows.Forms.RadioButton();
            expandStarTabPage = new System.Windows.Forms.TabPage();
            includeTableAliasCheckBox = new System.Windows.Forms.CheckBox();
            objectExplorerTabPage = new System.Windows.Forms.TabPage();
            autoRenameTabsMaxCharsNumericUpDown = new System.Windows.Forms.NumericUpDown();
            autoRenameTabsChoicePanel = new System.Windows.Forms.Panel();
            autoRenameTabsLineStartNumericUpDown = new System.Windows.Forms.NumericUpDown();
            autoRenameTabsRegexTextBox = new System.Windows.Forms.TextBox();
            autoRenameTabsLineStartLabel = new System.Windows.Forms.Label();
            autoRenameTabsRegexMaxLinesNumericUpDown = new System.Windows.Forms.NumericUpDown();
            autoRenameTabsLinePositionComboBox = new System.Windows.Forms.ComboBox();
            autoRenameTabsRegexMaxLinesLabel = new System.Windows.Forms.Label();
            autoRenameTabsBeginningOfScriptRadioButton = new System.Windows.Forms.RadioButton();
            autoRenameTabsRegexRadioButton = new System.Windows.Forms.RadioButton();
            tabRenameShowOnlyObjectNameCheckBox = new System.Windows.Forms.CheckBox();
            tabSortOrderLabel = new System.Windows.Forms.Label();
            tabSortOrderListBox = new System.Windows.Forms.ListBox();
            moveDownButton = new System.Windows.Forms.Button();
            moveUpButton = new System.Windows.Forms.Button();
            findTabLabel = new System.Windows.Forms.Label();
            findTabLinkLabel = new System.Windows.Forms.LinkLabel();
            autoRenameTabsCheckBox = new System.Windows.Forms.CheckBox();
            autoRenameTabsMaxCharsLabel = new System.Windows.Forms.Label();
            otherTabPage = new System.Windows.Forms.TabPage();
            showObjectDefinitionLabel = new System.Windows.Forms.Label();
            showObjectDefinitionLinkLabel = new System.Windows.Forms.LinkLabel();
            runStatementAtCursorSelectQueryCheckBox = new System.Windows.Forms.CheckBox();
            runStatementUpToCursorLinkLabel = new System.Windows.Forms.LinkLabel();
            tabControl.SuspendLayout();
            popularSettingsTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)maxLinesNumericUpDown).BeginInit();
            expandStarTabPage.SuspendLayout();
            objectExplorerTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)autoRenameTabsMaxCharsNumericUpDown).BeginInit();
            autoRenameTabsChoicePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)autoRenameTabsLineStartNumericUpDown).BeginInit();
            ((System.ComponentModel.ISupportInitialize)autoRenameTabsRegexMaxLinesNumericUpDown).BeginInit();
            otherTabPage.SuspendLayout();
            SuspendLayout();
            enabledCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            enabledCheckBox.AutoSize = true;
            enabledCheckBox.BackColor = System.Drawing.SystemColors.Control;
            enabledCheckBox.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            enabledCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
            enabledCheckBox.Location = new System.Drawing.Point(75, 76);
            enabledCheckBox.Name = "cbox_enable";
            enabledCheckBox.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            enabledCheckBox.Size = new System.Drawing.Size(63, 23);
            enabledCheckBox.TabIndex = 87;
            enabledCheckBox.Text = "Enable";
            enabledCheckBox.UseVisualStyleBackColor = false;
            runStatementAtCursorLabel.AutoSize = true;
            runStatementAtCursorLabel.Location = new System.Drawing.Point(49, 49);
            runStatementAtCursorLabel.Name = "label3";
            runStatementAtCursorLabel.Size = new System.Drawing.Size(169, 13);
            runStatementAtCursorLabel.TabIndex = 88;
            runStatementAtCursorLabel.Text = "Run statement at cursor shortcut:";
            runStatementAtCursorLinkLabel.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            runStatementAtCursorLinkLabel.AutoSize = true;
            runStatementAtCursorLinkLabel.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            runStatementAtCursorLinkLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            runStatementAtCursorLinkLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 4);
            runStatementAtCursorLinkLabel.LinkColor = System.Drawing.SystemColors.ControlText;
            runStatementAtCursorLinkLabel.Location = new System.Drawing.Point(410, 49);
            runStatementAtCursorLinkLabel.Name = "label1";
            runStatementAtCursorLinkLabel.Size = new System.Drawing.Size(95, 20);
            runStatementAtCursorLinkLabel.TabIndex = 100;
            runStatementAtCursorLinkLabel.TabStop = true;
            runStatementAtCursorLinkLabel.Text = "click to change";
            runStatementAtCursorLinkLabel.UseCompatibleTextRendering = true;
            runStatementAtCursorLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(runStatementAtCursorLinkLabel_LinkClicked);
            showStartTimeLabel.AutoSize = true;
            showStartTimeLabel.Location = new System.Drawing.Point(49, 115);
            showStartTimeLabel.Name = "label37";
            showStartTimeLabel.Size = new System.Drawing.Size(175, 13);
            showStartTimeLabel.TabIndex = 104;
            showStartTimeLabel.Text = "Calculate Script Execute Length: ";
            showStartTimeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            showStartTimeComboBox.FormattingEnabled = true;
            showStartTimeComboBox.Location = new System.Drawing.Point(140, 270);
            showStartTimeComboBox.Name = "comboBox1";
            showStartTimeComboBox.Size = new System.Drawing.Size(203, 21);
            showStartTimeComboBox.TabIndex = 211;
            expandStarSortComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            expandStarSortComboBox.FormattingEnabled = true;
            expandStarSortComboBox.Items.AddRange(new object[2]
            {
                "Sort",
                "Unsorted"
            });
            expandStarSortComboBox.Location = new System.Drawing.Point(382, 81);
            expandStarSortComboBox.Name = "combobox_CheckForDeleteNoWhere";
            expandStarSortComboBox.Size = new System.Drawing.Size(197, 21);
            expandStarSortComboBox.TabIndex = 25;
            expandStarSortLabel.AutoSize = true;
            expandStarSortLabel.Location = new System.Drawing.Point(271, 87);
            expandStarSortLabel.Name = "label2";
            expandStarSortLabel.Size = new System.Drawing.Size(92, 13);
            expandStarSortLabel.TabIndex = 26;
            expandStarSortLabel.Text = "Setting for Expand";
            expandStarSortLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            findInObjectExplorerLinkLabel.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            findInObjectExplorerLinkLabel.AutoSize = true;
            findInObjectExplorerLinkLabel.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            findInObjectExplorerLinkLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            findInObjectExplorerLinkLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 4);
            findInObjectExplorerLinkLabel.LinkColor = System.Drawing.SystemColors.ControlText;
            findInObjectExplorerLinkLabel.Location = new System.Drawing.Point(224, 49);
            findInObjectExplorerLinkLabel.Name = "linkLabel1";
            findInObjectExplorerLinkLabel.Size = new System.Drawing.Size(95, 20);
            findInObjectExplorerLinkLabel.TabIndex = 24;
            findInObjectExplorerLinkLabel.TabStop = true;
            findInObjectExplorerLinkLabel.Text = "click to change";
            findInObjectExplorerLinkLabel.UseCompatibleTextRendering = true;
            findInObjectExplorerLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(findInObjectExplorerLinkLabel_LinkClicked);
            expandStarLabel.AutoSize = true;
            expandStarLabel.Location = new System.Drawing.Point(49, 16);
            expandStarLabel.Name = "label16";
            expandStarLabel.Size = new System.Drawing.Size(147, 13);
            expandStarLabel.TabIndex = 23;
            expandStarLabel.Text = "Auto-expand * (any) options";
            expandStarLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            enableExpandStarComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            enableExpandStarComboBox.FormattingEnabled = true;
            enableExpandStarComboBox.Items.AddRange(new object[3]
            {
                "Never",
                "Prompt on ctrl-shift-space",
                "Method 2 (no ANSI_DEFAULTS)"
            });
            enableExpandStarComboBox.Location = new System.Drawing.Point(382, 263);
            enableExpandStarComboBox.Name = "comboBox_expandStar";
            enableExpandStarComboBox.Size = new System.Drawing.Size(197, 21);
            enableExpandStarComboBox.TabIndex = 161;
            enableFindInObjectExplorerCheckBox.AutoSize = true;
            enableFindInObjectExplorerCheckBox.BackColor = System.Drawing.SystemColors.Control;
            enableFindInObjectExplorerCheckBox.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            enableFindInObjectExplorerCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
            enableFindInObjectExplorerCheckBox.Location = new System.Drawing.Point(40, 49);
            enableFindInObjectExplorerCheckBox.Name = "checkBox_EnableFindInOE";
            enableFindInObjectExplorerCheckBox.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            enableFindInObjectExplorerCheckBox.Size = new System.Drawing.Size(89, 23);
            enableFindInObjectExplorerCheckBox.TabIndex = 405;
            enableFindInObjectExplorerCheckBox.Text = "Enable FOE";
            enableFindInObjectExplorerCheckBox.UseVisualStyleBackColor = false;
            runStatementAtCursorOnlyUpToCursorCheckBox.AutoSize = true;
            runStatementAtCursorOnlyUpToCursorCheckBox.BackColor = System.Drawing.SystemColors.Control;
            runStatementAtCursorOnlyUpToCursorCheckBox.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            runStatementAtCursorOnlyUpToCursorCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
            runStatementAtCursorOnlyUpToCursorCheckBox.Location = new System.Drawing.Point(40, 111);
            runStatementAtCursorOnlyUpToCursorCheckBox.Name = "checkBox_RunSTatementAtCursorOnlyUpToCursor";
            runStatementAtCursorOnlyUpToCursorCheckBox.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            runStatementAtCursorOnlyUpToCursorCheckBox.Size = new System.Drawing.Size(87, 23);
            runStatementAtCursorOnlyUpToCursorCheckBox.TabIndex = 57;
            runStatementAtCursorOnlyUpToCursorCheckBox.Text = "Only before";
            runStatementAtCursorOnlyUpToCursorCheckBox.UseVisualStyleBackColor = false;
            runStatementAtCursorOnlyUpToCursorCheckBox.CheckedChanged += new System.EventHandler(runStatementAtCursorOnlyUpToCursorCheckBox_CheckedChanged);
            switchOnSystemDbOnlyCheckBox.AutoSize = true;
            switchOnSystemDbOnlyCheckBox.BackColor = System.Drawing.SystemColors.Control;
            switchOnSystemDbOnlyCheckBox.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            switchOnSystemDbOnlyCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
            switchOnSystemDbOnlyCheckBox.Location = new System.Drawing.Point(254, 378);
            switchOnSystemDbOnlyCheckBox.Name = "checkBox_SwitchDbOnSystemDbOnly";
            switchOnSystemDbOnlyCheckBox.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            switchOnSystemDbOnlyCheckBox.Size = new System.Drawing.Size(270, 23);
            switchOnSystemDbOnlyCheckBox.TabIndex = 283;
            switchOnSystemDbOnlyCheckBox.Text = "Switch on System DB only, not when on a user one";
            switchOnSystemDbOnlyCheckBox.UseVisualStyleBackColor = false;
            switchDbAutomaticallyCheckBox.AutoSize = true;
            switchDbAutomaticallyCheckBox.BackColor = System.Drawing.SystemColors.Control;
            switchDbAutomaticallyCheckBox.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            switchDbAutomaticallyCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
            switchDbAutomaticallyCheckBox.Location = new System.Drawing.Point(40, 175);
            switchDbAutomaticallyCheckBox.Name = "checkBox_SwitchDbAutomatically";
            switchDbAutomaticallyCheckBox.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            switchDbAutomaticallyCheckBox.Size = new System.Drawing.Size(543, 23);
            switchDbAutomaticallyCheckBox.TabIndex = 239;
            switchDbAutomaticallyCheckBox.Text = "Automatically Switch Database if Editor context query contains the fully qualifi" +
    "ed table and no database was explicitly provided in the query";
            switchDbAutomaticallyCheckBox.UseVisualStyleBackColor = false;
            switchDbAutomaticallyCheckBox.CheckedChanged += new System.EventHandler(switchDbAutomaticallyCheckBox_CheckedChanged);
            sortTabsLinkLabel.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            sortTabsLinkLabel.AutoSize = true;
            sortTabsLinkLabel.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            sortTabsLinkLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            sortTabsLinkLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 4);
            sortTabsLinkLabel.LinkColor = System.Drawing.SystemColors.ControlText;
            sortTabsLinkLabel.Location = new System.Drawing.Point(224, 337);
            sortTabsLinkLabel.Name = "linkLabel_SortTabsShortcut";
            sortTabsLinkLabel.Size = new System.Drawing.Size(95, 20);
            sortTabsLinkLabel.TabIndex = 271;
            sortTabsLinkLabel.TabStop = true;
            sortTabsLinkLabel.Text = "click to change";
            sortTabsLinkLabel.UseCompatibleTextRendering = true;
            sortTabsLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(sortTabsLinkLabel_LinkClicked);
            sortTabsLabel.AutoSize = true;
            sortTabsLabel.Location = new System.Drawing.Point(49, 337);
            sortTabsLabel.Name = "label6";
            sortTabsLabel.Size = new System.Drawing.Size(165, 13);
            sortTabsLabel.TabIndex = 90;
            sortTabsLabel.Text = "Sort the tabs:  shortcut:";
            renameTabLinkLabel.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            renameTabLinkLabel.AutoSize = true;
            renameTabLinkLabel.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            renameTabLinkLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            renameTabLinkLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 4);
            renameTabLinkLabel.LinkColor = System.Drawing.SystemColors.ControlText;
            renameTabLinkLabel.Location = new System.Drawing.Point(224, 49);
            renameTabLinkLabel.Name = "label5";
            renameTabLinkLabel.Size = new System.Drawing.Size(95, 20);
            renameTabLinkLabel.TabIndex = 143;
            renameTabLinkLabel.TabStop = true;
            renameTabLinkLabel.Text = "click to change";
            renameTabLinkLabel.UseCompatibleTextRendering = true;
            renameTabLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(renameTabLinkLabel_LinkClicked);
            renameTabLabel.AutoSize = true;
            renameTabLabel.Location = new System.Drawing.Point(49, 49);
            renameTabLabel.Name = "label32";
            renameTabLabel.Size = new System.Drawing.Size(115, 13);
            renameTabLabel.TabIndex = 199;
            renameTabLabel.Text = "Rename Tab: shortcut:";
            tabControl.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            tabControl.Controls.Add(popularSettingsTabPage);
            tabControl.Controls.Add(expandStarTabPage);
            tabControl.Controls.Add(objectExplorerTabPage);
            tabControl.Controls.Add(otherTabPage);
            tabControl.Location = new System.Drawing.Point(49, 49);
            tabControl.Name = "tabControl1";
            tabControl.SelectedIndex = 0;
            tabControl.Size = new System.Drawing.Size(318, 166);
            tabControl.TabIndex = 200;
            popularSettingsTabPage.BackColor = System.Drawing.SystemColors.Control;
            popularSettingsTabPage.Controls.Add(checkForOpenTxCheckBox);
            popularSettingsTabPage.Controls.Add(ignoreTempTablesCheckBox);
            popularSettingsTabPage.Controls.Add(checkForDropTableCheckBox);
            popularSettingsTabPage.Controls.Add(harmCheckLabel);
            popularSettingsTabPage.Controls.Add(maxLinesNumericUpDown);
            popularSettingsTabPage.Controls.Add(checkForTruncateCheckBox);
            popularSettingsTabPage.Controls.Add(maxLinesLabel);
            popularSettingsTabPage.Controls.Add(checkForDeleteNoWhereCheckBox);
            popularSettingsTabPage.Controls.Add(checkForUpdateNoWhereCheckBox);
            popularSettingsTabPage.Controls.Add(selectedTextOnlyRadioButton);
            popularSettingsTabPage.Controls.Add(wholeScriptRadioButton);
            popularSettingsTabPage.Location = new System.Drawing.Point(4, 39);
            popularSettingsTabPage.Name = "tabPagePopularStuff";
            popularSettingsTabPage.Padding = new System.Windows.Forms.Padding(3);
            popularSettingsTabPage.Size = new System.Drawing.Size(291, 124);
            popularSettingsTabPage.TabIndex = 0;
            popularSettingsTabPage.Text = "Popular Settings";
            checkForOpenTxCheckBox.AutoSize = true;
            checkForOpenTxCheckBox.BackColor = System.Drawing.SystemColors.Control;
            checkForOpenTxCheckBox.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            checkForOpenTxCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
            checkForOpenTxCheckBox.Location = new System.Drawing.Point(40, 568);
            checkForOpenTxCheckBox.Name = "checkBox_CheckForOpenTx";
            checkForOpenTxCheckBox.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            checkForOpenTxCheckBox.Size = new System.Drawing.Size(191, 23);
            checkForOpenTxCheckBox.TabIndex = 481;
            checkForOpenTxCheckBox.Text = "Check for Open Transactions";
            checkForOpenTxCheckBox.UseVisualStyleBackColor = false;
            ignoreTempTablesCheckBox.AutoSize = true;
            ignoreTempTablesCheckBox.BackColor = System.Drawing.SystemColors.Control;
            ignoreTempTablesCheckBox.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            ignoreTempTablesCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
            ignoreTempTablesCheckBox.Location = new System.Drawing.Point(40, 123);
            ignoreTempTablesCheckBox.Name = "checkBox_IgnoreTempTables";
            ignoreTempTablesCheckBox.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            ignoreTempTablesCheckBox.Size = new System.Drawing.Size(258, 23);
            ignoreTempTablesCheckBox.TabIndex = 77;
            ignoreTempTablesCheckBox.Text = "Ignore warning for new #temp objects";
            ignoreTempTablesCheckBox.UseVisualStyleBackColor = false;
            checkForDropTableCheckBox.AutoSize = true;
            checkForDropTableCheckBox.BackColor = System.Drawing.SystemColors.Control;
            checkForDropTableCheckBox.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            checkForDropTableCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
            checkForDropTableCheckBox.Location = new System.Drawing.Point(40, 559);
            checkForDropTableCheckBox.Name = "checkBox_CheckForDropTable";
            checkForDropTableCheckBox.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            checkForDropTableCheckBox.Size = new System.Drawing.Size(324, 23);
            checkForDropTableCheckBox.TabIndex = 376;
            checkForDropTableCheckBox.Text = "Check for Drop Table or Index of Function statements";
            checkForDropTableCheckBox.UseVisualStyleBackColor = false;
            harmCheckLabel.AutoSize = true;
            harmCheckLabel.Location = new System.Drawing.Point(49, 49);
            harmCheckLabel.Name = "label22";
            harmCheckLabel.Size = new System.Drawing.Size(119, 13);
            harmCheckLabel.TabIndex = 211;
            harmCheckLabel.Text = "Disable warning for SQL";
            maxLinesNumericUpDown.Location = new System.Drawing.Point(35, 183);
            maxLinesNumericUpDown.Maximum = new decimal(new int[4]
            {
                500,
                0,
                0,
                0
            });
            maxLinesNumericUpDown.Name = "numericUpDown_thresholdLinesInScript";
            maxLinesNumericUpDown.Size = new System.Drawing.Size(117, 20);
            maxLinesNumericUpDown.TabIndex = 143;
            maxLinesNumericUpDown.Value = new decimal(new int[4]
            {
                50,
                0,
                0,
                0
            });
            checkForTruncateCheckBox.AutoSize = true;
            checkForTruncateCheckBox.BackColor = System.Drawing.SystemColors.Control;
            checkForTruncateCheckBox.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            checkForTruncateCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
            checkForTruncateCheckBox.Location = new System.Drawing.Point(40, 389);
            checkForTruncateCheckBox.Name = "checkBox_CheckForTruncate";
            checkForTruncateCheckBox.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            checkForTruncateCheckBox.Size = new System.Drawing.Size(187, 23);
            checkForTruncateCheckBox.TabIndex = 143;
            checkForTruncateCheckBox.Text = "Check for Truncate Table";
            checkForTruncateCheckBox.UseVisualStyleBackColor = false;
            maxLinesLabel.Location = new System.Drawing.Point(218, 72);
            maxLinesLabel.Name = "label14";
            maxLinesLabel.Size = new System.Drawing.Size(327, 32);
            maxLinesLabel.TabIndex = 131;
            maxLinesLabel.Text = "Exceeds Lines in Script";
            checkForDeleteNoWhereCheckBox.AutoSize = true;
            checkForDeleteNoWhereCheckBox.BackColor = System.Drawing.SystemColors.Control;
            checkForDeleteNoWhereCheckBox.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            checkForDeleteNoWhereCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
            checkForDeleteNoWhereCheckBox.Location = new System.Drawing.Point(40, 210);
            checkForDeleteNoWhereCheckBox.Name = "checkBox_CheckForDeleteNoWhere";
            checkForDeleteNoWhereCheckBox.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            checkForDeleteNoWhereCheckBox.Size = new System.Drawing.Size(135, 23);
            checkForDeleteNoWhereCheckBox.TabIndex = 211;
            checkForDeleteNoWhereCheckBox.Text = "Delete without WHERE";
            checkForDeleteNoWhereCheckBox.UseVisualStyleBackColor = false;
            checkForUpdateNoWhereCheckBox.AutoSize = true;
            checkForUpdateNoWhereCheckBox.BackColor = System.Drawing.SystemColors.Control;
            checkForUpdateNoWhereCheckBox.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            checkForUpdateNoWhereCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
            checkForUpdateNoWhereCheckBox.Location = new System.Drawing.Point(40, 494);
            checkForUpdateNoWhereCheckBox.Name = "checkBox_checkForUpdateNoWhere";
            checkForUpdateNoWhereCheckBox.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            checkForUpdateNoWhereCheckBox.Size = new System.Drawing.Size(254, 23);
            checkForUpdateNoWhereCheckBox.TabIndex = 440;
            checkForUpdateNoWhereCheckBox.Text = "Check for Update without WHERE clause";
            checkForUpdateNoWhereCheckBox.UseVisualStyleBackColor = false;
            selectedTextOnlyRadioButton.AutoSize = true;
            selectedTextOnlyRadioButton.Location = new System.Drawing.Point(50, 52);
            selectedTextOnlyRadioButton.Name = "radioButton1";
            selectedTextOnlyRadioButton.Size = new System.Drawing.Size(176, 23);
            selectedTextOnlyRadioButton.TabIndex = 200;
            selectedTextOnlyRadioButton.TabStop = true;
            selectedTextOnlyRadioButton.Text = "Only when selected text";
            selectedTextOnlyRadioButton.UseVisualStyleBackColor = true;
            wholeScriptRadioButton.AutoSize = true;
            wholeScriptRadioButton.Location = new System.Drawing.Point(50, 76);
            wholeScriptRadioButton.Name = "radioButton2";
            wholeScriptRadioButton.Size = new System.Drawing.Size(177, 23);
            wholeScriptRadioButton.TabIndex = 68;
            wholeScriptRadioButton.TabStop = true;
            wholeScriptRadioButton.Text = "When entire block selected";
            wholeScriptRadioButton.UseVisualStyleBackColor = true;
            expandStarTabPage.BackColor = System.Drawing.SystemColors.Control;
            expandStarTabPage.Controls.Add(includeTableAliasCheckBox);
            expandStarTabPage.Controls.Add(expandStarSortComboBox);
            expandStarTabPage.Controls.Add(expandStarSortLabel);
            expandStarTabPage.Controls.Add(enableFindInObjectExplorerCheckBox);
            expandStarTabPage.Controls.Add(findInObjectExplorerLinkLabel);
            expandStarTabPage.Controls.Add(expandStarLabel);
            expandStarTabPage.Controls.Add(enableExpandStarComboBox);
            expandStarTabPage.Location = new System.Drawing.Point(4, 39);
            expandStarTabPage.Name = "tabPageExpandStart";
            expandStarTabPage.Padding = new System.Windows.Forms.Padding(3);
            expandStarTabPage.Size = new System.Drawing.Size(291, 124);
            expandStarTabPage.TabIndex = 1;
            expandStarTabPage.Text = "Expand Star";
            includeTableAliasCheckBox.AutoSize = true;
            includeTableAliasCheckBox.BackColor = System.Drawing.SystemColors.Control;
            includeTableAliasCheckBox.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            includeTableAliasCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
            includeTableAliasCheckBox.Location = new System.Drawing.Point(40, 99);
            includeTableAliasCheckBox.Name = "checkBox_SelectedQueryQualifyColumsWithTableAliasesOrNames";
            includeTableAliasCheckBox.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            includeTableAliasCheckBox.Size = new System.Drawing.Size(152, 23);
            includeTableAliasCheckBox.TabIndex = 271;
            includeTableAliasCheckBox.Text = "Include Table Alias";
            includeTableAliasCheckBox.UseVisualStyleBackColor = false;
            objectExplorerTabPage.BackColor = System.Drawing.SystemColors.Control;
            objectExplorerTabPage.Controls.Add(autoRenameTabsMaxCharsNumericUpDown);
            objectExplorerTabPage.Controls.Add(autoRenameTabsChoicePanel);
            objectExplorerTabPage.Controls.Add(tabRenameShowOnlyObjectNameCheckBox);
            objectExplorerTabPage.Controls.Add(tabSortOrderLabel);
            objectExplorerTabPage.Controls.Add(tabSortOrderListBox);
            objectExplorerTabPage.Controls.Add(renameTabLabel);
            objectExplorerTabPage.Controls.Add(renameTabLinkLabel);
            objectExplorerTabPage.Controls.Add(moveDownButton);
            objectExplorerTabPage.Controls.Add(moveUpButton);
            objectExplorerTabPage.Controls.Add(findTabLabel);
            objectExplorerTabPage.Controls.Add(findTabLinkLabel);
            objectExplorerTabPage.Controls.Add(sortTabsLabel);
            objectExplorerTabPage.Controls.Add(sortTabsLinkLabel);
            objectExplorerTabPage.Controls.Add(autoRenameTabsCheckBox);
            objectExplorerTabPage.Controls.Add(autoRenameTabsMaxCharsLabel);
            objectExplorerTabPage.Location = new System.Drawing.Point(4, 39);
            objectExplorerTabPage.Name = "tabPageOE";
            objectExplorerTabPage.Padding = new System.Windows.Forms.Padding(3);
            objectExplorerTabPage.Size = new System.Drawing.Size(291, 124);
            objectExplorerTabPage.TabIndex = 2;
            objectExplorerTabPage.Text = "OE";
            autoRenameTabsMaxCharsNumericUpDown.Location = new System.Drawing.Point(381, 226);
            autoRenameTabsMaxCharsNumericUpDown.Maximum = new decimal(new int[4]
            {
                300,
                0,
                0,
                0
            });
            autoRenameTabsMaxCharsNumericUpDown.Minimum = new decimal(new int[4]
            {
                1,
                0,
                0,
                0
            });
            autoRenameTabsMaxCharsNumericUpDown.Name = "numericUpDown_AutoRenameTabsToFirstNChars";
            autoRenameTabsMaxCharsNumericUpDown.Size = new System.Drawing.Size(198, 20);
            autoRenameTabsMaxCharsNumericUpDown.TabIndex = 257;
            autoRenameTabsMaxCharsNumericUpDown.Value = new decimal(new int[4]
            {
                75,
                0,
                0,
                0
            });
            autoRenameTabsChoicePanel.Controls.Add(autoRenameTabsLineStartNumericUpDown);
            autoRenameTabsChoicePanel.Controls.Add(autoRenameTabsRegexTextBox);
            autoRenameTabsChoicePanel.Controls.Add(autoRenameTabsLineStartLabel);
            autoRenameTabsChoicePanel.Controls.Add(autoRenameTabsRegexMaxLinesNumericUpDown);
            autoRenameTabsChoicePanel.Controls.Add(autoRenameTabsLinePositionComboBox);
            autoRenameTabsChoicePanel.Controls.Add(autoRenameTabsRegexMaxLinesLabel);
            autoRenameTabsChoicePanel.Controls.Add(autoRenameTabsBeginningOfScriptRadioButton);
            autoRenameTabsChoicePanel.Controls.Add(autoRenameTabsRegexRadioButton);
            autoRenameTabsChoicePanel.Location = new System.Drawing.Point(0, 16);
            autoRenameTabsChoicePanel.Name = "panel1";
            autoRenameTabsChoicePanel.Size = new System.Drawing.Size(280, 59);
            autoRenameTabsChoicePanel.TabIndex = 99;
            autoRenameTabsLineStartNumericUpDown.Location = new System.Drawing.Point(378, 4);
            autoRenameTabsLineStartNumericUpDown.Maximum = new decimal(new int[4]
            {
                300,
                0,
                0,
                0
            });
            autoRenameTabsLineStartNumericUpDown.Minimum = new decimal(new int[4]
            {
                1,
                0,
                0,
                0
            });
            autoRenameTabsLineStartNumericUpDown.Name = "numericUpDown_AutoRenameTabsToFirstNScriptCharsLines";
            autoRenameTabsLineStartNumericUpDown.Size = new System.Drawing.Size(161, 20);
            autoRenameTabsLineStartNumericUpDown.TabIndex = 267;
            autoRenameTabsLineStartNumericUpDown.Value = new decimal(new int[4]
            {
                1,
                0,
                0,
                0
            });
            autoRenameTabsRegexTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            autoRenameTabsRegexTextBox.Location = new System.Drawing.Point(553, 47);
            autoRenameTabsRegexTextBox.Name = "textBox_AutoRenameTabsRegex";
            autoRenameTabsRegexTextBox.Size = new System.Drawing.Size(376, 20);
            autoRenameTabsRegexTextBox.TabIndex = 212;
            autoRenameTabsLineStartLabel.AutoSize = true;
            autoRenameTabsLineStartLabel.Location = new System.Drawing.Point(195, 6);
            autoRenameTabsLineStartLabel.Name = "label27";
            autoRenameTabsLineStartLabel.Size = new System.Drawing.Size(452, 13);
            autoRenameTabsLineStartLabel.TabIndex = 170;
            autoRenameTabsLineStartLabel.Text = "Lines into script (where new comments, SET NOCOUNT ON etc.; or new CTEs added)";
            autoRenameTabsRegexMaxLinesNumericUpDown.Location = new System.Drawing.Point(132, 47);
            autoRenameTabsRegexMaxLinesNumericUpDown.Maximum = new decimal(new int[4]
            {
                300,
                0,
                0,
                0
            });
            autoRenameTabsRegexMaxLinesNumericUpDown.Minimum = new decimal(new int[4]
            {
                1,
                0,
                0,
                0
            });
            autoRenameTabsRegexMaxLinesNumericUpDown.Name = "numericUpDown_AutoRenameTabsRegexMaxLines";
            autoRenameTabsRegexMaxLinesNumericUpDown.Size = new System.Drawing.Size(189, 20);
            autoRenameTabsRegexMaxLinesNumericUpDown.TabIndex = 273;
            autoRenameTabsRegexMaxLinesNumericUpDown.Value = new decimal(new int[4]
            {
                1,
                0,
                0,
                0
            });
            autoRenameTabsLinePositionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            autoRenameTabsLinePositionComboBox.FormattingEnabled = true;
            autoRenameTabsLinePositionComboBox.Items.AddRange(new object[2]
            {
                "On Subsequent Line(s)",
                "On Same Line"
            });
            autoRenameTabsLinePositionComboBox.Location = new System.Drawing.Point(553, 3);
            autoRenameTabsLinePositionComboBox.Name = "comboBox_AutoRenameTabsToFirstNScriptCharsMaxLines";
            autoRenameTabsLinePositionComboBox.Size = new System.Drawing.Size(263, 21);
            autoRenameTabsLinePositionComboBox.TabIndex = 170;
            autoRenameTabsRegexMaxLinesLabel.AutoSize = true;
            autoRenameTabsRegexMaxLinesLabel.Location = new System.Drawing.Point(323, 50);
            autoRenameTabsRegexMaxLinesLabel.Name = "label25";
            autoRenameTabsRegexMaxLinesLabel.Size = new System.Drawing.Size(225, 13);
            autoRenameTabsRegexMaxLinesLabel.TabIndex = 330;
            autoRenameTabsRegexMaxLinesLabel.Text = " range of lines to detect the regex pattern";
            autoRenameTabsBeginningOfScriptRadioButton.AutoSize = true;
            autoRenameTabsBeginningOfScriptRadioButton.Location = new System.Drawing.Point(4, 3);
            autoRenameTabsBeginningOfScriptRadioButton.Name = "radioButton_AutoRenameTabsChoiceBeginningOfScript";
            autoRenameTabsBeginningOfScriptRadioButton.Size = new System.Drawing.Size(190, 17);
            autoRenameTabsBeginningOfScriptRadioButton.TabIndex = 96;
            autoRenameTabsBeginningOfScriptRadioButton.TabStop = true;
            autoRenameTabsBeginningOfScriptRadioButton.Text = "Beginning Of Query/Script Detection";
            autoRenameTabsBeginningOfScriptRadioButton.UseVisualStyleBackColor = true;
            autoRenameTabsRegexRadioButton.AutoSize = true;
            autoRenameTabsRegexRadioButton.Location = new System.Drawing.Point(4, 26);
            autoRenameTabsRegexRadioButton.Name = "radioButton_AutoRenameTabsChoiceRegEx";
            autoRenameTabsRegexRadioButton.Size = new System.Drawing.Size(181, 17);
            autoRenameTabsRegexRadioButton.TabIndex = 329;
            autoRenameTabsRegexRadioButton.TabStop = true;
            autoRenameTabsRegexRadioButton.Text = "RegEx pattern detection in script";
            autoRenameTabsRegexRadioButton.UseVisualStyleBackColor = true;
            tabRenameShowOnlyObjectNameCheckBox.AutoSize = true;
            tabRenameShowOnlyObjectNameCheckBox.BackColor = System.Drawing.SystemColors.Control;
            tabRenameShowOnlyObjectNameCheckBox.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            tabRenameShowOnlyObjectNameCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
            tabRenameShowOnlyObjectNameCheckBox.Location = new System.Drawing.Point(40, 489);
            tabRenameShowOnlyObjectNameCheckBox.Name = "checkBox_TabRenameShowOnlyObjectName";
            tabRenameShowOnlyObjectNameCheckBox.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            tabRenameShowOnlyObjectNameCheckBox.Size = new System.Drawing.Size(542, 23);
            tabRenameShowOnlyObjectNameCheckBox.TabIndex = 328;
            tabRenameShowOnlyObjectNameCheckBox.Text = "Rename tab: If fully-qualified db_name.schema_name.table_name, show only uniquif" +
    "ier after last \".\"";
            tabRenameShowOnlyObjectNameCheckBox.UseVisualStyleBackColor = false;
            tabSortOrderLabel.AutoSize = true;
            tabSortOrderLabel.Location = new System.Drawing.Point(49, 515);
            tabSortOrderLabel.Name = "label45";
            tabSortOrderLabel.Size = new System.Drawing.Size(299, 13);
            tabSortOrderLabel.TabIndex = 339;
            tabSortOrderLabel.Text = "Hot key precedence listbox: (blocks unexpected overlaps)";
            tabSortOrderListBox.FormattingEnabled = true;
            tabSortOrderListBox.Location = new System.Drawing.Point(253, 425);
            tabSortOrderListBox.Name = "listBox1";
            tabSortOrderListBox.Size = new System.Drawing.Size(161, 147);
            tabSortOrderListBox.TabIndex = 232;
            moveDownButton.Location = new System.Drawing.Point(473, 422);
            moveDownButton.Name = "button_moveDown";
            moveDownButton.Size = new System.Drawing.Size(130, 30);
            moveDownButton.TabIndex = 343;
            moveDownButton.Text = "Move Selected Down";
            moveDownButton.UseVisualStyleBackColor = true;
            moveDownButton.Click += new System.EventHandler(moveDownButton_Click);
            moveUpButton.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            moveUpButton.Location = new System.Drawing.Point(473, 253);
            moveUpButton.Name = "button_moveUp";
            moveUpButton.Size = new System.Drawing.Size(130, 30);
            moveUpButton.TabIndex = 412;
            moveUpButton.Text = "Move Selected Up";
            moveUpButton.UseVisualStyleBackColor = true;
            moveUpButton.Click += new System.EventHandler(moveUpButton_Click);
            findTabLabel.AutoSize = true;
            findTabLabel.Location = new System.Drawing.Point(49, 29);
            findTabLabel.Name = "label32";
            findTabLabel.Size = new System.Drawing.Size(164, 13);
            findTabLabel.TabIndex = 255;
            findTabLabel.Text = "FindInOE shortcut (not editable):";
            findTabLinkLabel.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            findTabLinkLabel.AutoSize = true;
            findTabLinkLabel.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            findTabLinkLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            findTabLinkLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 4);
            findTabLinkLabel.LinkColor = System.Drawing.SystemColors.ControlText;
            findTabLinkLabel.Location = new System.Drawing.Point(224, 30);
            findTabLinkLabel.Name = "linkLinkFindInOE";
            findTabLinkLabel.Size = new System.Drawing.Size(95, 20);
            findTabLinkLabel.TabIndex = 53;
            findTabLinkLabel.TabStop = true;
            findTabLinkLabel.Text = "click to change";
            findTabLinkLabel.UseCompatibleTextRendering = true;
            findTabLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(findTabLinkLabel_LinkClicked);
            autoRenameTabsCheckBox.AutoSize = true;
            autoRenameTabsCheckBox.BackColor = System.Drawing.SystemColors.Control;
            autoRenameTabsCheckBox.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            autoRenameTabsCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
            autoRenameTabsCheckBox.Location = new System.Drawing.Point(40, 227);
            autoRenameTabsCheckBox.Name = "checkBox_AutoRenameTab";
            autoRenameTabsCheckBox.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            autoRenameTabsCheckBox.Size = new System.Drawing.Size(81, 23);
            autoRenameTabsCheckBox.TabIndex = 110;
            autoRenameTabsCheckBox.Text = "Truncate";
            autoRenameTabsCheckBox.UseVisualStyleBackColor = false;
            autoRenameTabsCheckBox.CheckedChanged += new System.EventHandler(autoRenameTabsCheckBox_CheckedChanged);
            autoRenameTabsMaxCharsLabel.AutoSize = true;
            autoRenameTabsMaxCharsLabel.Location = new System.Drawing.Point(408, 229);
            autoRenameTabsMaxCharsLabel.Name = "label22";
            autoRenameTabsMaxCharsLabel.Size = new System.Drawing.Size(562, 13);
            autoRenameTabsMaxCharsLabel.TabIndex = 340;
            autoRenameTabsMaxCharsLabel.Text = "to this many chars. Ignore line if line empty, or line begins with -- or /* and " +
    "0 for choice above is selected.";
            otherTabPage.BackColor = System.Drawing.SystemColors.Control;
            otherTabPage.Controls.Add(showObjectDefinitionLabel);
            otherTabPage.Controls.Add(showObjectDefinitionLinkLabel);
            otherTabPage.Controls.Add(runStatementAtCursorSelectQueryCheckBox);
            otherTabPage.Controls.Add(runStatementUpToCursorLinkLabel);
            otherTabPage.Controls.Add(switchDbAutomaticallyCheckBox);
            otherTabPage.Controls.Add(runStatementAtCursorLabel);
            otherTabPage.Controls.Add(runStatementAtCursorLinkLabel);
            otherTabPage.Controls.Add(switchOnSystemDbOnlyCheckBox);
            otherTabPage.Controls.Add(showStartTimeComboBox);
            otherTabPage.Controls.Add(runStatementAtCursorOnlyUpToCursorCheckBox);
            otherTabPage.Controls.Add(showStartTimeLabel);
            otherTabPage.Location = new System.Drawing.Point(4, 39);
            otherTabPage.Name = "tabPageTabs";
            otherTabPage.Padding = new System.Windows.Forms.Padding(3);
            otherTabPage.Size = new System.Drawing.Size(291, 124);
            otherTabPage.TabIndex = 3;
            otherTabPage.Text = "Other";
            showObjectDefinitionLabel.AutoSize = true;
            showObjectDefinitionLabel.Location = new System.Drawing.Point(49, 385);
            showObjectDefinitionLabel.Name = "label4";
            showObjectDefinitionLabel.Size = new System.Drawing.Size(137, 13);
            showObjectDefinitionLabel.TabIndex = 23;
            showObjectDefinitionLabel.Text = "Show Object Definition:";
            showObjectDefinitionLinkLabel.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            showObjectDefinitionLinkLabel.AutoSize = true;
            showObjectDefinitionLinkLabel.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            showObjectDefinitionLinkLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            showObjectDefinitionLinkLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 4);
            showObjectDefinitionLinkLabel.LinkColor = System.Drawing.SystemColors.ControlText;
            showObjectDefinitionLinkLabel.Location = new System.Drawing.Point(410, 385);
            showObjectDefinitionLinkLabel.Name = "linkLabel_ShowDefinitionShortcut";
            showObjectDefinitionLinkLabel.Size = new System.Drawing.Size(95, 20);
            showObjectDefinitionLinkLabel.TabIndex = 161;
            showObjectDefinitionLinkLabel.TabStop = true;
            showObjectDefinitionLinkLabel.Text = "click to change";
            showObjectDefinitionLinkLabel.UseCompatibleTextRendering = true;
            showObjectDefinitionLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(showObjectDefinitionLinkLabel_LinkClicked);
            runStatementAtCursorSelectQueryCheckBox.AutoSize = true;
            runStatementAtCursorSelectQueryCheckBox.BackColor = System.Drawing.SystemColors.Control;
            runStatementAtCursorSelectQueryCheckBox.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            runStatementAtCursorSelectQueryCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
            runStatementAtCursorSelectQueryCheckBox.Location = new System.Drawing.Point(40, 260);
            runStatementAtCursorSelectQueryCheckBox.Name = "checkBox_RunSTatementAtCursorSelectQuery";
            runStatementAtCursorSelectQueryCheckBox.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            runStatementAtCursorSelectQueryCheckBox.Size = new System.Drawing.Size(578, 23);
            runStatementAtCursorSelectQueryCheckBox.TabIndex = 405;
            runStatementAtCursorSelectQueryCheckBox.Text = "Run Statement At Cursor:  Select Query Block between GO's or When Executing Select" +
    " with no query executing";
            runStatementAtCursorSelectQueryCheckBox.UseVisualStyleBackColor = false;
            runStatementUpToCursorLinkLabel.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            runStatementUpToCursorLinkLabel.AutoSize = true;
            runStatementUpToCursorLinkLabel.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            runStatementUpToCursorLinkLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            runStatementUpToCursorLinkLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 4);
            runStatementUpToCursorLinkLabel.LinkColor = System.Drawing.SystemColors.ControlText;
            runStatementUpToCursorLinkLabel.Location = new System.Drawing.Point(410, 185);
            runStatementUpToCursorLinkLabel.Name = "linkLabel_UpToCursorShortcut";
            runStatementUpToCursorLinkLabel.Size = new System.Drawing.Size(95, 20);
            runStatementUpToCursorLinkLabel.TabIndex = 233;
            runStatementUpToCursorLinkLabel.TabStop = true;
            runStatementUpToCursorLinkLabel.Text = "click to change";
            runStatementUpToCursorLinkLabel.UseCompatibleTextRendering = true;
            runStatementUpToCursorLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(runStatementUpToCursorLinkLabel_LinkClicked);
            AutoScaleDimensions = new System.Drawing.SizeF(7f, 13f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(104, 105);
            base.Controls.Add(tabControl);
            base.Controls.Add(enabledCheckBox);
            base.Name = "EdPlusOptionsPage";
            Text = "SSMS Plus";
            base.Controls.SetChildIndex(enabledCheckBox, 0);
            base.Controls.SetChildIndex(tabControl, 0);
            tabControl.ResumeLayout(false);
            popularSettingsTabPage.ResumeLayout(false);
            popularSettingsTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)maxLinesNumericUpDown).EndInit();
            expandStarTabPage.ResumeLayout(false);
            expandStarTabPage.PerformLayout();
            objectExplorerTabPage.ResumeLayout(false);
            objectExplorerTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)autoRenameTabsMaxCharsNumericUpDown).EndInit();
            autoRenameTabsChoicePanel.ResumeLayout(false);
            autoRenameTabsChoicePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)autoRenameTabsLineStartNumericUpDown).EndInit();
            ((System.ComponentModel.ISupportInitialize)autoRenameTabsRegexMaxLinesNumericUpDown).EndInit();
            otherTabPage.ResumeLayout(false);
            otherTabPage.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
        catch (System.Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// List entry pairing a persisted key with its display text. The list box shows the result of
    /// ToString, so each row displays Label, while ApplySettings saves Key.
    /// </summary>
    private class TabSortItem
    {
        /// <summary>
        /// Text shown in the list box, such as "Index Tuning".
        /// </summary>
        public string Label;

        /// <summary>
        /// Short code written to TabSortingOrder and matched when loading: "PP", "PU" or "ITP".
        /// </summary>
        public string Key;

        /// <summary>
        /// ListBox renders items through ToString, so returning Label makes the list show the
        /// readable name instead of the type name.
        /// </summary>
        public override string ToString()
        {
            return Label;
        }
    }
}
