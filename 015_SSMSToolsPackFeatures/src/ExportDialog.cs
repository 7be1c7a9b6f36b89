using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

internal sealed partial class ExportDialog : System.Windows.Forms.Form
{
    private bool listMode;
    private List<StatementInfo> selectedItems;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Panel panelDescription;
    private System.Windows.Forms.TextBox textBoxDescription;
    private System.Windows.Forms.TextBox textBoxSummary;
    private System.Windows.Forms.Label labelDescription;
    private System.Windows.Forms.Panel panelDirectory;
    private System.Windows.Forms.Button buttonChooseDir;
    private System.Windows.Forms.TextBox textBoxDirectory;
    private System.Windows.Forms.Panel panelList;
    private System.Windows.Forms.Button buttonOK;
    private System.Windows.Forms.RadioButton radioButtonFolder;
    private System.Windows.Forms.RadioButton radioButtonDefault;
    private System.Windows.Forms.Label labelLastUpdated;
    private System.Windows.Forms.TextBox textBoxLastUpdated;
    private System.Windows.Forms.Panel panelHeader;
    private System.Windows.Forms.CheckBox checkBoxSelectAll;
    private System.Windows.Forms.Label labelSelectAll;
    private System.Windows.Forms.Label labelStatements;
    private System.Windows.Forms.CheckedListBox checkedListBoxStatements;
    private System.Windows.Forms.Button buttonDetails;
    private System.Windows.Forms.RadioButton radioButtonAlternative;
    private System.Windows.Forms.RadioButton radioButtonFolderAlternative;
    private System.Windows.Forms.CheckBox checkBoxDisplayTriggersFunctionsSeparately;

    private void InitializeDialog()
    {
        selectedItems = new List<StatementInfo>();
        if (listMode)
        {
            radioButtonFolder.Checked = listMode;
            panelDescription.Visible = !listMode;
            panelList.Visible = listMode;
            LoadItems();
            checkBoxSelectAll.Checked = true;
        }
        else
        {
            UpdateSummary();
            panelDirectory.Enabled = false;
        }
        SetFocus(listMode);
    }

    private void TextBoxLastUpdated_Leave(object sender, EventArgs e)
    {
        TextBox textBox = sender as TextBox;
        ulong result;
        if (!ulong.TryParse(textBox.Text, out result))
        {
            textBox.Text = "Error";
        }
    }

