using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

sealed partial class FolderPickerForm : Form {
    bool selectVersionMode;

    List<StatementBatch> selectedItems;

    IContainer components;

    Panel customSettingsPanel;

    TextBox argumentsTextBox;

    TextBox statementTextBox;

    Label infoLabel;

    CheckBox saveSettingsCheckBox;

    Panel pathPanel;

    Button browseButton;

    TextBox pathTextBox;

    Panel selectVersionPanel;

    Button updateButton;

    RadioButton customSettingsRadioButton;

    RadioButton selectedSsmsRadioButton;

    Label sqlLabel;

    TextBox versionTextBox;

    Panel colorPanel;

    Button searchButton;

    RadioButton allRadioButton;

    RadioButton settingsRadioButton;

    CheckBox setAllCheckBox;

    Label detectedLabel;

    Label versionListLabel;

    CheckedListBox versionsListBox;

    void InitializeState() {

        selectedItems = [];
        if (selectVersionMode) {
            b();
            setAllCheckBox.Checked = true;
        } else {
            UpdateStatement();
            pathPanel.Enabled = false;
        }

        customSettingsPanel.Visible = !selectVersionMode;
        customSettingsRadioButton.Checked = selectVersionMode;
        selectVersionPanel.Visible = selectVersionMode;
        FocusInput(selectVersionMode);
    }

    void VersionTextBox_Leave(object sender, EventArgs e) {
        if (sender is not TextBox str) {
            return;
        }

        if (!ulong.TryParse(str.Text, out _)) {
            str.Text = "0";
        }
    }

