/*
 * Adds editor-tab commands to the Visual Studio shell: activating a window chosen in a picker
 * dialog, reordering SQL document tabs, renaming the active tab by hand or automatically from its
 * script text, and applying window styling. Each command first reads the Enabled flag from
 * EdPlusSettings.a() and does nothing when it is off. Windows are found through ShellServices.q,
 * and tab moves and caption changes go through EdPlusTabExtension. A manual rename stores the new
 * name in the Tag of ShellServices.z.j, and both automatic renames stop when that Tag is non-null,
 * so a name typed by hand is not overwritten later.
 */
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.VisualStudio.Platform.WindowManagement;
using Microsoft.VisualStudio.PlatformUI.Shell;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using View = Microsoft.VisualStudio.PlatformUI.Shell.View;
using VsRandomTweaks = SSMSToolsPackFeatures.EdPlus;

internal sealed partial class TabManager
{
    /// <summary>
    /// Returns true only when the user confirms the dialog and a window with the chosen caption
    /// still exists; returns false when disabled, cancelled or unmatched.
    /// </summary>
    internal bool ActivateWindowFromDialog()
    {
        if (!VsRandomTweaks.EdPlusSettings.a().Enabled)
            return false;
        // Excludes windows of the given Kind, while SortTabs keeps only that Kind. The list is
        // captured before the dialog so the chosen caption can be mapped back to the same window
        // objects.
        var NewSource12 = ShellServices.q.Windows
            .OfType<EnvDTE.Window>()
            .Where(b_1 => !b_1.Kind.Equals("{00AD74A2-580F-4B7A-BF95-C4B1E55D6FAB}",
               StringComparison.OrdinalIgnoreCase))
            .ToList();
        // The active window's caption is passed to the dialog, and the variable is then reused to
        // hold the user's choice.
        string qurtitle_0 = ShellServices.q.ActiveWindow.Caption;
        using (var dialogOptions_0 = new WindowPickerDialog(
                   NewSource12.Select(window_1 => window_1.Caption).ToList(), qurtitle_0))
        {
            // Places the dialog 113 pixels left of and 62 pixels above the mouse pointer.
            dialogOptions_0.Location = new System.Drawing.Point(
                Cursor.Position.X - 113, Cursor.Position.Y - 62
            );
            if (dialogOptions_0.ShowDialog(Dyad.e) != DialogResult.OK)
                return false;
            qurtitle_0 = dialogOptions_0.a();
        }
        // Matching is by caption only, so if two windows share a caption, the first in enumeration
        // order is activated.
        var window_2 = NewSource12.FirstOrDefault(window_1 => window_1.Caption == qurtitle_0);
        if (window_2 == null)
            return false;
        window_2.Activate();
        return true;
    }

    /// <summary>
    /// Gathers SQL document tabs, sorts them by the configured keys and moves them to the front in
    /// that order. Returns false only when the feature is disabled.
    /// </summary>
    internal bool SortTabs() {
        if (!VsRandomTweaks.EdPlusSettings.a().Enabled) {
            return false;
        }
        // Remembered so that selection can be restored after the tab moves below.
        var ActiveView_1 = ViewManager.Instance.ActiveView;
        List<TabEntry> Source1s = new List<TabEntry>();
        var NewSource12 = from window in ShellServices.q.Windows.OfType<EnvDTE.Window>()
                         where window.Kind.Equals("{00AD74A2-580F-4B7A-BF95-C4B1E55D6FAB}",
                            StringComparison.OrdinalIgnoreCase)
                         select window;
        foreach (var window_1 in NewSource12.ToList())
        {
            var TextDocument_1 = Dyad.a(window_1);
            if (TextDocument_1 == null)
                continue;
            // Only documents whose Language is SQL or SQLServer, ignoring case, are sorted; other
            // documents keep their positions after the sorted block.
            if (!TextDocument_1.Language.Equals("SQL",        StringComparison.OrdinalIgnoreCase) &&
                !TextDocument_1.Language.Equals("SQLServer", StringComparison.OrdinalIgnoreCase))
                continue;
            var WindowFrame_1 = ShellServices.z.d(window_1);
            var SvrCname_1 = ShellServices.z.h(WindowFrame_1);
            // Frames that are not a WindowFrame are skipped because FrameView is needed to move
            // the tab.
            if (WindowFrame_1 is WindowFrame) {
                Source1s.Add(new TabEntry()
                {
                    a = window_1.Caption,
                    b = SvrCname_1,
                    c = ( (WindowFrame_1) as WindowFrame).FrameView
                });
            }
        }

        // TabSortingOrder is ';'-separated, and only the text before the first ',' in each item is
        // kept. For example, "swh,1;swv,0" gives ["swh","swv"].
        string str = VsRandomTweaks.EdPlusSettings.a().TabSortingOrder;
        char[] sep = new char[] { ';' };
        var NewSource13 = str.Split(sep);
        var ssSorter = NewSource13.Select(EDPLUS_23 => EDPLUS_23.Split(',').First()).ToList();

        Source1s = SortEntries(Source1s.AsQueryable(), ssSorter);
        // Moving each entry to index 0 from last to first leaves them in sorted order. With sorted
        // [A,B,C], moving C, then B, then A gives A,B,C at the left.
        for (int m = Source1s.Count - 1; m >= 0; m--)
        {
            EdPlusTabExtension.MoveDocumentTab(Source1s[m].c, 0);
        }
        ((ViewElement)ActiveView_1).Parent.SelectedElement = ActiveView_1;
        return true;
    }

