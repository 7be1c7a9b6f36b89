/*
 * Links SQL Server Management Studio result grids to two tool windows. One window collects each
 * grid as it gains focus. The other binds the focused grid of the current tab to a column filter
 * panel. OnGridActivated and OnGridDisposed keep the adapter's grid list and
 * registeredGridHashCodes in step, so a grid is added once and dropped when it is disposed.
 * ToggleWindow, ShowDetachedGrid and DetachGrid each call IsFeatureEnabled first, and it shows a
 * message box when the feature is off. Every member rethrows any exception unchanged.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Microsoft.SqlServer.Management.UI.Grid;
using SSMSToolsPackFeatures.GridDataOperations;
using OptionsDialog = GridDataSettingsForm;

[ComVisible(false)]
public partial class GridWindowController : SettingsSerializer
{
    /// <summary>
    /// Stored as object and cast to ColumnFilterPanel at each use in ShowDetachedGrid and
    /// DetachGrid.
    /// </summary>
    private object gridOperationHelper;

    private Window2 detachedGridWindow;

    /// <summary>
    /// Stored as object and cast to IGridAdapter when grids are added or removed.
    /// </summary>
    private object gridAdapter;

    private Window2 gridDataOperationsWindow;

    /// <summary>
    /// Holds the hash codes of grids already given to the adapter, so a grid that is activated
    /// again is not added a second time.
    /// </summary>
    private List<int> registeredGridHashCodes;

    public static string FormatDecimal(double value)
    {
        string result;
        try
        {
            short numberOfDecimalPlaces = GridDataOperationsSettings.GetInstance().NumberOfDecimalPlaces;
            // -1 means no fixed number of places, so the value uses the invariant default
            // ToString. Any other value builds an "N" format string with that many places.
            if (numberOfDecimalPlaces == -1)
            {
                result = value.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                // With 2 places, 1234.5 becomes "N2" and formats as "1,234.50". With -1 it would
                // be "1234.5".
                string format = "N" + numberOfDecimalPlaces;
                result = value.ToString(format, CultureInfo.InvariantCulture);
            }
        }
        catch (Exception ex)
        {
            throw;
        }
        return result;
    }

    /// <summary>
    /// Returns the same settings singleton that FormatDecimal and IsFeatureEnabled read, so the
    /// base serializer loads and saves the object those methods use.
    /// </summary>
    public override ApplicationSettingsBase Settings
    {
        get
        {
            ApplicationSettingsBase result;
            try
            {
                result = GridDataOperationsSettings.GetInstance();
            }
            catch (Exception ex)
            {
                throw;
            }
            return result;
        }
    }

    /// <summary>
    /// Shows the dialog modally and disposes it afterwards. Returns true once the dialog closes
    /// without throwing.
    /// </summary>
    private bool ShowOptionsDialog()
    {
        bool result;
        try
        {
            using (OptionsDialog optionsDialog = new OptionsDialog())
            {
                optionsDialog.ShowDialog();
            }
            result = true;
        }
        catch (Exception ex)
        {
            throw;
        }
        return result;
    }

    /// <summary>
    /// The flag holds "skip" conditions in turn. Work is done only while the collecting window is
    /// visible, the grid is not yet registered, and a document can be found for it.
    /// </summary>
    private void OnGridActivated(object sender, EventArgs e)
    {
        try
        {
            bool flag = !this.gridDataOperationsWindow.Visible;
            if (!flag)
            {
                GridControl gridControl = sender as GridControl;
                int hashCode = gridControl.GetHashCode();
                flag = this.registeredGridHashCodes.Contains(hashCode);
                if (!flag)
                {
                    // Gives the grid's 1-based position among the GridControl siblings under the
                    // same parent. For example, the third grid yields 3, which is shown as "Grid
                    // 3".
                    int num = gridControl.Parent.Controls.OfType<GridControl>().ToList<GridControl>().IndexOf(gridControl) + 1;
                    Control control = gridControl.Parent;
                    // Climbs to the top-level control, because TabLocator looks up a document by
                    // that outermost control.
                    while (control.Parent != null)
                    {
                        control = control.Parent;
                    }
                    Document activeDocument = base.Owner.TabLocator.FindDocumentByControl(control);
                    // When no document matches, nothing is recorded, so a later activation of the
                    // same grid tries again.
                    flag = (activeDocument == null);
                    if (!flag)
                    {
                        Color foreColor = WindowColorResolver.GetControlColor(control);
                        string text = string.Format("Grid {0} on {1}", num, activeDocument.ActiveWindow.Caption);
                        this.gridDataOperationsWindow.Caption = "Grid Data Operations \u00a0-\u00a0 Grid highlighted";
                        ((IGridAdapter)this.gridAdapter).AddGrid(gridControl, text, foreColor);
                        // The hash is recorded only after AddGrid has run, so a grid that was
                        // never added is not blocked from being added later.
                        this.registeredGridHashCodes.Add(hashCode);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            throw;
        }
    }

    /// <summary>
    /// Removes the grid from the adapter and drops its hash code, which keeps the two lists
    /// matching after the grid goes away.
    /// </summary>
    private void OnGridDisposed(object sender, EventArgs e)
    {
        try
        {
            GridControl gridControl = sender as GridControl;
            ((IGridAdapter)this.gridAdapter).RemoveGrid(gridControl);
            this.registeredGridHashCodes.Remove(gridControl.GetHashCode());
        }
        catch (Exception ex)
        {
            throw;
        }
    }

    /// <summary>
    /// When the feature is enabled, this flips the window's visibility. When it is disabled, the
    /// window is forced hidden and false is returned, after the message box from IsFeatureEnabled.
    /// </summary>
    private bool ToggleWindow()
    {
        bool result;
        try
        {
            if (this.IsFeatureEnabled())
            {
                this.gridDataOperationsWindow.Visible = !this.gridDataOperationsWindow.Visible;
                result = true;
            }
            else
            {
                this.gridDataOperationsWindow.Visible = false;
                result = false;
            }
        }
        catch (Exception ex)
        {
            throw;
        }
        return result;
    }

    /// <summary>
    /// Besides returning the Enabled setting, this shows a modal warning each time it finds the
    /// feature off, so each caller shows it at most once per command.
    /// </summary>
    private bool IsFeatureEnabled()
    {
        bool result;
        try
        {
            if (!GridDataOperationsSettings.GetInstance().Enabled)
            {
                MessageBox.Show("The Grid Data Operations feature is currently disabled.\nTo enable, find this feature on the \u0027Features\u0027 menu, select \u0060Settings\u0027, and click the \u0060General\u0027 tab.", "SSMS Tools Pack: feature disabled", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                result = false;
            }
            else
            {
                result = true;
            }
        }
        catch (Exception ex)
        {
            throw;
        }
        return result;
    }

    private bool ShowDetachedGrid()
    {
        bool result;
        try
        {
            bool flag = !this.IsFeatureEnabled();
            if (flag)
            {
                result = false;
            }
            else
            {
                // Refreshes the selected tab first, so the grid list matches the tab that is
                // active now.
                base.Owner.TabLocator.UpdateSelectedTab();
                IList<GridControl> list = base.Owner.TabLocator.SelectedTab.GridTabHost.GridControls;
                // A 1-based counter of grids passed before the focused one. If focus is on the
                // second grid, the panel is bound with index 2.
                int gridIndex = 1;
                using (var enumerator = list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        GridControl gridControl = enumerator.Current;
                        flag = gridControl.Focused;
                        if (flag)
                        {
                            Color foreColor = WindowColorResolver.GetControlColor(base.Owner.TabLocator.ActiveEditorControl);
                            string text = base.Owner.Dte.ActiveWindow.Caption;
                            this.detachedGridWindow.Caption = "Grid Data Operations \u00a0-\u00a0 Grid detached... " + text;
                            this.detachedGridWindow.Visible = true;
                            ColumnFilterPanel operationHelper = this.gridOperationHelper as ColumnFilterPanel;
                            // Clears the previous filter before binding, so filter state from an
                            // earlier grid is not applied to the new one.
                            operationHelper.ResetFilter();
                            operationHelper.BindGrid(gridIndex, this.detachedGridWindow.Caption, gridControl, foreColor);
                            break;
                        }
                        gridIndex++;
                    }
                    // Returns true even when no grid has focus. In that case the detached window's
                    // caption and visibility stay as they were.
                    result = true;
                }
            }
        }
        catch (Exception ex)
        {
            throw;
        }
        return result;
    }

    private bool DetachGrid()
    {
        bool result;
        try
        {
            bool flag = !this.IsFeatureEnabled();
            if (flag)
            {
                result = false;
            }
            else
            {
                // Same refresh as in ShowDetachedGrid, so the focus search runs over the current
                // tab's grids.
                base.Owner.TabLocator.UpdateSelectedTab();
                IList<GridControl> list = base.Owner.TabLocator.SelectedTab.GridTabHost.GridControls;
                // Counts grids from 1 up to the focused one, as in ShowDetachedGrid.
                int gridIndex = 1;
                using (var enumerator = list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        GridControl gridControl = enumerator.Current;
                        flag = gridControl.Focused;
                        if (flag)
                        {
                            Color foreColor = WindowColorResolver.GetControlColor(base.Owner.TabLocator.ActiveEditorControl);
                            string text = base.Owner.Dte.ActiveWindow.Caption;
                            // This follows ShowDetachedGrid step for step. The two differ only in
                            // the caption text and in calling the panel's BindGridDone instead of BindGrid.
                            this.detachedGridWindow.Caption = "Grid Data Operations \u00a0-\u00a0 Detaching grid " + text;
                            this.detachedGridWindow.Visible = true;
                            ColumnFilterPanel operationHelper = this.gridOperationHelper as ColumnFilterPanel;
                            operationHelper.ResetFilter();
                            operationHelper.BindGridDone(gridIndex, this.detachedGridWindow.Caption, gridControl, foreColor);
                            break;
                        }
                        gridIndex++;
                    }
                    // As in ShowDetachedGrid, true is returned whether or not a focused grid was
                    // found and bound.
                    result = true;
                }
            }
        }
        catch (Exception ex)
        {
            throw;
        }
        return result;
    }
}
