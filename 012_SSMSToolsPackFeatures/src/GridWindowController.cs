using System;
using PostSharp.Aspects;
using EnvDTE;
using EnvDTE80;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using Microsoft.SqlServer.Management.UI.Grid;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Hands the focused result grid of the current query window to the column filter panel.
/// </summary>
[ComVisible(false)]
public class GridWindowController : PackageBase
{
    #region Private members
    private object objDocs = null;
    private Window2 wToolWindow = null;

    /// <summary>
    /// Shows the tool window for the focused result grid and binds the grid to the filter panel.
    /// </summary>
    /// <returns>Always true</returns>
    [ExceptionAspectAttribute]
    private bool DisplayExecuting()
    {
        bool boolRetVal = false;

        // Called before the grid scan, presumably so the focus state read from the grids below is
        // current; the method reads Focused rather than passing a grid in.
        base.base_SQLWin.WinObject.FocusedElement();

        IList<GridControl> ExecWindowArray = base.base_SQLWin.WinObject.ResultsPane.GridContainer.ExecWindows;

        // The counter starts at 1 and grows once per unfocused grid, so the third grid in the list
        // is bound as instance 3.
        Int32 iInstance = 1; //backcolor key cell row id and this instance id

        foreach (GridControl objGrid in ExecWindowArray)
        {
            // Only the first focused grid is bound; if none is focused, nothing is shown and true
            // is still returned.
            if (objGrid.Focused)
            {
                Color color = WindowColorResolver.GetControlColor(
                    base.base_SQLWin.CurrentForm.EditorControl
                );

                string sCaption = base.base_SQLWin.Dte.ActiveWindow.Caption;
                // The caption is built here and then passed on, so the filter panel receives the
                // same text the tool window shows.
                wToolWindow.Caption = "NO CODE EXEC - " + sCaption;
                wToolWindow.Visible = true;

                var panel = this.objDocs as ColumnFilterPanel;
                // The old filter is cleared before binding so conditions from a previous grid do
                // not carry over.
                panel.ResetFilter();
                panel.BindGrid(
                    iInstance,
                    wToolWindow.Caption,
                    objGrid,
                    color
                );
                // Breaking here keeps iInstance equal to the bound grid's position.
                break;
            }
            iInstance++;
        }

        boolRetVal = true;
        return boolRetVal;
    }

    /// <summary>
    /// Shows the tool window for the focused result grid and binds the grid to the filter panel.
    /// </summary>
    /// <returns>Always true</returns>
    [ExceptionAspectAttribute]
    private bool DisplayDone()
    {
        bool boolRetVal = false;

        base.base_SQLWin.WinObject.FocusedElement();

        IList<GridControl> ExecWindowArray = base.base_SQLWin.WinObject.ResultsPane.GridContainer.ExecWindows;

        Int32 iInstance = 1; //backcolor key cell row id and this instance id

        foreach (GridControl grid in ExecWindowArray)
        {
            if (grid.Focused)
            {
                Color color = WindowColorResolver.GetControlColor(
                    base.base_SQLWin.CurrentForm.EditorControl
                );

                string sCaption = base.base_SQLWin.Dte.ActiveWindow.Caption;
                // Differs from DisplayExecuting only in this prefix and in calling BindGridDone.
                wToolWindow.Caption = "CODE DONE EXEC - " + sCaption;
                wToolWindow.Visible = true;

                var panel = this.objDocs as ColumnFilterPanel;
                panel.ResetFilter();
                panel.BindGridDone(
                    iInstance,
                    wToolWindow.Caption,
                    grid,
                    color
                );
                break;
            }
            iInstance++;
        }

        boolRetVal = true;
        return boolRetVal;
    }
    #endregion
}
