// Host stand-in: a query window as the host shows it (its document view): the query editor with its text view and
// command chain, the result tabs (a results grid and the messages) and, on request, the graphical plan. Plus the
// services that find and open query windows: the running document table, IsDocumentOpen and the script factory.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.SqlMgmt.ShowPlan;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.Grid;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Platform.WindowManagement;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

namespace Host
{
    /// <summary>A query window: the editor above, the result tabs below; its frame's document view is the window itself.</summary>
    public sealed class QueryWindow : SqlScriptEditorControl, IVsCodeWindow
    {
        public RichTextBox Editor { get; } = new RichTextBox { Dock = DockStyle.Fill, AcceptsTab = true };
        public DataGridView Grid { get; } = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
        public GridControl Results { get; } = new GridControl { Dock = DockStyle.Fill };
        public TextBox Messages { get; } = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true };
        public TabControl ResultTabs { get; } = new TabControl { Dock = DockStyle.Bottom, Height = 200 };
        public TextView View { get; }
        public WindowFrame Frame { get; } = new WindowFrame();
        public Win Window { get; internal set; }
        public OpenFileModeEnum OpenMode { get; internal set; }

        public QueryWindow()
        {
            Dock = DockStyle.Fill;
            Grid.Columns.Add("Result", "Result");
            Results.Controls.Add(Grid);
            Results.AddColumn("");                    // storage column 0: the row numbers
            Results.AddColumn("Result");
            Results.GridStorage = new GridRows(Grid);
            // Cells selected with the mouse are the grid's selected blocks (storage column 0 holds the row numbers).
            Grid.SelectionChanged += (s, e) => { var blocks = new BlockOfCellsCollection(); blocks.AddRange(Grid.SelectedCells.Cast<DataGridViewCell>().Select(c => new BlockOfCells(c.RowIndex, c.ColumnIndex + 1))); Results.SelectedCells = blocks; };
            var results = new QueryResultsControl { Text = "Results" };
            results.Controls.Add(Results);
            var messages = new QueryResultsMessagesPanel { Text = "Messages" };
            messages.Controls.Add(Messages);
            ResultTabs.TabPages.Add(results);
            ResultTabs.TabPages.Add(messages);
            Controls.Add(Editor);
            Controls.Add(ResultTabs);
            Controls.Add(new StatusStrip { Items = { new ToolStripStatusLabel("Ready") } });
            View = new TextView(this);
            Frame.SetProperty((int)__VSFPROPID.VSFPROPID_DocView, this);
            // Enter and Tab go through the view's command chain first; a filter that handles one keeps it from the editor.
            // A filter that throws has failed: the key goes on to the editor and the error to the console.
            Editor.KeyDown += (s, e) =>
            {
                var cmd = e.KeyCode == Keys.Enter ? VSConstants.VSStd2KCmdID.RETURN : e.KeyCode == Keys.Tab ? VSConstants.VSStd2KCmdID.TAB : (VSConstants.VSStd2KCmdID?)null;
                try { if (cmd != null && View.Exec(cmd.Value) == VSConstants.S_OK) e.SuppressKeyPress = true; }
                catch (Exception x) { Console.Error.WriteLine(x); }
            };
        }

        /// <summary>Runs the selection (or the whole text) through the editor's worker: its text comes back as one result row.</summary>
        public void Execute() => Worker.Publish(new Span(this), () =>
        {
            var text = Editor.SelectedText.Length > 0 ? Editor.SelectedText : Editor.Text;
            Grid.Rows.Add(text);
            ((GridRows)Results.GridStorage).Values.Add(new object[] { text });
            Messages.AppendText("(1 row affected)" + Environment.NewLine);
        });

        sealed class Span : Microsoft.SqlServer.Management.QueryExecution.ITextSpan
        {
            readonly QueryWindow window;
            public Span(QueryWindow window) { this.window = window; }
            public object TextView => Fwd.Wrap<IVsTextView>(window.View);
        }

