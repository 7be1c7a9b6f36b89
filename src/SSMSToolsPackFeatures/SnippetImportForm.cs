/*
 * Lets the user pick snippets to import from an XML file, marking by default every one it finds.
 * The flow starts at the file button, which fills a DataTable from the chosen file. It checks
 * names against the snippets already held in SqlSnippetSettings, binds the table to the grid and
 * the two text boxes, and sets the selected/total label. Clicks, the Space key and the All box
 * each flip the Sel column, and the label is recomputed after each. After the dialog returns,
 * GetSelectedSnippets turns the checked rows into CacheEntry objects.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using PostSharp;
using SSMSToolsPackFeatures.SqlSnippet;

/// <summary>
/// Modal dialog whose OK and Cancel buttons close it through their DialogResult values; the caller
/// reads the choice with GetSelectedSnippets.
/// </summary>
public class SnippetImportForm : Form
{
    /// <summary>
    /// Raised while a row handler unchecks the All box, so SelectAllCheckBox_CheckedChanged returns
    /// early instead of overwriting every row's Sel value.
    /// </summary>
    private bool suppressSelectAllChanged;

    /// <summary>
    /// Set by the Space handler and consumed by the next CellClick on column 0, which then clears
    /// it and returns without toggling.
    /// </summary>
    private bool ignoreNextCellClick;

    private IContainer components;
    private Panel bottomBarPanel;

    private DataGridView snippetsGrid;
    private SplitContainer splitContainer;

    private Button okButton;

    private Button cancelButton;
    private Button selectFileButton;

    private Label fileLabel;
    private TextBox filePathTextBox;
    private RichTextBox snippetSqlTextBox;
    private CheckBox selectAllCheckBox;
    private Label countLabel;
    private Label countTopLabel;
    private RichTextBox descriptionTextBox;
    private Panel sqlPanel;
    private Label sqlHeadingLabel;
    private Panel descriptionPanel;
    private Label descriptionTitleLabel;
    private Panel separatorPanel;

    public SnippetImportForm()
    {
        this.InitializeComponent();
        // Checking All here already runs SelectAllCheckBox_CheckedChanged, but with no rows bound
        // yet it only sets the label to "0/0".
        this.selectAllCheckBox.Checked = true;
        this.descriptionPanel.Visible = false;
    }

    private void LoadSnippets(string filePath)
    {
        // Column order matters: the row arrays built below fill Sel, Name, IsEnabled, Snippet,
        // Description and File by position.
        DataTable table = new DataTable();
        table.Columns.Add("Sel", typeof(bool));
        table.Columns.Add("Name", typeof(string));
        table.Columns.Add("IsEnabled", typeof(bool));
        table.Columns.Add("Snippet", typeof(string));
        table.Columns.Add("Description", typeof(string));
        table.Columns.Add("File", typeof(string));
        table.Columns["Sel"].DefaultValue = true;
        table.Columns["Name"].DefaultValue = "";
        table.Columns["IsEnabled"].DefaultValue = true;
        table.Columns["Snippet"].DefaultValue = "";
        table.Columns["Description"].DefaultValue = "";
        table.Columns["File"].DefaultValue = "";

        // Names are lowercased so the later IndexOf match ignores case. The two lists line up by
        // index only while each existing snippet has exactly one Name and one Description element.
        IEnumerable<XElement> existingSnippets = XDocument.Parse(SqlSnippetSettings.GetInstance().SqlSnippets).Root.Elements("DbaSqlSnippet");
        List<string> existingNames = existingSnippets.Elements("Name").Select(x => x.Value.ToLower()).ToList();
        List<string> existingDescriptions = existingSnippets.Elements("Description").Select(x => x.Value).ToList();

        // A missing Name, Description or Enabled element, or an Enabled text other than
        // true/false, throws here. The exception reaches SelectFileButton_Click before the grid is
        // rebound, so the previous list stays on screen.
        foreach (XElement current in XDocument.Load(this.filePathTextBox.Text).Root.Elements("DbaSqlSnippet"))
        {
            string name = current.Element("Name").Value;
            string description = current.Element("Description").Value;
            if (description == "")
            {
                description = "";
            }
            bool enabled = bool.Parse(current.Element("Enabled").Value);
            string file = "";
            // File is optional; when it is absent the row keeps an empty string.
            XElement xelement = current.Element("File");
            if (xelement != null)
            {
                file = xelement.Value;
            }
            // For example, an imported "MySnip" finds an existing "mysnip" at index 2, and that
            // snippet's stored description fills column 4; with no match, column 4 is empty.
            int existingIndex = existingNames.IndexOf(name.ToLower());
            if (existingIndex >= 0)
            {
                DataRowCollection rows = table.Rows;
                object[] values = new object[6];
                values[0] = true;
                values[1] = name;
                values[2] = enabled;
                values[3] = description;
                values[4] = existingDescriptions[existingIndex];
                values[5] = file;
                rows.Add(values);
            }
            else
            {
                DataRowCollection rows = table.Rows;
                object[] values = new object[6];
                values[0] = true;
                values[1] = name;
                values[2] = enabled;
                values[3] = description;
                values[4] = "";
                values[5] = file;
                rows.Add(values);
            }
        }

        // Rebinding replaces any earlier table, and the grid is then sorted by Name ascending, so
        // its order can differ from the table order.
        this.snippetsGrid.DataSource = table;
        this.snippetsGrid.Columns["Sel"].HeaderText = "Sel";
        this.snippetsGrid.Columns["Sel"].SortMode = DataGridViewColumnSortMode.Automatic;
        this.snippetsGrid.Columns["Sel"].Resizable = DataGridViewTriState.False;
        this.snippetsGrid.Columns["Sel"].Width = 28;
        this.snippetsGrid.Columns["Name"].HeaderText = "";
        this.snippetsGrid.Columns["Name"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        this.snippetsGrid.Columns["Name"].SortMode = DataGridViewColumnSortMode.Automatic;
        this.snippetsGrid.Sort(this.snippetsGrid.Columns["Name"], ListSortDirection.Ascending);
        this.snippetsGrid.Columns["IsEnabled"].HeaderText = "";
        this.snippetsGrid.Columns["IsEnabled"].SortMode = DataGridViewColumnSortMode.Automatic;
        this.snippetsGrid.Columns["IsEnabled"].Resizable = DataGridViewTriState.False;
        this.snippetsGrid.Columns["IsEnabled"].Width = 65;
        this.snippetsGrid.Columns["Snippet"].Visible = false;
        this.snippetsGrid.Columns["Description"].Visible = false;
        this.snippetsGrid.Columns["File"].Visible = false;
        // Clearing first is needed because the method can run once per chosen file, and WinForms
        // rejects a second binding to the same Text property. The bound boxes follow the grid's
        // current row.
        this.snippetSqlTextBox.DataBindings.Clear();
        this.snippetSqlTextBox.DataBindings.Add("Text", table, "Snippet");
        this.descriptionTextBox.DataBindings.Clear();
        this.descriptionTextBox.DataBindings.Add("Text", table, "Description");

        // Every row starts selected, so for example 5 snippets show "5/5".
        int count = table.Rows.Count;
        string countText = count.ToString();
        this.countTopLabel.Text = countText + "/" + countText;
    }

    internal IList<CacheEntry> GetSelectedSnippets()
    {
        // Reads the DataTable rows, so results come in file order rather than grid sort order.
        // DataSource is null until a file has loaded, which makes the cast yield null.
        return (this.snippetsGrid.DataSource as DataTable).Rows.Cast<DataRow>()
            .Where(row => Convert.ToBoolean(row["Sel"]))
            .Select(row => new CacheEntry(row["Snippet"].ToString(), row["Name"].ToString(), Convert.ToBoolean(row["IsEnabled"]), row["Sel"].ToString(), null))
            .ToList();
    }

    private void SelectFileButton_Click(object sender, EventArgs e)
    {
        // Only one XML file can be picked. On Cancel the method returns, leaving the path and the
        // grid unchanged.
        using (OpenFileDialog dialog = new OpenFileDialog
        {
            Title = "",
            Filter = "XML (*.xml) | *.xml",
            Multiselect = false,
            RestoreDirectory = false
        })
        {
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            this.filePathTextBox.Text = dialog.FileName;
        }
        try
        {
            this.LoadSnippets(this.filePathTextBox.Text);
        }
        catch (Exception ex)
        {
            MessageBox.Show(this, "The file could not be loaded: " + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    private void SnippetsGrid_CellClick(object sender, DataGridViewCellEventArgs e)
    {
        // Row index -1 is the header row; only clicks on the Sel column toggle.
        if (e.RowIndex < 0 || e.ColumnIndex != 0)
        {
            return;
        }
        if (ignoreNextCellClick)
        {
            ignoreNextCellClick = false;
            return;
        }
        DataGridView dataGridView = sender as DataGridView;
        // The cell is read-only, so the value is set in code. For example, with 5 rows, unchecking
        // one of 4 checked gives "3/5".
        dataGridView[0, e.RowIndex].Value = !Convert.ToBoolean(dataGridView[0, e.RowIndex].Value);
        int count = snippetsGrid.Rows.Count;
        string totalText = count.ToString();
        count = snippetsGrid.Rows.Cast<DataGridViewRow>().Count(IsGridRowChecked);
        string countText = count.ToString();
        this.countTopLabel.Text = countText + "/" + totalText;
        // Any manual change means not all rows are selected; the flag keeps the All handler from
        // resetting every row.
        suppressSelectAllChanged = true;
        this.selectAllCheckBox.Checked = false;
        suppressSelectAllChanged = false;
    }

    private void SnippetsGrid_KeyUp(object sender, KeyEventArgs e)
    {
        if (e.KeyCode != Keys.Space)
        {
            return;
        }
        DataGridView dataGridView = sender as DataGridView;
        if (dataGridView.SelectedRows == null || dataGridView.SelectedRows.Count == 0)
        {
            return;
        }
        // Space flips every selected row, because the grid uses full-row selection.
        foreach (DataGridViewRow row in dataGridView.SelectedRows)
        {
            int index = row.Index;
            dataGridView[0, index].Value = !Convert.ToBoolean(dataGridView[0, index].Value);
        }
        int count = snippetsGrid.Rows.Count;
        string totalText = count.ToString();
        count = snippetsGrid.Rows.Cast<DataGridViewRow>().Count(IsGridRowEnabled);
        string countText = count.ToString();
        this.countTopLabel.Text = countText + "/" + totalText;
        suppressSelectAllChanged = true;
        this.selectAllCheckBox.Checked = false;
        suppressSelectAllChanged = false;
        // Consumed by the next column-0 CellClick, which then skips its toggle once.
        ignoreNextCellClick = true;
    }

    private void SelectAllCheckBox_CheckedChanged(object sender, EventArgs e)
    {
        if (suppressSelectAllChanged)
        {
            return;
        }
        // Applies the box state to every row, then shows n/n or 0/n, e.g. "7/7" or "0/7".
        bool @checked = this.selectAllCheckBox.Checked;
        foreach (DataGridViewRow dataGridViewRow in snippetsGrid.Rows)
        {
            snippetsGrid[0, dataGridViewRow.Index].Value = @checked;
        }
        string totalText = snippetsGrid.Rows.Count.ToString();
        if (@checked)
        {
            this.countTopLabel.Text = totalText + "/" + totalText;
            return;
        }
        this.countTopLabel.Text = "0/" + totalText;
    }

    private void Form_Shown(object sender, EventArgs e)
    {
        // Clears the initial current cell so no row appears entered, and leaves focus on the file
        // button.
        snippetsGrid.CurrentCell = null;
        selectFileButton.Focus();
    }

    private void SnippetsGrid_RowEnter(object sender, DataGridViewCellEventArgs e)
    {
        DataGridView dataGridView = sender as DataGridView;
        // The description panel shows only when the entered row's File cell is not null.
        if (dataGridView["File", e.RowIndex].Value == null)
        {
            this.descriptionPanel.Visible = false;
            return;
        }
        this.descriptionPanel.Visible = true;
    }

    /// <summary>
    /// Predicate for Enumerable.Count over grid rows, reading the Sel column.
    /// </summary>
    private static bool IsGridRowChecked(DataGridViewRow row)
    {
        return Convert.ToBoolean(row.Cells["Sel"].Value);
    }

    /// <summary>
    /// Same shape as IsGridRowChecked but reads the IsEnabled column.
    /// </summary>
    private static bool IsGridRowEnabled(DataGridViewRow row)
    {
        return Convert.ToBoolean(row.Cells["IsEnabled"].Value);
    }

    protected override void Dispose(bool disposing)
    {
        // components stays null here because no component is added to it, so only the base
        // disposal runs.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds and lays out the controls and wires the grid, button, checkbox and Shown events. It
    /// also makes OK the Enter-key button.
    /// </summary>
    private void InitializeComponent()
    {
        this.bottomBarPanel = new Panel();
        this.snippetsGrid = new DataGridView();
        this.splitContainer = new SplitContainer();
        this.sqlPanel = new Panel();
        this.snippetSqlTextBox = new RichTextBox();
        this.sqlHeadingLabel = new Label();
        this.descriptionPanel = new Panel();
        this.descriptionTextBox = new RichTextBox();
        this.separatorPanel = new Panel();
        this.descriptionTitleLabel = new Label();
        this.okButton = new Button();
        this.cancelButton = new Button();
        this.selectFileButton = new Button();
        this.fileLabel = new Label();
        this.filePathTextBox = new TextBox();
        this.selectAllCheckBox = new CheckBox();
        this.countLabel = new Label();
        this.countTopLabel = new Label();
        ((ISupportInitialize)this.snippetsGrid).BeginInit();
        ((ISupportInitialize)this.splitContainer).BeginInit();
        this.splitContainer.Panel1.SuspendLayout();
        this.splitContainer.Panel2.SuspendLayout();
        this.splitContainer.SuspendLayout();
        this.sqlPanel.SuspendLayout();
        this.descriptionPanel.SuspendLayout();
        SuspendLayout();
        this.bottomBarPanel.BackColor = Color.FromArgb(0, 107, 128);
        this.bottomBarPanel.Dock = DockStyle.Bottom;
        this.bottomBarPanel.Location = new Point(0, 129);
        this.bottomBarPanel.Margin = new Padding(2);
        this.bottomBarPanel.Name = "Bar2";
        this.bottomBarPanel.Size = new Size(102, 5);
        this.bottomBarPanel.TabIndex = 38;
        this.snippetsGrid.AllowUserToAddRows = false;
        this.snippetsGrid.AllowUserToDeleteRows = false;
        this.snippetsGrid.AllowUserToResizeColumns = false;
        this.snippetsGrid.AllowUserToResizeRows = false;
        this.snippetsGrid.BackgroundColor = Color.White;
        this.snippetsGrid.BorderStyle = BorderStyle.None;
        this.snippetsGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.snippetsGrid.Dock = DockStyle.Fill;
        this.snippetsGrid.Location = new Point(0, 0);
        this.snippetsGrid.Name = "dgvSnippets";
        this.snippetsGrid.ReadOnly = true;
        this.snippetsGrid.RowHeadersVisible = false;
        this.snippetsGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        this.snippetsGrid.Size = new Size(162, 131);
        this.snippetsGrid.TabIndex = 0x84;
        this.snippetsGrid.CellClick += new DataGridViewCellEventHandler(SnippetsGrid_CellClick);
        this.snippetsGrid.RowEnter += new DataGridViewCellEventHandler(SnippetsGrid_RowEnter);
        this.snippetsGrid.KeyUp += new KeyEventHandler(SnippetsGrid_KeyUp);
        this.splitContainer.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
        this.splitContainer.BorderStyle = BorderStyle.FixedSingle;
        this.splitContainer.Location = new Point(47, 133);
        this.splitContainer.Name = "splitContainer1";
        this.splitContainer.Panel1.Controls.Add(this.snippetsGrid);
        this.splitContainer.Panel2.Controls.Add(this.sqlPanel);
        this.splitContainer.Panel2.Controls.Add(this.descriptionPanel);
        this.splitContainer.Size = new Size(0x40, 134);
        this.splitContainer.SplitterDistance = 0xa3;
        this.splitContainer.TabIndex = 0x75;
        this.sqlPanel.Controls.Add(this.snippetSqlTextBox);
        this.sqlPanel.Controls.Add(this.sqlHeadingLabel);
        this.sqlPanel.Dock = DockStyle.Fill;
        this.sqlPanel.Location = new Point(0, 0);
        this.sqlPanel.Name = "pnlSql";
        this.sqlPanel.Size = new Size(0xa4, 20);
        this.sqlPanel.TabIndex = 0xa5;
        this.snippetSqlTextBox.BorderStyle = BorderStyle.None;
        this.snippetSqlTextBox.Dock = DockStyle.Fill;
        this.snippetSqlTextBox.Location = new Point(0, 0x16);
        this.snippetSqlTextBox.Name = "txtSnippetSql";
        this.snippetSqlTextBox.Size = new Size(0xa4, 0xa6);
        this.snippetSqlTextBox.TabIndex = 0;
        this.snippetSqlTextBox.Text = "";
        this.sqlHeadingLabel.Dock = DockStyle.Top;
        this.sqlHeadingLabel.Location = new Point(0, 0);
        this.sqlHeadingLabel.Name = "pnlSqlHeadingText";
        this.sqlHeadingLabel.Size = new Size(0xa4, 0x16);
        this.sqlHeadingLabel.TabIndex = 0xa7;
        this.sqlHeadingLabel.Text = "SQL";
        this.sqlHeadingLabel.TextAlign = ContentAlignment.MiddleLeft;
        this.descriptionPanel.Controls.Add(this.descriptionTextBox);
        this.descriptionPanel.Controls.Add(this.descriptionTitleLabel);
        this.descriptionPanel.Controls.Add(this.separatorPanel);
        this.descriptionPanel.Dock = DockStyle.Bottom;
        this.descriptionPanel.Location = new Point(0, 20);
        this.descriptionPanel.Name = "pnlDescription";
        this.descriptionPanel.Size = new Size(0xa4, 0xa8);
        this.descriptionPanel.TabIndex = 0xa9;
        this.descriptionTextBox.BackColor = SystemColors.Window;
        this.descriptionTextBox.BorderStyle = BorderStyle.None;
        this.descriptionTextBox.Dock = DockStyle.Fill;
        this.descriptionTextBox.Location = new Point(0, 0x38);
        this.descriptionTextBox.Name = "txtDescription";
        this.descriptionTextBox.ReadOnly = true;
        this.descriptionTextBox.Size = new Size(0xa4, 170);
        this.descriptionTextBox.TabIndex = 1;
        this.descriptionTextBox.Text = "";
        this.separatorPanel.BackColor = Color.Black;
        this.separatorPanel.Dock = DockStyle.Top;
        this.separatorPanel.Location = new Point(0, 0);
        this.separatorPanel.Name = "Panel2";
        this.separatorPanel.Size = new Size(0xa4, 1);
        this.separatorPanel.TabIndex = 0xa9;
        this.descriptionTitleLabel.Dock = DockStyle.Top;
        this.descriptionTitleLabel.Location = new Point(0, 1);
        this.descriptionTitleLabel.Name = "lblDescriptionTitle";
        this.descriptionTitleLabel.Size = new Size(0xa4, 0x16);
        this.descriptionTitleLabel.TabIndex = 0xa7;
        this.descriptionTitleLabel.Text = "Description";
        this.descriptionTitleLabel.TextAlign = ContentAlignment.MiddleLeft;
        this.okButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
        this.okButton.BackColor = SystemColors.Control;
        this.okButton.DialogResult = DialogResult.OK;
        this.okButton.FlatAppearance.BorderColor = Color.Black;
        this.okButton.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.okButton.ForeColor = SystemColors.ControlText;
        this.okButton.Location = new Point(140, 141);
        this.okButton.Margin = new Padding(2);
        this.okButton.Name = "btnOK";
        this.okButton.Size = new Size(0x3a, 0x3f);
        this.okButton.TabIndex = 0x8e;
        this.okButton.Text = "&OK";
        this.okButton.UseVisualStyleBackColor = false;
        this.cancelButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
        this.cancelButton.BackColor = SystemColors.Control;
        this.cancelButton.DialogResult = DialogResult.Cancel;
        this.cancelButton.FlatAppearance.BorderColor = Color.Black;
        this.cancelButton.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.cancelButton.ForeColor = SystemColors.ControlText;
        this.cancelButton.Location = new Point(0x8f, 0x8d);
        this.cancelButton.Margin = new Padding(2);
        this.cancelButton.Name = "btnCancel";
        this.cancelButton.Size = new Size(0x3a, 0x3f);
        this.cancelButton.TabIndex = 0x90;
        this.cancelButton.Text = "&Cancel";
        this.cancelButton.UseVisualStyleBackColor = false;
        this.selectFileButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
        this.selectFileButton.BackColor = SystemColors.Control;
        this.selectFileButton.FlatAppearance.BorderColor = Color.Black;
        this.selectFileButton.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.selectFileButton.ForeColor = SystemColors.ControlText;
        this.selectFileButton.Location = new Point(0xab, 80);
        this.selectFileButton.Margin = new Padding(2);
        this.selectFileButton.Name = "btnSelectFile";
        this.selectFileButton.Size = new Size(0x92, 0x2a);
        this.selectFileButton.TabIndex = 0x93;
        this.selectFileButton.Text = "Select File";
        this.selectFileButton.UseVisualStyleBackColor = false;
        this.selectFileButton.Click += new EventHandler(SelectFileButton_Click);
        this.fileLabel.AutoSize = true;
        this.fileLabel.Location = new Point(0x34, 0x1b);
        this.fileLabel.Name = "lblFile";
        this.fileLabel.Size = new Size(0xac, 0x1f);
        this.fileLabel.TabIndex = 0x95;
        this.fileLabel.Text = "File";
        this.filePathTextBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
        this.filePathTextBox.Location = new Point(0x3e, 0x2f);
        this.filePathTextBox.Name = "txtFilePath";
        this.filePathTextBox.ReadOnly = true;
        this.filePathTextBox.Size = new Size(0xad, 0x16);
        this.filePathTextBox.TabIndex = 0x97;
        this.filePathTextBox.Text = @"D:\Regards Temp\Feb26\Alex\adb_sp_whoisactive_snippetset.xml";
        this.selectAllCheckBox.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
        this.selectAllCheckBox.AutoSize = true;
        this.selectAllCheckBox.Location = new Point(0x2b, 0x8d);
        this.selectAllCheckBox.Name = "chkSelectAll";
        this.selectAllCheckBox.Size = new Size(0x37, 0x4c);
        this.selectAllCheckBox.TabIndex = 0x29;
        this.selectAllCheckBox.Text = "All                                                     ";
        this.selectAllCheckBox.UseVisualStyleBackColor = true;
        this.selectAllCheckBox.CheckedChanged += new EventHandler(SelectAllCheckBox_CheckedChanged);
        this.countLabel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
        this.countLabel.AutoSize = true;
        this.countLabel.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.countLabel.Location = new Point(120, 0x9b);
        this.countLabel.Name = "lblCount";
        this.countLabel.Size = new Size(0x9c, 30);
        this.countLabel.TabIndex = 0x9d;
        this.countLabel.Text = "0/0";
        this.countTopLabel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
        this.countTopLabel.AutoSize = true;
        this.countTopLabel.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.countTopLabel.Location = new Point(0x9e, 0x9b);
        this.countTopLabel.Name = "lblCountTop";
        this.countTopLabel.Size = new Size(0x3a, 30);
        this.countTopLabel.TabIndex = 0x9f;
        this.countTopLabel.Text = "0/0";
        base.AcceptButton = this.okButton;
        base.AutoScaleDimensions = new SizeF(7f, 8f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.ClientSize = new Size(0x66, 0x67);
        base.Controls.Add(this.countTopLabel);
        base.Controls.Add(this.countLabel);
        base.Controls.Add(this.selectAllCheckBox);
        base.Controls.Add(this.filePathTextBox);
        base.Controls.Add(this.fileLabel);
        base.Controls.Add(this.selectFileButton);
        base.Controls.Add(this.okButton);
        base.Controls.Add(this.cancelButton);
        base.Controls.Add(this.splitContainer);
        base.Controls.Add(this.bottomBarPanel);
        base.MinimumSize = new Size(0xa0, 0xa1);
        base.Name = "FormSnippetSelect2";
        base.ShowIcon = false;
        base.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Select Snippets(s) to Import";
        base.Shown += new EventHandler(Form_Shown);
        ((ISupportInitialize)this.snippetsGrid).EndInit();
        this.splitContainer.Panel1.ResumeLayout(false);
        this.splitContainer.Panel2.ResumeLayout(false);
        ((ISupportInitialize)this.splitContainer).EndInit();
        this.splitContainer.ResumeLayout(false);
        this.sqlPanel.ResumeLayout(false);
        this.descriptionPanel.ResumeLayout(false);
        base.ResumeLayout(false);
        base.PerformLayout();
    }
}
