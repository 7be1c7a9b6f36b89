// Host stand-in: a query editor's text buffer as its text view hands it out (IVsTextLines): read by line and column
// (0-based), with edit points that are the document's (Text.cs).
using System;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.TextManager.Interop;

namespace Host
{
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
}
