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
    internal bool ShowWindowSwitcher()
    {
        if (!EdPlusSettings.GetInstance().Enabled)
            return false;

        string zi = null;
        // The switcher lists only tool windows, not documents. A caption chosen in the dialog is
        // matched back to the first window with that caption.
        var list = bsg.p.Windows.OfType<Window>().Where(z => !z.Kind.Equals("Document", StringComparison.InvariantCultureIgnoreCase)).ToList();
        zi = bsg.p.ActiveWindow.Caption;
        var list2 = list.Select(z => z.Caption).ToList();

        using (var ep = new LookupForm2(list2, zi))
        {
            // The dialog opens offset up and left from the mouse pointer.
            ep.Location = new Point(Cursor.Position.X - 71, Cursor.Position.Y - 186);
            if (ep.ShowDialog(ServiceLocator.MainShellWindow) != DialogResult.OK)
                return false;
            zi = ep.GetResult();
        }
        var zj = list.FirstOrDefault(z => z.Caption == zi);
        if (zj == null)
            return false;
        zj.Activate();
        return true;
    }

    internal bool RefreshTabOrder()
    {
        if (!EdPlusSettings.GetInstance().Enabled)
            return false;

        var rs = ViewManager.Instance.ActiveView;

        var list = new List<TabEntry>();
        foreach (var ds in bsg.p.Windows.OfType<Window>().Where(z => z.Kind.Equals("Document", StringComparison.InvariantCultureIgnoreCase)).ToList())
        {
            var textDocument = ServiceLocator.GetWindowTextDocument(ds);
            if (textDocument == null)
                continue;
            if (textDocument.Language.Equals("SQL", StringComparison.InvariantCultureIgnoreCase) ||
                textDocument.Language.Equals("SQL Server Tools", StringComparison.InvariantCultureIgnoreCase))
            {
                var windowFrame = bsg.y.GetWindowFrame(ds);
                var text = bsg.y.GetConnectionInfo(windowFrame);
                // Only frames that are WindowFrame instances can be reordered, because their
                // FrameView is what gets moved.
                if (windowFrame is WindowFrame)
                    list.Add(new TabEntry { a = ds.Caption, b = text, c = (windowFrame as WindowFrame).FrameView });
            }
        }

        // Each setting entry is split on the first space to keep only the field name, so "Title
        // asc" gives "Title". The direction word is dropped and every key sorts ascending. Fewer
        // than three comma-separated entries makes SortList index past the end.
        var list3 = EdPlusSettings.GetInstance().TabSortingOrder.Split(',').Select(z => z.Split(' ').First()).ToList();
        list = SortList(list.AsQueryable(), list3);

        // Tabs are moved to position 0 from the last sorted item back to the first, so the first
        // sorted item ends up leftmost. Moving front to back would leave them in reverse order.
        for (int i3 = list.Count - 1; i3 >= 0; i3--)
        {
            EdPlusWorkspaceManager.MoveDocumentTab(list[i3].c, 0);
        }

        // Moving tabs changes the selection, so the view that was active before sorting is
        // selected again.
        rs.Parent.SelectedElement = rs;

        return true;
    }

    /// <summary>
    /// Requires at least three field names and sorts by the first, then the second, then the third.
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

    Expression<Func<TabEntry, string>> GetKeySelector(string p)
    {
        var t = Expression.Parameter(typeof(TabEntry), "v");

        switch (p)
        {
            // "Active" sorts by database name. A null connection gives an empty string, so windows
            // without a connection sort first instead of throwing.
            case "Active":
                return Expression.Lambda<Func<TabEntry, string>>(
                    Expression
                    .Condition(
                        Expression.Equal(Expression.Field(t, typeof(TabEntry).GetField("b")), Expression.Constant(null, typeof(UIConnectionInfo)))
                        , Expression.Constant("", typeof(string))
                        , Expression.Call(null, typeof(UIConnectionInfoUtil).GetMethod("GetDatabaseName", new[] { typeof(UIConnectionInfo) }), Expression.Field(t, typeof(TabEntry).GetField("b"))
                        )
                    )
                    , t
                );
            case "Title":
                {
                    return Expression.Lambda<Func<TabEntry, string>>(Expression.Field(t, typeof(TabEntry).GetField("a")), t);
                }
            // Any name other than "Active" or "Title" falls through to sorting by server name,
            // with an empty string when the connection is null.
            default:
                return Expression.Lambda<Func<TabEntry, string>>(
                Expression
                .Condition(
                        Expression.Equal(Expression.Field(t, typeof(TabEntry).GetField("b")), Expression.Constant(null, typeof(UIConnectionInfo)))
                        , Expression.Constant("", typeof(string))
                        , Expression.Property(Expression.Field(t, typeof(TabEntry).GetField("b")), typeof(UIConnectionInfo).GetProperty("ServerName"))
                )
                , t
            );
        }
    }

    internal bool RenameTabFromTitle()
    {
        if (!EdPlusSettings.GetInstance().Enabled)
            return false;

        var zk = ViewManager.Instance.ActiveView;
        if (zk == null)
            return false;

        // The titles of the other visible tabs are passed to the dialog, so the current tab's own
        // name is not offered.
        List<string> qc = ((ViewElement) zk).Parent.VisibleChildren.OfType<View>().Where(z => z != zk).Select(z => z.Title.ToString()).ToList();
        var windowFrameTitle = zk.Title as WindowFrameTitle;
        if (windowFrameTitle == null)
            return false;


        string caption = null;
        caption = windowFrameTitle.Title;

        using (var zq = new LookupForm(caption, qc))
        {
            zq.Location = new Point(Cursor.Position.X - 71, Cursor.Position.Y - 186);
            if (zq.ShowDialog(ServiceLocator.MainShellWindow) != DialogResult.OK)
                return false;
            // An unchanged or blank entry is treated as a cancel, so no rename takes place.
            if (zq.EnteredText == caption ||
                string.IsNullOrWhiteSpace(zq.EnteredText))
                return false;
            // Both the annotated and plain titles are set so the tab shows the new name.
            windowFrameTitle.AnnotatedTitle = zq.EnteredText;
            windowFrameTitle.Title = zq.EnteredText;
            var control = bsg.y.ActiveEditorControl;
            // Storing the name in Tag marks the tab as renamed by hand, which makes the automatic
            // renamers skip it later.
            if (control != null)
                control.Tag = zq.EnteredText;

            EdPlusWorkspaceManager.RenameWindowFrame(bsg.y.ActiveWindowFrame as WindowFrame, zq.EnteredText);
        }
        return true;
    }

    internal void RenameTabsFromScript()
    {
        // Auto-rename runs only in script-line mode (choice 0). A non-null Tag marks a tab renamed
        // by hand, and such tabs are never overwritten.
        if (!EdPlusSettings.GetInstance().Enabled
            || !EdPlusSettings.GetInstance().AutoRenameTabsToFirstNScriptChars
            || EdPlusSettings.GetInstance().AutoRenameTabsChoice != 0
            || bsg.y.ActiveEditorControl.Tag != null)
            return;

        var doc = ServiceLocator.GetWindowTextDocument(bsg.p.ActiveWindow);
        if (doc == null)
            return;
        var view = ViewManager.Instance.ActiveView;
        if (view == null)
            return;

        var title = view.Title as WindowFrameTitle;

        EditPoint ep = doc.StartPoint.CreateEditPoint();

        {
            string txt="";
            string txt2 = "";
            var windowFrame = bsg.y.ActiveWindowFrame as WindowFrame;

            // A configured start line past the end of the document skips renaming entirely, rather
            // than moving the edit point out of range.
            if (EdPlusSettings.GetInstance().AutoRenameTabsToFirstNScriptCharsLineStart > doc.EndPoint.Line)
                return;

            ep.MoveToLineAndOffset(EdPlusSettings.GetInstance().AutoRenameTabsToFirstNScriptCharsLineStart, 1);
            txt2 = ep.GetText(ep.LineLength);
            if (!string.IsNullOrWhiteSpace(txt2))
            {
                txt2 = txt2.Trim();
                // For example, with a limit of 20, a trimmed line of 35 characters keeps its first
                // 20. Shorter lines are kept whole.
                txt = txt2.Substring(0, Math.Min(txt2.Length, EdPlusSettings.GetInstance().AutoRenameTabsTakeFirstNChars));
                title.Title = txt;
                title.AnnotatedTitle = txt;
                EdPlusWorkspaceManager.RenameWindowFrame(windowFrame, txt);
                return;
            }

            // When the configured line is blank, the scan starts from the top of the document if
            // NextLine is 0. Otherwise it starts from the line below the configured one.
            int firstLine = 1;
            if (EdPlusSettings.GetInstance().AutoRenameTabsToFirstNScriptCharsNextLine == 0)
            {
                ep.StartOfDocument();
            }
            else
            {
                ep.LineDown(1);
                firstLine = ep.Line;
            }

            // The scan stops at line 68 or at the document end, whichever comes first. A script
            // with no non-blank line in that range keeps its tab name.
            for (int lastLine = Math.Min(doc.EndPoint.Line, 68), line = firstLine; line <= lastLine; line++)
            {
                txt2 = ep.GetText(ep.LineLength);
                if (string.IsNullOrWhiteSpace(txt2))
                {
                    ep.LineDown(1);
                    continue;
                }
                txt2 = txt2.Trim();
                txt = txt2.Substring(0, Math.Min(txt2.Length, EdPlusSettings.GetInstance().AutoRenameTabsTakeFirstNChars));
                title.Title = txt;
                title.AnnotatedTitle = txt;
                EdPlusWorkspaceManager.RenameWindowFrame(windowFrame, txt);
                return;
            }
        }
    }

    internal void RenameTabsByRegex()
    {
        // Regex mode is choice 1. It uses the same guard as the script-line mode, so manually
        // named tabs keep their names.
        if (!EdPlusSettings.GetInstance().Enabled
            || !EdPlusSettings.GetInstance().AutoRenameTabsToFirstNScriptChars
            || EdPlusSettings.GetInstance().AutoRenameTabsChoice != 1
            || bsg.y.ActiveEditorControl.Tag != null)
            return;

        var doc = ServiceLocator.GetWindowTextDocument(bsg.p.ActiveWindow);
        if (doc == null)
            return;
        var view = ViewManager.Instance.ActiveView;
        if (view == null)
            return;

        var title = view.Title as WindowFrameTitle;

        string txt="";
        var windowFrame = bsg.y.ActiveWindowFrame as WindowFrame;

        var re = new Regex(EdPlusSettings.GetInstance().AutoRenameTabsRegex, RegexOptions.IgnoreCase);
        EditPoint ep = doc.StartPoint.CreateEditPoint();
        EditPoint epe = doc.StartPoint.CreateEditPoint();

        // The end point is placed the configured number of lines plus one below the start, so the
        // configured count of top lines is searched in full.
        epe.LineDown((EdPlusSettings.GetInstance().AutoRenameTabsRegexTopLinesRange) + 1);
        string allText = ep.GetText(epe);

        var match = re.Match(allText);

        if (match.Success)
        {
            // These encoded carriage return and line feed markers are removed from the match
            // before it becomes a tab title.
            txt = match.Value
                .Replace("_x000D_", "")
                .Replace("_x000A_", "");

            txt = txt.Substring(0, Math.Min(txt.Length, EdPlusSettings.GetInstance().AutoRenameTabsTakeFirstNChars));
            title.Title = txt;
            title.AnnotatedTitle = txt;
            EdPlusWorkspaceManager.RenameWindowFrame(windowFrame, txt);
        }
    }

    internal bool ApplyToAllWindows()
    {
        foreach (Window window in bsg.p.Windows)
        {
            RefreshConnectionForNewlyOpenedWindow(window);
        }

        return true;
    }

    internal bool ApplyToActiveWindow()
    {
        RefreshConnectionForNewlyOpenedWindow(bsg.p.ActiveWindow);
        return true;
    }
}
