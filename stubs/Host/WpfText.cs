// Host stand-in: the VS editor's component model and editor adapters, and a query editor seen as the WPF
// editor's text view (IWpfTextView: its text snapshot and lines, selection and caret), all over the editor's
// RichTextBox. The view is a Fwd proxy: no WPF type is loaded (WPF does not run under Mono).
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.ComponentModelHost;
using Microsoft.VisualStudio.Editor;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;

namespace Host
{
    /// <summary>SComponentModel: hands out the editor adapters.</summary>
    public sealed class ComponentModel : IComponentModel
    {
        readonly object adapters = new EditorAdapters();
        public T GetService<T>() where T : class => Fwd.Wrap(adapters, typeof(T)) as T;
        public IEnumerable<T> GetExtensions<T>() where T : class => Enumerable.Empty<T>();
        public ComposablePartCatalog DefaultCatalog => null;
        public ICompositionService DefaultCompositionService => null;
        public ExportProvider DefaultExportProvider => null;
        public ComposablePartCatalog GetCatalog(string catalogName) => null;
    }

    [As(typeof(IVsEditorAdaptersFactoryService))]
    public sealed class EditorAdapters
    {
        /// <summary>The query editor's WPF view (a proxy castable to IWpfTextView).</summary>
        public object GetWpfTextView(object viewAdapter) => Fwd.Wrap(new WpfView(((TextView)viewAdapter).Window.Editor), typeof(IWpfTextView));
    }

    public sealed class WpfView
    {
        readonly RichTextBox box;
        public WpfView(RichTextBox box) { this.box = box; }
        public ITextSnapshot TextSnapshot => Fwd.Wrap<ITextSnapshot>(new Snapshot(box.Text));
        public ITextSelection Selection => Fwd.Wrap<ITextSelection>(new Sel(box));
        public ITextCaret Caret => Fwd.Wrap<ITextCaret>(new CaretAt(box));

        /// <summary>The text as it was when the snapshot was taken; lines end at '\n'.</summary>
        public sealed class Snapshot
        {
            readonly string text;
            readonly int[] starts;
            public Snapshot(string text)
            {
                this.text = text;
                starts = new[] { 0 }.Concat(text.Select((c, i) => c == '\n' ? i + 1 : -1).Where(i => i > 0)).ToArray();
            }
            public int Length => text.Length;
            public int LineCount => starts.Length;
            public string GetText(int startIndex, int length) => text.Substring(startIndex, length);
            public ITextSnapshotLine GetLineFromLineNumber(int lineNumber) => Fwd.Wrap<ITextSnapshotLine>(new Line(this, lineNumber));
            public ITextSnapshotLine GetLineFromPosition(int position) => GetLineFromLineNumber(Array.FindLastIndex(starts, s => s <= position));

            public sealed class Line
            {
                readonly Snapshot snapshot;
                public Line(Snapshot snapshot, int number) { this.snapshot = snapshot; LineNumber = number; }
                public int LineNumber { get; }
                int End => LineNumber + 1 < snapshot.starts.Length ? snapshot.starts[LineNumber + 1] - 1 : snapshot.text.Length;
                public SnapshotPoint Start => new SnapshotPoint(Fwd.Wrap<ITextSnapshot>(snapshot), snapshot.starts[LineNumber]);
                public string GetText() => snapshot.text.Substring(snapshot.starts[LineNumber], End - snapshot.starts[LineNumber]);
            }
        }

        public sealed class Sel
        {
            readonly RichTextBox box;
            public Sel(RichTextBox box) { this.box = box; }
            public bool IsEmpty => box.SelectionLength == 0;
            public void Select(SnapshotSpan selectionSpan, bool isReversed) => box.Select(selectionSpan.Start.Position, selectionSpan.Length);
        }

        /// <summary>The caret: the selection's end; moving it within the selection keeps the selection.</summary>
        public sealed class CaretAt
        {
            readonly RichTextBox box;
            public CaretAt(RichTextBox box) { this.box = box; }
            public CaretPosition Position => At(box.SelectionStart + box.SelectionLength);
            public CaretPosition MoveTo(SnapshotPoint bufferPosition)
            {
                int position = bufferPosition.Position;
                if (position < box.SelectionStart || position > box.SelectionStart + box.SelectionLength) box.Select(position, 0);
                return At(position);
            }
            CaretPosition At(int position) => new CaretPosition(new VirtualSnapshotPoint(new SnapshotPoint(Fwd.Wrap<ITextSnapshot>(new Snapshot(box.Text)), position)),
                Fwd.Wrap<IMappingPoint>(new MappingPoint()), PositionAffinity.Successor);
        }

        [As(typeof(IMappingPoint))]
        public sealed class MappingPoint { }
    }
}