    /// <summary>
    /// Sorts by keys built from the first, second and fifth names in the list, so the list must
    /// hold at least five items or indexing throws. Each ThenBy applies only among entries tied on
    /// the earlier keys.
    /// </summary>
    private List<TabEntry> SortEntries(
        IQueryable<TabEntry> FirstTab_1, IList<string> Elements0s)
    {
        return FirstTab_1.OrderBy(GetSortKey(Elements0s[0]))
                         .ThenBy(GetSortKey(Elements0s[1]))
                         .ThenBy(GetSortKey(Elements0s[4]))
                         .ToList();
    }

    /// <summary>
    /// Builds the key as an expression tree so it can be passed to the IQueryable OrderBy
    /// overloads. "swv" gives the database name, "swh" gives the caption stored in a, and any other
    /// name gives the server name.
    /// </summary>
    private Expression<Func<TabEntry, string>> GetSortKey(string Elements1s) {
        if (Elements1s == "swv") {
            var PRITAB_0 = Expression.Parameter(typeof(TabEntry), "tabi");
            // Yields "" when b is null, so tabs without connection info sort before named ones.
            // Otherwise it calls UIConnectionInfoUtil.GetDatabaseName on b. If no op_Equality is
            // found, GetMethod returns null and Expression.Equal falls back to reference
            // comparison.
            return Expression.Lambda<Func<TabEntry, string>>(
                Expression.Condition(
                    Expression.Equal(
                        Expression.Field(PRITAB_0, typeof(TabEntry).GetField("b")),
                        Expression.Constant(null, typeof(UIConnectionInfo)),
                        false,
                        typeof(UIConnectionInfo).GetMethod(
                            "op_Equality",
                            System.Reflection.BindingFlags.Public |
                                System.Reflection.BindingFlags.NonPublic |
                                    System.Reflection.BindingFlags.Static, null,
                                        new Type[] { typeof(UIConnectionInfo),
                                                     typeof(UIConnectionInfo) }, null)),
                    Expression.Constant("", typeof(string)),
                    Expression.Call(null,
                        typeof(UIConnectionInfoUtil).GetMethod("GetDatabaseName",
                            System.Reflection.BindingFlags.Public |
                                System.Reflection.BindingFlags.NonPublic |
                                    System.Reflection.BindingFlags.Static, null,
                                        new Type[] { typeof(UIConnectionInfo) }, null),
                        Expression.Field(PRITAB_0, typeof(TabEntry).GetField("b")))),
                PRITAB_0
            );
        }
        if (Elements1s == "swh") {
            var PRITAB_1 = Expression.Parameter(typeof(TabEntry), "tabi");
            return Expression.Lambda<Func<TabEntry, string>>(
                Expression.Field(PRITAB_1, typeof(TabEntry).GetField("a")),
                PRITAB_1
            );
        }
        // Same null guard as the "swv" key, but reads the ServerName property getter of b.
        var PRITAB_2 = Expression.Parameter(typeof(TabEntry), "tabi");
        return Expression.Lambda<Func<TabEntry, string>>(
            Expression.Condition(
                Expression.Equal(
                    Expression.Field(PRITAB_2, typeof(TabEntry).GetField("b")),
                    Expression.Constant(null, typeof(UIConnectionInfo)),
                    false,
                    typeof(UIConnectionInfo).GetMethod(
                        "op_Equality",
                        System.Reflection.BindingFlags.Public |
                            System.Reflection.BindingFlags.NonPublic |
                                System.Reflection.BindingFlags.Static, null,
                                    new Type[] { typeof(UIConnectionInfo),
                                                 typeof(UIConnectionInfo) }, null)),
                Expression.Constant("", typeof(string)),
                Expression.Property(Expression.Field(PRITAB_2, typeof(TabEntry).GetField("b")),
                    typeof(UIConnectionInfo).GetMethod("get_ServerName",
                        System.Reflection.BindingFlags.Public |
                            System.Reflection.BindingFlags.NonPublic |
                                System.Reflection.BindingFlags.Instance, null,
                                    new Type[] { }, null))),
            PRITAB_2
        );
    }

