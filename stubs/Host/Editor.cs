// Host stand-in: the query editor as the shell's code window hands it out (IVsCodeWindow, its text view and text
// buffer), the editor's command chain that Tab and Enter go through (command filters first, then the editor, which
// types the key), and the open-document service that finds a document's window frame. Lines and columns are 0-based.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

namespace Host
{
    public sealed class CodeEditor : RichTextBox, IVsCodeWindow
    {
        readonly TextView view;
        public CodeEditor() { view = new TextView(this); }

        /// <summary>A key as the user presses it: Tab and Enter go through the view's command chain.</summary>
        public void Press(Keys key) => OnKeyDown(new KeyEventArgs(key));

        protected override void OnKeyDown(KeyEventArgs e)
        {
            var id = e.KeyCode == Keys.Tab ? VSConstants.VSStd2KCmdID.TAB : e.KeyCode == Keys.Enter ? VSConstants.VSStd2KCmdID.RETURN : (VSConstants.VSStd2KCmdID?)null;
            if (id == null) { base.OnKeyDown(e); return; }
            e.Handled = e.SuppressKeyPress = true;
            var group = VSConstants.VSStd2K;
            view.Top.Exec(ref group, (uint)id.Value, 0, IntPtr.Zero, IntPtr.Zero);
        }

        public int GetLastActiveView(out IVsTextView ppView) { ppView = Fwd.Wrap<IVsTextView>(view); return 0; }
        public int GetPrimaryView(out IVsTextView ppView) => GetLastActiveView(out ppView);
        public int GetSecondaryView(out IVsTextView ppView) { ppView = null; return VSConstants.E_FAIL; }
        public int GetBuffer(out IVsTextLines ppBuffer) { ppBuffer = Fwd.Wrap<IVsTextLines>(view.Lines); return 0; }
        public int SetBuffer(IVsTextLines pBuffer) => VSConstants.E_NOTIMPL;
        public int SetViewClassID(ref Guid clsidView) => VSConstants.E_NOTIMPL;
        public int GetViewClassID(out Guid pclsidView) { pclsidView = Guid.Empty; return VSConstants.E_NOTIMPL; }
        public int Close() => 0;
        public int GetEditorCaption(READONLYSTATUS dwReadOnly, out string pbstrEditorCaption) { pbstrEditorCaption = null; return 0; }
        public int SetBaseEditorCaption(string[] pszBaseEditorCaption) => 0;
    }

    /// <summary>The editor's text view: its command chain, caret and buffer.</summary>
    [As(typeof(IVsTextView))]
    public sealed class TextView
    {
        readonly RichTextBox box;
        readonly List<IOleCommandTarget> chain = new List<IOleCommandTarget>();
        public TextLines Lines { get; }
        public TextView(RichTextBox box) { this.box = box; Lines = new TextLines(box); chain.Add(Fwd.Wrap<IOleCommandTarget>(new EditorTarget(box))); }

        /// <summary>The first target a command goes to: the last filter added, or the editor.</summary>
        public IOleCommandTarget Top => chain[chain.Count - 1];
        public int AddCommandFilter(IOleCommandTarget pNewCmdTarg, out IOleCommandTarget ppNextCmdTarg) { ppNextCmdTarg = Top; chain.Add(pNewCmdTarg); return 0; }
        public int RemoveCommandFilter(IOleCommandTarget pCmdTarg) => chain.Remove(pCmdTarg) ? 0 : VSConstants.E_INVALIDARG;
        public int GetBuffer(out IVsTextLines ppBuffer) { ppBuffer = Fwd.Wrap<IVsTextLines>(Lines); return 0; }

        public int GetCaretPos(out int piLine, out int piColumn)
        {
            piLine = box.GetLineFromCharIndex(box.SelectionStart);
            piColumn = box.SelectionStart - box.GetFirstCharIndexFromLine(piLine);
            return 0;
        }
    }

    /// <summary>The editor at the end of the command chain: it types Tab and Enter.</summary>
    [As(typeof(IOleCommandTarget))]
    public sealed class EditorTarget
    {
        readonly RichTextBox box;
        public EditorTarget(RichTextBox box) { this.box = box; }

