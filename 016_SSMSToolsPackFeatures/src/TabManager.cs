/*
 * Reorders the editor tabs by sort keys chosen in the settings and renames the current query tab
 * from its script text, either from the first non-blank line or from a regex match. Every method
 * uses the same PostSharp boundary pattern: OnEntry runs before the body, OnException runs on
 * failure and its FlowBehavior decides whether the error is swallowed or rethrown, and OnExit runs
 * in finally. SortTabs builds ViewModel records holding a label, a connection and a view for each
 * window frame. SortViews orders those records with expression selectors from GetSortKeySelector,
 * and SortTabs then hands each sorted view to FrameTitleWriter.n. The two rename methods are gated
 * on AutoRenameTabsChoice being 0 or 1, so at most one of them acts on a given call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;

using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.VisualStudio.Platform.WindowManagement;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;

using PostSharp.Aspects;

using SSMSToolsPackFeatures.EdPlus;

using View = Microsoft.VisualStudio.PlatformUI.Shell.View;
using ViewElement = Microsoft.VisualStudio.PlatformUI.Shell.ViewElement;
using ViewManager = Microsoft.VisualStudio.PlatformUI.Shell.ViewManager;

internal sealed partial class TabManager
{
    /// <summary>
    /// Runs MethodAspects2.a() once, before the first use of any TabManager member, and so before
    /// any of the aspect calls below.
    /// </summary>
    static TabManager()
    {
        MethodAspects2.a();
    }

    /// <summary>
    /// Returns true after reordering, and false when the feature is disabled or when the exception
    /// handler swallows a failure.
    /// </summary>
    internal bool SortTabs()
    {
        // The method takes no parameters, so Arguments.Empty is used. The same args object goes
        // through OnEntry, OnException and OnExit, so the aspect sees one state for the whole
        // call.
        MethodExecutionArgs args = new MethodExecutionArgs(null, Arguments.Empty);
        MethodAspects2.f.OnEntry(args);
        try
        {
            // Returning here still runs OnExit through the finally block.
            if (!EdPlusSettings.Default().Enabled)
            {
                return false;
            }
            // The view is captured before any reordering so that it can be selected again after
            // the loop.
            View activeView = ViewManager.Instance.ActiveView;
            List<ViewModel> list = new List<ViewModel>();
            foreach (IVsWindowFrame frame in WindowRegistry.b())
            {
                // Frames that are not a WindowFrame are not collected, so they are neither sorted
                // nor passed to FrameTitleWriter.n.
                if (frame is WindowFrame)
                {
                    UIConnectionInfo connection = WindowRegistry.e(frame);
                    list.Add(new ViewModel
                    {
                        Label = (frame as WindowFrame).Title,
                        Connection = connection,
                        View = (frame as WindowFrame).FrameView
                    });
                }
            }
            // Each entry of the setting is split on a separator, and only the text before the
            // first occurrence of a second separator is kept. The order of the entries gives the
            // sort priority.
            List<string> sortKeys = EdPlusSettings.Default().TabSortingOrder
                .Split(new char[] { (char)ConstantProvider.fn(244) })
                .Select(key => key.Split(new char[] { (char)ConstantProvider.fn(358) }).First())
                .ToList();
            // AsQueryable lets SortViews apply its selectors as expression trees. The result
            // replaces list with a sorted copy.
            list = this.SortViews(list.AsQueryable(), sortKeys);
            // Walks the sorted list from the last entry to the first and passes each view to
            // FrameTitleWriter.n with 0.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                FrameTitleWriter.n(list[i].View, 0);
            }
            ((ViewElement)activeView).Parent.SelectedElement = (ViewElement)activeView;
            return true;
        }
        catch (Exception ex)
        {
            // Continue and Return both clear the exception and return false. ThrowException throws
            // args.Exception, which the handler may have replaced. Any other value uses a bare
            // throw, which keeps the original stack.
            args.Exception = ex;
            MethodAspects2.f.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    args.Exception = null;
                    return false;
                case FlowBehavior.ThrowException:
                    throw args.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            // Being in finally, this runs on every path: normal return, early return, swallowed
            // error or rethrow.
            MethodAspects2.f.OnExit(args);
        }
    }

    /// <summary>
    /// Requires sortKeys to have entries at indexes 0, 1 and ConstantProvider.fn(4). A shorter list
    /// makes the indexer throw, and the handler below then decides whether null is returned.
    /// </summary>
    private List<ViewModel> SortViews(IQueryable<ViewModel> views, IList<string> sortKeys)
    {
        PostSharp.Aspects.Internals.Arguments<IQueryable<ViewModel>, IList<string>> arguments = new PostSharp.Aspects.Internals.Arguments<IQueryable<ViewModel>, IList<string>>();
        arguments.Arg0 = views;
        arguments.Arg1 = sortKeys;
        MethodExecutionArgs args = new MethodExecutionArgs(null, arguments);
        MethodAspects2.h.OnEntry(args);
        try
        {
            Expression<Func<ViewModel, string>> firstKey = this.GetSortKeySelector(sortKeys[0]);
            Expression<Func<ViewModel, string>> secondKey = this.GetSortKeySelector(sortKeys[1]);
            Expression<Func<ViewModel, string>> thirdKey = this.GetSortKeySelector(sortKeys[ConstantProvider.fn(4)]);
            // The first key decides the order, ties are broken by the second key and then the
            // third. For example, two tabs on the same server and database are ordered by label
            // alone. OrderBy is stable, so full ties keep the order in which the frames were
            // collected.
            views = views.OrderBy(firstKey).ThenBy(secondKey).ThenBy(thirdKey);
            // ToList runs the deferred query here, so any error raised by a selector surfaces
            // inside this try block.
            return views.ToList();
        }
        catch (Exception ex)
        {
            args.Exception = ex;
            MethodAspects2.h.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    args.Exception = null;
                    return null;
                case FlowBehavior.ThrowException:
                    throw args.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            MethodAspects2.h.OnExit(args);
        }
    }

    /// <summary>
    /// Maps one sort key to a selector. Any key that matches neither compared string, including an
    /// empty or unknown one, falls through to the server-name selector.
    /// </summary>
    private Expression<Func<ViewModel, string>> GetSortKeySelector(string key)
    {
        PostSharp.Aspects.Internals.Arguments<string> arguments = new PostSharp.Aspects.Internals.Arguments<string>();
        arguments.Arg0 = key;
        MethodExecutionArgs args = new MethodExecutionArgs(null, arguments);
        MethodAspects2.j.OnEntry(args);
        try
        {
            if (key == StringTable.fj(76181))
            {
                // A null connection yields an empty string instead of throwing. Under the default
                // string comparison, tabs without a connection therefore sort before connected
                // ones.
                return view => view.Connection == null ? "" : UIConnectionInfoUtil.GetDatabaseName(view.Connection);
            }
            if (key == StringTable.fj(76177))
            {
                return view => view.Label;
            }
            return view => view.Connection == null ? "" : view.Connection.ServerName;
        }
        catch (Exception ex)
        {
            args.Exception = ex;
            MethodAspects2.j.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    args.Exception = null;
                    return null;
                case FlowBehavior.ThrowException:
                    throw args.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            MethodAspects2.j.OnExit(args);
        }
    }

    /// <summary>
    /// Acts only when the feature is enabled, auto-rename is on and AutoRenameTabsChoice is 0.
    /// </summary>
    internal void RenameFromScriptText()
    {
        MethodExecutionArgs args = new MethodExecutionArgs(null, Arguments.Empty);
        MethodAspects2.n.OnEntry(args);
        try
        {
            if (!EdPlusSettings.Default().Enabled
                || !EdPlusSettings.Default().AutoRenameTabsToFirstNScriptChars
                || EdPlusSettings.Default().AutoRenameTabsChoice != 0)
            {
                return;
            }
            IVsWindowFrame activeFrame = WindowRegistry.d;
            WindowFrame windowFrame = activeFrame as WindowFrame;
            if (windowFrame == null)
            {
                return;
            }
            IWpfTextView textView = WindowRegistry.t(activeFrame);
            // The rename is skipped when the text view's property bag already holds the key
            // returned by WindowColorHelper.GetText().
            if (textView.Properties.ContainsProperty(WindowColorHelper.GetText()))
            {
                return;
            }
            WindowFrameTitle frameTitle = windowFrame.FrameView.Title as WindowFrameTitle;
            ITextSnapshot snapshot = textView.TextBuffer.CurrentSnapshot;
            string tabText;
            string lineText;
            // The line setting is 1-based. With 5 lines in the buffer and a setting of 6, nothing
            // is renamed.
            if (EdPlusSettings.Default().AutoRenameTabsToFirstNScriptCharsLineStart > snapshot.LineCount)
            {
                return;
            }
            // Converts the 1-based setting to a snapshot index: a setting of 3 reads index 2.
            int lineNumber = EdPlusSettings.Default().AutoRenameTabsToFirstNScriptCharsLineStart - 1;
            lineText = snapshot.GetLineFromLineNumber(lineNumber).GetText();
            if (!string.IsNullOrWhiteSpace(lineText))
            {
                lineText = lineText.Trim();
                // Trims the line and then keeps at most N characters. For example, "   SELECT name
                // FROM t" with N = 6 gives "SELECT". A shorter line is kept whole.
                tabText = lineText.Substring(0, Math.Min(lineText.Length, EdPlusSettings.Default().AutoRenameTabsTakeFirstNChars));
                // The same text is written to AnnotatedTitle and Title and passed to
                // FrameTitleWriter.m.
                frameTitle.AnnotatedTitle = tabText;
                frameTitle.Title = tabText;
                FrameTitleWriter.m(windowFrame, tabText);
                return;
            }
            // When NextLine is set, the scan starts at the index equal to the 1-based setting,
            // which is the line after the configured one: a setting of 3 starts at index 3, the
            // fourth line. Otherwise the scan starts from the top.
            int startLine = EdPlusSettings.Default().AutoRenameTabsToFirstNScriptCharsNextLine
                ? EdPlusSettings.Default().AutoRenameTabsToFirstNScriptCharsLineStart
                : 0;
            // The end is exclusive and is capped by both the line count and
            // ConstantProvider.fn(70), so lines past that cap are never scanned. If every scanned
            // line is blank, the title stays unchanged.
            int endLine = Math.Min(snapshot.LineCount, ConstantProvider.fn(70));
            for (int i = startLine; i < endLine; i++)
            {
                lineText = snapshot.GetLineFromLineNumber(i).GetText();
                if (!string.IsNullOrWhiteSpace(lineText))
                {
                    lineText = lineText.Trim();
                    tabText = lineText.Substring(0, Math.Min(lineText.Length, EdPlusSettings.Default().AutoRenameTabsTakeFirstNChars));
                    frameTitle.AnnotatedTitle = tabText;
                    frameTitle.Title = tabText;
                    FrameTitleWriter.m(windowFrame, tabText);
                    return;
                }
            }
        }
        catch (Exception ex)
        {
            args.Exception = ex;
            MethodAspects2.n.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    args.Exception = null;
                    return;
                case FlowBehavior.ThrowException:
                    throw args.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            MethodAspects2.n.OnExit(args);
        }
    }

    /// <summary>
    /// Acts only when the feature is enabled, auto-rename is on and AutoRenameTabsChoice is 1.
    /// </summary>
    internal void RenameFromRegex()
    {
        MethodExecutionArgs args = new MethodExecutionArgs(null, Arguments.Empty);
        MethodAspects2.p.OnEntry(args);
        try
        {
            if (!EdPlusSettings.Default().Enabled
                || !EdPlusSettings.Default().AutoRenameTabsToFirstNScriptChars
                || EdPlusSettings.Default().AutoRenameTabsChoice != 1)
            {
                return;
            }
            IVsWindowFrame activeFrame = WindowRegistry.d;
            WindowFrame windowFrame = activeFrame as WindowFrame;
            if (windowFrame == null)
            {
                return;
            }
            IWpfTextView textView = WindowRegistry.t(activeFrame);
            if (textView.Properties.ContainsProperty(WindowColorHelper.GetText()))
            {
                return;
            }
            WindowFrameTitle frameTitle = windowFrame.FrameView.Title as WindowFrameTitle;
            // The regex is rebuilt from the setting on each call and matches case-insensitively.
            // An invalid pattern throws ArgumentException into the handler below.
            Regex regex = new Regex(EdPlusSettings.Default().AutoRenameTabsRegex, RegexOptions.IgnoreCase);
            ITextSnapshot snapshot = textView.TextBuffer.CurrentSnapshot;
            // The search covers the text from the start of the buffer up to the end of line
            // lastLine, so that line is searched too. With a range of 5 and 20 lines,
            // lastLine is 4 and lines 0 to 4 are searched.
            int lastLine = Math.Min(EdPlusSettings.Default().AutoRenameTabsRegexTopLinesRange, snapshot.LineCount) - 1;
            // A line's End excludes its line break, so the text taken runs from the buffer start
            // through the visible text of lastLine.
            SnapshotPoint lineStart = snapshot.GetLineFromLineNumber(lastLine).End;
            int position = lineStart.Position;
            string text = snapshot.GetText(0, position);
            // Only the first match, the earliest one in the text, is used.
            Match match = regex.Match(text);
            if (!match.Success)
            {
                return;
            }
            // Two fixed strings are removed before truncation, so the removed characters do not
            // count toward the N-character limit.
            string matchedText = match.Value.Replace(StringTable.fj(76191), "").Replace(StringTable.fj(76189), "");
            string tabText = matchedText.Substring(0, Math.Min(matchedText.Length, EdPlusSettings.Default().AutoRenameTabsTakeFirstNChars));
            frameTitle.AnnotatedTitle = tabText;
            frameTitle.Title = tabText;
            FrameTitleWriter.m(windowFrame, tabText);
        }
        catch (Exception ex)
        {
            args.Exception = ex;
            MethodAspects2.p.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    args.Exception = null;
                    return;
                case FlowBehavior.ThrowException:
                    throw args.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            MethodAspects2.p.OnExit(args);
        }
    }

    /// <summary>
    /// Passes each frame from WindowRegistry.b() to j and returns true once all are done. A failure
    /// on one frame ends the loop for the remaining frames, and the method returns false if the
    /// handler swallows the error.
    /// </summary>
    internal bool ProcessAllFrames()
    {
        MethodExecutionArgs args = new MethodExecutionArgs(null, Arguments.Empty);
        MethodAspects2.r.OnEntry(args);
        try
        {
            foreach (IVsWindowFrame frame in WindowRegistry.b())
            {
                this.j(frame);
            }
            return true;
        }
        catch (Exception ex)
        {
            args.Exception = ex;
            MethodAspects2.r.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    args.Exception = null;
                    return false;
                case FlowBehavior.ThrowException:
                    throw args.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            MethodAspects2.r.OnExit(args);
        }
    }

    /// <summary>
    /// Passes WindowRegistry.d to j. Returns true on success, or false when the handler swallows a
    /// failure.
    /// </summary>
    internal bool ProcessActiveFrame()
    {
        MethodExecutionArgs args = new MethodExecutionArgs(null, Arguments.Empty);
        MethodAspects2.t.OnEntry(args);
        try
        {
            this.j(WindowRegistry.d);
            return true;
        }
        catch (Exception ex)
        {
            args.Exception = ex;
            MethodAspects2.t.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    args.Exception = null;
                    return false;
                case FlowBehavior.ThrowException:
                    throw args.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            MethodAspects2.t.OnExit(args);
        }
    }
}
