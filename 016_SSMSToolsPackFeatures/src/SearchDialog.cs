/*
 * A small window that collects search text, a search mode, a direction and a word-break option,
 * and passes the actual work to outside subscribers through three events. The entries typed into
 * the text box feed an autocomplete list. That list is loaded from SearchTabPageSettings.a() in
 * the constructor and written back there when the form closes. Submitting raises searchSubmitted
 * and swaps the option panel for a Find/Replace panel in the same spot, and any key typed in the
 * text box swaps back. Callers report match counts through SetFirstIndex and then SetLastIndex,
 * which refreshes the label, so the first must be set before the second.
 */
using SSMSToolsPackFeatures.Search;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

internal sealed class SearchDialog : Form
{
	/// <summary>
	/// Shared between the text box autocomplete and the stored item list; entries added or deleted
	/// here reach storage only in SearchDialog_FormClosing.
	/// </summary>
	private AutoCompleteStringCollection searchHistory;

	private EventHandler searchSubmitted;

	private EventHandler primaryRequested;

	private EventHandler cancelRequested;

	/// <summary>
	/// Read only when SetLastIndex formats the count label.
	/// </summary>
	private long firstIndex;

	private long lastIndex;

	private IContainer components;

	private TextBox txtSearch;

	private Label lblFindWhat;

	private ComboBox cmbSearchMode;

	private Label lblMode;

	private Button btnSearch;

	private Panel pnlLineUnderButton;

	private Button btnReplace;

	private Button btnFind;

	private Label lblMatchCount;

	private Panel pnlReplaceFunctions;

	private Panel pnlMatchWord;

	private CheckBox chbWholeWord;

	private Label lblShortcutCaption;

	private LinkLabel lnkSearchShortcut;

	private Label lblFindDirection;

	private ComboBox cmbSelectDirection;

	/// <summary>
	/// Lock-free add: if another thread replaced the delegate between the read and the exchange,
	/// CompareExchange returns the newer value and the loop retries with it, so no subscriber is
	/// lost. The other five add and remove methods follow the same pattern.
	/// </summary>
	public void AddSearchSubmitted(EventHandler value)
	{
		EventHandler current = searchSubmitted;
		EventHandler previous;
		do
		{
			previous = current;
			EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
			current = Interlocked.CompareExchange(ref searchSubmitted, combined, previous);
		}
		while (current != previous);
	}

	public void RemoveSearchSubmitted(EventHandler value)
	{
		EventHandler current = searchSubmitted;
		EventHandler previous;
		do
		{
			previous = current;
			EventHandler remaining = (EventHandler)Delegate.Remove(previous, value);
			current = Interlocked.CompareExchange(ref searchSubmitted, remaining, previous);
		}
		while (current != previous);
	}

	public void AddPrimaryRequested(EventHandler value)
	{
		EventHandler current = primaryRequested;
		EventHandler previous;
		do
		{
			previous = current;
			EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
			current = Interlocked.CompareExchange(ref primaryRequested, combined, previous);
		}
		while (current != previous);
	}

	public void RemovePrimaryRequested(EventHandler value)
	{
		EventHandler current = primaryRequested;
		EventHandler previous;
		do
		{
			previous = current;
			EventHandler remaining = (EventHandler)Delegate.Remove(previous, value);
			current = Interlocked.CompareExchange(ref primaryRequested, remaining, previous);
		}
		while (current != previous);
	}

	public void AddCancelRequested(EventHandler value)
	{
		EventHandler current = cancelRequested;
		EventHandler previous;
		do
		{
			previous = current;
			EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
			current = Interlocked.CompareExchange(ref cancelRequested, combined, previous);
		}
		while (current != previous);
	}

	public void RemoveCancelRequested(EventHandler value)
	{
		EventHandler current = cancelRequested;
		EventHandler previous;
		do
		{
			previous = current;
			EventHandler remaining = (EventHandler)Delegate.Remove(previous, value);
			current = Interlocked.CompareExchange(ref cancelRequested, remaining, previous);
		}
		while (current != previous);
	}

