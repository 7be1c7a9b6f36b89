/*
 * Adds a toolbar command that opens a search form and finds matching cells in the result grids of
 * the selected query tab. Clicking the button runs ShowSearchForm, which hooks the form's events
 * to this controller, so a search request goes through OnSearchRequested. Matches are kept in
 * searchResults, and currentResultIndex is reset with them. Closing the form clears the grid
 * selections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EnvDTE80;
using Microsoft.SqlServer.Management.UI.Grid;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.TextManager.Interop;
using SSMSToolsPackFeatures.Search;

[ComVisible(false)]
public partial class SearchGridController : PackageBase
{
	private CommandBarButton searchButton;
	/// <summary>
	/// Holds the matches from the latest search; it is set to null at the start of each search
	/// request.
	/// </summary>
	private IList<KeyValuePair<IntPtr, BlockOfCells>> searchResults;
	private int currentResultIndex;
	public override ApplicationSettingsBase Settings
	{
		get
		{
			return SearchTabPageSettings.GetInstance();
		}
	}
	private void RegisterCommand()
	{
		// The shortcut is the owner's key-binding prefix followed by the shortcut stored in the
		// search settings.
		CommandControl searchCommand = base.Owner.Controller.Builder.CreateCommandWithStyle(vsCommandControlType.vsCommandControlTypeButton, StringTable.fh(8957),
			"F", StringTable.fh(8730),
			IntConstants.fl(364),
			string.Concat(base.Owner.CommandEvents.KeyBindingShortCutPrefix, SSMSToolsPackFeatures.Search.SearchTabPageSettings.GetInstance().RunSearchShortCut),
			vsCommandStyle.vsCommandStylePictAndText);
		searchCommand.SetClickHandler(new CommandControl.ClickHandler(this.ShowSearchForm));
		this.searchButton = (CommandBarButton)searchCommand.AddButton(base.Owner.Controller.k.SqlEditorToolBar);
	}
	private bool ShowSearchForm()
	{
		bool result;
		// Returns false and opens nothing when no document is active.
		if (base.Owner.Dte.ActiveDocument == null)
		{
			result = false;
		}
		else
		{
			SearchForm searchForm = new SearchForm();
			searchForm.AddSearchRequested(new EventHandler(this.OnSearchRequested));
			// The form's close and cancel requests are routed to the previous-result and
			// next-result handlers.
			searchForm.AddCloseRequested(new EventHandler(this.ShowPreviousResult));
			searchForm.AddCancelRequested(new EventHandler(this.ShowNextResult));
			searchForm.Show(ServiceLocator.MainShellWindow);
			result = true;
		}
		return result;
	}
	private void OnSearchRequested(object sender, EventArgs e)
	{
		SearchForm searchForm = sender as SearchForm;
		LargeGridFilter filter = new LargeGridFilter();
		// State is reset before the tab checks, so an early return leaves no results from an
		// earlier search.
		this.searchResults = null;
		this.currentResultIndex = 0;
		base.Owner.TabLocator.UpdateSelectedTab();
		if (base.Owner.TabLocator.SelectedTab == null || base.Owner.TabLocator.SelectedTab.GridTabHost == null)
		{
			return;
		}
		IList<GridControl> grids = base.Owner.TabLocator.SelectedTab.GridTabHost.GridControls;
		filter.checkCount = 0;
		// Any stops at the first grid over the threshold, so checkCount is the number of grids
		// checked up to that one, and the message shows that count.
		if (grids.Any(new Func<GridControl, bool>(filter.ExceedsCellThreshold)) && MessageBox.Show(
			string.Concat(new string[]
			{
				"Results are above PostgreSQL grid rows limit (",
				filter.checkCount.ToString(),
				" > 100,000).",
				Environment.NewLine,
				"Are you sure you want to search"
			}), "LE Search - Rows Limit Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
		{
			return;
		}
		Cursor.Current = Cursors.WaitCursor;
		Application.DoEvents();
		// Confirm stays disabled while the search runs, and DoEvents lets the wait cursor paint
		// first.
		searchForm.SetConfirmEnabled(false);
		searchForm.FormClosed += new FormClosedEventHandler(this.OnSearchFormClosed);
		this.searchResults = base.Owner.TabLocator.SelectedTab.GridTabHost.FindMatchingCells(searchForm.GetSearchText(), searchForm.GetMatchMode(), searchForm.GetSearchScope(), searchForm.IsOptionChecked());
		searchForm.SetTotalPages(this.searchResults.Count);
		// The current page is 1 when there are matches and 0 when there are none.
		if (this.searchResults.Count != 0)
		{
			searchForm.SetCurrentPage(1);
		}
		else
		{
			searchForm.SetCurrentPage(0);
		}
		searchForm.ActivateSearchBox();
		searchForm.SetConfirmEnabled(true);
		Cursor.Current = Cursors.Default;
		Application.DoEvents();
	}
	private void OnSearchFormClosed(object sender, FormClosedEventArgs e)
	{
		// Any exception from clearing the selections is swallowed, so closing the form never
		// fails.
		try
		{
			if (base.Owner.TabLocator.SelectedTab != null && base.Owner.TabLocator.SelectedTab.GridTabHost != null)
			{
				base.Owner.TabLocator.SelectedTab.GridTabHost.ClearGridSelections();
			}
		}
		catch
		{
		}
	}
	private sealed class LargeGridFilter
	{
		public int checkCount;
		internal bool ExceedsCellThreshold(GridControl grid)
		{
			// For example, 1,000 rows and 5 columns count as 1,000 × 4 = 4,000 cells, which are
			// then compared with the threshold.
			bool result = grid.GridStorage.NumRows() * (grid.ColumnsNumber - 1) > IntConstants.fl(365);
			int count = this.checkCount;
			this.checkCount = count + 1;
			return result;
		}
	}
}
