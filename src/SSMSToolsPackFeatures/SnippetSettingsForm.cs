/*
 * Lists the SQL snippets stored in the settings as a checkable grid, so the user can pick some of
 * them and choose an XML file path. EditSqlSnippets fills a DataTable from the settings XML and
 * binds the grid and two read-only text boxes to it. The click, Space-key and select-all handlers
 * flip the Select column and refresh the "selected/total" label. The updateInProgress and
 * ignoreNextCellClick flags coordinate these handlers. Callers then read GetPath and
 * GetSelectedSnippets.
 */
using SSMSToolsPackFeatures.SqlSnippet;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

public class SnippetSettingsForm : Form
{
    /// <summary>
    /// Set while a grid handler unchecks the select-all box, so its CheckedChanged handler returns
    /// instead of resetting every row.
    /// </summary>
    bool updateInProgress = false;
    /// <summary>
    /// Set by the Space-key handler; the next qualifying cell click in column 0 only clears it and
    /// does not toggle.
    /// </summary>
    bool ignoreNextCellClick = false;
    string lastFileName;

    private IContainer components = null;
    private Panel panelLine;
    private DataGridView dataGridViewSqlSnippets;
    private SplitContainer splitContainer;
    private Button buttonOk;
    private Button buttonCancel;
    private Button buttonAddFile;
    private Label labelFile;
    private TextBox textBoxFile;
    private RichTextBox textBoxBody;
    private CheckBox checkBoxUpdateSelection;
    private Label labelSelected;
    private Label labelCountCheck;
    private Panel panelSeparator;
    private TextBox textBoxSnippetFile;

    /// <summary>
    /// Every row starts with Select = true, so the label starts as n/n. A missing child element or
    /// a SnippetAbbreviation text other than true/false throws while the XML is read.
    /// </summary>
    private void EditSqlSnippets()
    {
        var dataTable = new DataTable();
        dataTable.Columns.Add("Select", typeof(bool));
        dataTable.Columns["Select"].DefaultValue = true;
        dataTable.Columns.Add("Caption", typeof(string));
        dataTable.Columns["Caption"].DefaultValue = "";
        dataTable.Columns.Add("SnippetAbbreviation", typeof(bool));
        dataTable.Columns["SnippetAbbreviation"].DefaultValue = true;
        dataTable.Columns.Add("SnippetBody", typeof(string));
        dataTable.Columns["SnippetBody"].DefaultValue = "";
        dataTable.Columns.Add("SnippetFile", typeof(string));
        dataTable.Columns["SnippetFile"].DefaultValue = "";

        var sqlSnippets = XDocument.Parse(SqlSnippetSettings.GetInstance().SqlSnippets).Root.Elements("SqlSnippet");
        foreach (var sqlSnippet in sqlSnippets)
        {
            var caption = sqlSnippet.Element("Caption").Value;
            var body = sqlSnippet.Element("Body").Value;
            var snippetAbbreviation = bool.Parse(sqlSnippet.Element("SnippetAbbreviation").Value);
            var file = sqlSnippet.Element("File").Value;

            dataTable.Rows.Add(true, caption, snippetAbbreviation, body, file);
        }

        // The text boxes bind to the same DataTable as the grid, so they share its position and
        // show the body and file of the current row.
        dataGridViewSqlSnippets.DataSource = dataTable;

        this.dataGridViewSqlSnippets.Columns["Select"].HeaderText = "Select";
        this.dataGridViewSqlSnippets.Columns["Select"].SortMode = DataGridViewColumnSortMode.Automatic;
        this.dataGridViewSqlSnippets.Columns["Select"].Resizable = DataGridViewTriState.False;
        this.dataGridViewSqlSnippets.Columns["Select"].Width = ConstantProvider.fn(70);
        this.dataGridViewSqlSnippets.Columns["Caption"].HeaderText = "Caption";
        this.dataGridViewSqlSnippets.Columns["Caption"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        this.dataGridViewSqlSnippets.Columns["Caption"].SortMode = DataGridViewColumnSortMode.Automatic;
        // The sort changes only the grid's view order; the DataTable's row order stays as read
        // from the XML.
        this.dataGridViewSqlSnippets.Sort(this.dataGridViewSqlSnippets.Columns["Caption"], ListSortDirection.Ascending);
        this.dataGridViewSqlSnippets.Columns["SnippetAbbreviation"].Visible = false;
        this.dataGridViewSqlSnippets.Columns["SnippetBody"].Visible = false;
        this.dataGridViewSqlSnippets.Columns["SnippetFile"].Visible = false;
        this.textBoxBody.DataBindings.Clear();
        this.textBoxBody.DataBindings.Add("Text", dataTable, "SnippetBody");
        this.textBoxSnippetFile.DataBindings.Clear();
        this.textBoxSnippetFile.DataBindings.Add("Text", dataTable, "SnippetFile");

        var rowCount = dataTable.Rows.Count;
        var total = rowCount.ToString();
        this.labelCountCheck.Text = total + "/" + total;
    }

    internal string GetPath()
    {
        return this.textBoxFile.Text;
    }

    /// <summary>
    /// Reads the bound DataTable in its own row order, not the grid's sorted order, and keeps rows
    /// whose Select is true. Each kept row becomes a ProfileRecord whose last argument is null.
    /// </summary>
    internal IList<ProfileRecord> GetSelectedSnippets()
    {
        var query = from t in (this.dataGridViewSqlSnippets.DataSource as DataTable).Rows.Cast<DataRow>()
                    where Convert.ToBoolean(t["Select"])
                    select t;
        return query.Select<DataRow, ProfileRecord>(r => new ProfileRecord(r["Caption"].ToString(), r["SnippetBody"].ToString(), Convert.ToBoolean(r["SnippetAbbreviation"]), r["SnippetFile"].ToString(), null)).ToList();
    }

    /// <summary>
    /// textBoxFile changes only when the dialog returns OK; with OverwritePrompt the user confirms
    /// choosing an existing file.
    /// </summary>
    private void buttonAddFile_Click(object sender, EventArgs e)
    {
        var saveFileDialog = new SaveFileDialog();
        try
        {
            saveFileDialog.Title = "Select an exsiting or create a new file with snippets";
            saveFileDialog.Filter = "Sql xml files (*.xml)|*.xml";
            saveFileDialog.RestoreDirectory = false;
            saveFileDialog.OverwritePrompt = true;
            saveFileDialog.FileName = lastFileName;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                textBoxFile.Text = saveFileDialog.FileName;
            }
        }
        finally
        {
            if (saveFileDialog != null)
            {
                saveFileDialog.Dispose();
            }
        }
    }