	public SearchDialog()
	{
		InitializeComponent();
		searchHistory = new AutoCompleteStringCollection();
		// Runs after InitializeComponent because txtSearch must exist before its autocomplete
		// source is assigned.
		foreach (string item in SearchTabPageSettings.a().SearchItems)
		{
			searchHistory.Add(item);
		}
		txtSearch.AutoCompleteCustomSource = searchHistory;
		// A blank or whitespace-only stored shortcut leaves the designer text "Ctrl+Alt+Tilde" in
		// place.
		if (SearchTabPageSettings.a().RunSearchShortCut.Trim() != "")
		{
			lnkSearchShortcut.Text = SearchTabPageSettings.a().RunSearchShortCut;
		}
	}

	public string GetSearchText()
	{
		return txtSearch.Text;
	}

	public bool IsOptionChecked()
	{
		return chbWholeWord.Checked;
	}

	public void SetSearchEnabled(bool enabled)
	{
		btnSearch.Enabled = enabled;
	}

	public void SetFirstIndex(long value)
	{
		firstIndex = value;
	}

	public void SetLastIndex(long value)
	{
		lastIndex = value;
		// Shows lastIndex before firstIndex: for example, lastIndex 3 and firstIndex 10 give "3 of
		// 10".
		lblMatchCount.Text = lastIndex.ToString() + " of " + firstIndex.ToString();
	}

	private void SubmitSearch()
	{
		// The exact-match check keeps each string in the history only once.
		if (!searchHistory.Contains(txtSearch.Text))
		{
			searchHistory.Add(txtSearch.Text);
		}
		// When the form was opened with ShowDialog, setting this also closes it.
		DialogResult = DialogResult.OK;
		SearchTabPageSettings.a().LastSearchTypeIndex = cmbSearchMode.SelectedIndex;
		// Without subscribers the panels stay as they are and focus does not move to Replace.
		if (searchSubmitted != null)
		{
			searchSubmitted(this, new EventArgs());
			pnlReplaceFunctions.Visible = true;
			pnlMatchWord.Visible = false;
			btnReplace.Focus();
		}
	}

	private void SearchDialog_Load(object sender, EventArgs e)
	{
		txtSearch.Focus();
		cmbSelectDirection.SelectedIndex = 0;
		// The stored index must lie between -1 and 4 because there are five modes; otherwise the
		// SelectedIndex setter throws.
		cmbSearchMode.SelectedIndex = SearchTabPageSettings.a().LastSearchTypeIndex;
	}

	private void btnSearch_Click(object sender, EventArgs e)
	{
		SubmitSearch();
	}

	public void FocusSearch()
	{
		Focus();
		txtSearch.Focus();
	}

	private void txtSearch_KeyDown(object sender, KeyEventArgs e)
	{
		// Any key, including Enter, first restores the option panel; Enter then submits, which
		// swaps the panels back when searchSubmitted has handlers.
		pnlReplaceFunctions.Visible = false;
		pnlMatchWord.Visible = true;
		TextBox textBox = sender as TextBox;
		if (e.KeyCode == Keys.Delete)
		{
			// Delete removes only an entry whose text matches exactly and then clears the box;
			// otherwise the key edits the text as usual.
			if (searchHistory.Contains(textBox.Text))
			{
				searchHistory.Remove(textBox.Text);
				textBox.Text = "";
			}
		}
		else if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
		{
			SubmitSearch();
		}
	}

	private void SearchDialog_FormClosing(object sender, FormClosingEventArgs e)
	{
		// Clearing before copying makes entries deleted from the history stay deleted in the saved
		// list.
		SearchTabPageSettings.a().SearchItems.Clear();
		foreach (object item in searchHistory)
		{
			SearchTabPageSettings.a().SearchItems.Add(item.ToString());
		}
		SearchTabPageSettings.a().Save();
	}

	private void btnFind_Click(object sender, EventArgs e)
	{
		if (cancelRequested != null)
		{
			cancelRequested(this, new EventArgs());
		}
	}

	private void btnReplace_Click(object sender, EventArgs e)
	{
		if (primaryRequested != null)
		{
			primaryRequested(this, new EventArgs());
		}
	}

	private void btnFind_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
	{
		// Arrow keys normally move focus between controls; marking them as input keys lets
		// btnFind_KeyDown receive Left and Up, but only while the Find/Replace panel is shown.
		// btnReplace_PreviewKeyDown does the same for Right and Down.
		if (pnlReplaceFunctions.Visible && (e.KeyCode == Keys.Left || e.KeyCode == Keys.Up))
		{
			e.IsInputKey = true;
		}
	}

