/*
 * Collects search text, a match mode and a filter option, and leaves the searching itself to
 * subscribers of its three events. Entries from SearchTabPageSettings.a() seed an autocomplete
 * history for the search box; the history and the last chosen mode are written back to the
 * settings when the form closes. After a search, the options row gives way to a navigation row
 * that shows current/total. The host sets that position with SetTotalCount and then
 * SetCurrentIndex. Typing in the box switches back to the options row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SSMSToolsPackFeatures.Search;

sealed partial class SearchForm : Form
{

    /// <summary>
    /// Shared with txtSearch as its autocomplete source: seeded in the constructor, grown by
    /// RunSearch, pruned by Backspace and persisted on close.
    /// </summary>
    private AutoCompleteStringCollection searchHistory = null;

    public event EventHandler SearchRequested;
    public event EventHandler SearchInResultRequested;
    public event EventHandler IncludeNewResultsRequested;

    public SearchForm()
    {
        InitializeComponent();

        searchHistory = new AutoCompleteStringCollection();
        foreach (var item in SearchTabPageSettings.a().SearchItems)
        {
            searchHistory.Add(item);
        }
        txtSearch.AutoCompleteCustomSource = searchHistory;
        // The link keeps its designer text "Options" unless the shortcut is non-blank.
        if (SearchTabPageSettings.a().RunSearchShortCut.Trim() != "")
        {
            lnkShortcut.Text = SearchTabPageSettings.a().RunSearchShortCut;
        }
    }

    public string GetSearchText()
    {
        return this.txtSearch.Text;
    }

    /// <summary>
    /// Compares the combo text with the item strings exactly. Any other text, including "Simple
    /// Pattern" or an empty selection, falls back to SimplePattern.
    /// </summary>
    public Matched GetSearchType()
    {
        if (this.cbSearchType.Text == "Regular Expression")
        {
            return Matched.RegularExpression;
        }
        if (this.cbSearchType.Text == "Wildcard")
        {
            return Matched.Wildcard;
        }
        if (this.cbSearchType.Text == "Exact Phrase")
        {
            return Matched.ExactPhrase;
        }
        if (this.cbSearchType.Text == "Fuzzy Search")
        {
            return Matched.FuzzySearch;
        }
        return Matched.SimplePattern;
    }

    public bool GetRemoveOtherMatchLines()
    {
        return this.chkRemoveOtherMatchLines.Checked;
    }

    public void SetSearchEnabled(bool enabled)
    {
        this.btnSearchCurrentDocument.Enabled = enabled;
    }

    public void SetTotalCount(long value)
    {
        this.totalCount = value;
    }

    /// <summary>
    /// Only this call refreshes the label, so set the total first: a total of 12 and then an index
    /// of 3 shows "3/12".
    /// </summary>
    public void SetCurrentIndex(long value)
    {
        this.currentIndex = value;
        this.lblPosition.Text = this.currentIndex.ToString() + "/" + this.totalCount.ToString();
    }

    /// <summary>
    /// Contains keeps the history free of duplicates. The navigation row and the focus move only
    /// happen when a handler is subscribed, and the focus on Search in Result lets arrow keys step
    /// through results at once.
    /// </summary>
    private void RunSearch()
    {
        if (searchHistory.Contains(txtSearch.Text) == false)
        {
            searchHistory.Add(txtSearch.Text);
        }

        this.DialogResult = DialogResult.OK;
        SearchTabPageSettings.a().LastSearchTypeIndex = cbSearchType.SelectedIndex;

        if (SearchRequested != null)
        {
            SearchRequested(this, new EventArgs());
            pnlFindRow.Visible = true;
            pnlFindResultRow.Visible = false;
            btnSearchInResult.Focus();
        }
    }

    private void SearchForm_Load(object sender, EventArgs e)
    {
        this.txtSearch.Focus();
        // LastSearchTypeIndex must be -1 or within the five items, or setting SelectedIndex
        // throws.
        this.cbSearchType.SelectedIndex = SearchTabPageSettings.a().LastSearchTypeIndex;
        this.cbSearchValues.SelectedIndex = 0;
    }

    private void btnSearchCurrentDocument_Click(object sender, EventArgs e)
    {
        this.RunSearch();
    }

    public void FocusSearchText()
    {
        this.Focus();
        this.txtSearch.Focus();
    }

    private void txtSearch_KeyDown(object sender, KeyEventArgs e)
    {
        // Every key pressed in the box, Enter included, brings back the options row before
        // RunSearch can switch it again.
        this.pnlFindRow.Visible = false;
        this.pnlFindResultRow.Visible = true;

        // Backspace on text that exactly equals a history entry deletes that entry and clears the
        // box instead of one character. The early return skips the Enter check.
        if (e.KeyCode == Keys.Back)
        {
            System.Windows.Forms.TextBox textBox = sender as TextBox;
            if (searchHistory.Contains(textBox.Text))
            {
                searchHistory.Remove(textBox.Text);
                textBox.Text = "";
                return;
            }
        }
        if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Enter)
        {
            this.RunSearch();
        }
    }

    private void SearchForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Clearing before re-adding makes the saved list mirror the history, deletions included.
        // Save also persists the mode index stored by RunSearch.
        SearchTabPageSettings.a().SearchItems.Clear();
        foreach (string item in searchHistory)
        {
            SearchTabPageSettings.a().SearchItems.Add(item);
        }
        SearchTabPageSettings.a().Save();
    }

    private void btnIncludeNewResults_Click(object sender, EventArgs e)
    {
        if (IncludeNewResultsRequested != null)
        {
            IncludeNewResultsRequested(this, new EventArgs());
        }
    }

    private void btnSearchInResult_Click(object sender, EventArgs e)
    {
        if (SearchInResultRequested != null)
        {
            SearchInResultRequested(this, new EventArgs());
        }
    }

    /// <summary>
    /// Marking Left/Right as input keys keeps them from moving focus, so
    /// btnIncludeNewResults_KeyDown receives them. This only happens while the navigation row is
    /// visible.
    /// </summary>
    private void btnIncludeNewResults_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
        if (this.pnlFindRow.Visible == true)
        {
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
            {
                e.IsInputKey = true;
            }
        }
    }

    /// <summary>
    /// Same as above for Up/Down, feeding btnSearchInResult_KeyDown.
    /// </summary>
    private void btnSearchInResult_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
        if (this.pnlFindRow.Visible == true)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                e.IsInputKey = true;
            }
        }
    }

    /// <summary>
    /// Up or Down raises the same event as a click, so each arrow press asks for one more step.
    /// </summary>
    private void btnSearchInResult_KeyDown(object sender, KeyEventArgs e)
    {
        if (SearchInResultRequested != null)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                SearchInResultRequested(this, new EventArgs());
            }
        }
    }

    private void btnIncludeNewResults_KeyDown(object sender, KeyEventArgs e)
    {
        if (IncludeNewResultsRequested != null)
        {
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
            {
                IncludeNewResultsRequested(this, new EventArgs());
            }
        }
    }

    /// <summary>
    /// KeyPreview is set on the form, so Escape reaches this handler even when a child control has
    /// focus.
    /// </summary>
    private void SearchForm_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Escape)
        {
            this.Close();
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.txtSearch = new System.Windows.Forms.TextBox();
        this.lblSearch = new System.Windows.Forms.Label();
        this.cbSearchType = new System.Windows.Forms.ComboBox();
        this.lblType = new System.Windows.Forms.Label();
        this.btnSearchCurrentDocument = new System.Windows.Forms.Button();
        this.pnlBottom = new System.Windows.Forms.Panel();
        this.btnSearchInResult = new System.Windows.Forms.Button();
        this.btnIncludeNewResults = new System.Windows.Forms.Button();
        this.lblPosition = new System.Windows.Forms.Label();
        this.pnlFindRow = new System.Windows.Forms.Panel();
        this.pnlFindResultRow = new System.Windows.Forms.Panel();
        this.chkRemoveOtherMatchLines = new System.Windows.Forms.CheckBox();
        this.lblShortcut = new System.Windows.Forms.Label();
        this.lnkShortcut = new System.Windows.Forms.LinkLabel();
        this.lblOtherOptions = new System.Windows.Forms.Label();
        this.cbSearchValues = new System.Windows.Forms.ComboBox();
        this.pnlFindRow.SuspendLayout();
        this.pnlFindResultRow.SuspendLayout();
        this.SuspendLayout();
        // 
        // txtSearch
        // 
        this.txtSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
        this.txtSearch.Location = new System.Drawing.Point(47, 264);
        this.txtSearch.Margin = new System.Windows.Forms.Padding(4);
        this.txtSearch.Name = "txtSearch";
        this.txtSearch.Size = new System.Drawing.Size(380, 22);
        this.txtSearch.TabIndex = 0;
        this.txtSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSearch_KeyDown);
        // 
        // lblSearch
        // 
        this.lblSearch.AutoSize = true;
        this.lblSearch.Location = new System.Drawing.Point(35, 35);
        this.lblSearch.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.lblSearch.Name = "lblSearch";
        this.lblSearch.Size = new System.Drawing.Size(181, 31);
        this.lblSearch.TabIndex = 1;
        this.lblSearch.Text = "Search";
        // 
        // cbSearchType
        // 
        this.cbSearchType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
        this.cbSearchType.BackColor = System.Drawing.Color.White;
        this.cbSearchType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbSearchType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.cbSearchType.FormattingEnabled = true;
        this.cbSearchType.Items.AddRange(new object[] {
        "Regular Expression",
        "Wildcard",
        "Fuzzy Search",
        "Simple Pattern",
        "Exact Phrase"});
        this.cbSearchType.Location = new System.Drawing.Point(381, 113);
        this.cbSearchType.Margin = new System.Windows.Forms.Padding(4);
        this.cbSearchType.Name = "cbSearchType";
        this.cbSearchType.Size = new System.Drawing.Size(93, 56);
        this.cbSearchType.TabIndex = 7;
        // 
        // Label2
        // 
        this.lblType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
        this.lblType.AutoSize = true;
        this.lblType.Location = new System.Drawing.Point(185, 35);
        this.lblType.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.lblType.Name = "Label2";
        this.lblType.Size = new System.Drawing.Size(58, 31);
        this.lblType.TabIndex = 25;
        this.lblType.Text = "Type";
        // 
        // btnSearchCurrentDocument
        // 
        this.btnSearchCurrentDocument.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.btnSearchCurrentDocument.Location = new System.Drawing.Point(312, 63);
        this.btnSearchCurrentDocument.Margin = new System.Windows.Forms.Padding(4);
        this.btnSearchCurrentDocument.Name = "btnSearchCurrentDocument";
        this.btnSearchCurrentDocument.Size = new System.Drawing.Size(382, 69);
        this.btnSearchCurrentDocument.TabIndex = 33;
        this.btnSearchCurrentDocument.Text = "Search";
        this.btnSearchCurrentDocument.UseVisualStyleBackColor = true;
        this.btnSearchCurrentDocument.Click += new System.EventHandler(this.btnSearchCurrentDocument_Click);
        // 
        // Panel1
        // 
        this.pnlBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(127)))), ((int)(((byte)(128)))));
        this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.pnlBottom.Location = new System.Drawing.Point(0, 206);
        this.pnlBottom.Margin = new System.Windows.Forms.Padding(4);
        this.pnlBottom.Name = "Panel1";
        this.pnlBottom.Size = new System.Drawing.Size(383, 25);
        this.pnlBottom.TabIndex = 33;
        // 
        // PanelBaypass
        // 
        this.btnSearchInResult.Location = new System.Drawing.Point(344, -1);
        this.btnSearchInResult.Margin = new System.Windows.Forms.Padding(4);
        this.btnSearchInResult.Name = "PanelBaypass";
        this.btnSearchInResult.Size = new System.Drawing.Size(260, 56);
        this.btnSearchInResult.TabIndex = 52;
        this.btnSearchInResult.Text = "Search in Result";
        this.btnSearchInResult.UseVisualStyleBackColor = true;
        this.btnSearchInResult.Click += new System.EventHandler(this.btnSearchInResult_Click);
        this.btnSearchInResult.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnSearchInResult_KeyDown);
        this.btnSearchInResult.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.btnSearchInResult_PreviewKeyDown);
        // 
        // Button1
        // 
        this.btnIncludeNewResults.Location = new System.Drawing.Point(-1, -1);
        this.btnIncludeNewResults.Margin = new System.Windows.Forms.Padding(4);
        this.btnIncludeNewResults.Name = "Button1";
        this.btnIncludeNewResults.Size = new System.Drawing.Size(260, 56);
        this.btnIncludeNewResults.TabIndex = 35;
        this.btnIncludeNewResults.Text = "Include New Results";
        this.btnIncludeNewResults.UseVisualStyleBackColor = true;
        this.btnIncludeNewResults.Click += new System.EventHandler(this.btnIncludeNewResults_Click);
        this.btnIncludeNewResults.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnIncludeNewResults_KeyDown);
        this.btnIncludeNewResults.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.btnIncludeNewResults_PreviewKeyDown);
        // 
        // Label3
        // 
        this.lblPosition.AutoSize = true;
        this.lblPosition.Location = new System.Drawing.Point(339, 8);
        this.lblPosition.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.lblPosition.Name = "Label3";
        this.lblPosition.Size = new System.Drawing.Size(63, 31);
        this.lblPosition.TabIndex = 47;
        this.lblPosition.Text = "0/0";
        // 
        // pnlFindRow
        // 
        this.pnlFindRow.Controls.Add(this.btnIncludeNewResults);
        this.pnlFindRow.Controls.Add(this.btnSearchInResult);
        this.pnlFindRow.Controls.Add(this.lblPosition);
        this.pnlFindRow.Location = new System.Drawing.Point(47, 68);
        this.pnlFindRow.Margin = new System.Windows.Forms.Padding(4);
        this.pnlFindRow.Name = "pnlFindRow";
        this.pnlFindRow.Size = new System.Drawing.Size(384, 92);
        this.pnlFindRow.TabIndex = 31;
        this.pnlFindRow.Visible = false;
        // 
        // pnlFindResultRow
        // 
        this.pnlFindResultRow.Controls.Add(this.chkRemoveOtherMatchLines);
        this.pnlFindResultRow.Location = new System.Drawing.Point(47, 68);
        this.pnlFindResultRow.Margin = new System.Windows.Forms.Padding(4);
        this.pnlFindResultRow.Name = "pnlFindResultRow";
        this.pnlFindResultRow.Size = new System.Drawing.Size(384, 92);
        this.pnlFindResultRow.TabIndex = 50;
        // 
        // CheckBox2
        // 
        this.chkRemoveOtherMatchLines.AutoSize = true;
        this.chkRemoveOtherMatchLines.Location = new System.Drawing.Point(0, 1);
        this.chkRemoveOtherMatchLines.Margin = new System.Windows.Forms.Padding(4);
        this.chkRemoveOtherMatchLines.Name = "CheckBox2";
        this.chkRemoveOtherMatchLines.Size = new System.Drawing.Size(385, 76);
        this.chkRemoveOtherMatchLines.TabIndex = 45;
        this.chkRemoveOtherMatchLines.Text = "Remove Other Match Lines";
        this.chkRemoveOtherMatchLines.UseVisualStyleBackColor = true;
        // 
        // Label1
        // 
        this.lblShortcut.AutoSize = true;
        this.lblShortcut.Location = new System.Drawing.Point(35, 338);
        this.lblShortcut.Name = "Label1";
        this.lblShortcut.Size = new System.Drawing.Size(240, 31);
        this.lblShortcut.TabIndex = 209;
        this.lblShortcut.Text = "Search Shortcut: ";
        // 
        // LinkLabel1
        // 
        this.lnkShortcut.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
        this.lnkShortcut.AutoSize = true;
        this.lnkShortcut.DisabledLinkColor = System.Drawing.SystemColors.ControlText;
        this.lnkShortcut.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lnkShortcut.ForeColor = System.Drawing.SystemColors.ControlText;
        this.lnkShortcut.LinkArea = new System.Windows.Forms.LinkArea(0, 66);
        this.lnkShortcut.LinkColor = System.Drawing.SystemColors.ControlText;
        this.lnkShortcut.Location = new System.Drawing.Point(172, 65);
        this.lnkShortcut.Name = "LinkLabel1";
        this.lnkShortcut.Size = new System.Drawing.Size(63, 76);
        this.lnkShortcut.TabIndex = 180;
        this.lnkShortcut.TabStop = true;
        this.lnkShortcut.Text = "Options";
        this.lnkShortcut.UseCompatibleTextRendering = true;
        this.lnkShortcut.VisitedLinkColor = System.Drawing.SystemColors.ControlText;
        this.lnkShortcut.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkShortcut_LinkClicked);
        // 
        // Label4
        // 
        this.lblOtherOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
        this.lblOtherOptions.AutoSize = true;
        this.lblOtherOptions.Location = new System.Drawing.Point(185, 54);
        this.lblOtherOptions.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.lblOtherOptions.Name = "Label4";
        this.lblOtherOptions.Size = new System.Drawing.Size(209, 31);
        this.lblOtherOptions.TabIndex = 77;
        this.lblOtherOptions.Text = "Other Options...";
        // 
        // cbSearchValues
        // 
        this.cbSearchValues.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
        this.cbSearchValues.BackColor = System.Drawing.Color.White;
        this.cbSearchValues.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbSearchValues.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.cbSearchValues.FormattingEnabled = true;
        this.cbSearchValues.Items.AddRange(new object[] {
        "Current Selection",
        "All Results"});
        this.cbSearchValues.Location = new System.Drawing.Point(381, 386);
        this.cbSearchValues.Margin = new System.Windows.Forms.Padding(4);
        this.cbSearchValues.Name = "cbSearchValues";
        this.cbSearchValues.Size = new System.Drawing.Size(93, 56);
        this.cbSearchValues.TabIndex = 178;
        // 
        // frmFind
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(383, 193);
        this.Controls.Add(this.cbSearchValues);
        this.Controls.Add(this.lblOtherOptions);
        this.Controls.Add(this.lblShortcut);
        this.Controls.Add(this.lnkShortcut);
        this.Controls.Add(this.pnlFindResultRow);
        this.Controls.Add(this.pnlBottom);
        this.Controls.Add(this.btnSearchCurrentDocument);
        this.Controls.Add(this.lblType);
        this.Controls.Add(this.cbSearchType);
        this.Controls.Add(this.lblSearch);
        this.Controls.Add(this.txtSearch);
        this.Controls.Add(this.pnlFindRow);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.KeyPreview = true;
        this.Margin = new System.Windows.Forms.Padding(4);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "frmFind";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Search";
        this.Load += new System.EventHandler(this.SearchForm_Load);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SearchForm_FormClosing);
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SearchForm_KeyDown);
        this.pnlFindRow.ResumeLayout(false);
        this.pnlFindRow.PerformLayout();
        this.pnlFindResultRow.ResumeLayout(false);
        this.pnlFindResultRow.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    /// <summary>
    /// Only read when SetCurrentIndex builds the position label.
    /// </summary>
    private long totalCount;
    private long currentIndex;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TextBox txtSearch;
    private System.Windows.Forms.Label lblSearch;
    private System.Windows.Forms.ComboBox cbSearchType;
    private System.Windows.Forms.Label lblType;
    private System.Windows.Forms.Button btnSearchCurrentDocument;
    private System.Windows.Forms.Panel pnlBottom;
    private System.Windows.Forms.Button btnSearchInResult;
    private System.Windows.Forms.Button btnIncludeNewResults;
    private System.Windows.Forms.Label lblPosition;
    private System.Windows.Forms.Panel pnlFindRow;
    private System.Windows.Forms.Panel pnlFindResultRow;
    private System.Windows.Forms.CheckBox chkRemoveOtherMatchLines;
    private System.Windows.Forms.Label lblShortcut;
    private System.Windows.Forms.LinkLabel lnkShortcut;
    private System.Windows.Forms.Label lblOtherOptions;
    private System.Windows.Forms.ComboBox cbSearchValues;
}
