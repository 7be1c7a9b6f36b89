/*
 * A settings dialog for custom scripts. It loads the shared RunCustomScriptSettings singleton into
 * a grid and a list of replacement tags. On apply, it writes the grid rows back into the
 * singleton's parallel lists. A rich text box for script text accepts tags from Ctrl+Shift+digit
 * shortcuts or from double-clicks on the tag list. The double-click path relies on the caret
 * position saved when the text box loses focus.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SSMSToolsPackFeatures.RunCustomScript;

internal sealed partial class ScriptSettingsForm : SettingsDialogBase {
  /// <summary>
  /// Ctrl+Shift+1 inserts entry 0, Ctrl+Shift+2 inserts entry 1, and so on up to 7; the order of
  /// entries here fixes those shortcuts.
  /// </summary>
  private static readonly string[] Tags = new string[] {
    "/Date()/",
    "/DateTime/",
    "/InputValue/",
    "/InputText/",
    "/InputTextBox/",
    "/Password/",
    "/InputTextBox/"
  };

  private bool isUpdating;
  /// <summary>
  /// Set when the script box loses focus and read when a tag is double-clicked, because clicking
  /// the list moves focus away from the text box first.
  /// </summary>
  private int caretPosition;
  private PackageContext context;
  private IContainer components;
  private CheckBox checkBoxEnabled;
  private DataGridView dataGridViewParams;
  private CheckedListBox checkedListBoxDisabled;
  private RichTextBox richTextBoxHelp;
  private ListView listViewTags;
  private ColumnHeader columnHeaderTag;
  private Panel panelHelp;
  private Label label1;
  private Label label2;
  private SplitContainer splitContainerParams;
  private Button buttonFilter;

  public ScriptSettingsForm(PackageContext context) {
    this.context = context;
    this.InitializeComponent();
    this.LoadSettings();
  }

  private void LoadSettings() {
    this.LocalSettings = RunCustomScriptSettings.GetInstance();
    this.checkBoxEnabled.Checked = RunCustomScriptSettings.GetInstance().Enabled;
    this.FillGrid();
    foreach (CustomScriptFeature.Replacement entry in CustomScriptFeature.Replacements) {
      this.listViewTags.Items.Add(entry.GetSearchText()).ToolTipText = entry.GetReplacementText();
    }
  }

  protected override bool ApplySettings() {
    RunCustomScriptSettings.GetInstance().Enabled = this.checkBoxEnabled.Checked;
    // All six lists are emptied and then refilled together, one entry per kept row, so that index
    // i refers to the same script in every list.
    RunCustomScriptSettings.GetInstance().ScriptSQL.Clear();
    RunCustomScriptSettings.GetInstance().External.Clear();
    RunCustomScriptSettings.GetInstance().ScriptNames.Clear();
    RunCustomScriptSettings.GetInstance().RunScript.Clear();
    RunCustomScriptSettings.GetInstance().ScriptNodes.Clear();
    DataTable dataTable = this.dataGridViewParams.DataSource as DataTable;
    RunCustomScriptSettings.GetInstance().ScriptPosition.Clear();
    foreach (DataRow row in dataTable.Rows) {
      // Rows whose column 2 is true are left out.
      if (!Convert.ToBoolean(row[2])) {
        int position;
        // A position that does not parse falls back to the row count; with 5 rows and "abc", "5"
        // is stored.
        if (!int.TryParse(row[3].ToString(), out position))
          position = dataTable.Rows.Count;
        RunCustomScriptSettings.GetInstance().ScriptPosition.Add(position.ToString());
        RunCustomScriptSettings.GetInstance().External.Add(row[6].ToString());
        RunCustomScriptSettings.GetInstance().ScriptNames.Add(row[7].ToString());
        RunCustomScriptSettings.GetInstance().RunScript.Add(row[8].ToString());
        RunCustomScriptSettings.GetInstance().ScriptNodes.Add(row[1].ToString());
        RunCustomScriptSettings.GetInstance().ScriptSQL.Add(row[9].ToString());
      }
    }
    // Rebuilds the grid from the lists just written.
    this.FillGrid();
    return base.ApplySettings();
  }

  private void OnScriptKeyUp(object sender, KeyEventArgs e) {
    RichTextBox textBox = sender as RichTextBox;
    if (e.Control && e.Shift) {
      int selectionStart = textBox.SelectionStart;
      Keys keyCode = e.KeyCode;
      // For example, Keys.D3 gives index 2, which is "/InputValue/". When the result is out of
      // range, the number-pad offset is tried next, so NumPad3 also gives 2.
      int index = (int) keyCode - (int) Keys.D1;
      if (index < 0 || index >= Tags.Length)
        index = (int) keyCode - (int) Keys.NumPad1;
      if (index >= 0 && index < Tags.Length) {
        // Setting Text moves the caret, so it is put back just after the inserted tag.
        textBox.Text = textBox.Text.Insert(selectionStart, Tags[index]);
        textBox.SelectionStart = selectionStart + Tags[index].Length;
      }
    }
  }

  private void OnTagsMouseDoubleClick(object sender, MouseEventArgs e) {
    ListViewItem listViewItem = (sender as ListView).GetItemAt(e.X, e.Y);
    // The tag is inserted where the caret was when the script box last lost focus.
    this.richTextBoxHelp.Text = this.richTextBoxHelp.Text.Insert(this.caretPosition, listViewItem.Text);
  }

  private void OnScriptLeave(object sender, EventArgs e) {
    this.caretPosition = this.richTextBoxHelp.SelectionStart;
  }

  private void OnGridCurrentCellChanged(object sender, EventArgs e) {
    this.UpdateSelection(sender as DataGridView);
  }

  private void OnFilterClick(object sender, EventArgs e) {
    using (ReplacementTextsForm form = new ReplacementTextsForm(this.context)) {
      form.ShowDialog();
    }
  }

  private void OnGridColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e) {
    this.UpdateSelection(sender as DataGridView);
  }

  protected override void Dispose(bool disposing) {
    if (disposing && this.components != null)
      this.components.Dispose();
    base.Dispose(disposing);
  }

  /// <summary>
  /// Builds and lays out every control, with layout suspended until all properties and event
  /// handlers are set.
  /// </summary>
  private void InitializeComponent() {
    this.checkBoxEnabled = new CheckBox();
    this.dataGridViewParams = new DataGridView();
    this.checkedListBoxDisabled = new CheckedListBox();
    this.richTextBoxHelp = new RichTextBox();
    this.listViewTags = new ListView();
    this.columnHeaderTag = new ColumnHeader();
    this.panelHelp = new Panel();
    this.label1 = new Label();
    this.label2 = new Label();
    this.splitContainerParams = new SplitContainer();
    this.buttonFilter = new Button();
    ((ISupportInitialize) this.dataGridViewParams).BeginInit();
    this.panelHelp.SuspendLayout();
    ((ISupportInitialize) this.splitContainerParams).BeginInit();
    this.splitContainerParams.Panel1.SuspendLayout();
    this.splitContainerParams.Panel2.SuspendLayout();
    this.splitContainerParams.SuspendLayout();
    this.SuspendLayout();
    this.checkBoxEnabled.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
    this.checkBoxEnabled.AutoSize = true;
    this.checkBoxEnabled.BackColor = SystemColors.Control;
    this.checkBoxEnabled.FlatAppearance.BorderColor = Color.Black;
    this.checkBoxEnabled.ForeColor = SystemColors.ControlText;
    this.checkBoxEnabled.Location = new Point(9, 9);
    this.checkBoxEnabled.Name = "checkBoxEnabled";
    this.checkBoxEnabled.Padding = new Padding(5, 0, 0, 0);
    this.checkBoxEnabled.Size = new Size(164, 38);
    this.checkBoxEnabled.TabIndex = 16;
    this.checkBoxEnabled.Text = "Aktivieren";
    this.checkBoxEnabled.UseVisualStyleBackColor = false;
    this.dataGridViewParams.AllowUserToDeleteRows = false;
    this.dataGridViewParams.AllowUserToResizeRows = false;
    this.dataGridViewParams.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
    this.dataGridViewParams.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.ColumnHeader;
    this.dataGridViewParams.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
    this.dataGridViewParams.BackgroundColor = Color.White;
    this.dataGridViewParams.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
    this.dataGridViewParams.EditMode = DataGridViewEditMode.EditOnEnter;
    this.dataGridViewParams.Location = new Point(0, 0);
    this.dataGridViewParams.Margin = new Padding(2);
    this.dataGridViewParams.Name = "dataGridViewParams";
    this.dataGridViewParams.RowHeadersVisible = false;
    this.dataGridViewParams.RowTemplate.Height = 31;
    this.dataGridViewParams.Size = new Size(821, 302);
    this.dataGridViewParams.TabIndex = 17;
    this.dataGridViewParams.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.OnGridColumnHeaderMouseClick);
    this.dataGridViewParams.CurrentCellChanged += new EventHandler(this.OnGridCurrentCellChanged);
    this.checkedListBoxDisabled.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
    this.checkedListBoxDisabled.BackColor = SystemColors.Window;
    this.checkedListBoxDisabled.CheckOnClick = true;
    this.checkedListBoxDisabled.ForeColor = SystemColors.ControlText;
    this.checkedListBoxDisabled.FormattingEnabled = true;
    this.checkedListBoxDisabled.IntegralHeight = false;
    this.checkedListBoxDisabled.Location = new Point(214, 336);
    this.checkedListBoxDisabled.Name = "checkedListBoxDisabled";
    this.checkedListBoxDisabled.Size = new Size(826, 106);
    this.checkedListBoxDisabled.Sorted = true;
    this.checkedListBoxDisabled.TabIndex = 15;
    this.checkedListBoxDisabled.ItemCheck += new ItemCheckEventHandler(this.OnDisabledItemCheck);
    this.richTextBoxHelp.AcceptsTab = true;
    this.richTextBoxHelp.BackColor = SystemColors.Window;
    this.richTextBoxHelp.BorderStyle = BorderStyle.None;
    this.richTextBoxHelp.DetectUrls = false;
    this.richTextBoxHelp.Dock = DockStyle.Fill;
    this.richTextBoxHelp.Font = new Font("Consolas", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
    this.richTextBoxHelp.ForeColor = SystemColors.ControlText;
    this.richTextBoxHelp.Location = new Point(0, 0);
    this.richTextBoxHelp.Name = "ab2rm2x7";
    this.richTextBoxHelp.Size = new Size(593, 303);
    this.richTextBoxHelp.TabIndex = 16;
    this.richTextBoxHelp.Text = "";
    this.richTextBoxHelp.WordWrap = false;
    this.richTextBoxHelp.KeyUp += new KeyEventHandler(this.OnScriptKeyUp);
    this.richTextBoxHelp.Leave += new EventHandler(this.OnScriptLeave);
    this.listViewTags.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
    this.listViewTags.Columns.AddRange(new ColumnHeader[1] {
      this.columnHeaderTag
    });
    this.listViewTags.GridLines = true;
    this.listViewTags.HeaderStyle = ColumnHeaderStyle.None;
    this.listViewTags.HideSelection = false;
    this.listViewTags.Location = new Point(0, 127);
    this.listViewTags.MultiSelect = false;
    this.listViewTags.Name = "listViewTags";
    this.listViewTags.ShowItemToolTips = true;
    this.listViewTags.Size = new Size(562, 201);
    this.listViewTags.TabIndex = 19;
    this.listViewTags.TabStop = false;
    this.listViewTags.UseCompatibleStateImageBehavior = false;
    this.listViewTags.View = View.Details;
    this.listViewTags.MouseDoubleClick += new MouseEventHandler(this.OnTagsMouseDoubleClick);
    this.columnHeaderTag.Width = 558;
    this.panelHelp.BorderStyle = BorderStyle.FixedSingle;
    this.panelHelp.Controls.Add(this.richTextBoxHelp);
    this.panelHelp.Dock = DockStyle.Fill;
    this.panelHelp.Location = new Point(0, 0);
    this.panelHelp.Name = "panelHelp";
    this.panelHelp.Size = new Size(597, 305);
    this.panelHelp.TabIndex = 18;
    this.label1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
    this.label1.AutoSize = true;
    this.label1.Location = new Point(424, 313);
    this.label1.Name = "label1";
    this.label1.Size = new Size(390, 31);
    this.label1.TabIndex = 19;
    this.label1.Text = null;
    this.label2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
    this.label2.AutoSize = true;
    this.label2.Location = new Point(2, 100);
    this.label2.Name = "label2";
    this.label2.Size = new Size(574, 31);
    this.label2.TabIndex = 20;
    this.label2.Text = null;
    this.splitContainerParams.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
    this.splitContainerParams.Location = new Point(49, 49);
    this.splitContainerParams.Name = "splitContainerParams";
    this.splitContainerParams.Panel1.Controls.Add(this.buttonFilter);
    this.splitContainerParams.Panel1.Controls.Add(this.dataGridViewParams);
    this.splitContainerParams.Panel1.Controls.Add(this.checkedListBoxDisabled);
    this.splitContainerParams.Panel1.Controls.Add(this.label1);
    this.splitContainerParams.Panel1.Controls.Add(this.listViewTags);
    this.splitContainerParams.Panel1.Controls.Add(this.label2);
    this.splitContainerParams.Panel2.Controls.Add(this.panelHelp);
    this.splitContainerParams.Size = new Size(621, 305);
    this.splitContainerParams.SplitterDistance = 821;
    this.splitContainerParams.TabIndex = 21;
    this.buttonFilter.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
    this.buttonFilter.Location = new Point(-1, 171);
    this.buttonFilter.Name = "buttonFilter";
    this.buttonFilter.Size = new Size(201, 66);
    this.buttonFilter.TabIndex = 21;
    this.buttonFilter.Text = "Daten auswählen";
    this.buttonFilter.UseVisualStyleBackColor = true;
    this.buttonFilter.Click += new EventHandler(this.OnFilterClick);
    this.AutoScaleDimensions = new SizeF(7f, 15f);
    this.AutoScaleMode = AutoScaleMode.Font;
    this.ClientSize = new Size(667, 390);
    this.Controls.Add(this.splitContainerParams);
    this.Controls.Add(this.checkBoxEnabled);
    this.Name = "ScriptSettingsForm";
    this.Text = "Skript mit benutzerdefinierten Werten ausführen";
    this.Controls.SetChildIndex(this.checkBoxEnabled, 0);
    this.Controls.SetChildIndex(this.splitContainerParams, 0);
    ((ISupportInitialize) this.dataGridViewParams).EndInit();
    this.panelHelp.ResumeLayout(false);
    this.splitContainerParams.Panel1.ResumeLayout(false);
    this.splitContainerParams.Panel1.PerformLayout();
    this.splitContainerParams.Panel2.ResumeLayout(false);
    ((ISupportInitialize) this.splitContainerParams).EndInit();
    this.splitContainerParams.ResumeLayout(false);
    this.ResumeLayout(false);
    this.PerformLayout();
  }
}