	private void btnReplace_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
	{
		if (pnlReplaceFunctions.Visible && (e.KeyCode == Keys.Right || e.KeyCode == Keys.Down))
		{
			e.IsInputKey = true;
		}
	}

	/// <summary>
	/// Right or Down on Replace raises primaryRequested, the same as clicking it.
	/// </summary>
	private void btnReplace_KeyDown(object sender, KeyEventArgs e)
	{
		if (primaryRequested != null && (e.KeyCode == Keys.Right || e.KeyCode == Keys.Down))
		{
			primaryRequested(this, new EventArgs());
		}
	}

	private void btnFind_KeyDown(object sender, KeyEventArgs e)
	{
		if (cancelRequested != null && (e.KeyCode == Keys.Left || e.KeyCode == Keys.Up))
		{
			cancelRequested(this, new EventArgs());
		}
	}

	private void SearchDialog_KeyDown(object sender, KeyEventArgs e)
	{
		// Works from any focused control because KeyPreview is set to true in InitializeComponent.
		if (e.KeyCode == Keys.Escape)
		{
			Close();
		}
	}

	private void lnkSearchShortcut_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		LinkLabel linkLabel = sender as LinkLabel;
		// Opens at the mouse position; on OK the returned value updates both the link text and the
		// stored shortcut and is saved at once, while Cancel changes nothing.
		using (Link dialog = new Link(linkLabel.Text, SearchTabPageSettings.a().RunSearchShortCut))
		{
			dialog.Location = Cursor.Position;
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				linkLabel.Text = dialog.x;
				SearchTabPageSettings.a().RunSearchShortCut = dialog.x;
				SearchTabPageSettings.a().Save();
			}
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

