// Host stand-in: the query editor's text as the automation model hands it out (a document's
// TextDocument, its selection and edit points) and the DTE's undo context. Offsets are 1-based, as
// in the host.
using System.Linq;
using System.Windows.Forms;
using EnvDTE;

namespace Host
{
    [As(typeof(TextDocument))]
    public sealed class TextDoc
    {
        readonly TextBoxBase box;
        public TextDoc(TextBoxBase box) { this.box = box; Selection = new Sel(box); }
        /// <summary>The host's documents are query windows.</summary>
        public string Language => "SQL";
        public Sel Selection { get; }
        public Pt StartPoint => new Pt(box, 1);
        public Pt EndPoint => new Pt(box, box.TextLength + 1);
    }

    [As(typeof(TextSelection))]
    public sealed class Sel
    {
        readonly TextBoxBase box;
        public Sel(TextBoxBase box) { this.box = box; }
        public string Text => box.SelectedText;
        public Pt AnchorPoint => new Pt(box, box.SelectionStart + 1);
        public Pt ActivePoint => new Pt(box, box.SelectionStart + box.SelectionLength + 1);
        public void EndOfDocument(bool extend) => MoveToAbsoluteOffset(box.TextLength + 1, extend);
        public void MoveToAbsoluteOffset(int offset, bool extend) => box.Select(offset - 1, 0);
        public void MoveToLineAndOffset(int line, int offset, bool extend) { var point = new Pt(box, 1); point.MoveToLineAndOffset(line, offset); MoveToAbsoluteOffset(point.AbsoluteCharOffset, extend); }
    }

    [As(typeof(EditPoint), typeof(TextPoint), typeof(VirtualPoint))]
    public sealed class Pt
    {
        readonly TextBoxBase box;
        public Pt(TextBoxBase box, int offset) { this.box = box; AbsoluteCharOffset = offset; }
        public int AbsoluteCharOffset { get; private set; }
        /// <summary>The point's line (1-based) and the length of that line.</summary>
        public int Line => box.Text.Substring(0, AbsoluteCharOffset - 1).Split('\n').Length;
        public int LineLength => box.Text.Split('\n')[Line - 1].TrimEnd('\r').Length;
        public int LineCharOffset => AbsoluteCharOffset - LineStart(Line) + 1;
        public void MoveToLineAndOffset(int line, int offset) => AbsoluteCharOffset = LineStart(line) + offset - 1;
        public void LineDown(int count = 1) => MoveToLineAndOffset(System.Math.Min(Line + count, box.Text.Split('\n').Length), LineCharOffset);
        public void StartOfDocument() => AbsoluteCharOffset = 1;
        int LineStart(int line) => box.Text.Split('\n').Take(line - 1).Sum(text => text.Length + 1) + 1;
        public Pt CreateEditPoint() => new Pt(box, AbsoluteCharOffset);

        /// <summary>The text between this point and another point, or the given number of characters after it.</summary>
        public string GetText(object pointOrCount)
        {
            int start = System.Math.Min(AbsoluteCharOffset, End(pointOrCount)) - 1;
            return box.Text.Substring(start, System.Math.Abs(End(pointOrCount) - AbsoluteCharOffset));
        }

        public void ReplaceText(object pointOrCount, string text, int flags)
        {
            int start = System.Math.Min(AbsoluteCharOffset, End(pointOrCount)) - 1;
            box.Text = box.Text.Remove(start, System.Math.Abs(End(pointOrCount) - AbsoluteCharOffset)).Insert(start, text);
        }

        public void Insert(string text) => box.Text = box.Text.Insert(AbsoluteCharOffset - 1, text);

        int End(object pointOrCount) => pointOrCount is Pt p ? p.AbsoluteCharOffset : AbsoluteCharOffset + (int)pointOrCount;
    }

    [As(typeof(UndoContext))]
    public sealed class Undo
    {
        public bool IsOpen { get; private set; }
        public void Open(string name, bool strict) => IsOpen = true;
        public void Close() => IsOpen = false;
    }
}