    /// <summary>
    /// The grid is read-only, so clicks in column 0 are toggled here; header clicks (RowIndex -1)
    /// and other columns are ignored.
    /// </summary>
    private void dataGridViewSqlSnippets_CellClick(object sender, DataGridViewCellEventArgs e)
    {
        if (e.RowIndex < 0 || e.ColumnIndex != 0)
        {
            return;
        }

        if (ignoreNextCellClick)
        {
            ignoreNextCellClick = false;
            return;
        }

        var dataGridView = sender as DataGridView;
        dataGridView[0, e.RowIndex].Value = !Convert.ToBoolean(dataGridView[0, e.RowIndex].Value);

        // Recounts from the cell values. For example, 7 of 10 rows checked gives "7/10".
        var rowCount = dataGridViewSqlSnippets.Rows.Count;
        var total = rowCount.ToString();
        var rowsTrue = dataGridViewSqlSnippets.Rows.Cast<DataGridViewRow>().Where(row => Convert.ToBoolean(row.Cells["Select"].Value));
        var selected = rowsTrue.Count<DataGridViewRow>().ToString();
        labelCountCheck.Text = selected + "/" + total;
        // A manual toggle no longer matches "all", so the select-all box is cleared under the
        // guard to keep the rows unchanged.
        updateInProgress = true;
        checkBoxUpdateSelection.Checked = false;
        updateInProgress = false;
    }

