/*
 * Drives query-tab features in the SSMS shell: a popup switcher that activates a chosen window,
 * reordering of query tabs by configured keys, manual renaming of the active tab, and automatic
 * renaming from script text or a regex match. Every entry point except the two Process methods
 * first checks that EdPlusSettings is enabled and does nothing otherwise. Windows come from the
 * DTE automation model, while tab order and titles go through the shell's view and window-frame
 * objects and WindowFrameTitles. A manual rename stores the new name in the active control's Tag,
 * and both auto-rename paths stop while that Tag is set, so a user-chosen name is not overwritten.
 */
using EnvDTE;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.VisualStudio.PlatformUI.Shell;
using Microsoft.VisualStudio.Platform.WindowManagement;
using Microsoft.VisualStudio.Shell.Interop;
using SSMSToolsPackFeatures.EdPlus;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using View = Microsoft.VisualStudio.PlatformUI.Shell.View;
using Window = EnvDTE.Window;

internal sealed partial class SsmsTabManager
{
    /// <summary>
    /// Display popup dialog with the open windows and activate the chosen one
    /// </summary>
    /// <returns>False if this method encoutered a roadblock and could not activate the chosen window</returns>
    internal bool ShowWindowSwitcher()
    {
        if (!EdPlusSettings.Default().Enabled)
            return false;

        // Windows whose Kind equals StringTable entry 91709 are left out; the remaining captions
        // fill the picker and are later matched back to a window.
        var windowOpen = ShellServices.Dte
            .Windows
            .OfType<Window>()
            .Where(x => !x.Kind.Equals(StringTable.Get(91709), (StringComparison)ResourceTables.GetInt(25)))
            .ToList();

        // The active window's caption is passed to the picker, and the variable is then
        // overwritten with the user's selection.
        string caption = ShellServices.Dte.ActiveWindow.Caption;

        using (var dialog = new StringPickerForm(windowOpen.Select(x => x.Caption).ToList(), caption))
        {
            // dialog position to mouse cursor
            var cursor = Cursor.Position;
            dialog.Location = new Point(cursor.X - ResourceTables.GetInt(71), cursor.Y - ResourceTables.GetInt(186));

            // Cancelling or closing the picker returns false without activating anything.
            if (dialog.ShowDialog(DteHelpers.OwnerWindow) != DialogResult.OK)
                return false;

            caption = dialog.GetSelectedText();
        }

        // Matching is by caption, so when several windows share the chosen caption the first in
        // DTE order is activated; a caption with no match returns false.
        var window = windowOpen.FirstOrDefault(x => x.Caption == caption);

        if (window == null)
            return false;

        window.Activate();
        return true;
    }

    /// <summary>
    /// Reorders the query tabs by the configured sorting order
    /// </summary>
    /// <returns>False if this method encoutered a roadblock and could not reorder the tabs</returns>
    internal bool ReorderTabs()
    {
        if (!EdPlusSettings.Default().Enabled)
            return false;

        var activeView = ViewManager.Instance.ActiveView;
        var views = new List<TabViewInfo>();

        var queryWindows = ShellServices.Dte
            .Windows
            .OfType<Window>()
            .Where(x => x.Kind.Equals(StringTable.Get(91704), (StringComparison)ResourceTables.GetInt(25)))
            .ToList();

        foreach (var wnd in queryWindows)
        {
            var textDocument = DteHelpers.GetTextDocument(wnd);

            if (textDocument == null)
                continue;

            // Only documents whose Language equals one of two StringTable entries are collected;
            // all others are skipped.
            if (!textDocument.Language.Equals(StringTable.Get(91585), (StringComparison)ResourceTables.GetInt(25)) &&
                !textDocument.Language.Equals(StringTable.Get(91597), (StringComparison)ResourceTables.GetInt(25)))
                continue;

            IVsWindowFrame frame = ShellServices.Editor.GetWindowFrame(wnd);
            UIConnectionInfo connectionInfo = ShellServices.Editor.GetConnectionInfo(frame);

            // Only a WindowFrame exposes the FrameView that the later moves need, so other frames
            // are left out of sorting.
            if (!(frame is WindowFrame))
                continue;

            views.Add(new TabViewInfo
            {
                Caption = wnd.Caption,
                ConnectionInfo = connectionInfo,
                View = (frame as WindowFrame).FrameView
            });
        }

        // TabSortingOrder is split into entries by one separator character, and each entry is
        // split again by a second character keeping only its first part as the column key.
        string[] sortingOrder = EdPlusSettings.Default().TabSortingOrder.Split((char)ResourceTables.GetInt(243));
        List<string> sortingOrderColumns = sortingOrder.Select(x => x.Split((char)ResourceTables.GetInt(354)).First()).ToList();

        views = SortViews(views.AsQueryable(), sortingOrderColumns);

        // Moving each view to position 0 from last to first leaves the tabs in sorted order: for
        // sorted A, B, C, moving C, then B, then A to the front yields A, B, C.
        for (int index = views.Count - 1; index >= 0; index--)
        {
            WindowFrameTitles.MoveToPosition(views[index].View, 0);
        }

        // Reselects the view that was active before the moves, so the same tab stays selected
        // after reordering.
        activeView.Parent.SelectedElement = activeView;
        return true;
    }

