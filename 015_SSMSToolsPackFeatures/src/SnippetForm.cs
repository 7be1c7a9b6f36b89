/*
 * A Windows Forms dialog that loads a snippet XML file picked by the user, lists its snippets in a
 * grid with a checkbox column, and hands back the checked ones as DocumentInfo objects.
 * PopulateDataForm builds a DataTable from the file, binds it to the grid and to two preview text
 * boxes, and fills Added from the stored settings by case-insensitive shortcut match. Cell clicks,
 * the Space key and the Select all checkbox each flip the Selected column and rewrite the "n of m"
 * label, using two flags to stop their handlers undoing each other. GetSelectedSnippets reads the
 * checked rows back out of the bound table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using SSMSToolsPackFeatures.SqlSnippet;

public class SnippetForm : Form
{
    /// <summary>
    /// Set true only while code unchecks checkBoxSelectAll, so its CheckedChanged handler returns
    /// early instead of clearing every row.
    /// </summary>
    private bool IsSelectAllActivated;
    /// <summary>
    /// Set by the Space handler; the next CellClick on column 0 clears it and skips its own toggle.
    /// </summary>
    private bool IsInvertSelectionActivated;

    private readonly IContainer components;

    private Panel ColourBar;

    private DataGridView dataGridView;

    private SplitContainer splitContainer;

    private Button buttonOK;

    private Button buttonCancel;

    private Button btnOpenFileDialog;

    private Label label4;

    private TextBox txtXLMLFile;

    private RichTextBox TextBoxFullText;

    private CheckBox checkBoxSelectAll;

    private Label label5;

    private Label labelRowCount;

    private RichTextBox TextBoxShortcutText;

    private Panel PanelRightTop;

    private Label RightBarExpansionLabel;

    private Panel PanelRightBottom;

    private Label RightBarShortcutLabel;

    private Panel BottomColorBar;

    public SnippetForm()
    {
        InitializeComponent();
        // With no rows yet, this runs CheckedChanged over an empty grid and only sets the label to
        // "0 of 0".
        checkBoxSelectAll.Checked = true;
        PanelRightBottom.Visible = false;
    }

    /// <summary>
    /// Loads the file whose path is in txtXLMLFile. It replaces the whole grid on each call, with
    /// every row starting selected.
    /// </summary>
    private void PopulateDataForm(string snippetFile)
    {
        DataTable dataTable = new DataTable();
        dataTable.Columns.Add("Selected", typeof(bool));
        dataTable.Columns.Add("Shortcut", typeof(string));
        dataTable.Columns.Add("Active", typeof(bool));
        dataTable.Columns.Add("Expansion", typeof(string));
        dataTable.Columns.Add("Added", typeof(string));
        dataTable.Columns.Add("SqlFullText", typeof(string));
        dataTable.Columns["Active"].DefaultValue = true;
        dataTable.Columns["Selected"].DefaultValue = true;
        dataTable.Columns["Shortcut"].DefaultValue = "";
        dataTable.Columns["Added"].DefaultValue = "";
        dataTable.Columns["Expansion"].DefaultValue = "";
        dataTable.Columns["SqlFullText"].DefaultValue = "";

        List<string> objShortcuts;
        List<string> objAdditions;

        // Both lists are indexed in step, so position i in one matches position i in the other
        // only while each stored Snippets element has one Shortcut and one Expansion.
        var enumerable = XDocument.Parse(SqlSnippetSettings.Instance().SqlSnippets).Root.Elements("Snippets");
        objShortcuts = enumerable.Elements("Shortcut").Select((obj) => obj.Value.ToLower()).ToList();
        objAdditions = enumerable.Elements("Expansion").Select((obj) => obj.Value).ToList();

        foreach (XElement item in XDocument.Load(txtXLMLFile.Text).Root.Elements("Snippets"))
        {
            // A Snippets element without Shortcut, Expansion or Active throws
            // NullReferenceException here, since Element returns null.
            string text = item.Element("Shortcut").Value;
            string value = item.Element("Expansion").Value;
            if (value == "")
                value = "(Blank)";

            // bool.Parse accepts only "true" or "false" in any case, and throws FormatException
            // for anything else.
            bool flag = bool.Parse(item.Element("Active").Value);
            string text2 = "";
            XElement objFullText = item.Element("SqlFullText");
            if (objFullText != null)
                text2 = objFullText.Value;

            // First case-insensitive match wins; for example, file shortcut "SEL" matching stored
            // "sel" at index 2 copies objAdditions[2] into Added.
            var snipItem = objShortcuts.IndexOf(text.ToLower());
            if (snipItem < 0)
            {
                dataTable.Rows.Add(true, text, flag, value, "", text2);
            }
            else
            {
                dataTable.Rows.Add(true, text, flag, value, objAdditions[snipItem], text2);
            }
        }

        dataGridView.DataSource = dataTable;
        string text5 = dataTable.Rows.Count.ToString();
        // Every row starts selected, so both numbers are the row count, for example "12 of 12".
        labelRowCount.Text = $"{text5} of {text5}";
        TextBoxFullText.DataBindings.Clear();
        // Both boxes bind to the table's currency manager, so they follow the current grid row;
        // the shortcut box actually shows SqlFullText.
        TextBoxFullText.DataBindings.Add("Text", dataTable, "Expansion");
        TextBoxShortcutText.DataBindings.Clear();
        TextBoxShortcutText.DataBindings.Add("Text", dataTable, "SqlFullText");
        dataGridView.Columns["Added"].Visible = false;
        dataGridView.Columns["Expansion"].Visible = false;
        dataGridView.Columns["SqlFullText"].Visible = false;
        dataGridView.Columns["Shortcut"].SortMode = DataGridViewColumnSortMode.NotSortable;
        dataGridView.Columns["Shortcut"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        dataGridView.Columns["Shortcut"].HeaderText = "Shortcut";
        dataGridView.Columns["Active"].SortMode = DataGridViewColumnSortMode.NotSortable;
        dataGridView.Columns["Active"].Resizable = DataGridViewTriState.False;
        dataGridView.Columns["Active"].Width = 80;
        dataGridView.Columns["Active"].HeaderText = "Active";
        dataGridView.Columns["Selected"].SortMode = DataGridViewColumnSortMode.NotSortable;
        dataGridView.Columns["Selected"].Resizable = DataGridViewTriState.False;
        dataGridView.Columns["Selected"].Width = 30;
        dataGridView.Columns["Selected"].HeaderText = "";
        dataGridView.Sort(dataGridView.Columns["Shortcut"], ListSortDirection.Ascending);
    }


    /// <summary>
    /// Yields rows in DataTable order, not grid sort order, and an empty list when nothing is
    /// checked. Before any file is loaded DataSource is null and this throws
    /// NullReferenceException.
    /// </summary>
    internal IList<DocumentInfo> GetSelectedSnippets()
    {
        return (dataGridView.DataSource as DataTable).Rows
            .Cast<DataRow>()
            .Where((dr) => Convert.ToBoolean(dr["Selected"]))
            .Select((dr) =>
                new DocumentInfo(
                    dr["Shortcut"].ToString()
                    , dr["Expansion"].ToString()
                    , Convert.ToBoolean(dr["Active"])
                    , dr["SqlFullText"].ToString()
                    , default(DateTime?)
                )
            )
            .ToList();
    }

    private void btnOpenFileDialog_Click(object sender, EventArgs e)
    {
        using (OpenFileDialog openFileDialog = new OpenFileDialog
        {
            Title = "Select Snippets file - XML",
            Filter = "Xml File (*.xml)|*.xml",
            RestoreDirectory = false,
            Multiselect = false
        })
        {
            // Cancelling returns here and keeps the previously loaded grid and path.
            if (openFileDialog.ShowDialog() != DialogResult.OK)
                return;

            txtXLMLFile.Text = openFileDialog.FileName;
        }

        PopulateDataForm(txtXLMLFile.Text);
    }

    private void dataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
    {
        // Column 0 is Selected, the first column added. The grid is ReadOnly, so the checkbox is
        // toggled in code.
        if (e.RowIndex >= 0 && e.ColumnIndex == 0)
        {
            if (IsInvertSelectionActivated)
            {
                IsInvertSelectionActivated = false;
                return;
            }


            if (sender is DataGridView grid)
            {
                decimal rowCount;
                grid[0, e.RowIndex].Value = !Convert.ToBoolean(grid[0, e.RowIndex].Value);
                rowCount = dataGridView.Rows.Count;
                string rowTag = rowCount.ToString();
                var selectedCallCount = dataGridView.Rows.Cast<DataGridViewRow>().Where(dr => Convert.ToBoolean(dr.Cells["Selected"].Value)).Count();

                labelRowCount.Text = $"{selectedCallCount} of {rowTag}";
                // Any manual change means not everything is selected; the flag stops unchecking
                // the box from clearing all rows.
                IsSelectAllActivated = true;
                checkBoxSelectAll.Checked = false;
                IsSelectAllActivated = false;
            }
        }
    }

    /// <summary>
    /// Space toggles each selected row; with FullRowSelect and Shift or Ctrl, several rows flip at
    /// once.
    /// </summary>
    private void dataGridView_KeyUp(object sender, KeyEventArgs e)
    {
        if (e.KeyCode != Keys.Space)
        {
            return;
        }

        DataGridView grid = sender as DataGridView;
        if (grid.SelectedRows == null || grid.SelectedRows.Count == 0)
        {
            return;
        }

        foreach (DataGridViewRow dataGridViewRow in grid.SelectedRows)
        {
            int index = dataGridViewRow.Index;
            grid[0, index].Value = !Convert.ToBoolean(grid[0, index].Value);
        }

        int rowCount = dataGridView.Rows.Count;
        string rowTag = rowCount.ToString();
        int selectedCount = dataGridView.Rows.Cast<DataGridViewRow>().Where(dr => Convert.ToBoolean(dr.Cells["Selected"].Value)).Count();

        labelRowCount.Text = selectedCount.ToString() + " of " + rowTag;
        IsSelectAllActivated = true;
        checkBoxSelectAll.Checked = false;
        IsSelectAllActivated = false;
        // Marks the next column-0 CellClick to be skipped so it does not toggle a row again.
        IsInvertSelectionActivated = true;
    }

    private void dataGridView_RowEnter(object sender, DataGridViewCellEventArgs e)
    {
        // Shows the full-text panel only for rows whose SqlFullText is non-empty.
        if (string.IsNullOrEmpty(Convert.ToString((sender as DataGridView)["SqlFullText", e.RowIndex].Value)))
        {
            PanelRightBottom.Visible = false;
        }
        else
        {
            PanelRightBottom.Visible = true;
        }
    }

    private void SnippetForm_Shown(object sender, EventArgs e)
    {
        // Clearing the current cell leaves no row highlighted, so no row looks chosen before the
        // user acts.
        dataGridView.CurrentCell = null;
        btnOpenFileDialog.Focus();
    }

    private void checkBoxSelectAll_CheckedChanged(object sender, EventArgs e)
    {
        if (IsSelectAllActivated)
        {
            return;
        }

        var isChecked = checkBoxSelectAll.Checked;
        // Sets every row to the checkbox state, for example unchecking with 5 rows gives "0 of 5".
        foreach (DataGridViewRow dataGridViewRow in dataGridView.Rows)
            dataGridView[0, dataGridViewRow.Index].Value = isChecked;

        decimal rowCount = dataGridView.Rows.Count;
        string rowTag = rowCount.ToString();
        labelRowCount.Text = isChecked
            ? rowTag + " of " + rowTag
            : "0 of " + rowTag;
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
    /// Builds the layout and wires the grid, button, checkbox and Shown handlers. buttonOK and
    /// buttonCancel close the dialog through their DialogResult values.
    /// </summary>
    private void InitializeComponent()
    {
        this.ColourBar = new Panel();
        this.dataGridView = new DataGridView();
        this.splitContainer = new SplitContainer();
        this.PanelRightTop = new Panel();
        this.TextBoxFullText = new RichTextBox();
        this.RightBarExpansionLabel = new Label();
        this.PanelRightBottom = new Panel();
        this.TextBoxShortcutText = new RichTextBox();
        this.BottomColorBar = new Panel();
        this.RightBarShortcutLabel = new Label();
        this.buttonOK = new Button();
        this.buttonCancel = new Button();
        this.btnOpenFileDialog = new Button();
        this.label4 = new Label();
        this.txtXLMLFile = new TextBox();
        this.checkBoxSelectAll = new CheckBox();
        this.label5 = new Label();
        this.labelRowCount = new Label();
        ((ISupportInitialize)this.dataGridView).BeginInit();
        ((ISupportInitialize)this.splitContainer).BeginInit();
        this.splitContainer.Panel1.SuspendLayout();
        this.splitContainer.Panel2.SuspendLayout();
        this.splitContainer.SuspendLayout();
        this.PanelRightTop.SuspendLayout();
        this.PanelRightBottom.SuspendLayout();
        this.SuspendLayout();
        // 
        // ColourBar
        // 
        this.ColourBar.BackColor = Color.FromArgb(0, 120, 215);
        this.ColourBar.Dock = DockStyle.Bottom;
        this.ColourBar.Location = new Point(0, 548);
        this.ColourBar.Margin = new Padding(2);
        this.ColourBar.Name = "ColourBar";
        this.ColourBar.Size = new Size(782, 5);
        this.ColourBar.TabIndex = 9;
        // 
        // dataGridView
        // 
        this.dataGridView.AllowUserToAddRows = false;
        this.dataGridView.AllowUserToDeleteRows = false;
        this.dataGridView.AllowUserToResizeColumns = false;
        this.dataGridView.AllowUserToResizeRows = false;
        this.dataGridView.BackgroundColor = Color.White;
        this.dataGridView.BorderStyle = BorderStyle.None;
        this.dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.dataGridView.Dock = DockStyle.Fill;
        this.dataGridView.Location = new Point(0, 0);
        this.dataGridView.Name = "dataGridView";
        this.dataGridView.ReadOnly = true;
        this.dataGridView.RowHeadersVisible = false;
        this.dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        this.dataGridView.Size = new Size(300, 452);
        this.dataGridView.TabIndex = 0;
        this.dataGridView.CellClick += new DataGridViewCellEventHandler(this.dataGridView_CellClick);
        this.dataGridView.RowEnter += new DataGridViewCellEventHandler(this.dataGridView_RowEnter);
        this.dataGridView.KeyUp += new KeyEventHandler(this.dataGridView_KeyUp);
        // 
        // splitContainer
        // 
        this.splitContainer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.splitContainer.BorderStyle = BorderStyle.FixedSingle;
        this.splitContainer.Location = new Point(12, 46);
        this.splitContainer.Name = "splitContainer";
        this.splitContainer.Panel1.Controls.Add(this.dataGridView);
        this.splitContainer.Panel2.Controls.Add(this.PanelRightTop);
        this.splitContainer.Panel2.Controls.Add(this.PanelRightBottom);
        this.splitContainer.Size = new Size(758, 454);
        this.splitContainer.SplitterDistance = 300;
        this.splitContainer.TabIndex = 3;
        // 
        // PanelRightTop
        // 
        this.PanelRightTop.Controls.Add(this.TextBoxFullText);
        this.PanelRightTop.Controls.Add(this.RightBarExpansionLabel);
        this.PanelRightTop.Dock = DockStyle.Fill;
        this.PanelRightTop.Location = new Point(0, 0);
        this.PanelRightTop.Name = "PanelRightTop";
        this.PanelRightTop.Size = new Size(452, 230);
        this.PanelRightTop.TabIndex = 0;
        // 
        // TextBoxFullText
        // 
        this.TextBoxFullText.BorderStyle = BorderStyle.None;
        this.TextBoxFullText.Dock = DockStyle.Fill;
        this.TextBoxFullText.Location = new Point(0, 22);
        this.TextBoxFullText.Name = "TextBoxFullText";
        this.TextBoxFullText.Size = new Size(452, 208);
        this.TextBoxFullText.TabIndex = 0;
        this.TextBoxFullText.Text = "";
        // 
        // RightBarExpansionLabel
        // 
        this.RightBarExpansionLabel.Dock = DockStyle.Top;
        this.RightBarExpansionLabel.Location = new Point(0, 0);
        this.RightBarExpansionLabel.Name = "RightBarExpansionLabel";
        this.RightBarExpansionLabel.Size = new Size(452, 22);
        this.RightBarExpansionLabel.TabIndex = 2;
        this.RightBarExpansionLabel.Text = "Expansion";
        this.RightBarExpansionLabel.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // PanelRightBottom
        // 
        this.PanelRightBottom.Controls.Add(this.TextBoxShortcutText);
        this.PanelRightBottom.Controls.Add(this.RightBarShortcutLabel);
        this.PanelRightBottom.Controls.Add(this.BottomColorBar);
        this.PanelRightBottom.Dock = DockStyle.Bottom;
        this.PanelRightBottom.Location = new Point(0, 230);
        this.PanelRightBottom.Name = "PanelRightBottom";
        this.PanelRightBottom.Size = new Size(452, 222);
        this.PanelRightBottom.TabIndex = 1;
        // 
        // TextBoxShortcutText
        // 
        this.TextBoxShortcutText.BackColor = SystemColors.Window;
        this.TextBoxShortcutText.BorderStyle = BorderStyle.None;
        this.TextBoxShortcutText.Dock = DockStyle.Fill;
        this.TextBoxShortcutText.Location = new Point(0, 23);
        this.TextBoxShortcutText.Name = "TextBoxShortcutText";
        this.TextBoxShortcutText.ReadOnly = true;
        this.TextBoxShortcutText.Size = new Size(452, 199);
        this.TextBoxShortcutText.TabIndex = 1;
        this.TextBoxShortcutText.Text = "";
        // 
        // BottomColorBar
        // 
        this.BottomColorBar.BackColor = Color.Black;
        this.BottomColorBar.Dock = DockStyle.Top;
        this.BottomColorBar.Location = new Point(0, 0);
        this.BottomColorBar.Name = "BottomColorBar";
        this.BottomColorBar.Size = new Size(452, 1);
        this.BottomColorBar.TabIndex = 1;
        // 
        // RightBarShortcutLabel
        // 
        this.RightBarShortcutLabel.Dock = DockStyle.Top;
        this.RightBarShortcutLabel.Location = new Point(0, 1);
        this.RightBarShortcutLabel.Name = "RightBarShortcutLabel";
        this.RightBarShortcutLabel.Size = new Size(452, 22);
        this.RightBarShortcutLabel.TabIndex = 2;
        this.RightBarShortcutLabel.Text = "Full text";
        this.RightBarShortcutLabel.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // buttonOK
        // 
        this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.buttonOK.BackColor = SystemColors.Control;
        this.buttonOK.DialogResult = DialogResult.OK;
        this.buttonOK.FlatAppearance.BorderColor = Color.Black;
        this.buttonOK.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        this.buttonOK.ForeColor = SystemColors.ControlText;
        this.buttonOK.Location = new Point(614, 512);
        this.buttonOK.Margin = new Padding(2);
        this.buttonOK.Name = "buttonOK";
        this.buttonOK.Size = new Size(75, 23);
        this.buttonOK.TabIndex = 7;
        this.buttonOK.Text = "OK";
        this.buttonOK.UseVisualStyleBackColor = false;
        // 
        // buttonCancel
        // 
        this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.buttonCancel.BackColor = SystemColors.Control;
        this.buttonCancel.DialogResult = DialogResult.Cancel;
        this.buttonCancel.FlatAppearance.BorderColor = Color.Black;
        this.buttonCancel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        this.buttonCancel.ForeColor = SystemColors.ControlText;
        this.buttonCancel.Location = new Point(695, 512);
        this.buttonCancel.Margin = new Padding(2);
        this.buttonCancel.Name = "buttonCancel";
        this.buttonCancel.Size = new Size(75, 23);
        this.buttonCancel.TabIndex = 8;
        this.buttonCancel.Text = "Cancel";
        this.buttonCancel.UseVisualStyleBackColor = false;
        // 
        // btnOpenFileDialog
        // 
        this.btnOpenFileDialog.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.btnOpenFileDialog.BackColor = SystemColors.Control;
        this.btnOpenFileDialog.FlatAppearance.BorderColor = Color.Black;
        this.btnOpenFileDialog.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        this.btnOpenFileDialog.ForeColor = SystemColors.ControlText;
        this.btnOpenFileDialog.Location = new Point(676, 11);
        this.btnOpenFileDialog.Margin = new Padding(2);
        this.btnOpenFileDialog.Name = "btnOpenFileDialog";
        this.btnOpenFileDialog.Size = new Size(94, 24);
        this.btnOpenFileDialog.TabIndex = 2;
        this.btnOpenFileDialog.Text = "Open file...";
        this.btnOpenFileDialog.UseVisualStyleBackColor = false;
        this.btnOpenFileDialog.Click += new EventHandler(this.btnOpenFileDialog_Click);
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Location = new Point(9, 15);
        this.label4.Name = "label4";
        this.label4.Size = new Size(53, 13);
        this.label4.TabIndex = 0;
        this.label4.Text = "XML file:";
        // 
        // txtXLMLFile
        // 
        this.txtXLMLFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.txtXLMLFile.Location = new Point(70, 12);
        this.txtXLMLFile.Name = "txtXLMLFile";
        this.txtXLMLFile.ReadOnly = true;
        this.txtXLMLFile.Size = new Size(600, 22);
        this.txtXLMLFile.TabIndex = 1;
        this.txtXLMLFile.Text = "";
        // 
        // checkBoxSelectAll
        // 
        this.checkBoxSelectAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.checkBoxSelectAll.AutoSize = true;
        this.checkBoxSelectAll.Location = new Point(32, 512);
        this.checkBoxSelectAll.Name = "checkBoxSelectAll";
        this.checkBoxSelectAll.Size = new Size(116, 17);
        this.checkBoxSelectAll.TabIndex = 4;
        this.checkBoxSelectAll.Text = "Select all";
        this.checkBoxSelectAll.UseVisualStyleBackColor = true;
        this.checkBoxSelectAll.CheckedChanged += new EventHandler(this.checkBoxSelectAll_CheckedChanged);
        // 
        // label5
        // 
        this.label5.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.label5.AutoSize = true;
        this.label5.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        this.label5.Location = new Point(160, 514);
        this.label5.Name = "label5";
        this.label5.Size = new Size(63, 16);
        this.label5.TabIndex = 5;
        this.label5.Text = "Selected:";
        // 
        // labelRowCount
        // 
        this.labelRowCount.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.labelRowCount.AutoSize = true;
        this.labelRowCount.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        this.labelRowCount.Location = new Point(225, 514);
        this.labelRowCount.Name = "labelRowCount";
        this.labelRowCount.Size = new Size(75, 16);
        this.labelRowCount.TabIndex = 6;
        this.labelRowCount.Text = "0 of 0";
        // 
        // SnippetForm
        // 
        this.AcceptButton = this.buttonOK;
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(782, 553);
        this.Controls.Add(this.labelRowCount);
        this.Controls.Add(this.label5);
        this.Controls.Add(this.checkBoxSelectAll);
        this.Controls.Add(this.txtXLMLFile);
        this.Controls.Add(this.label4);
        this.Controls.Add(this.btnOpenFileDialog);
        this.Controls.Add(this.buttonOK);
        this.Controls.Add(this.buttonCancel);
        this.Controls.Add(this.splitContainer);
        this.Controls.Add(this.ColourBar);
        this.MinimumSize = new Size(600, 400);
        this.Name = "SnippetForm";
        this.ShowIcon = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Import Snippets";
        this.Shown += new EventHandler(this.SnippetForm_Shown);
        ((ISupportInitialize)this.dataGridView).EndInit();
        this.splitContainer.Panel1.ResumeLayout(false);
        this.splitContainer.Panel2.ResumeLayout(false);
        ((ISupportInitialize)this.splitContainer).EndInit();
        this.splitContainer.ResumeLayout(false);
        this.PanelRightTop.ResumeLayout(false);
        this.PanelRightBottom.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