    /// <summary>
    /// Returns true only when the user enters a non-blank name that differs from the current title.
    /// </summary>
    internal bool RenameTabFromDialog() {
        WindowFrameTitle WindowFrameTitle_1;
        string WindowFrameTitle_2;
        Control @EDPLUS_52;
        if (!VsRandomTweaks.EdPlusSettings.a().Enabled) {
            return false;
        }
        var FirstTab_1 = ViewManager.Instance.ActiveView;
        if (FirstTab_1 == null)
            return false;
        // Titles of the other visible views in the same container are passed to the dialog
        // alongside the current title.
        var ssSorter = FirstTab_1.Parent
            .VisibleChildren.OfType<View>().Where(tabi => tabi != FirstTab_1)
                                           .Select(
                                                Element0_1 => Element0_1.Title.ToString()).ToList();
        WindowFrameTitle_1 = FirstTab_1.Title as WindowFrameTitle;
        WindowFrameTitle_2 = WindowFrameTitle_1.Title;
        using (var dialogOptions_0 = new TabRenameDialog(
                    WindowFrameTitle_2, ssSorter)) {
             dialogOptions_0.Location = new System.Drawing.Point(
                Cursor.Position.X - 113, Cursor.Position.Y - 62
             );

             // Cancel, an unchanged name or a blank name all leave the tab as it was.
             if ((dialogOptions_0.ShowDialog(Dyad.e) != DialogResult.OK)
                    || dialogOptions_0.j == WindowFrameTitle_2
                         || string.IsNullOrWhiteSpace(dialogOptions_0.j))
                return false;

            WindowFrameTitle_1.AnnotatedTitle = dialogOptions_0.j;
            WindowFrameTitle_1.Title = dialogOptions_0.j;
            // Tagging this control with the new name is what later makes both automatic rename
            // methods return early for this tab.
            if ((@EDPLUS_52 = ShellServices.z.j) != null)
                @EDPLUS_52.Tag = dialogOptions_0.j;

            EdPlusTabExtension.SetWindowCaption(ShellServices.z.h as
                WindowFrame, dialogOptions_0.j);
        }
        return true;
    }

    /// <summary>
    /// Used when AutoRenameTabsChoice is 0: names the tab after the configured start line, or after
    /// the first non-blank line found by scanning when that line is blank.
    /// </summary>
    internal void AutoRenameFromScript() {
        if (!VsRandomTweaks.EdPlusSettings.a().Enabled)
            return;
        // Also skips tabs whose control Tag is set, which is how a manual rename is preserved.
        if (!VsRandomTweaks.EdPlusSettings.a().AutoRenameTabsToFirstNScriptChars
            || (VsRandomTweaks.EdPlusSettings.a().AutoRenameTabsChoice != 0)
                || (ShellServices.z.j.Tag != null))
            return;
        var TextDocument_1 = Dyad.a(ShellServices.q.ActiveWindow);
        if (TextDocument_1 == null)
            return;
        var ActiveView_1 = ViewManager.Instance.ActiveView;
        if (ActiveView_1 == null)
            return;
        var WindowFrameTitle_1 = ActiveView_1.Title as WindowFrameTitle;
        var WindowFrame_1 = ShellServices.z.h as WindowFrame;
        EnvDTE.EditPoint EditPoint_1 =
            TextDocument_1.StartPoint.CreateEditPoint();
        string qurtitle_0 = "";
        string qurtitle_1 = "";
        // A start line past the document's last line leaves the title untouched.
        if (VsRandomTweaks.EdPlusSettings.a()
                          .AutoRenameTabsToFirstNScriptCharsLineStart >
                                TextDocument_1.EndPoint.Line)
            return;
        EditPoint_1.MoveToLineAndOffset(
            VsRandomTweaks.EdPlusSettings.a()
                                .AutoRenameTabsToFirstNScriptCharsLineStart, 1);
        // Reads from column 1 to the end of the start line.
        qurtitle_0 = EditPoint_1.GetText(
            (object)EditPoint_1.LineLength);
        if (!string.IsNullOrWhiteSpace(qurtitle_0))
        {
            qurtitle_0 = qurtitle_0.Trim();
            // Trims and cuts to AutoRenameTabsTakeFirstNChars; with N=10, "  SELECT * FROM t"
            // becomes "SELECT * F".
            qurtitle_1 = qurtitle_0.Substring(0, Math.Min(qurtitle_0.Length,
                VsRandomTweaks.EdPlusSettings.a().AutoRenameTabsTakeFirstNChars));
            EdPlusTabExtension.SetWindowCaption(WindowFrame_1, qurtitle_1);
            WindowFrameTitle_1.Title = qurtitle_1;
            WindowFrameTitle_1.AnnotatedTitle = qurtitle_1;
            return;
        }
        int firstLine_1 = 1;
        if (VsRandomTweaks.EdPlusSettings.a().AutoRenameTabsToFirstNScriptCharsNextLine == 0)
        {
            EditPoint_1.StartOfDocument();
        }
        else
        {
            EditPoint_1.LineDown(1);
            firstLine_1 = EditPoint_1.Line;
        }
        int lastLine_1 = Math.Min(TextDocument_1.EndPoint.Line, 50);
        // line_1 only counts iterations; the edit point is advanced in step with it by LineDown on
        // blank lines.
        for (int line_1 = firstLine_1; line_1 <= lastLine_1; line_1++)
        {
            qurtitle_0 = EditPoint_1.GetText((object)EditPoint_1.LineLength);
            if (string.IsNullOrWhiteSpace(qurtitle_0))
            {
                EditPoint_1.LineDown(1);
                continue;
            }
            qurtitle_0 = qurtitle_0.Trim();
            qurtitle_1 = qurtitle_0.Substring(0, Math.Min(qurtitle_0.Length,
                VsRandomTweaks.EdPlusSettings.a().AutoRenameTabsTakeFirstNChars));
            WindowFrameTitle_1.AnnotatedTitle = qurtitle_1;
            WindowFrameTitle_1.Title = qurtitle_1;
            EdPlusTabExtension.SetWindowCaption(WindowFrame_1, qurtitle_1);
            return;
        }
    }