    /// <summary>
    /// Orders by the first key, then the second, then the third, each turned into a string selector
    /// by GetExpression; at least three keys are required, and views tied on all three keep their
    /// incoming order because LINQ OrderBy is stable.
    /// </summary>
    private List<TabViewInfo> SortViews(IQueryable<TabViewInfo> views, IList<string> sortingOrder)
    {
        Expression<Func<TabViewInfo, string>> orderFirst = GetExpression(sortingOrder[0]);
        Expression<Func<TabViewInfo, string>> orderNext = GetExpression(sortingOrder[1]);
        Expression<Func<TabViewInfo, string>> orderLast = GetExpression(sortingOrder[2]);

        views = views.OrderBy(orderFirst)
            .ThenBy(orderNext)
            .ThenBy(orderLast);

        return views.ToList();
    }

    /// <summary>
    /// One StringTable entry selects the database name, another the tab caption, and any other key
    /// falls back to the server name; a missing connection yields an empty string, which sorts
    /// before any non-empty value.
    /// </summary>
    private Expression<Func<TabViewInfo, string>> GetExpression(string str)
    {
        if (str == StringTable.Get(91595))
            return view => view.ConnectionInfo == null ? "" : UIConnectionInfoUtil.GetDatabaseName(view.ConnectionInfo);

        if (str == StringTable.Get(91703))
            return view => view.Caption;

        return view => view.ConnectionInfo == null ? "" : view.ConnectionInfo.ServerName;
    }

    /// <summary>
    /// Edit the WindowFrameTitle with new tab name
    /// </summary>
    /// <returns>True if all went well, otherwise false if roadblock was encountered</returns>
    internal bool RenameTabDialog()
    {
        if (!EdPlusSettings.Default().Enabled)
            return false;

        var activeView = ViewManager.Instance.ActiveView;

        if (activeView == null)
            return false;

        // Titles of the sibling views in the same tab group, excluding the active one, are handed
        // to the entry dialog.
        List<string> otherTitles = activeView.Parent.VisibleChildren
            .OfType<View>()
            .Where(x => x != activeView)
            .Select(x => x.Title.ToString())
            .ToList();

        var frame = activeView.Title as WindowFrameTitle;
        string currentTitle = frame.Title;

        using (var txtBox = new EntryDialog(currentTitle, otherTitles))
        {
            // dialog position to mouse cursor
            var cursor = Cursor.Position;
            txtBox.Location = new Point(cursor.X - ResourceTables.GetInt(71), cursor.Y - ResourceTables.GetInt(186));

            // Nothing changes and false is returned when the dialog is cancelled, the text is
            // unchanged, or the text is empty or whitespace.
            if (txtBox.ShowDialog(DteHelpers.OwnerWindow) != DialogResult.OK ||
                txtBox.EnteredText == currentTitle ||
                string.IsNullOrWhiteSpace(txtBox.EnteredText))
                return false;

            // if visible but don't persist through SSMS restarts
            frame.AnnotatedTitle = txtBox.EnteredText;

            // if not visible but do persist through SSMS restarts
            frame.Title = txtBox.EnteredText;

            // A non-null Tag on the active control marks the tab as manually renamed;
            // RenameTabFromScriptText and DocumentLookup return early while it is set.
            Control tabControl = ShellServices.Editor.ActiveControl;

            if (tabControl != null)
                tabControl.Tag = txtBox.EnteredText;

            WindowFrameTitles.SetTitle(ShellServices.Editor.ActiveFrame as WindowFrame, txtBox.EnteredText);
        }

        return true;
    }