        public int Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            if (pguidCmdGroup != VSConstants.VSStd2K) return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
            if (nCmdID == (uint)VSConstants.VSStd2KCmdID.TAB) box.SelectedText = "\t";
            else if (nCmdID == (uint)VSConstants.VSStd2KCmdID.RETURN) box.SelectedText = "\n";
            return 0;
        }

        public int QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText) => 0;
    }

    /// <summary>The editor's text buffer, read by line and column; its edit points are the document's.</summary>
    [As(typeof(IVsTextLines))]
    public sealed class TextLines
    {
        readonly RichTextBox box;
        public TextLines(RichTextBox box) { this.box = box; }
        int Offset(int line, int index) => box.GetFirstCharIndexFromLine(line) + index;

        public int GetLineCount(out int piLineCount) { piLineCount = Math.Max(1, box.Lines.Length); return 0; }
        public int GetLengthOfLine(int iLine, out int piLength) { piLength = iLine < box.Lines.Length ? box.Lines[iLine].Length : 0; return 0; }

        public int GetLineText(int iStartLine, int iStartIndex, int iEndLine, int iEndIndex, out string pbstrBuf)
        {
            int start = Offset(iStartLine, iStartIndex), end = Offset(iEndLine, iEndIndex);
            pbstrBuf = iStartIndex < 0 || start > end || end > box.TextLength ? null : box.Text.Substring(start, end - start);
            return pbstrBuf == null ? VSConstants.E_INVALIDARG : 0;
        }

        public int CreateEditPoint(int iLine, int iIndex, out object ppEditPoint) { ppEditPoint = new Pt(box, Offset(iLine, iIndex) + 1); return 0; }
    }

    /// <summary>SVsRunningDocumentTable: the editor's document is the one open document, in a hierarchy of its own.</summary>
    [As(typeof(IVsRunningDocumentTable), typeof(IVsRunningDocumentTable4))]
    public sealed class RunningDocuments
    {
        readonly HostWindow host;
        readonly object hierarchy = Fwd.Wrap(new Hierarchy(), typeof(IVsUIHierarchy));
        public RunningDocuments(HostWindow host) { this.host = host; }

        public bool IsMonikerValid(string moniker) => string.Equals(moniker, host.EditorWindow.Document.FullName, StringComparison.OrdinalIgnoreCase);
        public uint GetDocumentCookie(string moniker) => IsMonikerValid(moniker) ? 1u : 0u;
        public void GetDocumentHierarchyItem(uint cookie, out IVsHierarchy hierarchy, out uint itemId) { hierarchy = (IVsHierarchy)this.hierarchy; itemId = 1; }
    }

    [As(typeof(IVsUIHierarchy), typeof(IVsHierarchy))]
    public sealed class Hierarchy
    {
    }

    /// <summary>SVsUIShellOpenDocument: finds the open document's window frame, whose view is the editor.</summary>
    [As(typeof(IVsUIShellOpenDocument))]
    public sealed class OpenDocument
    {
        readonly HostWindow host;
        readonly Microsoft.VisualStudio.Platform.WindowManagement.WindowFrame frame = new Microsoft.VisualStudio.Platform.WindowManagement.WindowFrame();
        public OpenDocument(HostWindow host) { this.host = host; frame.SetProperty((int)__VSFPROPID.VSFPROPID_DocView, host.Editor); }

        public int IsDocumentOpen(IVsUIHierarchy pHierCaller, uint itemidMRUCaller, string pszMkDocument, ref Guid rguidLogicalView, uint grfIDO,
            out IVsUIHierarchy ppHierOpen, uint[] pitemidOpen, out IVsWindowFrame ppWindowFrame, out int pfOpen)
        {
            ppHierOpen = null;
            bool open = string.Equals(pszMkDocument, host.EditorWindow.Document.FullName, StringComparison.OrdinalIgnoreCase);
            ppWindowFrame = open ? frame : null;
            pfOpen = open ? 1 : 0;
            return 0;
        }
    }
}
