using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using EnvDTE;
using EnvDTE80;

using Microsoft.SqlServer.Management.UI.Grid;

using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.TextManager.Interop;

using SSMSToolsPackFeatures;
using SSMSToolsPackFeatures.GridDataOperations;

/// <summary>
/// Common GridDataOperations functions.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public class GridWindowManager : Quad
{
	private object gridStatisticsPackage = null;

	private Window2 gridStatisticsWindow = null;

	private object dataOperationsPackage = null;

	private Window2 dataOperationsWindow = null;

	private List<int> processedControls = new List<int>();


	static GridWindowManager()
	{
		// Runs once per type, before the first instance or static member use, so the context entry
		// exists before any settings are read.
		GridDataOperationsSettings.Get().Context[ResourceStringLoader.GetString(52126)] = ResourceStringLoader.GetString(52128);
	}


	/// <summary>
	/// Returns summary string for selected grid cells.
	/// </summary>
	/// <param name="value">Initial value.</param>
	/// <returns>String with summarized values.</returns>
	public static string ProcessGridSelection(double value)
	{
		var numDecimalPlaces = GridDataOperationsSettings.Get().NumberOfDecimalPlaces;
		// -1 means no rounding: the value is written with default formatting.
		if (numDecimalPlaces == -1)
		{
			return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
		// Builds a fixed-decimals format, e.g. 2 places gives "0.00", so 3.14159 becomes "3.14" in
		// invariant culture.
		var s = "0." + new string('0', numDecimalPlaces);
		return value.ToString(s, System.Globalization.CultureInfo.InvariantCulture);
	}


	/// <summary>
	/// Gets application setting instance from which settings are about to be read.
	/// When overridden in a derived class, returns respective sub-instance
	/// of the settings object.
	/// </summary>
	public override System.Configuration.ApplicationSettingsBase AppSettingsInstance
	{
		get
		{
			return GridDataOperationsSettings.Get();
		}
	}


	/// <summary>
	/// Shows GridDataOperations settings dialog.
	/// </summary>
	/// <returns>Always true.</returns>
	private bool CreateSettingsDialog()
	{
		// The dialog result is ignored; callers always get true.
		var result = true;
		using (var dlg = new SettingsDialog())
		{
			dlg.ShowDialog();
		}
		return result;
	}


	/// <summary>
	///  Handles grid results gaining focus.
	/// </summary>
	/// <param name="sender">Event emitter.</param>
	/// <param name="e">Event arguements.</param>
	private void GridGotFocus(object sender, System.EventArgs e)
	{
		// Grids are only registered while the data operations window is visible; a grid focused
		// while it is hidden is registered on a later focus event.
		if (!this.dataOperationsWindow.Visible)
		{
			return;
		}
		var grid = sender as GridControl;
		// Grids are tracked by hash code, so a grid whose hash matches one already recorded is
		// skipped until a dispose removes that value.
		int ctrlHash = grid.GetHashCode();
		if (processedControls.Contains(ctrlHash))
		{
			return;
		}
		// One-based position of this grid among its sibling grid controls, e.g. the second grid in
		// the pane gives 2.
		var gridStatsNumber = grid.Parent.Controls.OfType<GridControl>().ToList().IndexOf(grid) + 1;

		Control control = grid.Parent;
		// Walk up to the outermost control so the host can match it to its main window.
		while (control.Parent != null)
		{
			control = control.Parent;
		}
		var dte = this.Context.Host.FindMainWindow(control);
		if (dte == null)
		{
			return;
		}
		var color = ColorResolver.GetBackColor(control);

		string mainWindowTitle = string.Format(Strings.GridStatsMainWindowTitle, gridStatsNumber, dte.ActiveWindow.Caption);

		this.dataOperationsWindow.Caption = Strings.GridStatsCaption;
		(this.dataOperationsPackage as GridTracker).Add(grid, mainWindowTitle, color);
		// Recorded only after the tracker has the grid, so an early return leaves the grid
		// eligible on the next focus.
		processedControls.Add(ctrlHash);
	}


	/// <summary>
	/// Handles grid results disposing event.
	/// </summary>
	/// <param name="sender">Event emitter.</param>
	/// <param name="e">Event arguments.</param>
	private void GridDisposed(object sender, System.EventArgs e)
	{
		var grid = sender as GridControl;
		// Removing the hash lets a later grid with the same hash code be registered again.
		processedControls.Remove(grid.GetHashCode());
		(this.dataOperationsPackage as GridTracker).CleanUp(grid);
	}


	/// <summary>
	/// Toggles visibility of the grid data operations window.
	/// </summary>
	/// <returns>true if operation succeeded, false otherwise.</returns>
	private bool InitGridStatistics()
	{
		if (!this.EnsureGridDataOperationslAvailable())
		{
			// When the feature is disabled the window is forced hidden instead of toggled.
			this.dataOperationsWindow.Visible = false;
			return false;
		}
		// Toggles, so calling this twice restores the original visibility.
		this.dataOperationsWindow.Visible = !this.dataOperationsWindow.Visible;
		return true;
	}


	/// <summary>
	/// Ensures grid data operations is switched on and is availale.
	/// </summary>
	/// <returns>True if available and switched on, false otherwise.</returns>
	private bool EnsureGridDataOperationslAvailable()
	{
		if (!GridDataOperationsSettings.Get().Enabled)
		{
			System.Windows.Forms.MessageBox.Show(Strings.GridStatsNotEnabledMessage, Strings.PackageName,
				MessageBoxButtons.OK,
				MessageBoxIcon.Information);
			return false;
		}
		return true;
	}


	/// <summary>
	/// Shows grid statistics for the focused results grid.
	/// </summary>
	private bool ShowGridStatistics()
	{
		if (!this.EnsureGridDataOperationslAvailable())
		{
			return false;
		}
		this.Context.Grids.Refresh();
		var grids = this.Context.Grids.Current.ResultsPane.GridControls;
		int index = 1;
		// Index counts grids in pane order and is one-based; if no grid has focus the loop ends
		// without showing anything, yet the method still returns true.
		foreach (var grid in grids)
		{
			if (grid.Focused)
			{
				var color = ColorResolver.GetBackColor(this.Context.Host.MainControl);
				var mainWindowTitle = this.Context.Dte.ActiveWindow.Caption;
				this.gridStatisticsWindow.Caption = Strings.GridStatsCaption + mainWindowTitle;
				this.gridStatisticsWindow.Visible = true;
				var helper = this.gridStatisticsPackage as GridCommandHelper;
				helper.Clear();
				helper.ShowStatistics(index, this.gridStatisticsWindow.Caption, grid, color);
				break;
			}
			index++;
		}
		return true;
	}


	/// <summary>
	/// Shows data operations for the focused results grid.
	/// </summary>
	private bool ShowDataOperations()
	{
		if (!this.EnsureGridDataOperationslAvailable())
		{
			return false;
		}
		this.Context.Grids.Refresh();
		var grids = this.Context.Grids.Current.ResultsPane.GridControls;
		int index = 1;
		foreach (var grid in grids)
		{
			if (grid.Focused)
			{
				var color = ColorResolver.GetBackColor(this.Context.Host.MainControl);
				var caption = this.Context.Dte.ActiveWindow.Caption;
				// Data operations reuse the statistics window and helper, so this replaces
				// whatever statistics were shown.
				this.gridStatisticsWindow.Caption = Strings.DataOperationsCaption + caption;
				this.gridStatisticsWindow.Visible = true;
				var helper = this.gridStatisticsPackage as GridCommandHelper;
				helper.Clear();
				helper.ShowOperations(index, this.gridStatisticsWindow.Caption, grid, color);
				break;
			}
			index++;
		}
		return true;
	}
}
