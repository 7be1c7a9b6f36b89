/*
 * A search dialog that collects a search text, a scope and a mode, and keeps a history of past
 * texts as the text box's autocomplete list. The history is loaded from SearchTabPageSettings when
 * the form is built and written back to it when the form closes. Callers attach handlers through
 * the Add/Remove methods, and the form raises them from its button clicks and arrow keys. After a
 * search, the host reads GetSearchText and IsOptionChecked and reports results with SetTotalPages
 * followed by SetCurrentPage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using SSMSToolsPackFeatures.Search;

internal sealed partial class SearchForm : Form
{
    private AutoCompleteStringCollection searchHistory;
    private EventHandler searchRequested;
    private EventHandler cancelRequested;
    private EventHandler closeRequested;
    /// <summary>
    /// Only shown through SetCurrentPage, so SetTotalPages must be called first for the label to
    /// show the new total.
    /// </summary>
    private long totalPages;
    private long currentPage;
    private IContainer components;
    private TextBox searchTextBox;
    private Label searchTextLabel;

    public SearchForm()
    {
        InitializeComponent();
        // The history must be filled before it is assigned as the autocomplete source below, and
        // it is written back to settings on FormClosing.
        searchHistory = new AutoCompleteStringCollection();
        foreach (var text in SearchTabPageSettings.GetInstance().SearchItems)
        {
            searchHistory.Add(text);
        }
        searchTextBox.AutoCompleteCustomSource = searchHistory;
        // When the stored shortcut is blank, the link keeps the designer text "none".
        if (SearchTabPageSettings.GetInstance().RunSearchShortCut.Trim() != "")
        {
            shortcutLinkLabel.Text = SearchTabPageSettings.GetInstance().RunSearchShortCut;
        }
    }

    private ComboBox scopeComboBox;
    private Label scopeLabel;
    private Button searchButton;
    private Panel bottomPanel;
    private Button nextButton;
    private Button previousButton;
    private Label matchInfoLabel;
    private Panel navigationPanel;
    private Panel optionsPanel;
    private CheckBox defaultSearchCheckBox;
    private Label shortcutLabel;
    private LinkLabel shortcutLinkLabel;
    private ComboBox searchModeComboBox;
    private Label searchModeLabel;

    /// <summary>
    /// Lock-free add: combine the handler with the current list, then CompareExchange stores it
    /// only if the field still holds the value read. If another thread changed the field in
    /// between, CompareExchange returns that newer value and the loop retries with it.
    /// </summary>
    public void AddSearchRequested(EventHandler handler)
    {
        EventHandler current = searchRequested;
        EventHandler previous;
        do
        {
            previous = current;
            var combined = (EventHandler) System.Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref searchRequested, combined, previous);
        } while ((object) current != previous);
    }

    /// <summary>
    /// Same retry loop as AddSearchRequested, using Delegate.Remove. Removing an absent handler
    /// leaves the list unchanged, and removing the last one leaves the field null.
    /// </summary>
    public void RemoveSearchRequested(EventHandler handler)
    {
        EventHandler current = searchRequested;
        EventHandler previous;
        do
        {
            previous = current;
            var removed = (EventHandler) System.Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref searchRequested, removed, previous);
        } while ((object) current != previous);
    }

    /// <summary>
    /// Same retry loop as AddSearchRequested, for cancelRequested.
    /// </summary>
    public void AddCancelRequested(EventHandler handler)
    {
        EventHandler current = cancelRequested;
        EventHandler previous;
        do
        {
            previous = current;
            var combined = (EventHandler) System.Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref cancelRequested, combined, previous);
        } while ((object) current != previous);
    }

    /// <summary>
    /// Same retry loop as RemoveSearchRequested, for cancelRequested.
    /// </summary>
    public void RemoveCancelRequested(EventHandler handler)
    {
        EventHandler current = cancelRequested;
        EventHandler previous;
        do
        {
            previous = current;
            var removed = (EventHandler) System.Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref cancelRequested, removed, previous);
        } while ((object) current != previous);
    }

    /// <summary>
    /// Same retry loop as AddSearchRequested, for closeRequested.
    /// </summary>
    public void AddCloseRequested(EventHandler handler)
    {
        EventHandler current = closeRequested;
        EventHandler previous;
        do
        {
            previous = current;
            var combined = (EventHandler) System.Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref closeRequested, combined, previous);
        } while ((object) current != previous);
    }

    /// <summary>
    /// Same retry loop as RemoveSearchRequested, for closeRequested.
    /// </summary>
    public void RemoveCloseRequested(EventHandler handler)
    {
        EventHandler current = closeRequested;
        EventHandler previous;
        do
        {
            previous = current;
            var removed = (EventHandler) System.Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref closeRequested, removed, previous);
        } while ((object) current != previous);
    }

    public string GetSearchText()
    {
        return searchTextBox.Text;
    }

    public bool IsOptionChecked()
    {
        return defaultSearchCheckBox.Checked;
    }

    public void SetConfirmEnabled(bool enabled)
    {
        searchButton.Enabled = enabled;
    }

    public void SetTotalPages(long value)
    {
        totalPages = value;
    }

    public void SetCurrentPage(long value)
    {
        currentPage = value;
        // Example: after SetTotalPages(5), calling SetCurrentPage(2) shows "2/5".
        matchInfoLabel.Text = currentPage + "/" + totalPages;
    }


    /// <summary>
    /// Adds the text to the history only if it is not already there, so repeated searches do not
    /// grow the list. It also stores the scope index for the next Load.
    /// </summary>
    private void RunSearch()
    {
        if (searchHistory.Contains(searchTextBox.Text) == false)
        {
            searchHistory.Add(searchTextBox.Text);
        }
        DialogResult = DialogResult.OK;
        SearchTabPageSettings.GetInstance().LastSearchTypeIndex = scopeComboBox.SelectedIndex;
        // The panel swap and the focus move to the navigation buttons happen only when a handler
        // is attached, so with no subscriber the options panel stays visible.
        if (searchRequested != null)
        {
            searchRequested(this, new EventArgs());
            navigationPanel.Visible = true;
            optionsPanel.Visible = false;
            nextButton.Focus();
        }
    }

    private void SearchForm_Load(object sender, EventArgs e)
    {
        searchTextBox.Focus();
        // Mode always starts at the first item, while scope is restored from settings. The stored
        // index must be -1 to 4, or setting SelectedIndex throws.
        searchModeComboBox.SelectedIndex = 0;
        scopeComboBox.SelectedIndex = SearchTabPageSettings.GetInstance().LastSearchTypeIndex;
    }

    private void searchButton_Click(object sender, EventArgs e)
    {
        RunSearch();
    }

    public void ActivateSearchBox()
    {
        Focus();
        searchTextBox.Focus();
    }

    private void searchTextBox_KeyDown(object sender, KeyEventArgs e)
    {
        // Any key typed into the box hides the match navigation, since the old results no longer
        // match the text.
        navigationPanel.Visible = false;
        // Delete shows the options again and removes the current text from the history, clearing
        // the box. It then returns, so Delete never starts a search.
        if (e.KeyCode == Keys.Delete)
        {
            var textBox = sender as TextBox;
            optionsPanel.Visible = true;
            if (searchHistory.Contains(textBox.Text))
            {
                searchHistory.Remove(textBox.Text);
                textBox.Text = "";
            }
            return;
        }
        if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
        {
            RunSearch();
        }
    }

    private void SearchForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // The stored list is cleared and rebuilt from the history in order, so entries removed
        // with Delete stay removed after Save.
        SearchTabPageSettings.GetInstance().SearchItems.Clear();
        using (var enumerator = searchHistory.GetEnumerator() as IDisposable)
        {
        }
        var items = searchHistory.GetEnumerator();
        while (items.MoveNext())
        {
            var current = items.Current;
            SearchTabPageSettings.GetInstance().SearchItems.Add(current.ToString());
        }

        // Save also persists the shortcut settings changed by the link handler, because that
        // handler calls Close, which reaches this method.
        SearchTabPageSettings.GetInstance().Save();
    }

    private void previousButton_Click(object sender, EventArgs e)
    {
        // Clicking the button labelled Previous raises closeRequested.
        if (closeRequested != null)
        {
            closeRequested(this, new EventArgs());
        }
    }

    private void nextButton_Click(object sender, EventArgs e)
    {
        // Clicking the button labelled Next raises cancelRequested.
        if (cancelRequested != null)
        {
            cancelRequested(this, new EventArgs());
        }
    }

    private void previousButton_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
        // Marking the arrow as an input key makes it reach the button's KeyDown instead of moving
        // focus to another control. This happens only while navigation is shown.
        if (navigationPanel.Visible)
            if (e.KeyCode == Keys.Right || e.KeyCode == Keys.Right)
            {
                e.IsInputKey = true;
            }
    }

    private void nextButton_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
        if (navigationPanel.Visible)
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Left)
            {
                e.IsInputKey = true;
            }
    }

    private void nextButton_KeyDown(object sender, KeyEventArgs e)
    {
        // Left on the button labelled Next raises the same handler as clicking it.
        if (cancelRequested != null)
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Left)
            {
                cancelRequested(this, new EventArgs());
            }
    }

    private void previousButton_KeyDown(object sender, KeyEventArgs e)
    {
        // Right on the button labelled Previous raises the same handler as clicking it.
        if (closeRequested != null)
            if (e.KeyCode == Keys.Right || e.KeyCode == Keys.Right)
            {
                closeRequested(this, new EventArgs());
            }
    }

    private void SearchForm_KeyDown(object sender, KeyEventArgs e)
    {
        // KeyPreview is set in InitializeComponent, so Escape closes the form from whichever
        // control has focus.
        if (e.KeyCode == Keys.Escape) Close();
    }

    private void shortcutLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        // Clicking the link turns on the run-search default and takes the mouse shortcut from
        // SearchToolsSettings' defaults before closing.
        SearchTabPageSettings.GetInstance().RunSearchIsDefault = true;
        SearchTabPageSettings.GetInstance().RunSearchShortCut = SearchToolsSettings.GetDefault().MouseShortCut;
        Close();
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
    /// navigationPanel and optionsPanel share the same location and size, and only one of them is
    /// visible at a time. Navigation starts hidden. The scope item order defines the indices stored
    /// in LastSearchTypeIndex.
    /// </summary>
    private void InitializeComponent()
    {
        searchTextBox = new TextBox();
        searchTextLabel = new Label();
        scopeComboBox = new ComboBox();
        scopeLabel = new Label();
        searchButton = new Button();
        bottomPanel = new Panel();
        nextButton = new Button();
        previousButton = new Button();
        matchInfoLabel = new Label();
        navigationPanel = new Panel();
        optionsPanel = new Panel();
        defaultSearchCheckBox = new CheckBox();
        shortcutLabel = new Label();
        shortcutLinkLabel = new LinkLabel();
        searchModeComboBox = new ComboBox();
        searchModeLabel = new Label();
        navigationPanel.SuspendLayout();
        optionsPanel.SuspendLayout();
        SuspendLayout();
        searchTextBox.Location = new Point(36, 38);
        searchTextBox.Margin = new Padding(2);
        searchTextBox.Name = "TextSearchTool";
        searchTextBox.Size = new Size(341, 39);
        searchTextBox.TabIndex = 0;
        searchTextBox.KeyDown += searchTextBox_KeyDown;
        searchTextLabel.AutoSize = true;
        searchTextLabel.Location = new Point(25, 25);
        searchTextLabel.Margin = new Padding(2, 0, 2, 0);
        searchTextLabel.Name = "label1";
        searchTextLabel.Size = new Size(154, 13);
        searchTextLabel.TabIndex = 1;
        searchTextLabel.Text = "Text to search for...";
        scopeComboBox.BackColor = Color.White;
        scopeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        scopeComboBox.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 2);
        scopeComboBox.FormattingEnabled = true;
        scopeComboBox.Items.AddRange(new object[]
        {
            "Entire Expression",
            "Parameters",
            "Columns",
            "Conditions",
            "Definitions"
        });
        scopeComboBox.Location = new Point(357, 93);
        scopeComboBox.Margin = new Padding(2);
        scopeComboBox.Name = "comboBoxSearch";
        scopeComboBox.Size = new Size(79, 46);
        scopeComboBox.TabIndex = 4;
        scopeLabel.AutoSize = true;
        scopeLabel.Location = new Point(159, 25);
        scopeLabel.Margin = new Padding(2, 0, 2, 0);
        scopeLabel.Name = "label5";
        scopeLabel.Size = new Size(48, 13);
        scopeLabel.TabIndex = 5;
        scopeLabel.Text = "Scope";
        searchButton.Anchor = (AnchorStyles.Left | AnchorStyles.Right) | AnchorStyles.Bottom;
        searchButton.Location = new Point(282, 53);
        searchButton.Margin = new Padding(2);
        searchButton.Name = "SearchForTextButton";
        searchButton.Size = new Size(358, 60);
        searchButton.TabIndex = 23;
        searchButton.Text = "&Search For Text";
        searchButton.UseVisualStyleBackColor = true;
        searchButton.Click += searchButton_Click;
        bottomPanel.BackColor = Color.FromArgb(0, 102, 103);
        bottomPanel.Dock = DockStyle.Bottom;
        bottomPanel.Location = new Point(0, 326);
        bottomPanel.Margin = new Padding(2);
        bottomPanel.Name = "panel2";
        bottomPanel.Size = new Size(359, 5);
        bottomPanel.TabIndex = 23;
        nextButton.Location = new Point(317, -1);
        nextButton.Margin = new Padding(2);
        nextButton.Name = "UpButton";
        nextButton.Size = new Size(237, 46);
        nextButton.TabIndex = 42;
        nextButton.Text = "&Next";
        nextButton.UseVisualStyleBackColor = true;
        nextButton.Click += nextButton_Click;
        nextButton.KeyDown += nextButton_KeyDown;
        nextButton.PreviewKeyDown += nextButton_PreviewKeyDown;
        previousButton.Location = new Point(-1, -1);
        previousButton.Margin = new Padding(2);
        previousButton.Name = "DownButton";
        previousButton.Size = new Size(237, 46);
        previousButton.TabIndex = 25;
        previousButton.Text = "&Previous";
        previousButton.UseVisualStyleBackColor = true;
        previousButton.Click += previousButton_Click;
        previousButton.KeyDown += previousButton_KeyDown;
        previousButton.PreviewKeyDown += previousButton_PreviewKeyDown;
        matchInfoLabel.AutoSize = true;
        matchInfoLabel.Location = new Point(311, 3);
        matchInfoLabel.Margin = new Padding(2, 0, 2, 0);
        matchInfoLabel.Name = "MatchInfoLabel";
        matchInfoLabel.Size = new Size(53, 13);
        matchInfoLabel.TabIndex = 36;
        matchInfoLabel.Text = "0/0";
        navigationPanel.Controls.Add(previousButton);
        navigationPanel.Controls.Add(nextButton);
        navigationPanel.Controls.Add(matchInfoLabel);
        navigationPanel.Location = new Point(36, 59);
        navigationPanel.Margin = new Padding(2);
        navigationPanel.Name = "SearchTextPanel";
        navigationPanel.Size = new Size(360, 87);
        navigationPanel.TabIndex = 13;
        navigationPanel.Visible = false;
        optionsPanel.Controls.Add(defaultSearchCheckBox);
        optionsPanel.Location = new Point(36, 59);
        optionsPanel.Margin = new Padding(2);
        optionsPanel.Name = "SearchOptionsPanel";
        optionsPanel.Size = new Size(360, 87);
        optionsPanel.TabIndex = 40;
        defaultSearchCheckBox.AutoSize = true;
        defaultSearchCheckBox.Location = new Point(0, 1);
        defaultSearchCheckBox.Margin = new Padding(2);
        defaultSearchCheckBox.Name = "SearchDefaultRadioButton";
        defaultSearchCheckBox.Size = new Size(361, 67);
        defaultSearchCheckBox.TabIndex = 34;
        defaultSearchCheckBox.Text = "Always run a text search (instead of default multi-select)";
        defaultSearchCheckBox.UseVisualStyleBackColor = true;
        shortcutLabel.AutoSize = true;
        shortcutLabel.Location = new Point(25, 224);
        shortcutLabel.Name = "label3";
        shortcutLabel.Size = new Size(212, 13);
        shortcutLabel.TabIndex = 217;
        shortcutLabel.Text = "Search command shortcut:";
        shortcutLinkLabel.ActiveLinkColor = SystemColors.ControlText;
        shortcutLinkLabel.AutoSize = true;
        shortcutLinkLabel.DisabledLinkColor = SystemColors.ControlText;
        shortcutLinkLabel.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 2);
        shortcutLinkLabel.ForeColor = SystemColors.ControlText;
        shortcutLinkLabel.LinkArea = new LinkArea(0, 57);
        shortcutLinkLabel.LinkColor = SystemColors.ControlText;
        shortcutLinkLabel.Location = new Point(146, 56);
        shortcutLinkLabel.Name = "linkLabel2";
        shortcutLinkLabel.Size = new Size(53, 67);
        shortcutLinkLabel.TabIndex = 216;
        shortcutLinkLabel.TabStop = true;
        shortcutLinkLabel.Text = "none";
        shortcutLinkLabel.UseCompatibleTextRendering = true;
        shortcutLinkLabel.VisitedLinkColor = SystemColors.ControlText;
        shortcutLinkLabel.LinkClicked += shortcutLinkLabel_LinkClicked;
        searchModeComboBox.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
        searchModeComboBox.BackColor = Color.White;
        searchModeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        searchModeComboBox.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 2);
        searchModeComboBox.FormattingEnabled = true;
        searchModeComboBox.Items.AddRange(new object[] { "New", "Add" });
        searchModeComboBox.Location = new Point(357, 362);
        searchModeComboBox.Margin = new Padding(2);
        searchModeComboBox.Name = "SearchMode";
        searchModeComboBox.Size = new Size(79, 46);
        searchModeComboBox.TabIndex = 70;
        searchModeLabel.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
        searchModeLabel.AutoSize = true;
        searchModeLabel.Location = new Point(159, 363);
        searchModeLabel.Margin = new Padding(2, 0, 2, 0);
        searchModeLabel.Name = "labelSearchMode";
        searchModeLabel.Size = new Size(180, 13);
        searchModeLabel.TabIndex = 69;
        searchModeLabel.Text = "Multi-Selection Search Mode";
        AutoScaleDimensions = new SizeF(8f, 16f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(359, 232);
        Controls.Add(searchModeComboBox);
        Controls.Add(searchModeLabel);
        Controls.Add(shortcutLabel);
        Controls.Add(shortcutLinkLabel);
        Controls.Add(optionsPanel);
        Controls.Add(bottomPanel);
        Controls.Add(searchButton);
        Controls.Add(scopeLabel);
        Controls.Add(scopeComboBox);
        Controls.Add(searchTextLabel);
        Controls.Add(searchTextBox);
        Controls.Add(navigationPanel);
        FormBorderStyle = FormBorderStyle.FixedSingle;
        KeyPreview = true;
        Margin = new Padding(2);
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "RunTextSearchForm";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "Text Search";
        Load += SearchForm_Load;
        FormClosing += SearchForm_FormClosing;
        KeyDown += SearchForm_KeyDown;
        navigationPanel.ResumeLayout(false);
        navigationPanel.PerformLayout();
        optionsPanel.ResumeLayout(false);
        optionsPanel.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }
}