    /// <summary>
    /// With FullRowSelect, Space flips each selected row on its own. For example, two checked rows
    /// and one unchecked row become one checked and two unchecked.
    /// </summary>
    private void dataGridViewSqlSnippets_KeyUp(object sender, KeyEventArgs e)
    {
        if (e.KeyCode != Keys.Space)
        {
            return;
        }

        var dataGridView = sender as DataGridView;
        if (dataGridView.SelectedRows == null || dataGridView.SelectedRows.Count == 0)
        {
            return;
        }

        foreach (DataGridViewRow dataGridViewRow in dataGridView.SelectedRows)
        {
            var rowIndex = dataGridViewRow.Index;
            dataGridView[0, rowIndex].Value = !Convert.ToBoolean(dataGridView[0, rowIndex].Value);
        }

        var rowCount = dataGridViewSqlSnippets.Rows.Count;
        var total = rowCount.ToString();
        var rowsTrue = dataGridViewSqlSnippets.Rows.Cast<DataGridViewRow>().Where(row => Convert.ToBoolean(row.Cells["Select"].Value));
        rowCount = rowsTrue.Count<DataGridViewRow>();
        var selected = rowCount.ToString();
        labelCountCheck.Text = selected + "/" + total;
        updateInProgress = true;
        checkBoxUpdateSelection.Checked = false;
        updateInProgress = false;
        // Makes the next column-0 cell click a no-op that only resets this flag.
        ignoreNextCellClick = true;
    }

    /// <summary>
    /// A user change to the box sets every row to its state, and the label becomes total/total or
    /// 0/total. Grid handlers set updateInProgress first, so their programmatic unchecking leaves
    /// the rows alone.
    /// </summary>
    private void checkBoxUpdateSelection_CheckedChanged(object sender, EventArgs e)
    {
        if (updateInProgress)
        {
            return;
        }

        bool selectAll = this.checkBoxUpdateSelection.Checked;
        foreach (var item in dataGridViewSqlSnippets.Rows)
        {
            var row = (DataGridViewRow)item;
            dataGridViewSqlSnippets[0, row.Index].Value = selectAll;
        }

        var rowCount = dataGridViewSqlSnippets.Rows.Count;
        var total = rowCount.ToString();
        if (selectAll)
        {
            labelCountCheck.Text = total + "/" + total;
            return;
        }

        labelCountCheck.Text = "0/" + total;
    }

    /// <summary>
    /// Clearing CurrentCell leaves no grid cell as the current cell when the form opens. The caret
    /// goes to the end of the path text.
    /// </summary>
    private void SnippetSettingsForm_Shown(object sender, EventArgs e)
    {
        dataGridViewSqlSnippets.CurrentCell = null;
        textBoxFile.Focus();
        textBoxFile.SelectionStart = this.textBoxFile.Text.Length;
    }