    /// <summary>
    /// Takes first N chars of the query window as the current query tab's name
    /// </summary>
    internal void RenameTabFromScriptText()
    {
        // Runs only when auto-rename is enabled and AutoRenameTabsChoice is 0; choice 1 is handled
        // by DocumentLookup instead.
        if (!EdPlusSettings.Default().Enabled ||
            !EdPlusSettings.Default().AutoRenameTabsToFirstNScriptChars ||
            EdPlusSettings.Default().AutoRenameTabsChoice != 0)
            return;

        if (ShellServices.Editor.ActiveControl.Tag != null)
            return;

        var window = DteHelpers.GetTextDocument(ShellServices.Dte.ActiveWindow);

        if (window == null)
            return;

        var activeView = ViewManager.Instance.ActiveView;

        if (activeView == null)
            return;

        var frame = activeView.Title as WindowFrameTitle;
        var windowFrame = ShellServices.Editor.ActiveFrame as WindowFrame;
        string displayText, scriptText;
        EditPoint scriptAtLine;

        // A configured start line beyond the document's last line leaves the title unchanged.
        if (EdPlusSettings.Default().AutoRenameTabsToFirstNScriptCharsLineStart > window.EndPoint.Line)
            return;

        scriptAtLine = window.StartPoint.CreateEditPoint();
        // Offset 1 is the start of the line, so the whole start line is read.
        scriptAtLine.MoveToLineAndOffset(EdPlusSettings.Default().AutoRenameTabsToFirstNScriptCharsLineStart, 1);
        scriptText = scriptAtLine.GetText(scriptAtLine.LineLength);

        if (string.IsNullOrWhiteSpace(scriptText))
        {
            int line = 1;

            if (EdPlusSettings.Default().AutoRenameTabsToFirstNScriptCharsNextLine == 0)
            {
                scriptAtLine.StartOfDocument();
            }
            else
            {
                scriptAtLine.LineDown(1);
                line = scriptAtLine.Line;
            }

            // The scan ends at the smaller of the document's last line and a limit from
            // ResourceTables; if every scanned line is blank the title is left as is.
            int lastLine = Math.Min(window.EndPoint.Line, ResourceTables.GetInt(68));

            // line follows the edit point's line number, so the cap applies to absolute line
            // numbers rather than to a count of scanned lines.
            for (; line <= lastLine; line++)
            {
                scriptText = scriptAtLine.GetText(scriptAtLine.LineLength);

                if (!string.IsNullOrWhiteSpace(scriptText))
                    break;

                scriptAtLine.LineDown(1);
            }

            if (string.IsNullOrWhiteSpace(scriptText))
                return;
        }

        scriptText = scriptText.Trim();
        // Example: with AutoRenameTabsTakeFirstNChars 10, the line "  SELECT * FROM Orders" is
        // trimmed and cut to "SELECT * F"; a shorter line is used whole.
        displayText = scriptText.Substring(0, Math.Min(scriptText.Length, EdPlusSettings.Default().AutoRenameTabsTakeFirstNChars));

        // Title, AnnotatedTitle and WindowFrameTitles all get the same text, but Tag stays unset,
        // so a later auto-rename can replace this name.
        frame.Title = displayText;
        frame.AnnotatedTitle = displayText;
        WindowFrameTitles.SetTitle(windowFrame, displayText);
    }

    /// <summary>
    /// Takes Regex match of the query window as the current query tab's name
    /// </summary>
    internal void DocumentLookup()
    {
        // Runs only when auto-rename is enabled and AutoRenameTabsChoice is 1.
        if (!EdPlusSettings.Default().Enabled ||
            !EdPlusSettings.Default().AutoRenameTabsToFirstNScriptChars ||
            EdPlusSettings.Default().AutoRenameTabsChoice != 1)
            return;

        if (ShellServices.Editor.ActiveControl.Tag != null)
            return;

        var window = DteHelpers.GetTextDocument(ShellServices.Dte.ActiveWindow);

        if (window == null)
            return;

        var activeView = ViewManager.Instance.ActiveView;

        if (activeView == null)
            return;

        var frame = activeView.Title as WindowFrameTitle;
        var windowFrame = ShellServices.Editor.ActiveFrame as WindowFrame;

        // The configured pattern is applied case-insensitively.
        var regex = new Regex(EdPlusSettings.Default().AutoRenameTabsRegex, RegexOptions.IgnoreCase);
        var startPos = window.StartPoint.CreateEditPoint();
        var goDown = window.StartPoint.CreateEditPoint();

        // The searched text runs from the document start to a point
        // AutoRenameTabsRegexTopLinesRange + 1 lines down; with a range of 5 the end point moves 6
        // lines, so the first six lines are searched.
        goDown.LineDown(EdPlusSettings.Default().AutoRenameTabsRegexTopLinesRange + 1);

        var matchTxt = startPos.GetText(goDown);
        // Only the first match is used; no match leaves the title unchanged.
        var matches = regex.Match(matchTxt);

        if (!matches.Success)
            return;

        // Two StringTable strings are removed from the match before it is truncated to
        // AutoRenameTabsTakeFirstNChars characters.
        string matchText = matches.Value.Replace(StringTable.Get(91697), "").Replace(StringTable.Get(91699), "");
        string displayText = matchText.Substring(0, Math.Min(matchText.Length, EdPlusSettings.Default().AutoRenameTabsTakeFirstNChars));

        frame.Title = displayText;
        frame.AnnotatedTitle = displayText;
        WindowFrameTitles.SetTitle(windowFrame, displayText);
    }

    /// <summary>
    /// Applies EditQuerySettings to every window in the DTE collection; the result is always true.
    /// </summary>
    internal bool ProcessAllWindows()
    {
        foreach (Window wnd in ShellServices.Dte.Windows)
        {
            EditQuerySettings(wnd);
        }

        return true;
    }

    /// <summary>
    /// Does the same as ProcessAllWindows for the active window only, and always returns true.
    /// </summary>
    internal bool ProcessActiveWindow()
    {
        EditQuerySettings(ShellServices.Dte.ActiveWindow);
        return true;
    }
}