    private void TextBoxLastUpdated_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
        {
            Accept();
        }
    }

    private void Accept()
    {
        if (radioButtonFolder.Checked || radioButtonFolderAlternative.Checked)
        {
            if (!Directory.Exists(GetFolderPath()))
            {
                MessageBox.Show(this, StringTable.fh(57641), StringTable.fh(57608), MessageBoxButtons.OK, (MessageBoxIcon)ResourceTables.GetInt(30));
                return;
            }
        }
        if (listMode && checkedListBoxStatements.CheckedItems.Count == 0)
        {
            MessageBox.Show(StringTable.fh(57718));
            return;
        }
        foreach (object item in checkedListBoxStatements.CheckedItems)
        {
            selectedItems.Add(item as StatementInfo);
        }
        DialogResult = DialogResult.OK;
        Close();
    }

    public bool IsIncludeChecked()
    {
        return checkBoxDisplayTriggersFunctionsSeparately.Checked;
    }

    public string GetDescription()
    {
        if (listMode)
        {
            return "";
        }
        return textBoxDescription.Text;
    }

    public ulong GetNumericValue()
    {
        return Convert.ToUInt64(textBoxLastUpdated.Text);
    }

    public string GetFolderPath()
    {
        return textBoxDirectory.Text;
    }

    public int GetSelectedMode()
    {
        if (radioButtonDefault.Checked)
        {
            return ResourceTables.GetInt(8);
        }
        if (radioButtonAlternative.Checked)
        {
            return ResourceTables.GetInt(7);
        }
        if (radioButtonFolder.Checked)
        {
            return 1;
        }
        if (radioButtonFolderAlternative.Checked)
        {
            return ResourceTables.GetInt(4);
        }
        return 0;
    }

    public List<StatementInfo> GetSelectedItems()
    {
        return selectedItems;
    }

    private void ButtonChooseDir_Click(object sender, EventArgs e)
    {
        using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
        {
            folderBrowserDialog.ShowNewFolderButton = true;
            folderBrowserDialog.Description = "Select where you want to store the CHM.";
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                textBoxDirectory.Text = folderBrowserDialog.SelectedPath;
                buttonOK.Enabled = true;
            }
        }
    }

    private void RadioButton_CheckedChanged(object sender, EventArgs e)
    {
        bool flag = (sender as RadioButton).Checked;
        SetFocus(flag);
        panelDirectory.Enabled = flag;
    }

    private void RadioButtonSelect_CheckedChanged(object sender, EventArgs e)
    {
        bool flag = (sender as RadioButton).Checked;
        panelDirectory.Enabled = flag;
        SetFocus(flag);
    }

    private void SetFocus(bool directory)
    {
        if (directory)
        {
            buttonChooseDir.Focus();
        }
        else
        {
            textBoxDescription.Focus();
        }
    }

    private void CheckBoxSelectAll_CheckedChanged(object sender, EventArgs e)
    {
        bool value = (sender as CheckBox).Checked;
        for (int i = 0; i < checkedListBoxStatements.Items.Count; i++)
        {
            checkedListBoxStatements.SetItemChecked(i, value);
        }
    }

    private void ButtonOK_Click(object sender, EventArgs e)
    {
        Accept();
    }

    private void TextBoxDescription_TextChanged(object sender, EventArgs e)
    {
        UpdateSummary();
    }

    private void UpdateSummary()
    {
        textBoxSummary.Text = StringTable.fh(57675) + textBoxLastUpdated.Text + StringTable.fh(57769) + textBoxDescription.Text;
    }

    private void TextBoxLastUpdated_TextChanged(object sender, EventArgs e)
    {
        UpdateSummary();
    }

    private void ButtonDetails_Click(object sender, EventArgs e)
    {
        using (DetailsDialog detailsDialog = new DetailsDialog())
        {
            detailsDialog.ShowDialog();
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

    private void InitializeComponent()
    {
        panelDescription = new Panel();
        textBoxDescription = new TextBox();
        textBoxSummary = new TextBox();
        labelDescription = new Label();
        checkBoxDisplayTriggersFunctionsSeparately = new CheckBox();
        panelDirectory = new Panel();
        buttonChooseDir = new Button();
        textBoxDirectory = new TextBox();
        panelList = new Panel();
        checkBoxSelectAll = new CheckBox();
        labelSelectAll = new Label();
        labelStatements = new Label();
        checkedListBoxStatements = new CheckedListBox();
        buttonOK = new Button();
        radioButtonFolder = new RadioButton();
        radioButtonDefault = new RadioButton();
        labelLastUpdated = new Label();
        textBoxLastUpdated = new TextBox();
        panelHeader = new Panel();
        buttonDetails = new Button();
        radioButtonAlternative = new RadioButton();
        radioButtonFolderAlternative = new RadioButton();
        panelDescription.SuspendLayout();
        panelDirectory.SuspendLayout();
        panelList.SuspendLayout();
        SuspendLayout();
        panelDescription.Anchor = (AnchorStyles)ResourceTables.GetInt(27);
        panelDescription.Controls.Add(textBoxDescription);
        panelDescription.Controls.Add(textBoxSummary);
        panelDescription.Controls.Add(labelDescription);
        panelDescription.Controls.Add(checkBoxDisplayTriggersFunctionsSeparately);
        panelDescription.Location = new Point(ResourceTables.GetInt(47), ResourceTables.GetInt(133));
        panelDescription.Margin = new Padding(ResourceTables.GetInt(4));
        panelDescription.Name = StringTable.fh(57840);
        panelDescription.Size = new Size(ResourceTables.GetInt(416), ResourceTables.GetInt(477));
        panelDescription.TabIndex = ResourceTables.GetInt(87);
        textBoxDescription.Anchor = (AnchorStyles)ResourceTables.GetInt(27);
        textBoxDescription.BorderStyle = BorderStyle.FixedSingle;
        textBoxDescription.Font = new Font("Microsoft Sans Serif", ResourceTables.GetFloat(9), FontStyle.Regular, (GraphicsUnit)ResourceTables.GetInt(8), (byte)ResourceTables.GetInt(60));
        textBoxDescription.Location = new Point(0, ResourceTables.GetInt(76));
        textBoxDescription.Margin = new Padding(ResourceTables.GetInt(8), ResourceTables.GetInt(4), ResourceTables.GetInt(8), ResourceTables.GetInt(4));
        textBoxDescription.Multiline = true;
        textBoxDescription.Name = StringTable.fh(57813);
        textBoxDescription.Size = new Size(ResourceTables.GetInt(416), ResourceTables.GetInt(135));
        textBoxDescription.TabIndex = 1;
        textBoxDescription.TextChanged += TextBoxDescription_TextChanged;
        textBoxSummary.Anchor = (AnchorStyles)ResourceTables.GetInt(50);
        textBoxSummary.BackColor = Color.Gainsboro;
        textBoxSummary.BorderStyle = BorderStyle.FixedSingle;
        textBoxSummary.Font = new Font("Microsoft Sans Serif", ResourceTables.GetFloat(9), FontStyle.Regular, (GraphicsUnit)ResourceTables.GetInt(8), (byte)ResourceTables.GetInt(60));
        textBoxSummary.Location = new Point(0, ResourceTables.GetInt(447));
        textBoxSummary.Margin = new Padding(ResourceTables.GetInt(8), ResourceTables.GetInt(4), ResourceTables.GetInt(8), ResourceTables.GetInt(4));
        textBoxSummary.Multiline = true;
        textBoxSummary.Name = StringTable.fh(57820);
        textBoxSummary.ReadOnly = true;
        textBoxSummary.Size = new Size(ResourceTables.GetInt(416), ResourceTables.GetInt(98));
        textBoxSummary.TabIndex = ResourceTables.GetInt(4);
        labelDescription.AutoSize = true;
        labelDescription.BackColor = SystemColors.Control;
        labelDescription.ForeColor = SystemColors.ControlText;
        labelDescription.Location = new Point(ResourceTables.GetInt(414), 0);
        labelDescription.Name = StringTable.fh(57797);
        labelDescription.Size = new Size(ResourceTables.GetInt(214), ResourceTables.GetInt(31));
        labelDescription.TabIndex = 1;
        labelDescription.Text = StringTable.fh(57805);
        checkBoxDisplayTriggersFunctionsSeparately.AutoSize = true;
        checkBoxDisplayTriggersFunctionsSeparately.Location = new Point(ResourceTables.GetInt(478), 1);
        checkBoxDisplayTriggersFunctionsSeparately.Name = StringTable.fh(57895);
        checkBoxDisplayTriggersFunctionsSeparately.Size = new Size(ResourceTables.GetInt(272), ResourceTables.GetInt(76));
        checkBoxDisplayTriggersFunctionsSeparately.TabIndex = ResourceTables.GetInt(8);
        checkBoxDisplayTriggersFunctionsSeparately.Text = "Triggers/Functions Separately";
        checkBoxDisplayTriggersFunctionsSeparately.UseVisualStyleBackColor = true;
        panelDirectory.Anchor = (AnchorStyles)ResourceTables.GetInt(50);
        panelDirectory.Controls.Add(buttonChooseDir);
        panelDirectory.Controls.Add(textBoxDirectory);
        panelDirectory.Location = new Point(ResourceTables.GetInt(199), ResourceTables.GetInt(479));
        panelDirectory.Margin = new Padding(ResourceTables.GetInt(4));
        panelDirectory.Name = StringTable.fh(57973);
        panelDirectory.Size = new Size(ResourceTables.GetInt(480), ResourceTables.GetInt(63));
        panelDirectory.TabIndex = ResourceTables.GetInt(63);
        buttonChooseDir.Anchor = (AnchorStyles)ResourceTables.GetInt(52);
        buttonChooseDir.BackgroundImageLayout = ImageLayout.None;
        buttonChooseDir.FlatAppearance.BorderSize = 0;
        buttonChooseDir.FlatAppearance.MouseDownBackColor = Color.White;
        buttonChooseDir.FlatAppearance.MouseOverBackColor = Color.White;
        buttonChooseDir.Font = new Font(StringTable.fh(57979), ResourceTables.GetFloat(6), FontStyle.Regular, (GraphicsUnit)ResourceTables.GetInt(8), (byte)ResourceTables.GetInt(60));
        buttonChooseDir.Location = new Point(ResourceTables.GetInt(481), 1);
        buttonChooseDir.Margin = new Padding(ResourceTables.GetInt(4));
        buttonChooseDir.Name = StringTable.fh(57942);
        buttonChooseDir.Size = new Size(ResourceTables.GetInt(146), ResourceTables.GetInt(42));
        buttonChooseDir.TabIndex = ResourceTables.GetInt(33);
        buttonChooseDir.Text = StringTable.fh(57944);
        buttonChooseDir.UseVisualStyleBackColor = true;
        buttonChooseDir.Click += ButtonChooseDir_Click;
        textBoxDirectory.Anchor = (AnchorStyles)ResourceTables.GetInt(31);
        textBoxDirectory.BackColor = SystemColors.Window;
        textBoxDirectory.Location = new Point(ResourceTables.GetInt(4), ResourceTables.GetInt(4));
        textBoxDirectory.Margin = new Padding(ResourceTables.GetInt(8), ResourceTables.GetInt(4), ResourceTables.GetInt(8), ResourceTables.GetInt(4));
        textBoxDirectory.Name = StringTable.fh(57924);
        textBoxDirectory.Size = new Size(ResourceTables.GetInt(350), ResourceTables.GetInt(22));
        textBoxDirectory.TabIndex = ResourceTables.GetInt(45);
        panelList.Anchor = (AnchorStyles)ResourceTables.GetInt(27);
        panelList.Controls.Add(checkBoxSelectAll);
        panelList.Controls.Add(labelSelectAll);
        panelList.Controls.Add(labelStatements);
        panelList.Controls.Add(checkedListBoxStatements);
        panelList.Location = new Point(ResourceTables.GetInt(47), ResourceTables.GetInt(133));
        panelList.Margin = new Padding(ResourceTables.GetInt(4));
        panelList.Name = StringTable.fh(58032);
        panelList.Size = new Size(ResourceTables.GetInt(416), ResourceTables.GetInt(477));
        panelList.TabIndex = ResourceTables.GetInt(42);
        checkBoxSelectAll.AutoSize = true;
        checkBoxSelectAll.BackColor = Color.White;
        checkBoxSelectAll.FlatAppearance.BorderColor = Color.Black;
        checkBoxSelectAll.Location = new Point(ResourceTables.GetInt(4), ResourceTables.GetInt(92));
        checkBoxSelectAll.Margin = new Padding(ResourceTables.GetInt(8), ResourceTables.GetInt(4), ResourceTables.GetInt(8), ResourceTables.GetInt(4));
        checkBoxSelectAll.Name = StringTable.fh(58020);
        checkBoxSelectAll.Size = new Size(ResourceTables.GetInt(27), ResourceTables.GetInt(50));
        checkBoxSelectAll.TabIndex = ResourceTables.GetInt(4);
        checkBoxSelectAll.UseVisualStyleBackColor = false;
        checkBoxSelectAll.CheckedChanged += CheckBoxSelectAll_CheckedChanged;
        labelSelectAll.Anchor = (AnchorStyles)ResourceTables.GetInt(31);
        labelSelectAll.BackColor = Color.White;
        labelSelectAll.BorderStyle = BorderStyle.FixedSingle;
        labelSelectAll.Location = new Point(0, ResourceTables.GetInt(76));
        labelSelectAll.Margin = new Padding(ResourceTables.GetInt(4), 0, ResourceTables.GetInt(4), 0);
        labelSelectAll.Name = StringTable.fh(58027);
        labelSelectAll.Padding = new Padding(ResourceTables.GetInt(27), 0, 0, 0);
        labelSelectAll.Size = new Size(ResourceTables.GetInt(416), ResourceTables.GetInt(76));
        labelSelectAll.TabIndex = 1;
        labelSelectAll.Text = StringTable.fh(58000);
        labelSelectAll.TextAlign = (ContentAlignment)ResourceTables.GetInt(30);
        labelStatements.AutoSize = true;
        labelStatements.BackColor = SystemColors.Control;
        labelStatements.ForeColor = SystemColors.ControlText;
        labelStatements.Location = new Point(ResourceTables.GetInt(414), 0);
        labelStatements.Name = StringTable.fh(57989);
        labelStatements.Size = new Size(ResourceTables.GetInt(144), ResourceTables.GetInt(31));
        labelStatements.TabIndex = ResourceTables.GetInt(47);
        labelStatements.Text = StringTable.fh(57986);
        checkedListBoxStatements.Anchor = (AnchorStyles)ResourceTables.GetInt(27);
        checkedListBoxStatements.BorderStyle = BorderStyle.FixedSingle;
        checkedListBoxStatements.CheckOnClick = true;
        checkedListBoxStatements.FormattingEnabled = true;
        checkedListBoxStatements.IntegralHeight = false;
        checkedListBoxStatements.Location = new Point(0, ResourceTables.GetInt(48));
        checkedListBoxStatements.Margin = new Padding(ResourceTables.GetInt(8), ResourceTables.GetInt(4), ResourceTables.GetInt(8), ResourceTables.GetInt(4));
        checkedListBoxStatements.Name = StringTable.fh(58092);
        checkedListBoxStatements.Size = new Size(ResourceTables.GetInt(416), ResourceTables.GetInt(482));
        checkedListBoxStatements.TabIndex = ResourceTables.GetInt(4);
        checkedListBoxStatements.ThreeDCheckBoxes = true;
        buttonOK.Anchor = (AnchorStyles)ResourceTables.GetInt(35);
        buttonOK.BackColor = SystemColors.Control;
        buttonOK.Font = new Font(StringTable.fh(57979), ResourceTables.GetFloat(6), FontStyle.Regular, (GraphicsUnit)ResourceTables.GetInt(8), (byte)ResourceTables.GetInt(60));
        buttonOK.ForeColor = SystemColors.ControlText;
        buttonOK.ImageAlign = (ContentAlignment)ResourceTables.GetInt(30);
        buttonOK.Location = new Point(ResourceTables.GetInt(482), ResourceTables.GetInt(141));
        buttonOK.Margin = new Padding(ResourceTables.GetInt(4));
        buttonOK.Name = StringTable.fh(58070);
        buttonOK.Size = new Size(ResourceTables.GetInt(483), ResourceTables.GetInt(63));
        buttonOK.TabIndex = ResourceTables.GetInt(52);
        buttonOK.Text = StringTable.fh(58076);
        buttonOK.UseVisualStyleBackColor = false;
        buttonOK.Click += ButtonOK_Click;
        radioButtonFolder.Anchor = (AnchorStyles)ResourceTables.GetInt(44);
        radioButtonFolder.AutoSize = true;
        radioButtonFolder.Location = new Point(ResourceTables.GetInt(47), ResourceTables.GetInt(484));
        radioButtonFolder.Margin = new Padding(ResourceTables.GetInt(8), ResourceTables.GetInt(4), ResourceTables.GetInt(8), ResourceTables.GetInt(4));
        radioButtonFolder.Name = StringTable.fh(58063);
        radioButtonFolder.Size = new Size(ResourceTables.GetInt(462), ResourceTables.GetInt(76));
        radioButtonFolder.TabIndex = ResourceTables.GetInt(25);
        radioButtonFolder.Text = StringTable.fh(58172);
        radioButtonFolder.UseVisualStyleBackColor = true;
        radioButtonFolder.CheckedChanged += RadioButton_CheckedChanged;
        radioButtonDefault.Anchor = (AnchorStyles)ResourceTables.GetInt(44);
        radioButtonDefault.AutoSize = true;
        radioButtonDefault.Checked = true;
        radioButtonDefault.Location = new Point(ResourceTables.GetInt(47), ResourceTables.GetInt(485));
        radioButtonDefault.Margin = new Padding(ResourceTables.GetInt(8), ResourceTables.GetInt(4), ResourceTables.GetInt(8), ResourceTables.GetInt(4));
        radioButtonDefault.Name = StringTable.fh(58129);
        radioButtonDefault.Size = new Size(ResourceTables.GetInt(486), ResourceTables.GetInt(76));
        radioButtonDefault.TabIndex = ResourceTables.GetInt(7);
        radioButtonDefault.TabStop = true;
        radioButtonDefault.Text = StringTable.fh(58112);
        radioButtonDefault.UseVisualStyleBackColor = true;
        labelLastUpdated.AutoSize = true;
        labelLastUpdated.BackColor = SystemColors.Control;
        labelLastUpdated.ForeColor = SystemColors.ControlText;
        labelLastUpdated.Location = new Point(ResourceTables.GetInt(106), ResourceTables.GetInt(27));
        labelLastUpdated.Name = StringTable.fh(58295);
        labelLastUpdated.Size = new Size(ResourceTables.GetInt(41), ResourceTables.GetInt(31));
        labelLastUpdated.TabIndex = ResourceTables.GetInt(122);
        labelLastUpdated.Text = StringTable.fh(58300);
        textBoxLastUpdated.Location = new Point(ResourceTables.GetInt(47), ResourceTables.GetInt(47));
        textBoxLastUpdated.Margin = new Padding(ResourceTables.GetInt(8), ResourceTables.GetInt(4), ResourceTables.GetInt(8), ResourceTables.GetInt(4));
        textBoxLastUpdated.Name = StringTable.fh(58265);
        textBoxLastUpdated.Size = new Size(ResourceTables.GetInt(98), ResourceTables.GetInt(22));
        textBoxLastUpdated.TabIndex = 0;
        textBoxLastUpdated.Text = StringTable.fh(58253);
        textBoxLastUpdated.TextChanged += TextBoxLastUpdated_TextChanged;
        textBoxLastUpdated.Leave += TextBoxLastUpdated_Leave;
        panelHeader.BackColor = Color.FromArgb(0, ResourceTables.GetInt(127), ResourceTables.GetInt(128));
        panelHeader.Dock = (DockStyle)ResourceTables.GetInt(4);
        panelHeader.Location = new Point(0, ResourceTables.GetInt(129));
        panelHeader.Margin = new Padding(ResourceTables.GetInt(4));
        panelHeader.Name = StringTable.fh(58255);
        panelHeader.Size = new Size(ResourceTables.GetInt(487), ResourceTables.GetInt(25));
        panelHeader.TabIndex = ResourceTables.GetInt(217);
        buttonDetails.Anchor = (AnchorStyles)ResourceTables.GetInt(52);
        buttonDetails.BackColor = SystemColors.Control;
        buttonDetails.Font = new Font(StringTable.fh(57979), ResourceTables.GetFloat(6), FontStyle.Regular, (GraphicsUnit)ResourceTables.GetInt(8), (byte)ResourceTables.GetInt(60));
        buttonDetails.ForeColor = SystemColors.ControlText;
        buttonDetails.ImageAlign = (ContentAlignment)ResourceTables.GetInt(30);
        buttonDetails.Location = new Point(ResourceTables.GetInt(488), ResourceTables.GetInt(47));
        buttonDetails.Margin = new Padding(ResourceTables.GetInt(4));
        buttonDetails.Name = StringTable.fh(58356);
        buttonDetails.Size = new Size(ResourceTables.GetInt(344), ResourceTables.GetInt(63));
        buttonDetails.TabIndex = ResourceTables.GetInt(35);
        buttonDetails.Text = StringTable.fh(58361);
        buttonDetails.UseVisualStyleBackColor = false;
        buttonDetails.Click += ButtonDetails_Click;
        radioButtonAlternative.Anchor = (AnchorStyles)ResourceTables.GetInt(44);
        radioButtonAlternative.AutoSize = true;
        radioButtonAlternative.Location = new Point(ResourceTables.GetInt(47), ResourceTables.GetInt(158));
        radioButtonAlternative.Margin = new Padding(ResourceTables.GetInt(8), ResourceTables.GetInt(4), ResourceTables.GetInt(8), ResourceTables.GetInt(4));
        radioButtonAlternative.Name = StringTable.fh(58337);
        radioButtonAlternative.Size = new Size(ResourceTables.GetInt(489), ResourceTables.GetInt(76));
        radioButtonAlternative.TabIndex = ResourceTables.GetInt(8);
        radioButtonAlternative.Text = StringTable.fh(58333);
        radioButtonAlternative.UseVisualStyleBackColor = true;
        radioButtonFolderAlternative.Anchor = (AnchorStyles)ResourceTables.GetInt(44);
        radioButtonFolderAlternative.AutoSize = true;
        radioButtonFolderAlternative.Location = new Point(ResourceTables.GetInt(97), ResourceTables.GetInt(484));
        radioButtonFolderAlternative.Margin = new Padding(ResourceTables.GetInt(8), ResourceTables.GetInt(4), ResourceTables.GetInt(8), ResourceTables.GetInt(4));
        radioButtonFolderAlternative.Name = StringTable.fh(64513);
        radioButtonFolderAlternative.Size = new Size(ResourceTables.GetInt(336), ResourceTables.GetInt(76));
        radioButtonFolderAlternative.TabIndex = ResourceTables.GetInt(44);
        radioButtonFolderAlternative.Text = StringTable.fh(64630);
        radioButtonFolderAlternative.UseVisualStyleBackColor = true;
        radioButtonFolderAlternative.CheckedChanged += RadioButtonSelect_CheckedChanged;
        AutoScaleDimensions = new SizeF(ResourceTables.GetFloat(7), ResourceTables.GetFloat(8));
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(ResourceTables.GetInt(487), ResourceTables.GetInt(103));
        Controls.Add(radioButtonFolderAlternative);
        Controls.Add(radioButtonAlternative);
        Controls.Add(buttonDetails);
        Controls.Add(panelHeader);
        Controls.Add(panelDirectory);
        Controls.Add(buttonOK);
        Controls.Add(radioButtonFolder);
        Controls.Add(radioButtonDefault);
        Controls.Add(labelLastUpdated);
        Controls.Add(textBoxLastUpdated);
        Controls.Add(panelDescription);
        Controls.Add(panelList);
        Margin = new Padding(ResourceTables.GetInt(4));
        MinimumSize = new Size(ResourceTables.GetInt(490), ResourceTables.GetInt(490));
        Name = StringTable.fh(64617);
        ShowIcon = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = StringTable.fh(64580);
        panelDescription.ResumeLayout(false);
        panelDescription.PerformLayout();
        panelDirectory.ResumeLayout(false);
        panelDirectory.PerformLayout();
        panelList.ResumeLayout(false);
        panelList.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }
}
