/*
 * Collects export choices in a dialog and hands them back to its caller. InitializeState uses
 * _objectMode to choose between an object list panel and a query text panel, and it seeds
 * _statements. The text-box handlers keep the row limit numeric and the preview current. Export
 * checks the folder and the selection, then closes with DialogResult.OK. The caller then reads
 * Template, RowLimit, FolderPath and GetSelectedItems, and the chosen folder is persisted through
 * ExcelExportSettings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SSMSToolsPackFeatures.ExcelExport;

public partial class ExcelExportForm : Form
{
    private void InitializeState()
    {
        // Query mode seeds one entry here. Object mode starts empty and gets entries only when
        // Export appends the checked items.
        _statements = new List<StatementInfo>();
        _objectsPanel.Visible = _objectMode;
        _queryPanel.Visible = !_objectMode;
        if (_objectMode)
        {
            this.b();
            // The box starts unchecked, so setting it fires SelectAllCheckBox_CheckedChanged,
            // which checks every item the list holds at that moment.
            _selectAllCheckBox.Checked = true;
        }
        else
        {
            var leadingText = _source.u.v();
            var trailingText = _source.u.x();
            _statements.Add(new StatementInfo(0, leadingText, trailingText));
            this.UpdatePreview();
        }

        _folderTextBox.Text = ExcelExportSettings.GetInstance().LastUsedFolder;
    }

    private void RowLimitTextBox_Leave(object sender, EventArgs e)
    {
        var textBox = sender as TextBox;
        // Anything a ulong cannot hold resets the box: empty text, "-5", letters, or a value above
        // 18446744073709551615. The reset fires TextChanged, so the preview follows.
        if (!ulong.TryParse(textBox.Text, out _))
        {
            textBox.Text = "1048575";
        }
    }

    private void RowLimitTextBox_KeyUp(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
        {
            // Runs the same check as leaving the box, since Enter closes the dialog without focus
            // ever leaving it.
            this.RowLimitTextBox_Leave(sender, EventArgs.Empty);
            this.Export();
        }
    }

    private void Export()
    {
        if (_folderTextBox.Text == "")
        {
            MessageBox.Show(this, StringTable.fh(78387), StringTable.fh(78354), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return;
        }

        if (_objectMode)
        {
            if (_objectsListBox.CheckedItems.Count == 0)
            {
                MessageBox.Show("Please select at least 1 table to export.");
                return;
            }
        }

        // Appends to whatever _statements already holds, so in query mode the seeded entry stays
        // first in the list.
        foreach (var selectedItem in _objectsListBox.CheckedItems)
            _statements.Add(selectedItem as StatementInfo);

        // Setting DialogResult before Close lets a ShowDialog caller tell a finished export from a
        // dismissed window.
        DialogResult = DialogResult.OK;
        Close();
    }

    public string Template
    {
        get
        {
            if (_objectMode)
            {
                // Object mode has no template, so callers get an empty string instead of the
                // hidden box's text.
                return "";
            }

            return _templateTextBox.Text;
        }
    }

    public ulong RowLimit
    {
        get
        {
            // Relies on the Leave handler having normalised the text; pressing Enter in the box
            // runs that handler before exporting.
            return Convert.ToUInt64(_rowLimitTextBox.Text);
        }
    }

    public string FolderPath
    {
        get
        {
            return _folderTextBox.Text;
        }
    }

    internal List<StatementInfo> GetSelectedItems()
    {
        // Returns the live field rather than a copy, and it holds the checked items only after
        // Export has run.
        return _statements;
    }

    private void BrowseButton_Click(object sender, EventArgs e)
    {
        using (FolderBrowserDialog dialog = new FolderBrowserDialog())
        {
            dialog.SelectedPath = ExcelExportSettings.GetInstance().LastUsedFolder;
            dialog.Description = "Select location to save your Excel file.";
            dialog.ShowNewFolderButton = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // The folder is saved at once, so the next dialog opens here even if this export
                // is then abandoned.
                ExcelExportSettings.GetInstance().LastUsedFolder = dialog.SelectedPath;
                _folderTextBox.Text = dialog.SelectedPath;
                ExcelExportSettings.GetInstance().Save();
                _exportButton.Enabled = true;
            }
        }
    }

    private void SelectAllCheckBox_CheckedChanged(object sender, EventArgs e)
    {
        var isChecked = (sender as CheckBox).Checked;
        for (var i = 0; i < _objectsListBox.Items.Count; i++)
        {
            _objectsListBox.SetItemChecked(i, isChecked);
        }
    }

    private void ExportButton_Click(object sender, EventArgs e)
    {
        this.Export();
    }

    private void TemplateTextBox_TextChanged(object sender, EventArgs e)
    {
        this.UpdatePreview();
    }

    private void UpdatePreview()
    {
        // The template text follows the notice with no separator. For example, a limit of 500 and
        // template "x" give text ending in "\"500\" cells by software performing the test.x".
        _previewTextBox.Text = "Please note that output may be trimmed to the largest block of \"" + this._rowLimitTextBox.Text + "\" cells by software performing the test." + this._templateTextBox.Text;
    }

    private void RowLimitTextBox_TextChanged(object sender, EventArgs e)
    {
        this.UpdatePreview();
    }

    private void InfoButton_Click(object sender, EventArgs e)
    {
        using (var infoDialog = new InfoDialog())
        {
            infoDialog.ShowDialog();
        }
    }

    private void ExcelExportForm_Shown(object sender, EventArgs e)
    {
        // Only one of the two panels is visible, so focus goes to that panel's main control.
        if (_objectMode)
        {
            _objectsListBox.Focus();
            return;
        }

        _templateTextBox.Focus();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && _components != null)
        {
            _components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Both mode panels get the same location and size, so the Visible toggling in InitializeState
    /// swaps one for the other in place.
    /// </summary>
    private void InitializeComponent()
    {
        _infoButton = new Button();
        _bottomPanel = new Panel();
        _exportButton = new Button();
        _rowLimitLabel = new Label();
        _rowLimitTextBox = new TextBox();
        _selectAllCheckBox = new CheckBox();
        _objectsHeaderLabel = new Label();
        _folderTextBox = new TextBox();
        _folderLabel = new Label();
        _objectsListBox = new CheckedListBox();
        _browseButton = new Button();
        _folderPanel = new Panel();
        _templateTextBox = new TextBox();
        _previewTextBox = new TextBox();
        _templateLabel = new Label();
        _objectsPanel = new Panel();
        _queryPanel = new Panel();
        _warningLabel = new Label();
        _folderPanel.SuspendLayout();
        _objectsPanel.SuspendLayout();
        _queryPanel.SuspendLayout();
        SuspendLayout();
        _infoButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        _infoButton.BackColor = SystemColors.Control;
        _infoButton.Font = new Font("Segoe UI Semibold", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
        _infoButton.ForeColor = SystemColors.ControlText;
        _infoButton.ImageAlign = ContentAlignment.MiddleLeft;
        _infoButton.Location = new Point(488, 47);
        _infoButton.Margin = new Padding(4);
        _infoButton.Name = "infoButton";
        _infoButton.Size = new Size(344, 63);
        _infoButton.TabIndex = 27;
        _infoButton.Text = "Cancel";
        _infoButton.UseVisualStyleBackColor = false;
        _infoButton.Click += new EventHandler(this.InfoButton_Click);
        _bottomPanel.BackColor = Color.FromArgb(0, 127, 128);
        _bottomPanel.Dock = DockStyle.Bottom;
        _bottomPanel.Location = new Point(0, 553);
        _bottomPanel.Margin = new Padding(4);
        _bottomPanel.Name = "bottomPanel";
        _bottomPanel.Size = new Size(487, 25);
        _bottomPanel.TabIndex = 151;
        _exportButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        _exportButton.BackColor = SystemColors.Control;
        _exportButton.Font = new Font("Segoe UI Semibold", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
        _exportButton.ForeColor = SystemColors.ControlText;
        _exportButton.ImageAlign = ContentAlignment.MiddleLeft;
        _exportButton.Location = new Point(482, 358);
        _exportButton.Margin = new Padding(4);
        _exportButton.Name = "exportButton";
        _exportButton.Size = new Size(483, 63);
        _exportButton.TabIndex = 50;
        _exportButton.Text = "Export to Excel";
        _exportButton.UseVisualStyleBackColor = false;
        _exportButton.Click += new EventHandler(this.ExportButton_Click);
        _rowLimitLabel.AutoSize = true;
        _rowLimitLabel.BackColor = SystemColors.Control;
        _rowLimitLabel.ForeColor = SystemColors.ControlText;
        _rowLimitLabel.Location = new Point(106, 27);
        _rowLimitLabel.Name = "rowLimitLabel";
        _rowLimitLabel.Size = new Size(41, 13);
        _rowLimitLabel.TabIndex = 132;
        _rowLimitLabel.Text = "Offset: ";
        _rowLimitTextBox.Location = new Point(47, 47);
        _rowLimitTextBox.Margin = new Padding(3, 4, 3, 4);
        _rowLimitTextBox.Name = "rowLimitTextBox";
        _rowLimitTextBox.Size = new Size(98, 22);
        _rowLimitTextBox.TabIndex = 38;
        _rowLimitTextBox.Text = "0";
        _rowLimitTextBox.TextChanged += new EventHandler(this.RowLimitTextBox_TextChanged);
        _rowLimitTextBox.KeyUp += new KeyEventHandler(this.RowLimitTextBox_KeyUp);
        _rowLimitTextBox.Leave += new EventHandler(this.RowLimitTextBox_Leave);
        _selectAllCheckBox.AutoSize = true;
        _selectAllCheckBox.BackColor = Color.White;
        _selectAllCheckBox.FlatAppearance.BorderColor = Color.Black;
        _selectAllCheckBox.Location = new Point(4, 92);
        _selectAllCheckBox.Margin = new Padding(3, 4, 3, 4);
        _selectAllCheckBox.Name = "selectAllCheckBox";
        _selectAllCheckBox.Size = new Size(27, 50);
        _selectAllCheckBox.TabIndex = 80;
        _selectAllCheckBox.UseVisualStyleBackColor = false;
        _selectAllCheckBox.CheckedChanged += new EventHandler(this.SelectAllCheckBox_CheckedChanged);
        _objectsHeaderLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        _objectsHeaderLabel.BackColor = Color.White;
        _objectsHeaderLabel.BorderStyle = BorderStyle.FixedSingle;
        _objectsHeaderLabel.Location = new Point(0, 76);
        _objectsHeaderLabel.Margin = new Padding(4, 0, 4, 0);
        _objectsHeaderLabel.Name = "objectsHeaderLabel";
        _objectsHeaderLabel.Padding = new Padding(27, 0, 0, 0);
        _objectsHeaderLabel.Size = new Size(416, 76);
        _objectsHeaderLabel.TabIndex = 30;
        _objectsHeaderLabel.Text = "Select Columns to be included in output.";
        _objectsHeaderLabel.TextAlign = ContentAlignment.MiddleLeft;
        _folderTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        _folderTextBox.BackColor = SystemColors.Window;
        _folderTextBox.Location = new Point(4, 4);
        _folderTextBox.Margin = new Padding(3, 4, 3, 4);
        _folderTextBox.Name = "folderTextBox";
        _folderTextBox.ReadOnly = true;
        _folderTextBox.Size = new Size(554, 22);
        _folderTextBox.TabIndex = 25;
        _folderLabel.AutoSize = true;
        _folderLabel.BackColor = SystemColors.Control;
        _folderLabel.ForeColor = SystemColors.ControlText;
        _folderLabel.Location = new Point(414, 0);
        _folderLabel.Name = "folderLabel";
        _folderLabel.Size = new Size(144, 13);
        _folderLabel.TabIndex = 47;
        _folderLabel.Text = "Export Folder: ";
        _objectsListBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        _objectsListBox.BorderStyle = BorderStyle.FixedSingle;
        _objectsListBox.CheckOnClick = true;
        _objectsListBox.FormattingEnabled = true;
        _objectsListBox.IntegralHeight = false;
        _objectsListBox.Location = new Point(0, 48);
        _objectsListBox.Margin = new Padding(3, 4, 3, 4);
        _objectsListBox.Name = "objectsListBox";
        _objectsListBox.Size = new Size(416, 531);
        _objectsListBox.TabIndex = 35;
        _objectsListBox.ThreeDCheckBoxes = true;
        _browseButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        _browseButton.BackgroundImageLayout = ImageLayout.None;
        _browseButton.FlatAppearance.BorderSize = 0;
        _browseButton.FlatAppearance.MouseDownBackColor = Color.White;
        _browseButton.FlatAppearance.MouseOverBackColor = Color.White;
        _browseButton.Font = new Font("Segoe UI Semibold", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
        _browseButton.Location = new Point(555, 1);
        _browseButton.Margin = new Padding(4);
        _browseButton.Name = "browseButton";
        _browseButton.Size = new Size(146, 42);
        _browseButton.TabIndex = 31;
        _browseButton.Text = "Export Options";
        _browseButton.UseVisualStyleBackColor = true;
        _browseButton.Click += new EventHandler(this.BrowseButton_Click);
        _folderPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        _folderPanel.Controls.Add(_browseButton);
        _folderPanel.Controls.Add(_folderTextBox);
        _folderPanel.Location = new Point(80, 449);
        _folderPanel.Margin = new Padding(4);
        _folderPanel.Name = "folderPanel";
        _folderPanel.Size = new Size(522, 63);
        _folderPanel.TabIndex = 149;
        _templateTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        _templateTextBox.BorderStyle = BorderStyle.FixedSingle;
        _templateTextBox.Font = new Font("Microsoft Sans Serif", 11.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        _templateTextBox.Location = new Point(0, 76);
        _templateTextBox.Margin = new Padding(3, 4, 3, 4);
        _templateTextBox.Multiline = true;
        _templateTextBox.Name = "templateTextBox";
        _templateTextBox.Size = new Size(416, 263);
        _templateTextBox.TabIndex = 1;
        _templateTextBox.TextChanged += new EventHandler(this.TemplateTextBox_TextChanged);
        _previewTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        _previewTextBox.BackColor = Color.Gainsboro;
        _previewTextBox.BorderStyle = BorderStyle.FixedSingle;
        _previewTextBox.Font = new Font("Microsoft Sans Serif", 11.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        _previewTextBox.Location = new Point(0, 110);
        _previewTextBox.Margin = new Padding(3, 4, 3, 4);
        _previewTextBox.Multiline = true;
        _previewTextBox.Name = "previewTextBox";
        _previewTextBox.ReadOnly = true;
        _previewTextBox.Size = new Size(416, 98);
        _previewTextBox.TabIndex = 4;
        _templateLabel.AutoSize = true;
        _templateLabel.BackColor = SystemColors.Control;
        _templateLabel.ForeColor = SystemColors.ControlText;
        _templateLabel.Location = new Point(414, 0);
        _templateLabel.Name = "templateLabel";
        _templateLabel.Size = new Size(214, 13);
        _templateLabel.TabIndex = 1;
        _templateLabel.Text = "code that shapes output.";
        _objectsPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        _objectsPanel.Controls.Add(_selectAllCheckBox);
        _objectsPanel.Controls.Add(_objectsHeaderLabel);
        _objectsPanel.Controls.Add(_folderLabel);
        _objectsPanel.Controls.Add(_objectsListBox);
        _objectsPanel.Location = new Point(47, 133);
        _objectsPanel.Margin = new Padding(4);
        _objectsPanel.Name = "objectsPanel";
        _objectsPanel.Size = new Size(416, 348);
        _objectsPanel.TabIndex = 142;
        _queryPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        _queryPanel.Controls.Add(_templateTextBox);
        _queryPanel.Controls.Add(_previewTextBox);
        _queryPanel.Controls.Add(_templateLabel);
        _queryPanel.Location = new Point(47, 133);
        _queryPanel.Margin = new Padding(4);
        _queryPanel.Name = "queryPanel";
        _queryPanel.Size = new Size(416, 348);
        _queryPanel.TabIndex = 147;
        _warningLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        _warningLabel.AutoSize = true;
        _warningLabel.BackColor = SystemColors.Control;
        _warningLabel.ForeColor = SystemColors.ControlText;
        _warningLabel.Location = new Point(52, 393);
        _warningLabel.Name = "warningLabel";
        _warningLabel.Size = new Size(180, 13);
        _warningLabel.TabIndex = 159;
        _warningLabel.Text = "IF YOU SELECT TABLE-VALUED FUNCTIONS" + Environment.NewLine + "DO NOT CHECK THE INCLUDE DATA BOX";
        AutoScaleDimensions = new SizeF(7f, 15f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(487, 521);
        Controls.Add(_warningLabel);
        Controls.Add(_infoButton);
        Controls.Add(_bottomPanel);
        Controls.Add(_exportButton);
        Controls.Add(_rowLimitLabel);
        Controls.Add(_rowLimitTextBox);
        Controls.Add(_folderPanel);
        Controls.Add(_objectsPanel);
        Controls.Add(_queryPanel);
        MinimumSize = new Size(490, 490);
        Name = "ExcelExportForm";
        ShowIcon = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "Export to Excel";
        Shown += new EventHandler(this.ExcelExportForm_Shown);
        _folderPanel.ResumeLayout(false);
        _folderPanel.PerformLayout();
        _objectsPanel.ResumeLayout(false);
        _objectsPanel.PerformLayout();
        _queryPanel.ResumeLayout(false);
        _queryPanel.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }

    /// <summary>
    /// Read by InitializeState, Export, Template and the Shown handler to pick between object mode
    /// and query mode.
    /// </summary>
    private bool _objectMode;
    private List<StatementInfo> _statements;
    private IContainer _components;
    private Button _infoButton;
    private Panel _bottomPanel;
    private Button _exportButton;
    private Label _rowLimitLabel;
    private TextBox _rowLimitTextBox;
    private CheckBox _selectAllCheckBox;
    private Label _objectsHeaderLabel;
    private TextBox _folderTextBox;
    private Label _folderLabel;
    private CheckedListBox _objectsListBox;
    private Button _browseButton;
    private Panel _folderPanel;
    private TextBox _templateTextBox;
    private TextBox _previewTextBox;
    private Label _templateLabel;
    private Panel _objectsPanel;
    private Panel _queryPanel;
    private Label _warningLabel;
}