    /// <summary>
    /// Disposes the designer component container before the base form cleanup.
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
    /// Builds and lays out the controls and wires the grid, button, checkbox and Shown handlers.
    /// The OK and Cancel buttons carry DialogResult values, so clicking them closes the dialog with
    /// that result, and Enter triggers OK through AcceptButton.
    /// </summary>
    private void InitializeComponent()
    {
        this.panelLine = new Panel();
        this.dataGridViewSqlSnippets = new DataGridView();
        this.splitContainer = new SplitContainer();
        this.textBoxBody = new RichTextBox();
        this.panelSeparator = new Panel();
        this.textBoxSnippetFile = new TextBox();
        this.buttonOk = new Button();
        this.buttonCancel = new Button();
        this.buttonAddFile = new Button();
        this.labelFile = new Label();
        this.textBoxFile = new TextBox();
        this.checkBoxUpdateSelection = new CheckBox();
        this.labelSelected = new Label();
        this.labelCountCheck = new Label();
        ((ISupportInitialize)this.dataGridViewSqlSnippets).BeginInit();
        ((ISupportInitialize)this.splitContainer).BeginInit();
        this.splitContainer.Panel1.SuspendLayout();
        this.splitContainer.Panel2.SuspendLayout();
        this.splitContainer.SuspendLayout();
        this.SuspendLayout();
        // 
        // panelLine
        // 
        this.panelLine.BackColor = Color.FromArgb(0, ConstantProvider.fn(131), ConstantProvider.fn(132));
        this.panelLine.Dock = DockStyle.Bottom;
        this.panelLine.Location = new Point(0, ConstantProvider.fn(133));
        this.panelLine.Margin = new Padding(2);
        this.panelLine.Name = StringTable.fj(1091);
        this.panelLine.Size = new Size(ConstantProvider.fn(104), 5);
        this.panelLine.TabIndex = ConstantProvider.fn(134);
        // 
        // dataGridViewSqlSnippets
        // 
        this.dataGridViewSqlSnippets.AllowUserToAddRows = false;
        this.dataGridViewSqlSnippets.AllowUserToDeleteRows = false;
        this.dataGridViewSqlSnippets.AllowUserToResizeColumns = false;
        this.dataGridViewSqlSnippets.AllowUserToResizeRows = false;
        this.dataGridViewSqlSnippets.BackgroundColor = Color.White;
        this.dataGridViewSqlSnippets.BorderStyle = BorderStyle.None;
        this.dataGridViewSqlSnippets.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.dataGridViewSqlSnippets.Dock = DockStyle.Fill;
        this.dataGridViewSqlSnippets.Location = new Point(0, 0);
        this.dataGridViewSqlSnippets.Name = StringTable.fj(1100);
        this.dataGridViewSqlSnippets.ReadOnly = true;
        this.dataGridViewSqlSnippets.RowHeadersVisible = false;
        this.dataGridViewSqlSnippets.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        this.dataGridViewSqlSnippets.Size = new Size(ConstantProvider.fn(135), ConstantProvider.fn(136));
        this.dataGridViewSqlSnippets.TabIndex = ConstantProvider.fn(137);
        this.dataGridViewSqlSnippets.CellClick += new DataGridViewCellEventHandler(this.dataGridViewSqlSnippets_CellClick);
        this.dataGridViewSqlSnippets.KeyUp += new KeyEventHandler(this.dataGridViewSqlSnippets_KeyUp);
        // 
        // splitContainer
        // 
        this.splitContainer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.splitContainer.BorderStyle = BorderStyle.FixedSingle;
        this.splitContainer.Location = new Point(ConstantProvider.fn(49), ConstantProvider.fn(138));
        this.splitContainer.Name = StringTable.fj(1104);
        this.splitContainer.Panel1.Controls.Add(this.dataGridViewSqlSnippets);
        this.splitContainer.Panel2.Controls.Add(this.textBoxBody);
        this.splitContainer.Panel2.Controls.Add(this.panelSeparator);
        this.splitContainer.Panel2.Controls.Add(this.textBoxSnippetFile);
        this.splitContainer.Size = new Size(ConstantProvider.fn(66), ConstantProvider.fn(139));
        this.splitContainer.SplitterDistance = ConstantProvider.fn(140);
        this.splitContainer.TabIndex = ConstantProvider.fn(121);
        // 
        // textBoxBody
        // 
        this.textBoxBody.BorderStyle = BorderStyle.None;
        this.textBoxBody.Dock = DockStyle.Fill;
        this.textBoxBody.Location = new Point(0, 0);
        this.textBoxBody.Name = StringTable.fj(1120);
        this.textBoxBody.ReadOnly = true;
        this.textBoxBody.Size = new Size(ConstantProvider.fn(141), ConstantProvider.fn(142));
        this.textBoxBody.TabIndex = 0;
        this.textBoxBody.Text = "";
        // 
        // panelSeparator
        // 
        this.panelSeparator.BackColor = Color.Black;
        this.panelSeparator.Dock = DockStyle.Bottom;
        this.panelSeparator.Location = new Point(0, ConstantProvider.fn(142));
        this.panelSeparator.Name = StringTable.fj(1137);
        this.panelSeparator.Size = new Size(ConstantProvider.fn(141), 1);
        this.panelSeparator.TabIndex = ConstantProvider.fn(143);
        // 
        // textBoxSnippetFile
        // 
        this.textBoxSnippetFile.BorderStyle = BorderStyle.None;
        this.textBoxSnippetFile.Dock = DockStyle.Bottom;
        this.textBoxSnippetFile.Location = new Point(0, ConstantProvider.fn(144));
        this.textBoxSnippetFile.Multiline = true;
        this.textBoxSnippetFile.Name = StringTable.fj(1146);
        this.textBoxSnippetFile.ReadOnly = true;
        this.textBoxSnippetFile.Size = new Size(ConstantProvider.fn(141), ConstantProvider.fn(73));
        this.textBoxSnippetFile.TabIndex = ConstantProvider.fn(88);
        // 
        // buttonOk
        // 
        this.buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.buttonOk.BackColor = SystemColors.Control;
        this.buttonOk.DialogResult = DialogResult.OK;
        this.buttonOk.FlatAppearance.BorderColor = Color.Black;
        this.buttonOk.Font = new Font(StringTable.fj(1172), ConstantProvider.fp(0), FontStyle.Regular, GraphicsUnit.Point, (byte)ConstantProvider.fn(62));
        this.buttonOk.ForeColor = SystemColors.ControlText;
        this.buttonOk.Location = new Point(ConstantProvider.fn(145), ConstantProvider.fn(146));
        this.buttonOk.Margin = new Padding(2);
        this.buttonOk.Name = StringTable.fj(1199);
        this.buttonOk.Size = new Size(ConstantProvider.fn(60), ConstantProvider.fn(65));
        this.buttonOk.TabIndex = ConstantProvider.fn(147);
        this.buttonOk.Text = StringTable.fj(1193);
        this.buttonOk.UseVisualStyleBackColor = false;
        // 
        // buttonCancel
        // 
        this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.buttonCancel.BackColor = SystemColors.Control;
        this.buttonCancel.DialogResult = DialogResult.Cancel;
        this.buttonCancel.FlatAppearance.BorderColor = Color.Black;
        this.buttonCancel.Font = new Font(StringTable.fj(1172), ConstantProvider.fp(0), FontStyle.Regular, GraphicsUnit.Point, (byte)ConstantProvider.fn(62));
        this.buttonCancel.ForeColor = SystemColors.ControlText;
        this.buttonCancel.Location = new Point(ConstantProvider.fn(148), ConstantProvider.fn(146));
        this.buttonCancel.Margin = new Padding(2);
        this.buttonCancel.Name = StringTable.fj(1206);
        this.buttonCancel.Size = new Size(ConstantProvider.fn(60), ConstantProvider.fn(65));
        this.buttonCancel.TabIndex = ConstantProvider.fn(149);
        this.buttonCancel.Text = StringTable.fj(1212);
        this.buttonCancel.UseVisualStyleBackColor = false;
        // 
        // buttonAddFile
        // 
        this.buttonAddFile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.buttonAddFile.BackColor = SystemColors.Control;
        this.buttonAddFile.FlatAppearance.BorderColor = Color.Black;
        this.buttonAddFile.Font = new Font(StringTable.fj(1172), ConstantProvider.fp(0), FontStyle.Regular, GraphicsUnit.Point, (byte)ConstantProvider.fn(62));
        this.buttonAddFile.ForeColor = SystemColors.ControlText;
        this.buttonAddFile.Location = new Point(ConstantProvider.fn(150), ConstantProvider.fn(82));
        this.buttonAddFile.Margin = new Padding(2);
        this.buttonAddFile.Name = StringTable.fj(1221);
        this.buttonAddFile.Size = new Size(ConstantProvider.fn(151), ConstantProvider.fn(43));
        this.buttonAddFile.TabIndex = ConstantProvider.fn(152);
        this.buttonAddFile.Text = StringTable.fj(1227);
        this.buttonAddFile.UseVisualStyleBackColor = false;
        this.buttonAddFile.Click += new EventHandler(this.buttonAddFile_Click);
        // 
        // labelFile
        // 
        this.labelFile.AutoSize = true;
        this.labelFile.Location = new Point(ConstantProvider.fn(54), ConstantProvider.fn(35));
        this.labelFile.Name = StringTable.fj(1239);
        this.labelFile.Size = new Size(ConstantProvider.fn(153), ConstantProvider.fn(36));
        this.labelFile.TabIndex = ConstantProvider.fn(154);
        this.labelFile.Text = StringTable.fj(1232);
        // 
        // textBoxFile
        // 
        this.textBoxFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.textBoxFile.Location = new Point(ConstantProvider.fn(67), ConstantProvider.fn(49));
        this.textBoxFile.Name = StringTable.fj(1252);
        this.textBoxFile.ReadOnly = true;
        this.textBoxFile.Size = new Size(ConstantProvider.fn(155), ConstantProvider.fn(28));
        this.textBoxFile.TabIndex = ConstantProvider.fn(156);
        this.textBoxFile.Text = StringTable.fj(1256);
        // 
        // checkBoxUpdateSelection
        // 
        this.checkBoxUpdateSelection.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.checkBoxUpdateSelection.AutoSize = true;
        this.checkBoxUpdateSelection.Location = new Point(ConstantProvider.fn(44), ConstantProvider.fn(157));
        this.checkBoxUpdateSelection.Name = StringTable.fj(1298);
        this.checkBoxUpdateSelection.Size = new Size(ConstantProvider.fn(158), ConstantProvider.fn(78));
        this.checkBoxUpdateSelection.TabIndex = ConstantProvider.fn(42);
        this.checkBoxUpdateSelection.Text = StringTable.fj(1317);
        this.checkBoxUpdateSelection.UseVisualStyleBackColor = true;
        this.checkBoxUpdateSelection.CheckedChanged += new EventHandler(this.checkBoxUpdateSelection_CheckedChanged);
        // 
        // labelSelected
        // 
        this.labelSelected.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.labelSelected.AutoSize = true;
        this.labelSelected.Font = new Font(StringTable.fj(1172), ConstantProvider.fp(9), FontStyle.Regular, GraphicsUnit.Point, (byte)ConstantProvider.fn(62));
        this.labelSelected.Location = new Point(ConstantProvider.fn(159), ConstantProvider.fn(160));
        this.labelSelected.Name = StringTable.fj(1322);
        this.labelSelected.Size = new Size(ConstantProvider.fn(161), ConstantProvider.fn(34));
        this.labelSelected.TabIndex = ConstantProvider.fn(162);
        this.labelSelected.Text = StringTable.fj(1331);
        // 
        // labelCountCheck
        // 
        this.labelCountCheck.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.labelCountCheck.AutoSize = true;
        this.labelCountCheck.Font = new Font(StringTable.fj(1172), ConstantProvider.fp(9), FontStyle.Regular, GraphicsUnit.Point, (byte)ConstantProvider.fn(62));
        this.labelCountCheck.Location = new Point(ConstantProvider.fn(163), ConstantProvider.fn(160));
        this.labelCountCheck.Name = StringTable.fj(1344);
        this.labelCountCheck.Size = new Size(ConstantProvider.fn(60), ConstantProvider.fn(34));
        this.labelCountCheck.TabIndex = ConstantProvider.fn(164);
        this.labelCountCheck.Text = StringTable.fj(1383);
        // 
        // SnippetSettingsForm
        // 
        this.AcceptButton = this.buttonOk;
        this.AutoScaleDimensions = new SizeF(ConstantProvider.fp(7), ConstantProvider.fp(8));
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(ConstantProvider.fn(104), ConstantProvider.fn(105));
        this.Controls.Add(this.labelCountCheck);
        this.Controls.Add(this.labelSelected);
        this.Controls.Add(this.checkBoxUpdateSelection);
        this.Controls.Add(this.textBoxFile);
        this.Controls.Add(this.labelFile);
        this.Controls.Add(this.buttonAddFile);
        this.Controls.Add(this.buttonOk);
        this.Controls.Add(this.buttonCancel);
        this.Controls.Add(this.splitContainer);
        this.Controls.Add(this.panelLine);
        this.MinimumSize = new Size(ConstantProvider.fn(165), ConstantProvider.fn(166));
        this.Name = StringTable.fj(1389);
        this.ShowIcon = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = StringTable.fj(1406);
        this.Shown += new EventHandler(this.SnippetSettingsForm_Shown);
        ((ISupportInitialize)this.dataGridViewSqlSnippets).EndInit();
        this.splitContainer.Panel1.ResumeLayout(false);
        this.splitContainer.Panel2.ResumeLayout(false);
        this.splitContainer.Panel2.PerformLayout();
        ((ISupportInitialize)this.splitContainer).EndInit();
        this.splitContainer.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