        /// <summary>Shows the estimated plan in a result tab: a root for the statement and a scan for each table after FROM or JOIN.</summary>
        public GraphControl ShowPlan()
        {
            var graph = new GraphControl { Dock = DockStyle.Fill };
            var words = Regex.Matches(Editor.Text, @"\b(?:from|join)\s+([\w\.\[\]]+)", RegexOptions.IgnoreCase).Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            graph.Nodes.Add(new NodeDisplay(new Node(0), Regex.Match(Editor.Text, @"\w+").Value.ToUpperInvariant(), new Rectangle(0, 0, 150, 80)));
            for (int i = 0; i < words.Count; i++)
            {
                var node = new Node(i + 1);
                node.Properties.Add(new PlanProperty("Object", words[i]));
                node.Properties.Add(new PlanProperty("PhysicalOp", "Table Scan"));
                graph.Nodes.Add(new NodeDisplay(node, "Table Scan", new Rectangle(200 * (i + 1), 0, 150, 80)));
            }
            graph.WorldControlBounds = new Rectangle(0, 0, 200 * (words.Count + 1), 100);
            graph.hScrollBar.Dock = DockStyle.Bottom;
            graph.hScrollBar.Maximum = graph.WorldControlBounds.Width;
            graph.Controls.Add(graph.hScrollBar);
            var viewer = new SplitViewer { Dock = DockStyle.Fill };
            viewer.Controls.Add(graph);
            var target = new GridTarget { Dock = DockStyle.Fill };
            target.Controls.Add(viewer);
            var page = new TabPage("Execution plan");
            page.Controls.Add(target);
            ResultTabs.TabPages.Add(page);
            ResultTabs.SelectedTab = page;
            return graph;
        }