	/// <summary>
	/// pnlReplaceFunctions and pnlMatchWord share one location and size, and they start hidden and
	/// shown respectively, so only one appears at a time.
	/// </summary>
	private void InitializeComponent()
	{
		txtSearch = new TextBox();
		lblFindWhat = new Label();
		cmbSearchMode = new ComboBox();
		lblMode = new Label();
		btnSearch = new Button();
		pnlLineUnderButton = new Panel();
		btnReplace = new Button();
		btnFind = new Button();
		lblMatchCount = new Label();
		pnlReplaceFunctions = new Panel();
		pnlMatchWord = new Panel();
		chbWholeWord = new CheckBox();
		lblShortcutCaption = new Label();
		lnkSearchShortcut = new LinkLabel();
		lblFindDirection = new Label();
		cmbSelectDirection = new ComboBox();
		pnlReplaceFunctions.SuspendLayout();
		pnlMatchWord.SuspendLayout();
		SuspendLayout();
		txtSearch.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		txtSearch.Location = new Point(49, 263);
		txtSearch.Margin = new Padding(2);
		txtSearch.Name = "txtSearch";
		txtSearch.Size = new Size(382, 28);
		txtSearch.TabIndex = 0;
		txtSearch.KeyDown += new KeyEventHandler(txtSearch_KeyDown);
		lblFindWhat.AutoSize = true;
		lblFindWhat.Location = new Point(40, 40);
		lblFindWhat.Margin = new Padding(2, 0, 2, 0);
		lblFindWhat.Name = "label1";
		lblFindWhat.Size = new Size(186, 36);
		lblFindWhat.TabIndex = 1;
		lblFindWhat.Text = "Find What:";
		cmbSearchMode.Anchor = AnchorStyles.Left | AnchorStyles.Right;
		cmbSearchMode.BackColor = Color.White;
		cmbSearchMode.DropDownStyle = ComboBoxStyle.DropDownList;
		cmbSearchMode.Font = new Font("Ubuntu", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
		cmbSearchMode.FormattingEnabled = true;
		cmbSearchMode.Items.AddRange(new object[5] { "Contains", "Begins With", "Ends With", "Exact Match", "Mode 5" });
		cmbSearchMode.Location = new Point(383, 117);
		cmbSearchMode.Margin = new Padding(2);
		cmbSearchMode.Name = "cmbSearchMode";
		cmbSearchMode.Size = new Size(95, 58);
		cmbSearchMode.TabIndex = 4;
		lblMode.Anchor = AnchorStyles.Left | AnchorStyles.Right;
		lblMode.AutoSize = true;
		lblMode.Location = new Point(190, 40);
		lblMode.Margin = new Padding(2, 0, 2, 0);
		lblMode.Name = "label2";
		lblMode.Size = new Size(60, 36);
		lblMode.TabIndex = 5;
		lblMode.Text = "Mode:";
		btnSearch.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
		btnSearch.Location = new Point(310, 65);
		btnSearch.Margin = new Padding(2);
		btnSearch.Name = "btnSearch";
		btnSearch.Size = new Size(384, 71);
		btnSearch.TabIndex = 38;
		btnSearch.Text = "Ctrl to Search all Tabs";
		btnSearch.UseVisualStyleBackColor = true;
		btnSearch.Click += new EventHandler(btnSearch_Click);
		pnlLineUnderButton.BackColor = Color.FromArgb(0, 131, 132);
		pnlLineUnderButton.Dock = DockStyle.Bottom;
		pnlLineUnderButton.Location = new Point(0, 211);
		pnlLineUnderButton.Margin = new Padding(2);
		pnlLineUnderButton.Name = "pnlLineUnderButton";
		pnlLineUnderButton.Size = new Size(385, 22);
		pnlLineUnderButton.TabIndex = 38;
		btnReplace.Location = new Point(348, -1);
		btnReplace.Margin = new Padding(2);
		btnReplace.Name = "button2";
		btnReplace.Size = new Size(259, 58);
		btnReplace.TabIndex = 54;
		btnReplace.Text = "Replace";
		btnReplace.UseVisualStyleBackColor = true;
		btnReplace.Click += new EventHandler(btnReplace_Click);
		btnReplace.KeyDown += new KeyEventHandler(btnReplace_KeyDown);
		btnReplace.PreviewKeyDown += new PreviewKeyDownEventHandler(btnReplace_PreviewKeyDown);
		btnFind.Location = new Point(-1, -1);
		btnFind.Margin = new Padding(2);
		btnFind.Name = "button1";
		btnFind.Size = new Size(259, 58);
		btnFind.TabIndex = 40;
		btnFind.Text = "Find";
		btnFind.UseVisualStyleBackColor = true;
		btnFind.Click += new EventHandler(btnFind_Click);
		btnFind.KeyDown += new KeyEventHandler(btnFind_KeyDown);
		btnFind.PreviewKeyDown += new PreviewKeyDownEventHandler(btnFind_PreviewKeyDown);
		lblMatchCount.AutoSize = true;
		lblMatchCount.Location = new Point(343, 3);
		lblMatchCount.Margin = new Padding(2, 0, 2, 0);
		lblMatchCount.Name = "lblMatchCount";
		lblMatchCount.Size = new Size(65, 36);
		lblMatchCount.TabIndex = 49;
		lblMatchCount.Text = "0 of 0";
		pnlReplaceFunctions.Controls.Add(btnFind);
		pnlReplaceFunctions.Controls.Add(btnReplace);
		pnlReplaceFunctions.Controls.Add(lblMatchCount);
		pnlReplaceFunctions.Location = new Point(49, 70);
		pnlReplaceFunctions.Margin = new Padding(2);
		pnlReplaceFunctions.Name = "pnlReplaceFunctions";
		pnlReplaceFunctions.Size = new Size(386, 94);
		pnlReplaceFunctions.TabIndex = 13;
		pnlReplaceFunctions.Visible = false;
		pnlMatchWord.Controls.Add(chbWholeWord);
		pnlMatchWord.Location = new Point(49, 70);
		pnlMatchWord.Margin = new Padding(2);
		pnlMatchWord.Name = "pnlMatchWord";
		pnlMatchWord.Size = new Size(386, 94);
		pnlMatchWord.TabIndex = 52;
		chbWholeWord.AutoSize = true;
		chbWholeWord.Location = new Point(0, 1);
		chbWholeWord.Margin = new Padding(2);
		chbWholeWord.Name = "chbWholeWord";
		chbWholeWord.Size = new Size(387, 78);
		chbWholeWord.TabIndex = 46;
		chbWholeWord.Text = "Expression Break\r\nWords are separated by\r\nspaces or tabs.";
		chbWholeWord.UseVisualStyleBackColor = true;
		lblShortcutCaption.AutoSize = true;
		lblShortcutCaption.Location = new Point(40, 342);
		lblShortcutCaption.Name = "label3";
		lblShortcutCaption.Size = new Size(241, 36);
		lblShortcutCaption.TabIndex = 216;
		lblShortcutCaption.Text = "Search Shortcut:";
		lnkSearchShortcut.ActiveLinkColor = SystemColors.ControlText;
		lnkSearchShortcut.AutoSize = true;
		lnkSearchShortcut.DisabledLinkColor = SystemColors.ControlText;
		lnkSearchShortcut.Font = new Font("Ubuntu", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
		lnkSearchShortcut.ForeColor = SystemColors.ControlText;
		lnkSearchShortcut.LinkArea = new LinkArea(0, 68);
		lnkSearchShortcut.LinkColor = SystemColors.ControlText;
		lnkSearchShortcut.Location = new Point(177, 67);
		lnkSearchShortcut.Name = "lbSearchShortcut";
		lnkSearchShortcut.Size = new Size(65, 78);
		lnkSearchShortcut.TabIndex = 185;
		lnkSearchShortcut.TabStop = true;
		lnkSearchShortcut.Text = "Ctrl+Alt+Tilde";
		lnkSearchShortcut.UseCompatibleTextRendering = true;
		lnkSearchShortcut.VisitedLinkColor = SystemColors.ControlText;
		lnkSearchShortcut.LinkClicked += new LinkLabelLinkClickedEventHandler(lnkSearchShortcut_LinkClicked);
		lblFindDirection.Anchor = AnchorStyles.Left | AnchorStyles.Right;
		lblFindDirection.AutoSize = true;
		lblFindDirection.Location = new Point(190, 56);
		lblFindDirection.Margin = new Padding(2, 0, 2, 0);
		lblFindDirection.Name = "label4";
		lblFindDirection.Size = new Size(216, 36);
		lblFindDirection.TabIndex = 79;
		lblFindDirection.Text = "Find Direction:";
		cmbSelectDirection.Anchor = AnchorStyles.Left | AnchorStyles.Right;
		cmbSelectDirection.BackColor = Color.White;
		cmbSelectDirection.DropDownStyle = ComboBoxStyle.DropDownList;
		cmbSelectDirection.Font = new Font("Ubuntu", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
		cmbSelectDirection.FormattingEnabled = true;
		cmbSelectDirection.Items.AddRange(new object[2] { "Forward", "Backward" });
		cmbSelectDirection.Location = new Point(383, 388);
		cmbSelectDirection.Margin = new Padding(2);
		cmbSelectDirection.Name = "cmbSelectDirection";
		cmbSelectDirection.Size = new Size(95, 58);
		cmbSelectDirection.TabIndex = 183;
		AutoScaleDimensions = new SizeF(7f, 8f);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(385, 198);
		Controls.Add(cmbSelectDirection);
		Controls.Add(lblFindDirection);
		Controls.Add(lblShortcutCaption);
		Controls.Add(lnkSearchShortcut);
		Controls.Add(pnlMatchWord);
		Controls.Add(pnlLineUnderButton);
		Controls.Add(btnSearch);
		Controls.Add(lblMode);
		Controls.Add(cmbSearchMode);
		Controls.Add(lblFindWhat);
		Controls.Add(txtSearch);
		Controls.Add(pnlReplaceFunctions);
		FormBorderStyle = FormBorderStyle.FixedSingle;
		KeyPreview = true;
		Margin = new Padding(2);
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "frmFind";
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterScreen;
		Text = "Search Text";
		Load += new EventHandler(SearchDialog_Load);
		FormClosing += new FormClosingEventHandler(SearchDialog_FormClosing);
		KeyDown += new KeyEventHandler(SearchDialog_KeyDown);
		pnlReplaceFunctions.ResumeLayout(false);
		pnlReplaceFunctions.PerformLayout();
		pnlMatchWord.ResumeLayout(false);
		pnlMatchWord.PerformLayout();
		ResumeLayout(false);
		PerformLayout();
	}
}
