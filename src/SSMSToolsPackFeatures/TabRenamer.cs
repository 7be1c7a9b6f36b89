/*
 * Provides editor commands that list, reorder and rename query tabs when EdPlus is enabled, each
 * command returning early if that setting is off. The sorting path gathers SQL document windows
 * with their connection info, orders them through expression-built key selectors, then moves each
 * tab to the front in reverse so the sorted order ends up left to right. The renaming paths either
 * take a name typed into a dialog or derive one from the script text, a line or a regex match,
 * truncated to a configured length. A manual rename stores the name in the editor control's Tag,
 * and both automatic renamers skip any editor whose Tag is already set, so a typed name is not
 * overwritten.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using EnvDTE;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.VisualStudio.Platform.WindowManagement;
using Microsoft.VisualStudio.PlatformUI.Shell;
using SSMSToolsPackFeatures.EdPlus;
using View = Microsoft.VisualStudio.PlatformUI.Shell.View;
using Window = EnvDTE.Window;
using Expression = System.Linq.Expressions.Expression;

internal sealed partial class TabRenamer
{
    /// <summary>
    /// Lets the user jump to a non-document window by caption; returns true only when a window was
    /// activated.
    /// </summary>
    internal bool ShowWindowSwitcher()
    {
        if (!EdPlusSettings.GetInstance().Enabled)
            return false;

        string caption = null;
        // Keeps only windows whose Kind is not "Document", so the list holds tool windows rather
        // than script tabs.
        var list = shell.Dte.Windows.OfType<Window>().Where(window => !window.Kind.Equals("Document", StringComparison.InvariantCultureIgnoreCase)).ToList();
        caption = shell.Dte.ActiveWindow.Caption;
        var captions = list.Select(window => window.Caption).ToList();

        using (var switcher = new LookupForm2(captions, caption))
        {
            // Opens the picker at a fixed offset from the mouse pointer.
            switcher.Location = new Point(Cursor.Position.X - 71, Cursor.Position.Y - 186);
            if (switcher.ShowDialog(ServiceLocator.MainShellWindow) != DialogResult.OK)
                return false;
            caption = switcher.GetResult();
        }
        // The result is matched back by caption; with duplicate captions the first window in the
        // list wins, and an unmatched result returns false.
        var chosen = list.FirstOrDefault(window => window.Caption == caption);
        if (chosen == null)
            return false;
        chosen.Activate();
        return true;
    }

    /// <summary>
    /// Reorders SQL script tabs by the fields in TabSortingOrder.
    /// </summary>
    internal bool RefreshTabOrder()
    {
        if (!EdPlusSettings.GetInstance().Enabled)
            return false;

        // Captured before any tab moves so the same view can be selected again at the end.
        var activeView = ViewManager.Instance.ActiveView;

        var list = new List<TabEntry>();
        foreach (var window in shell.Dte.Windows.OfType<Window>().Where(candidate => candidate.Kind.Equals("Document", StringComparison.InvariantCultureIgnoreCase)).ToList())
        {
            var textDocument = ServiceLocator.GetWindowTextDocument(window);
            if (textDocument == null)
                continue;
            // Only documents whose language is "SQL" or "SQL Server Tools" take part; other
            // documents keep their place.
            if (textDocument.Language.Equals("SQL", StringComparison.InvariantCultureIgnoreCase) ||
                textDocument.Language.Equals("SQL Server Tools", StringComparison.InvariantCultureIgnoreCase))
            {
                var windowFrame = shell.ScriptWindows.GetWindowFrame(window);
                var text = shell.ScriptWindows.GetConnectionInfo(windowFrame);
                // Frames that are not WindowFrame are skipped, since the move call needs their
                // FrameView.
                if (windowFrame is WindowFrame)
                    list.Add(new TabEntry { a = window.Caption, b = text, FrameView = (windowFrame as WindowFrame).FrameView });
            }
        }

        // Each comma-separated entry keeps only its first space-separated word, so "Title
        // desc,Active,Server" gives Title, Active, Server; any direction word is dropped and every
        // key sorts ascending.
        var sortFields = EdPlusSettings.GetInstance().TabSortingOrder.Split(',').Select(entry => entry.Split(' ').First()).ToList();
        list = SortList(list.AsQueryable(), sortFields);

        // Each tab goes to index 0, last first: for sorted A, B, C, the moves place C, then B,
        // then A at the front, leaving A, B, C.
        for (int i = list.Count - 1; i >= 0; i--)
        {
            EdPlusWorkspaceManager.MoveDocumentTab(list[i].FrameView, 0);
        }

        activeView.Parent.SelectedElement = activeView;

        return true;
    }

    /// <summary>
    /// Needs at least three field names, because indexes 0 to 2 are read unconditionally; names
    /// beyond the third are ignored.
    /// </summary>
    List<TabEntry> SortList(IQueryable<TabEntry> q, IList<string> fieldOrderList)
    {
        Expression<Func<TabEntry, string>> keySelector = GetKeySelector(fieldOrderList[0]);
        var orderedQuery = q.OrderBy(keySelector);
        var thenKeySelector1 = GetKeySelector(fieldOrderList[1]);
        var orderedQuery2 = orderedQuery.ThenBy(thenKeySelector1);
        var thenKeySelector2 = GetKeySelector(fieldOrderList[2]);
        var orderedQuery3 = orderedQuery2.ThenBy(thenKeySelector2);

        var sortedList = orderedQuery3.ToList();
        return sortedList;
    }

    /// <summary>
    /// Builds a string key for one sort field from field a, field b and UIConnectionInfo members,
    /// referenced by name through reflection.
    /// </summary>
    Expression<Func<TabEntry, string>> GetKeySelector(string fieldName)
    {
        var parameter = Expression.Parameter(typeof(TabEntry), "v");

        switch (fieldName)
        {
            // "Active" sorts by the database name from UIConnectionInfoUtil.GetDatabaseName, with
            // an empty string when b is null so tabs without a connection sort first.
            case "Active":
                return Expression.Lambda<Func<TabEntry, string>>(
                    Expression
                    .Condition(
                        Expression.Equal(Expression.Field(parameter, typeof(TabEntry).GetField("b")), Expression.Constant(null, typeof(UIConnectionInfo)))
                        , Expression.Constant("", typeof(string))
                        , Expression.Call(null, typeof(UIConnectionInfoUtil).GetMethod("GetDatabaseName", new[] { typeof(UIConnectionInfo) }), Expression.Field(parameter, typeof(TabEntry).GetField("b"))
                        )
                    )
                    , parameter
                );
            case "Title":
                {
                    return Expression.Lambda<Func<TabEntry, string>>(Expression.Field(parameter, typeof(TabEntry).GetField("a")), parameter);
                }
            // Any name other than "Active" or "Title" sorts by ServerName, again using an empty
            // string for a null b.
            default:
                return Expression.Lambda<Func<TabEntry, string>>(
                Expression
                .Condition(
                        Expression.Equal(Expression.Field(parameter, typeof(TabEntry).GetField("b")), Expression.Constant(null, typeof(UIConnectionInfo)))
                        , Expression.Constant("", typeof(string))
                        , Expression.Property(Expression.Field(parameter, typeof(TabEntry).GetField("b")), typeof(UIConnectionInfo).GetProperty("ServerName"))
                )
                , parameter
            );
        }
    }

    /// <summary>
    /// Renames the active tab to text typed into a dialog, which also receives the other visible
    /// tab titles.
    /// </summary>
    internal bool RenameTabFromTitle()
    {
        if (!EdPlusSettings.GetInstance().Enabled)
            return false;

        var activeView = ViewManager.Instance.ActiveView;
        if (activeView == null)
            return false;

        List<string> otherTitles = ((ViewElement) activeView).Parent.VisibleChildren.OfType<View>().Where(view => view != activeView).Select(view => view.Title.ToString()).ToList();
        var windowFrameTitle = activeView.Title as WindowFrameTitle;
        if (windowFrameTitle == null)
            return false;


        string caption = null;
        caption = windowFrameTitle.Title;

        using (var dialog = new LookupForm(caption, otherTitles))
        {
            dialog.Location = new Point(Cursor.Position.X - 71, Cursor.Position.Y - 186);
            if (dialog.ShowDialog(ServiceLocator.MainShellWindow) != DialogResult.OK)
                return false;
            // An unchanged name or blank input counts as a cancel and returns false.
            if (dialog.EnteredText == caption ||
                string.IsNullOrWhiteSpace(dialog.EnteredText))
                return false;
            windowFrameTitle.AnnotatedTitle = dialog.EnteredText;
            windowFrameTitle.Title = dialog.EnteredText;
            var control = shell.ScriptWindows.ActiveEditorControl;
            // Setting Tag marks this editor as manually named, which the automatic renamers below
            // check before acting.
            if (control != null)
                control.Tag = dialog.EnteredText;

            EdPlusWorkspaceManager.RenameWindowFrame(shell.ScriptWindows.ActiveWindowFrame as WindowFrame, dialog.EnteredText);
        }
        return true;
    }

    /// <summary>
    /// Auto-names the active tab from script text when AutoRenameTabsChoice is 0.
    /// </summary>
    internal void RenameTabsFromScript()
    {
        if (!EdPlusSettings.GetInstance().Enabled
            || !EdPlusSettings.GetInstance().AutoRenameTabsToFirstNScriptChars
            || EdPlusSettings.GetInstance().AutoRenameTabsChoice != 0
            || shell.ScriptWindows.ActiveEditorControl.Tag != null)
            return;

        var doc = ServiceLocator.GetWindowTextDocument(shell.Dte.ActiveWindow);
        if (doc == null)
            return;
        var view = ViewManager.Instance.ActiveView;
        if (view == null)
            return;

        var title = view.Title as WindowFrameTitle;

        EditPoint editPoint = doc.StartPoint.CreateEditPoint();

        {
            string txt="";
            string lineText = "";
            var windowFrame = shell.ScriptWindows.ActiveWindowFrame as WindowFrame;

            // A configured start line past the document's last line leaves the tab as it is.
            if (EdPlusSettings.GetInstance().AutoRenameTabsToFirstNScriptCharsLineStart > doc.EndPoint.Line)
                return;

            editPoint.MoveToLineAndOffset(EdPlusSettings.GetInstance().AutoRenameTabsToFirstNScriptCharsLineStart, 1);
            lineText = editPoint.GetText(editPoint.LineLength);
            if (!string.IsNullOrWhiteSpace(lineText))
            {
                lineText = lineText.Trim();
                // The trimmed line is cut to AutoRenameTabsTakeFirstNChars; for "  SELECT * FROM
                // Orders" and N = 10 the title becomes "SELECT * F".
                txt = lineText.Substring(0, Math.Min(lineText.Length, EdPlusSettings.GetInstance().AutoRenameTabsTakeFirstNChars));
                title.Title = txt;
                title.AnnotatedTitle = txt;
                EdPlusWorkspaceManager.RenameWindowFrame(windowFrame, txt);
                return;
            }

            // The start line was blank, so the scan begins at the document start when NextLine is
            // 0, otherwise at the line below the start line.
            int firstLine = 1;
            if (EdPlusSettings.GetInstance().AutoRenameTabsToFirstNScriptCharsNextLine == 0)
            {
                editPoint.StartOfDocument();
            }
            else
            {
                editPoint.LineDown(1);
                firstLine = editPoint.Line;
            }

            for (int lastLine = Math.Min(doc.EndPoint.Line, 68), line = firstLine; line <= lastLine; line++)
            {
                lineText = editPoint.GetText(editPoint.LineLength);
                if (string.IsNullOrWhiteSpace(lineText))
                {
                    editPoint.LineDown(1);
                    continue;
                }
                lineText = lineText.Trim();
                txt = lineText.Substring(0, Math.Min(lineText.Length, EdPlusSettings.GetInstance().AutoRenameTabsTakeFirstNChars));
                title.Title = txt;
                title.AnnotatedTitle = txt;
                EdPlusWorkspaceManager.RenameWindowFrame(windowFrame, txt);
                return;
            }
        }
    }

    /// <summary>
    /// Auto-names the active tab from the first regex match in the top of the script when
    /// AutoRenameTabsChoice is 1.
    /// </summary>
    internal void RenameTabsByRegex()
    {
        if (!EdPlusSettings.GetInstance().Enabled
            || !EdPlusSettings.GetInstance().AutoRenameTabsToFirstNScriptChars
            || EdPlusSettings.GetInstance().AutoRenameTabsChoice != 1
            || shell.ScriptWindows.ActiveEditorControl.Tag != null)
            return;

        var doc = ServiceLocator.GetWindowTextDocument(shell.Dte.ActiveWindow);
        if (doc == null)
            return;
        var view = ViewManager.Instance.ActiveView;
        if (view == null)
            return;

        var title = view.Title as WindowFrameTitle;

        string txt="";
        var windowFrame = shell.ScriptWindows.ActiveWindowFrame as WindowFrame;

        // Matching ignores case.
        var re = new Regex(EdPlusSettings.GetInstance().AutoRenameTabsRegex, RegexOptions.IgnoreCase);
        EditPoint startPoint = doc.StartPoint.CreateEditPoint();
        EditPoint endPoint = doc.StartPoint.CreateEditPoint();

        endPoint.LineDown((EdPlusSettings.GetInstance().AutoRenameTabsRegexTopLinesRange) + 1);
        string allText = startPoint.GetText(endPoint);

        var match = re.Match(allText);

        if (match.Success)
        {
            // The literal tokens "_x000D_" and "_x000A_" are removed from the match before
            // truncation; no match leaves the title unchanged.
            txt = match.Value
                .Replace("_x000D_", "")
                .Replace("_x000A_", "");

            txt = txt.Substring(0, Math.Min(txt.Length, EdPlusSettings.GetInstance().AutoRenameTabsTakeFirstNChars));
            title.Title = txt;
            title.AnnotatedTitle = txt;
            EdPlusWorkspaceManager.RenameWindowFrame(windowFrame, txt);
        }
    }

    /// <summary>
    /// Runs RefreshConnectionForNewlyOpenedWindow on every DTE window of any kind and returns true
    /// in every case.
    /// </summary>
    internal bool ApplyToAllWindows()
    {
        foreach (Window window in shell.Dte.Windows)
        {
            RefreshConnectionForNewlyOpenedWindow(window);
        }

        return true;
    }

    /// <summary>
    /// Same call for the active window only, also returning true in every case.
    /// </summary>
    internal bool ApplyToActiveWindow()
    {
        RefreshConnectionForNewlyOpenedWindow(shell.Dte.ActiveWindow);
        return true;
    }
}
