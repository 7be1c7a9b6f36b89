using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SSMSToolsPackFeatures.ExcelExport;
using PostSharp.Aspects;

public partial class ExcelExportForm : Form
{
    private void InitializeData()
    {
        try
        {
            string serverName;
            string databaseName;

            selectedItems = new List<TextRecord>();
            if (multiServerMode)
            {
                serversPanel.Visible = multiServerMode;
                queryPanel.Visible = (multiServerMode ? 1 : 0) == ArrayDataAccess.GetIntElement(0);
                b();
                selectAllCheckBox.Checked = ArrayDataAccess.GetIntElement(1) != 0;
            }
            else
            {
                serverName = bod.t.v();
                databaseName = bod.t.x();
                selectedItems.Add(new TextRecord(ArrayDataAccess.GetIntElement(0), serverName, databaseName));
                UpdatePreview();
            }

            folderTextBox.Text = ExcelExportSettings.GetInstance().LastUsedFolder;
        }
        catch (Exception ex)
        {
            throw;
        }
    }

    private void RowLimitTextBox_Leave(object sender, EventArgs e)
    {
        try
        {
            TextBox rowLimitBox;
            ulong parsedLimit;

            rowLimitBox = sender as TextBox;
            if (!ulong.TryParse(rowLimitBox.Text, out parsedLimit))
                rowLimitBox.Text = StringTable.GetString(87028);
        }
        catch (Exception ex)
        {
            throw;
        }
    }

    private void SelectAllCheckBox_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            bool isChecked;
            int index;

            isChecked = (sender as CheckBox).Checked;