        int IVsCodeWindow.GetLastActiveView(out IVsTextView view) { view = Fwd.Wrap<IVsTextView>(View); return VSConstants.S_OK; }
        int IVsCodeWindow.GetPrimaryView(out IVsTextView view) { view = Fwd.Wrap<IVsTextView>(View); return VSConstants.S_OK; }
        int IVsCodeWindow.GetSecondaryView(out IVsTextView view) { view = null; return VSConstants.S_FALSE; }
        int IVsCodeWindow.SetBuffer(IVsTextLines buffer) => throw NotWritten(nameof(IVsCodeWindow.SetBuffer));
        int IVsCodeWindow.GetBuffer(out IVsTextLines buffer) => throw NotWritten(nameof(IVsCodeWindow.GetBuffer));
        int IVsCodeWindow.SetViewClassID(ref Guid id) => throw NotWritten(nameof(IVsCodeWindow.SetViewClassID));
        int IVsCodeWindow.GetViewClassID(out Guid id) => throw NotWritten(nameof(IVsCodeWindow.GetViewClassID));
        int IVsCodeWindow.SetBaseEditorCaption(string[] caption) => throw NotWritten(nameof(IVsCodeWindow.SetBaseEditorCaption));
        int IVsCodeWindow.GetEditorCaption(READONLYSTATUS status, out string caption) { caption = Window?.Caption; return VSConstants.S_OK; }
        int IVsCodeWindow.Close() => throw NotWritten(nameof(IVsCodeWindow.Close));
        static Exception NotWritten(string member) => new NotImplementedException("host stand-in: QueryWindow." + member);
    }

    /// <summary>The query editor's text view: its command chain runs the newest filter first and the editor itself last.</summary>
    [As(typeof(IVsTextView))]
    public sealed class TextView
    {
        readonly List<IOleCommandTarget> chain = new List<IOleCommandTarget> { new EditorTarget() };
        public TextView(QueryWindow window) { Window = window; }
        public QueryWindow Window { get; }
        public int Filters => chain.Count - 1;
        public int AddCommandFilter(IOleCommandTarget filter, out IOleCommandTarget next) { next = chain[chain.Count - 1]; chain.Add(filter); return VSConstants.S_OK; }
        public int RemoveCommandFilter(IOleCommandTarget filter) => chain.IndexOf(filter) > 0 && chain.Remove(filter) ? VSConstants.S_OK : VSConstants.E_INVALIDARG;
        public int GetBuffer(out IVsTextLines buffer) { buffer = Fwd.Wrap<IVsTextLines>(new TextLines(Window.Editor)); return VSConstants.S_OK; }

        /// <summary>The caret's line and column (0-based).</summary>
        public int GetCaretPos(out int line, out int column)
        {
            line = Window.Editor.GetLineFromCharIndex(Window.Editor.SelectionStart);
            column = Window.Editor.SelectionStart - Window.Editor.GetFirstCharIndexFromLine(line);
            return VSConstants.S_OK;
        }

        /// <summary>The selection's anchor and end (line and column, 0-based).</summary>
        public int GetSelection(out int anchorLine, out int anchorColumn, out int endLine, out int endColumn)
        {
            var box = Window.Editor;
            anchorLine = box.GetLineFromCharIndex(box.SelectionStart);
            anchorColumn = box.SelectionStart - box.GetFirstCharIndexFromLine(anchorLine);
            endLine = box.GetLineFromCharIndex(box.SelectionStart + box.SelectionLength);
            endColumn = box.SelectionStart + box.SelectionLength - box.GetFirstCharIndexFromLine(endLine);
            return VSConstants.S_OK;
        }

        /// <summary>Runs a standard editor command through the chain; S_OK when a filter handled it.</summary>
        public int Exec(VSConstants.VSStd2KCmdID command, IntPtr argument = default(IntPtr))
        {
            var group = VSConstants.VSStd2K;
            return chain[chain.Count - 1].Exec(ref group, (uint)command, 0, argument, IntPtr.Zero);
        }

        /// <summary>The end of the chain: the editor control handles the key itself.</summary>
        sealed class EditorTarget : IOleCommandTarget
        {
            const int NotSupported = unchecked((int)0x80040100); // OLECMDERR_E_NOTSUPPORTED
            public int Exec(ref Guid group, uint id, uint options, IntPtr input, IntPtr output) => NotSupported;
            public int QueryStatus(ref Guid group, uint count, OLECMD[] commands, IntPtr text) => NotSupported;
        }
    }

    /// <summary>The results grid's storage: the rows of the grid; storage column 0 holds the row numbers.</summary>
    public sealed class GridRows : IGridStorage
    {
        readonly DataGridView grid;
        // The result set's storage view, as the host's results storage holds it: one nvarchar column "Result".
        readonly StorageViewBase m_currentView;
        public GridRows(DataGridView grid) { this.grid = grid; m_currentView = new StorageViewBase(new IColumnInfo[] { new ResultColumn() }, Values); }
        public List<object[]> Values { get; } = new List<object[]>();
        public long NumRows() => grid.Rows.Count;
        public string GetCellDataAsString(long row, int column) => column == 0 ? (row + 1).ToString() : Convert.ToString(grid.Rows[(int)row].Cells[column - 1].Value);
    }

    sealed class ResultColumn : IColumnInfo
    {
        public string GetName() => "Result";
        public string GetDataTypeName() => "nvarchar";
        public Type GetFieldType() => typeof(string);
    }

    public sealed class QueryResultsControl : TabPage { }
    public sealed class QueryResultsMessagesPanel : TabPage { }
    public sealed class GridTarget : Control { }
    public sealed class SplitViewer : Control { }

    /// <summary>A property of a plan operator, as the plan's property grid shows it.</summary>
    public sealed class PlanProperty : PropertyDescriptor
    {
        readonly string value;
        public PlanProperty(string name, string value) : base(name, null) { this.value = value; }
        public override object GetValue(object component) => value;
        public override Type ComponentType => typeof(NodeDisplay);
        public override bool IsReadOnly => true;
        public override Type PropertyType => typeof(string);
        public override bool CanResetValue(object component) => false;
        public override void ResetValue(object component) { }
        public override void SetValue(object component, object value) { }
        public override bool ShouldSerializeValue(object component) => false;
    }

    /// <summary>The script factory of the service cache: opens query windows.</summary>
    public sealed class ScriptFactory : IScriptFactory
    {
        readonly HostWindow host;
        public ScriptFactory(HostWindow host) { this.host = host; }
        public OpenFileModeEnum OpenFileMode { get; set; }
        public CurrentlyActiveWndConnectionInfo CurrentlyActiveWndConnectionInfo =>
            host.ActiveQuery?.Connection == null ? null : new CurrentlyActiveWndConnectionInfo(host.ActiveQuery.Connection);
        public void CreateNewScript(string fileName, UIConnectionInfo connection, IDbConnection dbConnection) =>
            host.OpenQueryWindow(fileName, File.Exists(fileName) ? File.ReadAllText(fileName) : "", connection, OpenFileMode);
        public object CreateNewBlankScript(ScriptType type, UIConnectionInfo connection, IDbConnection dbConnection) =>
            host.OpenQueryWindow(null, "", connection, OpenFileMode);
    }

    /// <summary>The running document table: the open query windows by file name.</summary>
    [As(typeof(IVsRunningDocumentTable), typeof(IVsRunningDocumentTable4))]
    public sealed class RunningDocuments
    {
        readonly HostWindow host;
        public RunningDocuments(HostWindow host) { this.host = host; }
        public bool IsMonikerValid(string path) => host.FindQuery(path) != null;
        public uint GetDocumentCookie(string path) => (uint)(host.Queries.IndexOf(host.FindQuery(path)) + 1);
        public void GetDocumentHierarchyItem(uint cookie, out IVsHierarchy hierarchy, out uint itemId) { hierarchy = null; itemId = cookie; }
        public int GetRunningDocumentsEnum(out IEnumRunningDocuments documents) { documents = Fwd.Wrap<IEnumRunningDocuments>(new DocumentCookies(host.Queries.Count)); return VSConstants.S_OK; }

        /// <summary>A query window's document: its file name; no locks, the document data is none.</summary>
        public int GetDocumentInfo(uint cookie, out uint flags, out uint readLocks, out uint editLocks, out string moniker, out IVsHierarchy hierarchy, out uint itemId, out IntPtr docData)
        {
            flags = readLocks = editLocks = 0;
            moniker = host.Queries[(int)cookie - 1].Window.Document.FullName;
            hierarchy = null;
            itemId = cookie;
            docData = IntPtr.Zero;
            return VSConstants.S_OK;
        }
    }

    /// <summary>The cookies of the running documents, 1 to the number of query windows.</summary>
    [As(typeof(IEnumRunningDocuments))]
    public sealed class DocumentCookies
    {
        readonly int count;
        int next;
        public DocumentCookies(int count) { this.count = count; }
        public int Next(uint wanted, uint[] cookies, out uint fetched)
        {
            for (fetched = 0; fetched < wanted && next < count; fetched++) cookies[fetched] = (uint)++next;
            return fetched == wanted ? VSConstants.S_OK : VSConstants.S_FALSE;
        }
    }

    /// <summary>Finds the frame of an open document.</summary>
    [As(typeof(IVsUIShellOpenDocument))]
    public sealed class OpenDocuments
    {
        readonly HostWindow host;
        public OpenDocuments(HostWindow host) { this.host = host; }
        public int IsDocumentOpen(IVsUIHierarchy hierarchy, uint itemId, string path, ref Guid view, uint flags,
            out IVsUIHierarchy openHierarchy, uint[] openItemId, out IVsWindowFrame frame, out int open)
        {
            var query = host.FindQuery(path);
            openHierarchy = null;
            if (openItemId != null && openItemId.Length > 0) openItemId[0] = itemId;
            frame = query?.Frame;
            open = query != null ? 1 : 0;
            return VSConstants.S_OK;
        }
    }
}