    void Form_KeyDown(object sender, KeyEventArgs e) {
        if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return) {
            Confirm();
        }
    }

    void Confirm() {

        if (customSettingsRadioButton.Checked || settingsRadioButton.Checked) {
            if (Directory.Exists(GetPath()) == false) {
                MessageBox.Show(
                    this,
                    "Please specify folder, where SSMSTools settings are stored.",
                    "Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand
                );
                return;
            }
        }

        if (selectVersionMode) {
            if (versionsListBox.CheckedItems.Count == 0) {
                MessageBox.Show("You should select at least one SSMS version.");
                return;
            }
        }

        foreach (object item in versionsListBox.CheckedItems) {
            selectedItems.Add(item as StatementBatch);
        }

        DialogResult = DialogResult.OK;
        Close();
    }

    public bool GetIncludeSubfolders() => saveSettingsCheckBox.Checked;

    public string GetNotes() {
        if (selectVersionMode) {
            return "";
        }

        return argumentsTextBox.Text;
    }

    public ulong GetPrefixNumber() => Convert.ToUInt64(versionTextBox.Text);

    public string GetPath() => pathTextBox.Text;

    public int GetSelectedMode() {
        if (selectedSsmsRadioButton.Checked) {
            return 2;
        }

        if (allRadioButton.Checked || customSettingsRadioButton.Checked) {
            return 1;
        }

        if (!settingsRadioButton.Checked) {
            return 0;
        }

        return 4;
    }

    public List<StatementBatch> GetSelectedItems() => selectedItems;

    void BrowseButton_Click(object sender, EventArgs e) {
        using FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog {
            ShowNewFolderButton = true
        };
        folderBrowserDialog.Description = "Select the folder with your SSMSTools settings.";
        if (folderBrowserDialog.ShowDialog() == DialogResult.OK) {
            pathTextBox.Text = folderBrowserDialog.SelectedPath;
            updateButton.Enabled = true;
        }
    }

    void CustomSettingsRadioButton_CheckedChanged(object sender, EventArgs e) {
        if (sender is not RadioButton radioButton) {
            return;
        }

        var flag = radioButton.Checked;
        pathPanel.Enabled = flag;
        FocusInput(flag);
    }

    void SettingsRadioButton_CheckedChanged(object sender, EventArgs e) {
        if (sender is not RadioButton radioButton) {
            return;
        }

        var flag = radioButton.Checked;
        pathPanel.Enabled = flag;
        FocusInput(flag);
    }

    void FocusInput(bool browse) {
        if (browse) {
            browseButton.Focus();
        } else {
            argumentsTextBox.Focus();
        }
    }

    void SetAllCheckBox_CheckedChanged(object sender, EventArgs e) {
        if (sender is not CheckBox checkBox) {
            return;
        }

        var @checked = checkBox.Checked;
        int count = versionsListBox.Items.Count;
        for (var index = 0; index < count; index++) {
            versionsListBox.SetItemChecked(index, @checked);
        }
    }

    void UpdateButton_Click(object sender, EventArgs e) {
        Confirm();
    }

    void ArgumentsTextBox_TextChanged(object sender, EventArgs e) {
        UpdateStatement();
    }

    void UpdateStatement() {
        statementTextBox.Text =
            "Update following "
            + versionTextBox.Text
            + " version(s):\n"
            + argumentsTextBox.Text;
    }

    void VersionTextBox_TextChanged(object sender, EventArgs e) {
        UpdateStatement();
    }

    void SearchButton_Click(object sender, EventArgs e) {
        using InsertStatementsOptionsForm optionsForm = new InsertStatementsOptionsForm();
        optionsForm.ShowDialog();
    }

    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        customSettingsPanel = new System.Windows.Forms.Panel();
        argumentsTextBox = new System.Windows.Forms.TextBox();
        statementTextBox = new System.Windows.Forms.TextBox();
        infoLabel = new System.Windows.Forms.Label();
        saveSettingsCheckBox = new System.Windows.Forms.CheckBox();
        pathPanel = new System.Windows.Forms.Panel();
        browseButton = new System.Windows.Forms.Button();
        pathTextBox = new System.Windows.Forms.TextBox();
        selectVersionPanel = new System.Windows.Forms.Panel();
        setAllCheckBox = new System.Windows.Forms.CheckBox();
        detectedLabel = new System.Windows.Forms.Label();
        versionListLabel = new System.Windows.Forms.Label();
        versionsListBox = new System.Windows.Forms.CheckedListBox();
        updateButton = new System.Windows.Forms.Button();
        customSettingsRadioButton = new System.Windows.Forms.RadioButton();
        selectedSsmsRadioButton = new System.Windows.Forms.RadioButton();
        sqlLabel = new System.Windows.Forms.Label();
        versionTextBox = new System.Windows.Forms.TextBox();
        colorPanel = new System.Windows.Forms.Panel();
        searchButton = new System.Windows.Forms.Button();
        allRadioButton = new System.Windows.Forms.RadioButton();
        settingsRadioButton = new System.Windows.Forms.RadioButton();
        customSettingsPanel.SuspendLayout();
        pathPanel.SuspendLayout();
        selectVersionPanel.SuspendLayout();
        SuspendLayout();
        customSettingsPanel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        customSettingsPanel.Controls.Add(argumentsTextBox);
        customSettingsPanel.Controls.Add(statementTextBox);
        customSettingsPanel.Controls.Add(infoLabel);
        customSettingsPanel.Controls.Add(saveSettingsCheckBox);
        customSettingsPanel.Location = new System.Drawing.Point(49, 46);
        customSettingsPanel.Margin = new System.Windows.Forms.Padding(4);
        customSettingsPanel.Name = "panel2";
        customSettingsPanel.Size = new System.Drawing.Size(385, 164);
        customSettingsPanel.TabIndex = 89;
        argumentsTextBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        argumentsTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        argumentsTextBox.Font = new System.Drawing.Font("Consolas", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        argumentsTextBox.Location = new System.Drawing.Point(0, 16);
        argumentsTextBox.Margin = new System.Windows.Forms.Padding(17, 4, 17, 4);
        argumentsTextBox.Multiline = true;
        argumentsTextBox.Name = "textBoxMSBuildArguments";
        argumentsTextBox.Size = new System.Drawing.Size(385, 100);
        argumentsTextBox.TabIndex = 1;
        argumentsTextBox.TextChanged += new System.EventHandler(ArgumentsTextBox_TextChanged);
        statementTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        statementTextBox.BackColor = System.Drawing.Color.Gainsboro;
        statementTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        statementTextBox.Font = new System.Drawing.Font("Consolas", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        statementTextBox.Location = new System.Drawing.Point(0, 123);
        statementTextBox.Margin = new System.Windows.Forms.Padding(17, 4, 17, 4);
        statementTextBox.Multiline = true;
        statementTextBox.Name = "textBoxStatement";
        statementTextBox.ReadOnly = true;
        statementTextBox.Size = new System.Drawing.Size(385, 41);
        statementTextBox.TabIndex = 4;
        infoLabel.AutoSize = true;
        infoLabel.BackColor = System.Drawing.SystemColors.Control;
        infoLabel.ForeColor = System.Drawing.SystemColors.ControlText;
        infoLabel.Location = new System.Drawing.Point(383, 0);
        infoLabel.Name = "Label6";
        infoLabel.Size = new System.Drawing.Size(0, 15);
        infoLabel.TabIndex = 1;
        infoLabel.Text = "";
        saveSettingsCheckBox.AutoSize = true;
        saveSettingsCheckBox.Location = new System.Drawing.Point(433, 1);
        saveSettingsCheckBox.Name = "checkbox_SaveSettings";
        saveSettingsCheckBox.Size = new System.Drawing.Size(22, 21);
        saveSettingsCheckBox.TabIndex = 17;
        saveSettingsCheckBox.Text = "Save Update Settings";
        saveSettingsCheckBox.UseVisualStyleBackColor = true;
        pathPanel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        pathPanel.Controls.Add(browseButton);
        pathPanel.Controls.Add(pathTextBox);
        pathPanel.Location = new System.Drawing.Point(49, 260);
        pathPanel.Margin = new System.Windows.Forms.Padding(4);
        pathPanel.Name = "flowLayoutPanel1";
        pathPanel.Size = new System.Drawing.Size(385, 19);
        pathPanel.TabIndex = 65;
        browseButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
        browseButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        browseButton.FlatAppearance.BorderSize = 0;
        browseButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
        browseButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
        browseButton.Font = new System.Drawing.Font("Arial", 6f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        browseButton.Location = new System.Drawing.Point(295, 1);
        browseButton.Margin = new System.Windows.Forms.Padding(4);
        browseButton.Name = "buttonMSBuildBrowse";
        browseButton.Size = new System.Drawing.Size(86, 15);
        browseButton.TabIndex = 38;
        browseButton.Text = "B&rowse...";
        browseButton.UseVisualStyleBackColor = true;
        browseButton.Click += new System.EventHandler(BrowseButton_Click);
        pathTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        pathTextBox.BackColor = System.Drawing.SystemColors.Window;
        pathTextBox.Location = new System.Drawing.Point(4, 4);
        pathTextBox.Margin = new System.Windows.Forms.Padding(17, 4, 17, 4);
        pathTextBox.Name = "tb_pathSsmst";
        pathTextBox.Size = new System.Drawing.Size(288, 23);
        pathTextBox.TabIndex = 46;
        selectVersionPanel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        selectVersionPanel.Controls.Add(setAllCheckBox);
        selectVersionPanel.Controls.Add(detectedLabel);
        selectVersionPanel.Controls.Add(versionListLabel);
        selectVersionPanel.Controls.Add(versionsListBox);
        selectVersionPanel.Location = new System.Drawing.Point(49, 46);
        selectVersionPanel.Margin = new System.Windows.Forms.Padding(4);
        selectVersionPanel.Name = "panelSelectVersion";
        selectVersionPanel.Size = new System.Drawing.Size(385, 164);
        selectVersionPanel.TabIndex = 43;
        setAllCheckBox.AutoSize = true;
        setAllCheckBox.BackColor = System.Drawing.Color.White;
        setAllCheckBox.FlatAppearance.BorderColor = System.Drawing.Color.Black;
        setAllCheckBox.Location = new System.Drawing.Point(4, 94);
        setAllCheckBox.Margin = new System.Windows.Forms.Padding(17, 4, 17, 4);
        setAllCheckBox.Name = "checkBoxSetAll";
        setAllCheckBox.Size = new System.Drawing.Size(15, 49);
        setAllCheckBox.TabIndex = 4;
        setAllCheckBox.UseVisualStyleBackColor = false;
        setAllCheckBox.CheckedChanged += new System.EventHandler(SetAllCheckBox_CheckedChanged);
        detectedLabel.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        detectedLabel.BackColor = System.Drawing.Color.White;
        detectedLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        detectedLabel.Location = new System.Drawing.Point(0, 46);
        detectedLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        detectedLabel.Name = "SsmsDetectedLabel";
        detectedLabel.Padding = new System.Windows.Forms.Padding(35, 0, 0, 0);
        detectedLabel.Size = new System.Drawing.Size(385, 32);
        detectedLabel.TabIndex = 1;
        detectedLabel.Text = "SsmsDetectedLabel";
        detectedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        versionListLabel.AutoSize = true;
        versionListLabel.BackColor = System.Drawing.SystemColors.Control;
        versionListLabel.ForeColor = System.Drawing.SystemColors.ControlText;
        versionListLabel.Location = new System.Drawing.Point(383, 0);
        versionListLabel.Name = "Label5";
        versionListLabel.Size = new System.Drawing.Size(69, 15);
        versionListLabel.TabIndex = 49;
        versionListLabel.Text = "Version list";
        versionsListBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        versionsListBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        versionsListBox.CheckOnClick = true;
        versionsListBox.FormattingEnabled = true;
        versionsListBox.IntegralHeight = false;
        versionsListBox.Location = new System.Drawing.Point(0, 21);
        versionsListBox.Margin = new System.Windows.Forms.Padding(17, 4, 17, 4);
        versionsListBox.Name = "_listBoxSsmsVersions";
        versionsListBox.Size = new System.Drawing.Size(385, 142);
        versionsListBox.TabIndex = 4;
        versionsListBox.ThreeDCheckBoxes = true;
        updateButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        updateButton.BackColor = System.Drawing.SystemColors.Control;
        updateButton.Font = new System.Drawing.Font("Arial", 6f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        updateButton.ForeColor = System.Drawing.SystemColors.ControlText;
        updateButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        updateButton.Location = new System.Drawing.Point(283, 114);
        updateButton.Margin = new System.Windows.Forms.Padding(4);
        updateButton.Name = "_btnUpdate";
        updateButton.Size = new System.Drawing.Size(151, 27);
        updateButton.TabIndex = 54;
        updateButton.Text = "U&pdate";
        updateButton.UseVisualStyleBackColor = false;
        updateButton.Click += new System.EventHandler(UpdateButton_Click);
        customSettingsRadioButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        customSettingsRadioButton.AutoSize = true;
        customSettingsRadioButton.Location = new System.Drawing.Point(49, 214);
        customSettingsRadioButton.Margin = new System.Windows.Forms.Padding(17, 4, 17, 4);
        customSettingsRadioButton.Name = "radioButtonCustomSettings";
        customSettingsRadioButton.Size = new System.Drawing.Size(127, 19);
        customSettingsRadioButton.TabIndex = 22;
        customSettingsRadioButton.Text = "Custom Settings";
        customSettingsRadioButton.UseVisualStyleBackColor = true;
        customSettingsRadioButton.CheckedChanged += new System.EventHandler(CustomSettingsRadioButton_CheckedChanged);
        selectedSsmsRadioButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        selectedSsmsRadioButton.AutoSize = true;
        selectedSsmsRadioButton.Checked = true;
        selectedSsmsRadioButton.Location = new System.Drawing.Point(49, 215);
        selectedSsmsRadioButton.Margin = new System.Windows.Forms.Padding(17, 4, 17, 4);
        selectedSsmsRadioButton.Name = "_radioButtonSelectedSsms";
        selectedSsmsRadioButton.Size = new System.Drawing.Size(124, 19);
        selectedSsmsRadioButton.TabIndex = 16;
        selectedSsmsRadioButton.TabStop = true;
        selectedSsmsRadioButton.Text = "Se&lected SSMS";
        selectedSsmsRadioButton.UseVisualStyleBackColor = true;
        sqlLabel.AutoSize = true;
        sqlLabel.BackColor = System.Drawing.SystemColors.Control;
        sqlLabel.ForeColor = System.Drawing.SystemColors.ControlText;
        sqlLabel.Location = new System.Drawing.Point(110, 15);
        sqlLabel.Name = "Label3";
        sqlLabel.Size = new System.Drawing.Size(23, 15);
        sqlLabel.TabIndex = 126;
        sqlLabel.Text = "&SQL";
        versionTextBox.Location = new System.Drawing.Point(49, 21);
        versionTextBox.Margin = new System.Windows.Forms.Padding(17, 4, 17, 4);
        versionTextBox.Name = "textBox_DdlVersion";
        versionTextBox.Size = new System.Drawing.Size(100, 23);
        versionTextBox.TabIndex = 0;
        versionTextBox.Text = "160";
        versionTextBox.TextChanged += new System.EventHandler(VersionTextBox_TextChanged);
        versionTextBox.Leave += new System.EventHandler(VersionTextBox_Leave);
        colorPanel.BackColor = System.Drawing.Color.FromArgb(0, 131, 132);
        colorPanel.Dock = System.Windows.Forms.DockStyle.Top;
        colorPanel.Location = new System.Drawing.Point(0, 4);
        colorPanel.Margin = new System.Windows.Forms.Padding(4);
        colorPanel.Name = "_pnlDestColor";
        colorPanel.Size = new System.Drawing.Size(433, 4);
        colorPanel.TabIndex = 223;
        searchButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
        searchButton.BackColor = System.Drawing.SystemColors.Control;
        searchButton.Font = new System.Drawing.Font("Arial", 6f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        searchButton.ForeColor = System.Drawing.SystemColors.ControlText;
        searchButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        searchButton.Location = new System.Drawing.Point(283, 21);
        searchButton.Margin = new System.Windows.Forms.Padding(4);
        searchButton.Name = "_btnSearch";
        searchButton.Size = new System.Drawing.Size(151, 27);
        searchButton.TabIndex = 40;
        searchButton.Text = "S&earch";
        searchButton.UseVisualStyleBackColor = false;
        searchButton.Click += new System.EventHandler(SearchButton_Click);
        allRadioButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        allRadioButton.AutoSize = true;
        allRadioButton.Location = new System.Drawing.Point(49, 248);
        allRadioButton.Margin = new System.Windows.Forms.Padding(17, 4, 17, 4);
        allRadioButton.Name = "radioButtonAll";
        allRadioButton.Size = new System.Drawing.Size(153, 19);
        allRadioButton.TabIndex = 17;
        allRadioButton.Text = "Update &all SSMS";
        allRadioButton.UseVisualStyleBackColor = true;
        settingsRadioButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        settingsRadioButton.AutoSize = true;
        settingsRadioButton.Location = new System.Drawing.Point(49, 232);
        settingsRadioButton.Margin = new System.Windows.Forms.Padding(17, 4, 17, 4);
        settingsRadioButton.Name = "_radioButtonSsmst";
        settingsRadioButton.Size = new System.Drawing.Size(144, 19);
        settingsRadioButton.TabIndex = 44;
        settingsRadioButton.Text = "SSMSTools &Settings";
        settingsRadioButton.UseVisualStyleBackColor = true;
        settingsRadioButton.CheckedChanged += new System.EventHandler(SettingsRadioButton_CheckedChanged);
        AutoScaleDimensions = new System.Drawing.SizeF(7f, 15f);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(433, 287);
        Controls.Add(settingsRadioButton);
        Controls.Add(allRadioButton);
        Controls.Add(searchButton);
        Controls.Add(colorPanel);
        Controls.Add(pathPanel);
        Controls.Add(updateButton);
        Controls.Add(customSettingsRadioButton);
        Controls.Add(selectedSsmsRadioButton);
        Controls.Add(sqlLabel);
        Controls.Add(versionTextBox);
        Controls.Add(customSettingsPanel);
        Controls.Add(selectVersionPanel);
        Margin = new System.Windows.Forms.Padding(4);
        MinimumSize = new System.Drawing.Size(440, 320);
        Name = "FormMSBuildIntegration";
        ShowIcon = false;
        StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        Text = "Update MSBuild Intergration";
        customSettingsPanel.ResumeLayout(false);
        customSettingsPanel.PerformLayout();
        pathPanel.ResumeLayout(false);
        pathPanel.PerformLayout();
        selectVersionPanel.ResumeLayout(false);
        selectVersionPanel.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }
}
