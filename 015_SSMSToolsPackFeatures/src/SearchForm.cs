/*
 * Shows a search dialog that collects search text, a search type and a check-box option, and
 * raises caller-supplied search, accept and cancel events. The constructor seeds an autocomplete
 * history from the SearchTabPageSettings singleton. Each search adds to that history, a removal
 * key deletes entries, and FormClosing writes it back and saves. After a search handler runs, the
 * option panel is swapped for the accept/cancel panel, and any key typed in the search box swaps
 * them back. The chosen search-type index is stored in settings and restored on load.
 */
using SSMSToolsPackFeatures.Search;
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed partial class SearchForm : Form
{
  /// <summary>
  /// Autocomplete source for SearchText. It holds no duplicates, because PerformSearch adds text
  /// only when it is absent.
  /// </summary>
  private AutoCompleteStringCollection searchItems;
  /// <summary>
  /// These events are private, so callers subscribe only through the Add/Remove methods below. Each
  /// one is raised only when at least one handler is attached.
  /// </summary>
  private event EventHandler searchRequested;
  private event EventHandler acceptRequested;
  private event EventHandler cancelRequested;
  /// <summary>
  /// Set by SetStartTicks and shown by SetElapsedTicks. It stays 0 until SetStartTicks is called.
  /// </summary>
  private long startTicks;
  private long elapsedTicks;
  private System.ComponentModel.IContainer components;
  private TextBox SearchText;
  private Label label1;
  private ComboBox ddlSearchType;
  private Label label2;
  private Button btn_Search;
  private Panel panelStatusbar;
  private Button btnOk;
  private Button btnCancel;
  private Label lblSearchCount;
  private Panel OKCancel_Panel;
  private Panel panel2;
  private CheckBox chkUseRegEx;
  private Label btnCountUpdating;
  private LinkLabel btnSearchShortCut;
  private Label btnSearchShortCutText;
  private ComboBox ddlMatches;

  public void AddSearchRequested(EventHandler handler)
  {
    this.searchRequested += handler;
  }

  public void RemoveSearchRequested(EventHandler handler)
  {
    this.searchRequested -= handler;
  }

  public void AddAcceptRequested(EventHandler handler)
  {
    this.acceptRequested += handler;
  }

  public void RemoveAcceptRequested(EventHandler handler)
  {
    this.acceptRequested -= handler;
  }

  public void AddCancelRequested(EventHandler handler)
  {
    this.cancelRequested += handler;
  }

  public void RemoveCancelRequested(EventHandler handler)
  {
    this.cancelRequested -= handler;
  }

  public SearchForm()
  {
    // InitializeComponent must run first, because the next lines use SearchText and
    // btnSearchShortCut.
    this.InitializeComponent();
    this.searchItems = new AutoCompleteStringCollection();
    foreach (string item in SearchTabPageSettings.Instance.SearchItems)
      this.searchItems.Add(item);
    this.SearchText.AutoCompleteCustomSource = this.searchItems;
    // An empty or whitespace-only setting keeps the label text assigned in InitializeComponent.
    if (SearchTabPageSettings.Instance.RunSearchShortCut.Trim() != "")
      this.btnSearchShortCut.Text = SearchTabPageSettings.Instance.RunSearchShortCut;
  }

  public string GetSearchText()
  {
    return this.SearchText.Text;
  }

  /// <summary>
  /// Compares the displayed text exactly (case-sensitive) against table strings. Any text that
  /// matches none of them, including an empty selection, maps to 2.
  /// </summary>
  public Tie GetSearchType()
  {
    if (this.ddlSearchType.Text == StringTable.fh(41174))
      return (Tie) 3;
    if (this.ddlSearchType.Text == StringTable.fh(41178))
      return (Tie) 4;
    if (this.ddlSearchType.Text == StringTable.fh(41164))
      return (Tie) 5;
    if (this.ddlSearchType.Text == StringTable.fh(41271))
      return (Tie) ResourceTables.GetInt(44);
    return (Tie) 2;
  }

  public bool IsOptionChecked()
  {
    return this.chkUseRegEx.Checked;
  }

  public void SetAcceptEnabled(bool enabled)
  {
    this.btn_Search.Enabled = enabled;
  }

  public void SetStartTicks(long ticks)
  {
    this.startTicks = ticks;
  }

  public void SetElapsedTicks(long ticks)
  {
    this.elapsedTicks = ticks;
    // Label reads elapsed, then a separator string, then start; for example, elapsed 5 and start
    // 12 give "5", separator, "12".
    this.lblSearchCount.Text = string.Concat(this.elapsedTicks.ToString(), StringTable.fh(41275), this.startTicks.ToString());
  }

  private void PerformSearch()
  {
    if (!this.searchItems.Contains(this.SearchText.Text))
      this.searchItems.Add(this.SearchText.Text);
    // DialogResult becomes OK even when no handler is attached. The panel swap and the focus move
    // happen only when a handler exists.
    this.DialogResult = DialogResult.OK;
    // Read back by SearchForm_Load so the next dialog opens on the same search type.
    SearchTabPageSettings.Instance.LastSearchTypeIndex = this.ddlSearchType.SelectedIndex;
    if (this.searchRequested != null)
    {
      this.searchRequested(this, new EventArgs());
      this.panel2.Visible = false;
      this.OKCancel_Panel.Visible = true;
      this.btnOk.Focus();
    }
  }

  private void SearchForm_Load(object sender, EventArgs e)
  {
    this.SearchText.Focus();
    this.ddlMatches.SelectedIndex = 0;
    // The stored index must be -1 or within the five items, or the SelectedIndex setter throws.
    this.ddlSearchType.SelectedIndex = SearchTabPageSettings.Instance.LastSearchTypeIndex;
  }

  private void btn_Search_Click(object sender, EventArgs e)
  {
    this.PerformSearch();
  }

  public void FocusSearchText()
  {
    this.Focus();
    this.SearchText.Focus();
  }

  private void SearchText_KeyDown(object sender, KeyEventArgs e)
  {
    // Any key here returns the form to its pre-search layout, hiding accept/cancel and showing the
    // option panel.
    this.OKCancel_Panel.Visible = false;
    TextBox textBox = sender as TextBox;
    this.panel2.Visible = true;
    if ((int) e.KeyCode == ResourceTables.GetInt(219))
    {
      // The removal key only acts when the current text is in the history. It then deletes that
      // entry and clears the box.
      if (this.searchItems.Contains(textBox.Text))
      {
        this.searchItems.Remove(textBox.Text);
        textBox.Text = "";
      }
    }
    else if ((int) e.KeyCode == 13 || (int) e.KeyCode == 13)
    {
      // Key code 13 runs the same path as the search button.
      this.PerformSearch();
    }
  }

  private void SearchForm_FormClosing(object sender, FormClosingEventArgs e)
  {
    // Clearing before re-adding makes entries removed from the history stay removed in the saved
    // settings.
    SearchTabPageSettings.Instance.SearchItems.Clear();
    foreach (object item in this.searchItems)
      SearchTabPageSettings.Instance.SearchItems.Add(item.ToString());
    SearchTabPageSettings.Instance.Save();
  }

  private void btnCancel_Click(object sender, EventArgs e)
  {
    if (this.cancelRequested != null)
      this.cancelRequested(this, new EventArgs());
  }

  private void btnOk_Click(object sender, EventArgs e)
  {
    if (this.acceptRequested != null)
      this.acceptRequested(this, new EventArgs());
  }

  /// <summary>
  /// While the accept/cancel panel is shown, two keys are marked as input keys so that
  /// btnCancel_KeyDown receives them.
  /// </summary>
  private void btnCancel_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
  {
    if (this.OKCancel_Panel.Visible)
    {
      if ((int) e.KeyCode == ResourceTables.GetInt(133) || (int) e.KeyCode == ResourceTables.GetInt(179))
        e.IsInputKey = true;
    }
  }

  private void btnOk_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
  {
    if (this.OKCancel_Panel.Visible)
    {
      if ((int) e.KeyCode == ResourceTables.GetInt(71) || (int) e.KeyCode == ResourceTables.GetInt(230))
        e.IsInputKey = true;
    }
  }

  /// <summary>
  /// Accept fires only for the two keys that btnOk_PreviewKeyDown marks as input keys.
  /// </summary>
  private void btnOk_KeyDown(object sender, KeyEventArgs e)
  {
    if (this.acceptRequested != null)
    {
      if ((int) e.KeyCode == ResourceTables.GetInt(71) || (int) e.KeyCode == ResourceTables.GetInt(230))
        this.acceptRequested(this, new EventArgs());
    }
  }

  private void btnCancel_KeyDown(object sender, KeyEventArgs e)
  {
    if (this.cancelRequested != null)
    {
      if ((int) e.KeyCode == ResourceTables.GetInt(133) || (int) e.KeyCode == ResourceTables.GetInt(179))
        this.cancelRequested(this, new EventArgs());
    }
  }

  private void SearchForm_KeyDown(object sender, KeyEventArgs e)
  {
    // KeyPreview is set in InitializeComponent, so this key closes the form from any focused
    // child. Closing then runs the FormClosing save.
    if ((int) e.KeyCode == ResourceTables.GetInt(146))
      this.Close();
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing && this.components != null)
      this.components.Dispose();
    base.Dispose(disposing);
  }

  /// <summary>
  /// OKCancel_Panel and panel2 share one location and size, and OKCancel_Panel starts hidden. This
  /// lets PerformSearch and SearchText_KeyDown swap between them by toggling Visible. The handlers
  /// above are wired here.
  /// </summary>
  private void InitializeComponent()
  {
    this.SearchText = new TextBox();
    this.label1 = new Label();
    this.ddlSearchType = new ComboBox();
    this.label2 = new Label();
    this.btn_Search = new Button();
    this.panelStatusbar = new Panel();
    this.btnOk = new Button();
    this.btnCancel = new Button();
    this.lblSearchCount = new Label();
    this.OKCancel_Panel = new Panel();
    this.panel2 = new Panel();
    this.chkUseRegEx = new CheckBox();
    this.btnCountUpdating = new Label();
    this.btnSearchShortCut = new LinkLabel();
    this.btnSearchShortCutText = new Label();
    this.ddlMatches = new ComboBox();
    this.OKCancel_Panel.SuspendLayout();
    this.panel2.SuspendLayout();
    this.SuspendLayout();
    this.SearchText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
    this.SearchText.Location = new Point(ResourceTables.GetInt(47), ResourceTables.GetInt(264));
    this.SearchText.Margin = new Padding(2);
    this.SearchText.Name = StringTable.fh(41253);
    this.SearchText.Size = new Size(ResourceTables.GetInt(380), ResourceTables.GetInt(22));
    this.SearchText.TabIndex = 0;
    this.SearchText.KeyDown += new KeyEventHandler(this.SearchText_KeyDown);
    this.label1.AutoSize = true;
    this.label1.Location = new Point(ResourceTables.GetInt(35), ResourceTables.GetInt(35));
    this.label1.Margin = new Padding(2, 0, 2, 0);
    this.label1.Name = StringTable.fh(41259);
    this.label1.Size = new Size(ResourceTables.GetInt(181), 13);
    this.label1.TabIndex = 1;
    this.label1.Text = StringTable.fh(41232);
    this.ddlSearchType.Anchor = (AnchorStyles) ResourceTables.GetInt(52);
    this.ddlSearchType.BackColor = Color.White;
    this.ddlSearchType.DropDownStyle = ComboBoxStyle.DropDownList;
    this.ddlSearchType.Font = new Font(StringTable.fh(41221), ResourceTables.GetFloat(6), FontStyle.Regular, GraphicsUnit.Point, (byte) ResourceTables.GetInt(60));
    this.ddlSearchType.FormattingEnabled = true;
    this.ddlSearchType.Items.AddRange(new object[5]
    {
      (object) StringTable.fh(41328),
      (object) StringTable.fh(41337),
      (object) StringTable.fh(41325),
      (object) StringTable.fh(41303),
      (object) StringTable.fh(41310)
    });
    this.ddlSearchType.Location = new Point(ResourceTables.GetInt(381), ResourceTables.GetInt(113));
    this.ddlSearchType.Margin = new Padding(2);
    this.ddlSearchType.Name = StringTable.fh(41284);
    this.ddlSearchType.Size = new Size(ResourceTables.GetInt(93), ResourceTables.GetInt(56));
    this.ddlSearchType.TabIndex = 4;
    this.label2.Anchor = (AnchorStyles) ResourceTables.GetInt(52);
    this.label2.AutoSize = true;
    this.label2.Location = new Point(ResourceTables.GetInt(185), ResourceTables.GetInt(35));
    this.label2.Margin = new Padding(2, 0, 2, 0);
    this.label2.Name = StringTable.fh(41290);
    this.label2.Size = new Size(ResourceTables.GetInt(58), 13);
    this.label2.TabIndex = 5;
    this.label2.Text = StringTable.fh(41395);
    this.btn_Search.Anchor = (AnchorStyles) ResourceTables.GetInt(80);
    this.btn_Search.Location = new Point(ResourceTables.GetInt(312), ResourceTables.GetInt(63));
    this.btn_Search.Margin = new Padding(2);
    this.btn_Search.Name = StringTable.fh(41383);
    this.btn_Search.Size = new Size(ResourceTables.GetInt(382), ResourceTables.GetInt(69));
    this.btn_Search.TabIndex = ResourceTables.GetInt(33);
    this.btn_Search.Text = StringTable.fh(41385);
    this.btn_Search.UseVisualStyleBackColor = true;
    this.btn_Search.Click += new EventHandler(this.btn_Search_Click);
    this.panelStatusbar.BackColor = Color.FromArgb(0, ResourceTables.GetInt(127), ResourceTables.GetInt(128));
    this.panelStatusbar.Dock = DockStyle.Bottom;
    this.panelStatusbar.Location = new Point(0, ResourceTables.GetInt(206));
    this.panelStatusbar.Margin = new Padding(2);
    this.panelStatusbar.Name = StringTable.fh(41366);
    this.panelStatusbar.Size = new Size(ResourceTables.GetInt(383), 5);
    this.panelStatusbar.TabIndex = ResourceTables.GetInt(33);
    this.btnOk.Location = new Point(ResourceTables.GetInt(344), -1);
    this.btnOk.Margin = new Padding(2);
    this.btnOk.Name = StringTable.fh(41375);
    this.btnOk.Size = new Size(ResourceTables.GetInt(260), ResourceTables.GetInt(56));
    this.btnOk.TabIndex = ResourceTables.GetInt(52);
    this.btnOk.Text = StringTable.fh(41351);
    this.btnOk.UseVisualStyleBackColor = true;
    this.btnOk.Click += new EventHandler(this.btnOk_Click);
    this.btnOk.KeyDown += new KeyEventHandler(this.btnOk_KeyDown);
    this.btnOk.PreviewKeyDown += new PreviewKeyDownEventHandler(this.btnOk_PreviewKeyDown);
    this.btnCancel.Location = new Point(-1, -1);
    this.btnCancel.Margin = new Padding(2);
    this.btnCancel.Name = StringTable.fh(41346);
    this.btnCancel.Size = new Size(ResourceTables.GetInt(260), ResourceTables.GetInt(56));
    this.btnCancel.TabIndex = ResourceTables.GetInt(35);
    this.btnCancel.Text = StringTable.fh(41462);
    this.btnCancel.UseVisualStyleBackColor = true;
    this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
    this.btnCancel.KeyDown += new KeyEventHandler(this.btnCancel_KeyDown);
    this.btnCancel.PreviewKeyDown += new PreviewKeyDownEventHandler(this.btnCancel_PreviewKeyDown);
    this.lblSearchCount.AutoSize = true;
    this.lblSearchCount.Location = new Point(ResourceTables.GetInt(339), 3);
    this.lblSearchCount.Margin = new Padding(2, 0, 2, 0);
    this.lblSearchCount.Name = StringTable.fh(41465);
    this.lblSearchCount.Size = new Size(ResourceTables.GetInt(63), 13);
    this.lblSearchCount.TabIndex = ResourceTables.GetInt(47);
    this.lblSearchCount.Text = StringTable.fh(41451);
    this.OKCancel_Panel.Controls.Add((Control) this.btnCancel);
    this.OKCancel_Panel.Controls.Add((Control) this.btnOk);
    this.OKCancel_Panel.Controls.Add((Control) this.lblSearchCount);
    this.OKCancel_Panel.Location = new Point(ResourceTables.GetInt(47), ResourceTables.GetInt(68));
    this.OKCancel_Panel.Margin = new Padding(2);
    this.OKCancel_Panel.Name = StringTable.fh(41431);
    this.OKCancel_Panel.Size = new Size(ResourceTables.GetInt(384), ResourceTables.GetInt(92));
    this.OKCancel_Panel.TabIndex = 13;
    this.OKCancel_Panel.Visible = false;
    this.panel2.Controls.Add((Control) this.chkUseRegEx);
    this.panel2.Location = new Point(ResourceTables.GetInt(47), ResourceTables.GetInt(68));
    this.panel2.Margin = new Padding(2);
    this.panel2.Name = StringTable.fh(41412);
    this.panel2.Size = new Size(ResourceTables.GetInt(384), ResourceTables.GetInt(92));
    this.panel2.TabIndex = ResourceTables.GetInt(50);
    this.chkUseRegEx.AutoSize = true;
    this.chkUseRegEx.Location = new Point(0, 1);
    this.chkUseRegEx.Margin = new Padding(2);
    this.chkUseRegEx.Name = StringTable.fh(41418);
    this.chkUseRegEx.Size = new Size(ResourceTables.GetInt(385), ResourceTables.GetInt(76));
    this.chkUseRegEx.TabIndex = ResourceTables.GetInt(45);
    this.chkUseRegEx.Text = StringTable.fh(41517);
    this.chkUseRegEx.UseVisualStyleBackColor = true;
    this.btnCountUpdating.AutoSize = true;
    this.btnCountUpdating.Location = new Point(ResourceTables.GetInt(35), ResourceTables.GetInt(338));
    this.btnCountUpdating.Name = StringTable.fh(41482);
    this.btnCountUpdating.Size = new Size(ResourceTables.GetInt(240), 13);
    this.btnCountUpdating.TabIndex = ResourceTables.GetInt(209);
    this.btnCountUpdating.Text = StringTable.fh(41587);
    this.btnSearchShortCut.ActiveLinkColor = SystemColors.ControlText;
    this.btnSearchShortCut.AutoSize = true;
    this.btnSearchShortCut.DisabledLinkColor = SystemColors.ControlText;
    this.btnSearchShortCut.Font = new Font(StringTable.fh(41221), ResourceTables.GetFloat(6), FontStyle.Regular, GraphicsUnit.Point, (byte) ResourceTables.GetInt(60));
    this.btnSearchShortCut.ForeColor = SystemColors.ControlText;
    this.btnSearchShortCut.LinkArea = new LinkArea(0, ResourceTables.GetInt(66));
    this.btnSearchShortCut.LinkColor = SystemColors.ControlText;
    this.btnSearchShortCut.Location = new Point(ResourceTables.GetInt(172), ResourceTables.GetInt(65));
    this.btnSearchShortCut.Name = StringTable.fh(41594);
    this.btnSearchShortCut.Size = new Size(ResourceTables.GetInt(63), ResourceTables.GetInt(76));
    this.btnSearchShortCut.TabIndex = ResourceTables.GetInt(180);
    this.btnSearchShortCut.TabStop = true;
    this.btnSearchShortCut.Text = StringTable.fh(41556);
    this.btnSearchShortCut.UseCompatibleTextRendering = true;
    this.btnSearchShortCut.VisitedLinkColor = SystemColors.ControlText;
    this.btnSearchShortCut.LinkClicked += new LinkLabelLinkClickedEventHandler(this.btnSearchShortCut_LinkClicked);
    this.btnSearchShortCutText.Anchor = (AnchorStyles) ResourceTables.GetInt(52);
    this.btnSearchShortCutText.AutoSize = true;
    this.btnSearchShortCutText.Location = new Point(ResourceTables.GetInt(185), ResourceTables.GetInt(54));
    this.btnSearchShortCutText.Margin = new Padding(2, 0, 2, 0);
    this.btnSearchShortCutText.Name = StringTable.fh(41555);
    this.btnSearchShortCutText.Size = new Size(ResourceTables.GetInt(209), 13);
    this.btnSearchShortCutText.TabIndex = ResourceTables.GetInt(77);
    this.btnSearchShortCutText.Text = StringTable.fh(41560);
    this.ddlMatches.Anchor = (AnchorStyles) ResourceTables.GetInt(52);
    this.ddlMatches.BackColor = Color.White;
    this.ddlMatches.DropDownStyle = ComboBoxStyle.DropDownList;
    this.ddlMatches.Font = new Font(StringTable.fh(41221), ResourceTables.GetFloat(6), FontStyle.Regular, GraphicsUnit.Point, (byte) ResourceTables.GetInt(60));
    this.ddlMatches.FormattingEnabled = true;
    this.ddlMatches.Items.AddRange(new object[2]
    {
      (object) StringTable.fh(41550),
      (object) StringTable.fh(41653)
    });
    this.ddlMatches.Location = new Point(ResourceTables.GetInt(381), ResourceTables.GetInt(386));
    this.ddlMatches.Margin = new Padding(2);
    this.ddlMatches.Name = StringTable.fh(41651);
    this.ddlMatches.Size = new Size(ResourceTables.GetInt(93), ResourceTables.GetInt(56));
    this.ddlMatches.TabIndex = ResourceTables.GetInt(178);
    this.AutoScaleDimensions = new SizeF(ResourceTables.GetFloat(7), ResourceTables.GetFloat(8));
    this.AutoScaleMode = AutoScaleMode.Font;
    this.ClientSize = new Size(ResourceTables.GetInt(383), ResourceTables.GetInt(193));
    this.Controls.Add((Control) this.ddlMatches);
    this.Controls.Add((Control) this.btnSearchShortCutText);
    this.Controls.Add((Control) this.btnCountUpdating);
    this.Controls.Add((Control) this.btnSearchShortCut);
    this.Controls.Add((Control) this.panel2);
    this.Controls.Add((Control) this.panelStatusbar);
    this.Controls.Add((Control) this.btn_Search);
    this.Controls.Add((Control) this.label2);
    this.Controls.Add((Control) this.ddlSearchType);
    this.Controls.Add((Control) this.label1);
    this.Controls.Add((Control) this.SearchText);
    this.Controls.Add((Control) this.OKCancel_Panel);
    this.FormBorderStyle = FormBorderStyle.FixedSingle;
    this.KeyPreview = true;
    this.Margin = new Padding(2);
    this.MaximizeBox = false;
    this.MinimizeBox = false;
    this.Name = StringTable.fh(41635);
    this.ShowIcon = false;
    this.ShowInTaskbar = false;
    this.StartPosition = FormStartPosition.CenterScreen;
    this.Text = StringTable.fh(41618);
    this.Load += new EventHandler(this.SearchForm_Load);
    this.FormClosing += new FormClosingEventHandler(this.SearchForm_FormClosing);
    this.KeyDown += new KeyEventHandler(this.SearchForm_KeyDown);
    this.OKCancel_Panel.ResumeLayout(false);
    this.OKCancel_Panel.PerformLayout();
    this.panel2.ResumeLayout(false);
    this.panel2.PerformLayout();
    this.ResumeLayout(false);
    this.PerformLayout();
  }
}
