/*
 * Shows the SQL text behind a row of preview buttons and marks regex matches in it. A PagePreview
 * whose footer is visible counts as the selected one. Clicks and Up/Down keys pick a preview, and
 * DisplayItem then looks up its text in _sqlTextStore, writes it to rtbSqlContent and highlights
 * every match of _regexFilter. Double-clicking a grid row, or pressing Enter on it, passes that
 * row's heading text to the _NavControl_onOpenScriptByValue callback.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;

internal sealed partial class RegexSearchView : UserControl {
	/// <summary>
	/// SQL text keyed by the hash code of the PagePreview it belongs to, which is how DisplayItem
	/// finds it.
	/// </summary>
	private Dictionary<int, string> _sqlTextStore;
	private Action<string> _NavControl_onOpenScriptByValue;
	private Regex _regexFilter;
	private bool _inFilter = false;

	public RegexSearchView() {
		/* This call is required by the Windows Form Designer. */
		this.InitializeComponent();
	}

	/// <summary>
	/// _sqlTextStore must be non-null before this is called.
	/// </summary>
	public void ClearContents() {
		_sqlTextStore.Clear();
		rtbSqlContent.Text = "";
		panelNavButtons.Controls.Clear();
		tbFilter.Text = "";
		textBox1.Text = "";
		grdHeadings.Rows.Clear();
	}

	/// <summary>
	/// GetOpenedItem is called for its focus move to the grid; its result is ignored, and the
	/// clicked sender is shown instead.
	/// </summary>
	private void pagePreview_Click(object sender, EventArgs e) {
		GetOpenedItem();
		PagePreview selectedItem = sender as PagePreview;
		DisplayItem(selectedItem);
	}

	private void DisplayItem(PagePreview selectedItem) {
		string selectedSql = null;

		if (selectedItem == null) {
			return;
		}

		// Hide the footer of every preview.
		List<PagePreview> scripts = panelNavButtons.Controls.OfType<PagePreview>().ToList();
		scripts.ForEach(s => s.HideFooter());

		selectedSql = "";
		// If the preview has no entry, TryGetValue leaves selectedSql null.
		_sqlTextStore.TryGetValue(selectedItem.GetHashCode(), out selectedSql);
		selectedItem.ShowFooter();
		tbFilter.Text = selectedItem.GetTitle();

		// Write.
		rtbSqlContent.Text = selectedSql;

		// Highlight the matches.
		if (_regexFilter != null) {
			// Painting the whole text black on white first removes any highlighting left over from
			// the previous item.
			rtbSqlContent.SelectAll();

			// Clear.
			rtbSqlContent.SelectionColor = System.Drawing.Color.Black;
			rtbSqlContent.SelectionBackColor = System.Drawing.Color.White;

			// Matches are taken from the control's own Text, so their indexes line up with the
			// positions that Select uses.
			foreach (Match match in _regexFilter.Matches(rtbSqlContent.Text)) {
				rtbSqlContent.Select(match.Index, match.Length);
				rtbSqlContent.SelectionBackColor = Color.DarkRed;
				rtbSqlContent.SelectionColor = Color.WhiteSmoke;
			}

			// Restore normal formatting.
			rtbSqlContent.Select(0, 0);
			rtbSqlContent.SelectionBackColor = Color.White;
			rtbSqlContent.SelectionColor = Color.Black;
		}
	}

	private void grdHeadings_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
		if (e.RowIndex < 0) {
			return;
		}

		// The column is looked up by name, so its value is found wherever that column sits in the
		// grid.
		string strXml = (sender as DataGridView)["grdHeadingsTextCol", e.RowIndex].Value.ToString();
		this._NavControl_onOpenScriptByValue(strXml);
	}

	private void grdHeadings_KeyUp(object sender, KeyEventArgs e) {
		if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return) {
			DataGridView dgv = sender as DataGridView;

			// Enter only acts when the current cell is in the first column.
			if (dgv.CurrentCell != null && dgv.CurrentCell.ColumnIndex == 0 && dgv.CurrentCell.RowIndex >= 0) {
				string strXml = dgv["grdHeadingsTextCol", dgv.CurrentRow.Index].Value.ToString();
				this._NavControl_onOpenScriptByValue(strXml);
			}
		}
	}

	private void grdHeadings_KeyDown(object sender, KeyEventArgs e) {
		switch (e.KeyCode) {
			case Keys.Up:
			case Keys.Down:
				{
					// Get all scripts.
					List<PagePreview> scripts = panelNavButtons.Controls.OfType<PagePreview>().ToList();

					// Do nothing unless there's something to move to.
					if (scripts.Count <= 1) {
						break;
					}

					// Find the one with the current selection.
					PagePreview selectedItem = scripts.Where(s => s.IsFooterVisible()).FirstOrDefault();
					// If no footer is visible, navigation starts from index 0.
					int currentIndex = selectedItem == null
						? 0
						: selectedItem.GetPageIndex();

					// Move the selection up or down.
					if (e.KeyCode == Keys.Up) {
						// Movement wraps around: with 4 scripts, Up at index 0 goes to 3, and Down
						// at 3 goes to 0.
						if (currentIndex > 0) {
							currentIndex--;
						}
						else {
							currentIndex = scripts.Count - 1;
						}
					}
					else {
						if (currentIndex < scripts.Count - 1) {
							currentIndex++;
						}
						else {
							currentIndex = 0;
						}
					}

					// Select the item at the new index.
					PagePreview item = scripts
						.Where(s => s.GetPageIndex() == currentIndex)
						.FirstOrDefault();
					DisplayItem(item);

					// Ensure the new selection is viewable.
					if (panelNavButtons.HorizontalScroll != null) {
						int index = item.GetPageIndex();
						// Example: for a width of 100 the step is 125, so index 3 scrolls to 3*125
						// - 125/4 = 375 - 31 = 344, which keeps a quarter step of the previous
						// button in view.
						int buttonWidth = scripts[0].Width + 25;
						panelNavButtons.AutoScrollPosition = new System.Drawing.Point(index * buttonWidth - buttonWidth / 4, 0);
					}
				}

				break;

			default:
				if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return) {
					// Marking Enter as handled stops the grid's own Enter handling, so KeyUp acts
					// on the row that was current.
					e.Handled = true;
				}

				break;
		}
	}

	private void panelNavButtons_MouseClick(object sender, MouseEventArgs e) {
		PagePreview selectedItem = GetOpenedItem();
		DisplayItem(selectedItem);
	}

	/// <summary>
	/// Returns the preview whose footer is shown, or the one at index 0 if none is, and moves focus
	/// to the grid.
	/// </summary>
	private PagePreview GetOpenedItem() {
		_inFilter = true;

		// Get the selected item.
		PagePreview selectedItem = panelNavButtons.Controls.OfType<PagePreview>().Where(s => s.IsFooterVisible()).FirstOrDefault();
		int selectedIndex = selectedItem == null
			? 0
			: selectedItem.GetPageIndex();

		PagePreview openedItem = panelNavButtons.Controls.OfType<PagePreview>().Where(s => s.GetPageIndex() == selectedIndex).FirstOrDefault();
		grdHeadings.Select();
		_inFilter = false;

		return openedItem;
	}
}