            for (index = ArrayDataAccess.GetIntElement(0); index < serversListBox.Items.Count; index += ArrayDataAccess.GetIntElement(1))
            {
                serversListBox.SetItemChecked(index, isChecked);
            }
        }
        catch (Exception ex)
        {
            throw;
        }
    }

    private void InitializeComponent()
    {
        optionsButton = new Button();
        bottomPanel = new Panel();
        exportButton = new Button();
        rowLimitLabel = new Label();
        rowLimitTextBox = new TextBox();
        selectAllCheckBox = new CheckBox();
        selectAllLabel = new Label();
        folderTextBox = new TextBox();
        serversLabel = new Label();
        serversListBox = new CheckedListBox();
        browseButton = new Button();
        folderPanel = new Panel();
        queryTextBox = new TextBox();
        previewTextBox = new TextBox();
        queryLabel = new Label();
        serversPanel = new Panel();
        queryPanel = new Panel();
        folderLabel = new Label();
        folderPanel.SuspendLayout();
        serversPanel.SuspendLayout();
        queryPanel.SuspendLayout();
        SuspendLayout();
        optionsButton.Anchor = (AnchorStyles)ArrayDataAccess.GetIntElement(52);
        optionsButton.BackColor = SystemColors.Control;
        optionsButton.Font = new Font(StringTable.GetString(86823), ArrayDataAccess.GetFloatElement(6), (FontStyle)ArrayDataAccess.GetIntElement(0), (GraphicsUnit)ArrayDataAccess.GetIntElement(8), (byte)ArrayDataAccess.GetIntElement(60));
        optionsButton.ForeColor = SystemColors.ControlText;
        optionsButton.ImageAlign = (ContentAlignment)ArrayDataAccess.GetIntElement(30);
        optionsButton.Location = new Point(ArrayDataAccess.GetIntElement(488), ArrayDataAccess.GetIntElement(47));
        optionsButton.Margin = new Padding(ArrayDataAccess.GetIntElement(4));
        optionsButton.Name = StringTable.GetString(86834);
        optionsButton.Size = new Size(ArrayDataAccess.GetIntElement(344), ArrayDataAccess.GetIntElement(63));
        optionsButton.TabIndex = ArrayDataAccess.GetIntElement(27);
        optionsButton.Text = StringTable.GetString(86791);
        optionsButton.UseVisualStyleBackColor = ArrayDataAccess.GetIntElement(0) != 0;
        this.optionsButton.Click += new System.EventHandler(this.OptionsButton_Click);
        bottomPanel.BackColor = Color.FromArgb(ArrayDataAccess.GetIntElement(0), ArrayDataAccess.GetIntElement(127), ArrayDataAccess.GetIntElement(128));
        bottomPanel.Dock = (DockStyle)ArrayDataAccess.GetIntElement(4);
        bottomPanel.Location = new Point(ArrayDataAccess.GetIntElement(0), ArrayDataAccess.GetIntElement(553));
        bottomPanel.Margin = new Padding(ArrayDataAccess.GetIntElement(4));
        bottomPanel.Name = StringTable.GetString(86815);
        bottomPanel.Size = new Size(ArrayDataAccess.GetIntElement(487), ArrayDataAccess.GetIntElement(25));
        bottomPanel.TabIndex = ArrayDataAccess.GetIntElement(151);
        exportButton.Anchor = (AnchorStyles)ArrayDataAccess.GetIntElement(35);
        exportButton.BackColor = SystemColors.Control;
        exportButton.Font = new Font(StringTable.GetString(86823), ArrayDataAccess.GetFloatElement(6), (FontStyle)ArrayDataAccess.GetIntElement(0), (GraphicsUnit)ArrayDataAccess.GetIntElement(8), (byte)ArrayDataAccess.GetIntElement(60));
        exportButton.ForeColor = SystemColors.ControlText;
        exportButton.ImageAlign = (ContentAlignment)ArrayDataAccess.GetIntElement(30);
        exportButton.Location = new Point(ArrayDataAccess.GetIntElement(482), ArrayDataAccess.GetIntElement(358));
        exportButton.Margin = new Padding(ArrayDataAccess.GetIntElement(4));
        exportButton.Name = StringTable.GetString(86804);
        exportButton.Size = new Size(ArrayDataAccess.GetIntElement(483), ArrayDataAccess.GetIntElement(63));
        exportButton.TabIndex = ArrayDataAccess.GetIntElement(50);
        exportButton.Text = StringTable.GetString(86802);
        exportButton.UseVisualStyleBackColor = ArrayDataAccess.GetIntElement(0) != 0;
        this.exportButton.Click += new System.EventHandler(this.ExportButton_Click);
        rowLimitLabel.AutoSize = ArrayDataAccess.GetIntElement(1) != 0;
        rowLimitLabel.BackColor = SystemColors.Control;
        rowLimitLabel.ForeColor = SystemColors.ControlText;
        rowLimitLabel.Location = new Point(ArrayDataAccess.GetIntElement(106), ArrayDataAccess.GetIntElement(27));
        rowLimitLabel.Name = StringTable.GetString(86754);
        rowLimitLabel.Size = new Size(ArrayDataAccess.GetIntElement(41), ArrayDataAccess.GetIntElement(31));
        rowLimitLabel.TabIndex = ArrayDataAccess.GetIntElement(132);
        rowLimitLabel.Text = StringTable.GetString(86779);
        rowLimitTextBox.Location = new Point(ArrayDataAccess.GetIntElement(47), ArrayDataAccess.GetIntElement(47));
        rowLimitTextBox.Margin = new Padding(ArrayDataAccess.GetIntElement(8), ArrayDataAccess.GetIntElement(4), ArrayDataAccess.GetIntElement(8), ArrayDataAccess.GetIntElement(4));
        rowLimitTextBox.Name = StringTable.GetString(86740);
        rowLimitTextBox.Size = new Size(ArrayDataAccess.GetIntElement(98), ArrayDataAccess.GetIntElement(22));
        rowLimitTextBox.TabIndex = ArrayDataAccess.GetIntElement(38);
        rowLimitTextBox.Text = StringTable.GetString(86696);
        this.rowLimitTextBox.TextChanged += new System.EventHandler(this.RowLimitTextBox_TextChanged);
        this.rowLimitTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.RowLimitTextBox_KeyUp);
        this.rowLimitTextBox.Leave += new System.EventHandler(this.RowLimitTextBox_Leave);
        selectAllCheckBox.AutoSize = ArrayDataAccess.GetIntElement(1) != 0;
        selectAllCheckBox.BackColor = Color.White;
        selectAllCheckBox.FlatAppearance.BorderColor = Color.Black;
        selectAllCheckBox.Location = new Point(ArrayDataAccess.GetIntElement(4), ArrayDataAccess.GetIntElement(92));
        selectAllCheckBox.Margin = new Padding(ArrayDataAccess.GetIntElement(8), ArrayDataAccess.GetIntElement(4), ArrayDataAccess.GetIntElement(8), ArrayDataAccess.GetIntElement(4));
        selectAllCheckBox.Name = StringTable.GetString(86698);
        selectAllCheckBox.Size = new Size(ArrayDataAccess.GetIntElement(27), ArrayDataAccess.GetIntElement(50));
        selectAllCheckBox.TabIndex = ArrayDataAccess.GetIntElement(80);
        selectAllCheckBox.UseVisualStyleBackColor = ArrayDataAccess.GetIntElement(0) != 0;
        this.selectAllCheckBox.CheckedChanged += new System.EventHandler(this.SelectAllCheckBox_CheckedChanged);
        selectAllLabel.Anchor = (AnchorStyles)ArrayDataAccess.GetIntElement(31);
        selectAllLabel.BackColor = Color.White;
        selectAllLabel.BorderStyle = (BorderStyle)ArrayDataAccess.GetIntElement(1);
        selectAllLabel.Location = new Point(ArrayDataAccess.GetIntElement(0), ArrayDataAccess.GetIntElement(76));
        selectAllLabel.Margin = new Padding(ArrayDataAccess.GetIntElement(4), ArrayDataAccess.GetIntElement(0), ArrayDataAccess.GetIntElement(4), ArrayDataAccess.GetIntElement(0));
        selectAllLabel.Name = StringTable.GetString(86713);
        selectAllLabel.Padding = new Padding(ArrayDataAccess.GetIntElement(27), ArrayDataAccess.GetIntElement(0), ArrayDataAccess.GetIntElement(0), ArrayDataAccess.GetIntElement(0));
        selectAllLabel.Size = new Size(ArrayDataAccess.GetIntElement(416), ArrayDataAccess.GetIntElement(76));
        selectAllLabel.TabIndex = ArrayDataAccess.GetIntElement(30);
        selectAllLabel.Text = StringTable.GetString(86710);
        selectAllLabel.TextAlign = (ContentAlignment)ArrayDataAccess.GetIntElement(30);
        folderTextBox.Anchor = (AnchorStyles)ArrayDataAccess.GetIntElement(31);
        folderTextBox.BackColor = SystemColors.Window;
        folderTextBox.Location = new Point(ArrayDataAccess.GetIntElement(4), ArrayDataAccess.GetIntElement(4));
        folderTextBox.Margin = new Padding(ArrayDataAccess.GetIntElement(8), ArrayDataAccess.GetIntElement(4), ArrayDataAccess.GetIntElement(8), ArrayDataAccess.GetIntElement(4));
        folderTextBox.Name = StringTable.GetString(86667);
        folderTextBox.ReadOnly = ArrayDataAccess.GetIntElement(1) != 0;
        folderTextBox.Size = new Size(ArrayDataAccess.GetIntElement(554), ArrayDataAccess.GetIntElement(22));
        folderTextBox.TabIndex = ArrayDataAccess.GetIntElement(25);
        serversLabel.AutoSize = ArrayDataAccess.GetIntElement(1) != 0;
        serversLabel.BackColor = SystemColors.Control;
        serversLabel.ForeColor = SystemColors.ControlText;
        serversLabel.Location = new Point(ArrayDataAccess.GetIntElement(414), ArrayDataAccess.GetIntElement(0));
        serversLabel.Name = StringTable.GetString(86679);
        serversLabel.Size = new Size(ArrayDataAccess.GetIntElement(144), ArrayDataAccess.GetIntElement(31));
        serversLabel.TabIndex = ArrayDataAccess.GetIntElement(47);
        serversLabel.Text = StringTable.GetString(86636);
        serversListBox.Anchor = (AnchorStyles)ArrayDataAccess.GetIntElement(27);
        serversListBox.BorderStyle = (BorderStyle)ArrayDataAccess.GetIntElement(1);
        serversListBox.CheckOnClick = ArrayDataAccess.GetIntElement(1) != 0;
        serversListBox.FormattingEnabled = ArrayDataAccess.GetIntElement(1) != 0;
        serversListBox.IntegralHeight = ArrayDataAccess.GetIntElement(0) != 0;
        serversListBox.Location = new Point(ArrayDataAccess.GetIntElement(0), ArrayDataAccess.GetIntElement(48));
        serversListBox.Margin = new Padding(ArrayDataAccess.GetIntElement(8), ArrayDataAccess.GetIntElement(4), ArrayDataAccess.GetIntElement(8), ArrayDataAccess.GetIntElement(4));
        serversListBox.Name = StringTable.GetString(86606);
        serversListBox.Size = new Size(ArrayDataAccess.GetIntElement(416), ArrayDataAccess.GetIntElement(531));
        serversListBox.TabIndex = ArrayDataAccess.GetIntElement(35);
        serversListBox.ThreeDCheckBoxes = ArrayDataAccess.GetIntElement(1) != 0;
        browseButton.Anchor = (AnchorStyles)ArrayDataAccess.GetIntElement(52);
        browseButton.BackgroundImageLayout = (ImageLayout)ArrayDataAccess.GetIntElement(0);
        browseButton.FlatAppearance.BorderSize = ArrayDataAccess.GetIntElement(0);
        browseButton.FlatAppearance.MouseDownBackColor = Color.White;
        browseButton.FlatAppearance.MouseOverBackColor = Color.White;
        browseButton.Font = new Font(StringTable.GetString(86823), ArrayDataAccess.GetFloatElement(6), (FontStyle)ArrayDataAccess.GetIntElement(0), (GraphicsUnit)ArrayDataAccess.GetIntElement(8), (byte)ArrayDataAccess.GetIntElement(60));
        browseButton.Location = new Point(ArrayDataAccess.GetIntElement(555), ArrayDataAccess.GetIntElement(1));
        browseButton.Margin = new Padding(ArrayDataAccess.GetIntElement(4));
        browseButton.Name = StringTable.GetString(86592);
        browseButton.Size = new Size(ArrayDataAccess.GetIntElement(146), ArrayDataAccess.GetIntElement(42));
        browseButton.TabIndex = ArrayDataAccess.GetIntElement(31);
        browseButton.Text = StringTable.GetString(86618);
        browseButton.UseVisualStyleBackColor = ArrayDataAccess.GetIntElement(1) != 0;
        this.browseButton.Click += new System.EventHandler(this.BrowseButton_Click);
        folderPanel.Anchor = (AnchorStyles)ArrayDataAccess.GetIntElement(50);
        folderPanel.Controls.Add((Control)browseButton);
        folderPanel.Controls.Add((Control)folderTextBox);
        folderPanel.Location = new Point(ArrayDataAccess.GetIntElement(80), ArrayDataAccess.GetIntElement(449));
        folderPanel.Margin = new Padding(ArrayDataAccess.GetIntElement(4));
        folderPanel.Name = StringTable.GetString(86614);
        folderPanel.Size = new Size(ArrayDataAccess.GetIntElement(522), ArrayDataAccess.GetIntElement(63));
        folderPanel.TabIndex = ArrayDataAccess.GetIntElement(149);
        queryTextBox.Anchor = (AnchorStyles)ArrayDataAccess.GetIntElement(27);
        queryTextBox.BorderStyle = (BorderStyle)ArrayDataAccess.GetIntElement(1);
        queryTextBox.Font = new Font(StringTable.GetString(86564), ArrayDataAccess.GetFloatElement(9), (FontStyle)ArrayDataAccess.GetIntElement(0), (GraphicsUnit)ArrayDataAccess.GetIntElement(8), (byte)ArrayDataAccess.GetIntElement(60));
        queryTextBox.Location = new Point(ArrayDataAccess.GetIntElement(0), ArrayDataAccess.GetIntElement(76));
        queryTextBox.Margin = new Padding(ArrayDataAccess.GetIntElement(8), ArrayDataAccess.GetIntElement(4), ArrayDataAccess.GetIntElement(8), ArrayDataAccess.GetIntElement(4));
        queryTextBox.Multiline = ArrayDataAccess.GetIntElement(1) != 0;
        queryTextBox.Name = StringTable.GetString(86584);
        queryTextBox.Size = new Size(ArrayDataAccess.GetIntElement(416), ArrayDataAccess.GetIntElement(263));
        queryTextBox.TabIndex = ArrayDataAccess.GetIntElement(1);
        this.queryTextBox.TextChanged += new System.EventHandler(this.QueryTextBox_TextChanged);
        previewTextBox.Anchor = (AnchorStyles)ArrayDataAccess.GetIntElement(50);
        previewTextBox.BackColor = Color.Gainsboro;
        previewTextBox.BorderStyle = (BorderStyle)ArrayDataAccess.GetIntElement(1);
        previewTextBox.Font = new Font(StringTable.GetString(86564), ArrayDataAccess.GetFloatElement(9), (FontStyle)ArrayDataAccess.GetIntElement(0), (GraphicsUnit)ArrayDataAccess.GetIntElement(8), (byte)ArrayDataAccess.GetIntElement(60));
        previewTextBox.Location = new Point(ArrayDataAccess.GetIntElement(0), ArrayDataAccess.GetIntElement(110));
        previewTextBox.Margin = new Padding(ArrayDataAccess.GetIntElement(8), ArrayDataAccess.GetIntElement(4), ArrayDataAccess.GetIntElement(8), ArrayDataAccess.GetIntElement(4));
        previewTextBox.Multiline = ArrayDataAccess.GetIntElement(1) != 0;
        previewTextBox.Name = StringTable.GetString(86579);
        previewTextBox.ReadOnly = ArrayDataAccess.GetIntElement(1) != 0;
        previewTextBox.Size = new Size(ArrayDataAccess.GetIntElement(416), ArrayDataAccess.GetIntElement(98));
        previewTextBox.TabIndex = ArrayDataAccess.GetIntElement(4);
        queryLabel.AutoSize = ArrayDataAccess.GetIntElement(1) != 0;
        queryLabel.BackColor = SystemColors.Control;
        queryLabel.ForeColor = SystemColors.ControlText;
        queryLabel.Location = new Point(ArrayDataAccess.GetIntElement(414), ArrayDataAccess.GetIntElement(0));
        queryLabel.Name = StringTable.GetString(86536);
        queryLabel.Size = new Size(ArrayDataAccess.GetIntElement(214), ArrayDataAccess.GetIntElement(31));
        queryLabel.TabIndex = ArrayDataAccess.GetIntElement(1);
        queryLabel.Text = StringTable.GetString(86528);
        serversPanel.Anchor = (AnchorStyles)ArrayDataAccess.GetIntElement(27);
        serversPanel.Controls.Add((Control)selectAllCheckBox);
        serversPanel.Controls.Add((Control)selectAllLabel);
        serversPanel.Controls.Add((Control)serversLabel);
        serversPanel.Controls.Add((Control)serversListBox);
        serversPanel.Location = new Point(ArrayDataAccess.GetIntElement(47), ArrayDataAccess.GetIntElement(133));
        serversPanel.Margin = new Padding(ArrayDataAccess.GetIntElement(4));
        serversPanel.Name = StringTable.GetString(93674);
        serversPanel.Size = new Size(ArrayDataAccess.GetIntElement(416), ArrayDataAccess.GetIntElement(348));
        serversPanel.TabIndex = ArrayDataAccess.GetIntElement(142);
        queryPanel.Anchor = (AnchorStyles)ArrayDataAccess.GetIntElement(27);
        queryPanel.Controls.Add((Control)queryTextBox);
        queryPanel.Controls.Add((Control)previewTextBox);
        queryPanel.Controls.Add((Control)queryLabel);
        queryPanel.Location = new Point(ArrayDataAccess.GetIntElement(47), ArrayDataAccess.GetIntElement(133));
        queryPanel.Margin = new Padding(ArrayDataAccess.GetIntElement(4));
        queryPanel.Name = StringTable.GetString(93694);
        queryPanel.Size = new Size(ArrayDataAccess.GetIntElement(416), ArrayDataAccess.GetIntElement(348));
        queryPanel.TabIndex = ArrayDataAccess.GetIntElement(147);
        folderLabel.Anchor = (AnchorStyles)ArrayDataAccess.GetIntElement(44);
        folderLabel.AutoSize = ArrayDataAccess.GetIntElement(1) != 0;
        folderLabel.BackColor = SystemColors.Control;
        folderLabel.ForeColor = SystemColors.ControlText;
        folderLabel.Location = new Point(ArrayDataAccess.GetIntElement(52), ArrayDataAccess.GetIntElement(393));
        folderLabel.Name = StringTable.GetString(93647);
        folderLabel.Size = new Size(ArrayDataAccess.GetIntElement(180), ArrayDataAccess.GetIntElement(31));
        folderLabel.TabIndex = ArrayDataAccess.GetIntElement(159);
        folderLabel.Text = StringTable.GetString(93636);
        AutoScaleDimensions = new SizeF(ArrayDataAccess.GetFloatElement(7), ArrayDataAccess.GetFloatElement(8));
        AutoScaleMode = (AutoScaleMode)ArrayDataAccess.GetIntElement(1);
        ClientSize = new Size(ArrayDataAccess.GetIntElement(487), ArrayDataAccess.GetIntElement(521));
        Controls.Add((Control)folderLabel);
        Controls.Add((Control)optionsButton);
        Controls.Add((Control)bottomPanel);
        Controls.Add((Control)exportButton);
        Controls.Add((Control)rowLimitLabel);
        Controls.Add((Control)rowLimitTextBox);
        Controls.Add((Control)folderPanel);
        Controls.Add((Control)serversPanel);
        Controls.Add((Control)queryPanel);
        MinimumSize = new Size(ArrayDataAccess.GetIntElement(490), ArrayDataAccess.GetIntElement(490));
        Name = StringTable.GetString(93655);
        ShowIcon = ArrayDataAccess.GetIntElement(0) != 0;
        StartPosition = (FormStartPosition)ArrayDataAccess.GetIntElement(1);
        Text = StringTable.GetString(86802);
        Shown += new System.EventHandler(this.ExcelExportForm_Shown);
        folderPanel.ResumeLayout(ArrayDataAccess.GetIntElement(0) != 0);
        folderPanel.PerformLayout();
        serversPanel.ResumeLayout(ArrayDataAccess.GetIntElement(0) != 0);
        serversPanel.PerformLayout();
        queryPanel.ResumeLayout(ArrayDataAccess.GetIntElement(0) != 0);
        queryPanel.PerformLayout();
        ResumeLayout(ArrayDataAccess.GetIntElement(0) != 0);
        PerformLayout();
    }

    private void OptionsButton_Click(object sender, EventArgs e)
    {
        try
        {
            using (OptionsForm2 optionsForm = new OptionsForm2())
            {
                optionsForm.ShowDialog();
            }
        }
        catch (Exception ex)
        {
            throw;
        }
    }

    private void ExcelExportForm_Shown(object sender, EventArgs e)
    {
        try
        {
            int focusTarget;
            if (multiServerMode)
            {
                focusTarget = 0;
            }
            else
            {
                focusTarget = 1;
            }

            if (focusTarget == 0)
            {
                serversListBox.Focus();
            }
            else
            {
                queryTextBox.Focus();
            }
        }
        catch (Exception ex)
        {
            throw;
        }
    }

    private void Export()
    {
        IEnumerator checkedEnumerator;
        object checkedItem;
        IDisposable disposable;

        if (folderTextBox.Text == "")
        {
            MessageBox.Show(this, StringTable.GetString(87030), StringTable.GetString(86993), (MessageBoxButtons)ArrayDataAccess.GetIntElement(0), (MessageBoxIcon)ArrayDataAccess.GetIntElement(30));
        }
        else
        {
            if (multiServerMode && serversListBox.CheckedItems.Count == 0)
            {
                MessageBox.Show(StringTable.GetString(86959));
            }
            else
            {
                checkedEnumerator = serversListBox.CheckedItems.GetEnumerator();

                try
                {
                    while (checkedEnumerator.MoveNext())
                    {
                        checkedItem = checkedEnumerator.Current;
                        selectedItems.Add(checkedItem as TextRecord);
                    }
                }
                finally
                {
                    disposable = checkedEnumerator as IDisposable;
                    if (disposable != null)
                        disposable.Dispose();
                }

                DialogResult = (DialogResult)ArrayDataAccess.GetIntElement(1);
                Close();
            }
        }
    }

    private void ExportButton_Click(object sender, EventArgs e)
    {
        try
        {
            Export();
        }
        catch (Exception ex)
        {
            throw;
        }
    }

    private void UpdatePreview()
    {
        try
        {
            previewTextBox.Text = string.Concat(StringTable.GetString(86894), rowLimitTextBox.Text, StringTable.GetString(86860), queryTextBox.Text);
        }
        catch (Exception ex)
        {
            throw;
        }
    }

    private void RowLimitTextBox_KeyUp(object sender, KeyEventArgs e)
    {
        try
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Enter)
            {
                Export();
            }
        }
        catch (Exception ex)
        {
            throw;
        }
    }

    private void QueryTextBox_TextChanged(object sender, EventArgs e)
    {
        try
        {
            UpdatePreview();
        }
        catch (Exception ex)
        {
            throw;
        }
    }

    private void RowLimitTextBox_TextChanged(object sender, EventArgs e)
    {
        try
        {
            UpdatePreview();
        }
        catch (Exception ex)
        {
            throw;
        }
    }

    private void BrowseButton_Click(object sender, EventArgs e)
    {
        try
        {
            using (FolderBrowserDialog folderDialog = new FolderBrowserDialog())
            {
                folderDialog.SelectedPath = ExcelExportSettings.GetInstance().LastUsedFolder;
                folderDialog.ShowNewFolderButton = ArrayDataAccess.GetIntElement(1) != 0;
                folderDialog.Description = StringTable.GetString(86960);
                if ((int)folderDialog.ShowDialog() == ArrayDataAccess.GetIntElement(1))
                {
                    folderTextBox.Text = folderDialog.SelectedPath;
                    ExcelExportSettings.GetInstance().LastUsedFolder = folderDialog.SelectedPath;
                    ExcelExportSettings.GetInstance().Save();
                    exportButton.Enabled = ArrayDataAccess.GetIntElement(1) != 0;
                }
            }
        }
        catch (Exception ex)
        {
            throw;
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing == true)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    public string ContentText
    {
        get
        {
            string content;
            try
            {
                if (multiServerMode)
                {
                    content = "";
                }
                else
                {
                    content = queryTextBox.Text;
                }
            }

            catch (Exception ex)
            {
                throw;
            }

            return content;
        }
    }

    public ulong RowLimit
    {
        get
        {
            ulong rowLimit;
            try
            {
                rowLimit = Convert.ToUInt64(rowLimitTextBox.Text);
            }

            catch (Exception ex)
            {
                throw;
            }

            return rowLimit;
        }
    }

    public string FolderPath
    {
        get
        {
            string folderPath;
            try
            {
                folderPath = folderTextBox.Text;
            }

            catch (Exception ex)
            {
                throw;
            }

            return folderPath;
        }
    }

    internal List<TextRecord> GetSelectedItems()
    {
        List<TextRecord> items;
        try
        {
            items = selectedItems;
        }

        catch (Exception ex)
        {
            throw;
        }

        return items;
    }
    private bool multiServerMode;
    private List<TextRecord> selectedItems;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button optionsButton;
    private System.Windows.Forms.Panel bottomPanel;
    private System.Windows.Forms.Button exportButton;
    private System.Windows.Forms.Label rowLimitLabel;
    private System.Windows.Forms.TextBox rowLimitTextBox;
    private System.Windows.Forms.CheckBox selectAllCheckBox;
    private System.Windows.Forms.Label selectAllLabel;
    private System.Windows.Forms.TextBox folderTextBox;
    private System.Windows.Forms.Label serversLabel;
    private System.Windows.Forms.CheckedListBox serversListBox;
    private System.Windows.Forms.Button browseButton;
    private System.Windows.Forms.Panel folderPanel;
    private System.Windows.Forms.TextBox queryTextBox;
    private System.Windows.Forms.TextBox previewTextBox;
    private System.Windows.Forms.Label queryLabel;
    private System.Windows.Forms.Panel serversPanel;
    private System.Windows.Forms.Panel queryPanel;
    private System.Windows.Forms.Label folderLabel;
}