    /// <summary>
    /// Used when AutoRenameTabsChoice is 1: names the tab from the first regex match found in the
    /// top of the script, matched case-insensitively.
    /// </summary>
    internal void AutoRenameFromRegex() {
        if (!VsRandomTweaks.EdPlusSettings.a().Enabled)
            return;
        if (!VsRandomTweaks.EdPlusSettings.a().AutoRenameTabsToFirstNScriptChars
            || (VsRandomTweaks.EdPlusSettings.a().AutoRenameTabsChoice != 1)
                || (ShellServices.z.j.Tag != null))
            return;
        var TextDocument_1 = Dyad.a(ShellServices.q.ActiveWindow);
        if (TextDocument_1 == null)
            return;
        var ActiveView_1 = ViewManager.Instance.ActiveView;
        if (ActiveView_1 == null)
            return;
        var WindowFrameTitle_1 = ActiveView_1.Title as WindowFrameTitle;
        var WindowFrame_1 = ShellServices.z.h as WindowFrame;
        // The pattern comes straight from settings, and an invalid pattern makes the Regex
        // constructor throw an ArgumentException.
        var Pattern_1 = new Regex(VsRandomTweaks.EdPlusSettings.a()
                                    .AutoRenameTabsRegex, RegexOptions.IgnoreCase);
        var editPointSTart_1 = TextDocument_1.StartPoint.CreateEditPoint();
        var editPointEnd_1 = TextDocument_1.StartPoint.CreateEditPoint();
        editPointEnd_1.LineDown(VsRandomTweaks.EdPlusSettings.a()
            .AutoRenameTabsRegexTopLinesRange + 1);
        string T0pTX_1 = editPointSTart_1.GetText(editPointEnd_1);
        var Patterns_1 = Pattern_1.Match(T0pTX_1);
        // No match leaves the title unchanged.
        if (!Patterns_1.Success)
            return;
        string EDPLUS_46 = Patterns_1.Value.Replace("--", "").Replace("/*", "");
        string qurtitle_1 = EDPLUS_46.Substring(0, Math.Min(EDPLUS_46.Length,
                VsRandomTweaks.EdPlusSettings.a().AutoRenameTabsTakeFirstNChars));
        WindowFrameTitle_1.AnnotatedTitle = qurtitle_1;
        WindowFrameTitle_1.Title = qurtitle_1;
        EdPlusTabExtension.SetWindowCaption(WindowFrame_1, qurtitle_1);
    }

    /// <summary>
    /// Calls ApplyWindowStyle on each window in ShellServices.q.Windows and always reports success.
    /// </summary>
    internal bool ApplyToAllWindows() {
        foreach (EnvDTE.Window window_1 in ShellServices.q.Windows)
            ApplyWindowStyle(window_1);
        return true ;
    }

    /// <summary>
    /// Same as ApplyToAllWindows but limited to the active window.
    /// </summary>
    internal bool ApplyToActiveWindow() {
        ApplyWindowStyle(ShellServices.q.ActiveWindow);
        return true;
    }
}
