/*
 * Context menu for text boxes and grids that takes text from the control it was opened on and
 * either copies it to the clipboard or writes it into an IDE text document. Each click handler
 * gets its text from GetSelectedText, then turns the target Document into a TextDocument through
 * Dyad.Second and edits it with EnvDTE edit points. The edits can replace the whole content, or
 * insert at the start, the end or the caret.
 */
using System;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;

internal sealed class TextSourceContextMenu : ContextMenuStrip
{
    private ToolStripMenuItem toolStripMenuItem1;
    private ToolStripMenuItem toolStripMenuItem2;
    private ToolStripMenuItem toolStripMenuItem3;
    private ToolStripMenuItem toolStripMenuItem4;
    private ToolStripMenuItem toolStripMenuItem5;
    private ToolStripMenuItem toolStripMenuItem6;
    private global::System.ComponentModel.IContainer components;

    private void CopyToClipboard_Click(object sender, EventArgs e)
    {
        string text = this.GetSelectedText();
        // Null or empty text is skipped, because Clipboard.SetText throws on either.
        if (!string.IsNullOrEmpty(text))
        {
            Clipboard.SetText(text);
        }
    }

    private void ReplaceWindowText_Click(object sender, EventArgs e)
    {
        string textToInsert = this.GetSelectedText();
        var window = IdeContext.z.n();
        // With no window there is nothing to replace, so the click does nothing.
        if (window != null)
        {
            this.ReplaceDocumentText(textToInsert, window.Document);
        }
    }

    private void InsertAtStart_Click(object sender, EventArgs e)
    {
        // A null result means there is no text document to edit, so the click does nothing.
        TextDocument activeDoc = Dyad.Second(IdeContext.q.ActiveDocument);
        if (activeDoc != null)
        {
            string text = this.GetSelectedText();
            // The trailing newline puts the inserted text on its own lines ahead of the old first
            // line.
            activeDoc.StartPoint.CreateEditPoint().Insert(text + Environment.NewLine);
        }
    }

    private void InsertAtEnd_Click(object sender, EventArgs e)
    {
        TextDocument activeDoc = Dyad.Second(IdeContext.q.ActiveDocument);
        if (activeDoc != null)
        {
            string text = this.GetSelectedText();
            // The leading newline starts the text on a new line after the old last line.
            activeDoc.EndPoint.CreateEditPoint().Insert(Environment.NewLine + text);
        }
    }

    private void InsertAtCursor_Click(object sender, EventArgs e)
    {
        TextDocument activeDoc = Dyad.Second(IdeContext.q.ActiveDocument);
        if (activeDoc != null)
        {
            string text = this.GetSelectedText();
            EditPoint point = activeDoc.CreateEditPoint(null);
            // The edit point moves to the caret's line and column, both 1-based in EnvDTE, so the
            // text lands at the caret.
            point.MoveToLineAndOffset(activeDoc.Selection.CurrentLine, activeDoc.Selection.CurrentColumn);
            point.Insert(text);
        }
    }

    private void ReplaceActiveDocument_Click(object sender, EventArgs e)
    {
        string textToInsert = this.GetSelectedText();
        // There is no null check here because ReplaceDocumentText already ignores a null Document.
        this.ReplaceDocumentText(textToInsert, IdeContext.q.ActiveDocument);
    }

    private void ReplaceDocumentText(string textToInsert, Document doc)
    {
        if (doc != null)
        {
            TextDocument document = Dyad.Second(doc);
            if (document != null)
            {
                // Replacing from the start point to the end point swaps out the whole content. The
                // third argument is the replace-options flag value.
                document.StartPoint.CreateEditPoint().ReplaceText(document.EndPoint, textToInsert, ResourceLookup.GetIntAt(33));
            }
        }
    }

    private string GetSelectedText()
    {
        string text = null;
        // For text boxes, the whole Text is returned, not just the highlighted part.
        if (((SourceControl is RichTextBox) || (SourceControl is TextBox)))
        {
            text = SourceControl.Text;
        }
        else
        {
            DataGridView grid = SourceControl as DataGridView;
            if (grid.SelectedCells.Count == 0)
            {
                // With no selected cell the text is empty. The copy handler skips it, but the
                // insert handlers still write their newline.
                text = "";
            }
            else
            {
                DataGridViewCell selectedCell = grid.SelectedCells[ResourceLookup.GetIntAt(0)];
                // The selected cell only picks the row. The value read is from a fixed column of
                // that row; a null cell value gives an empty text.
                text = Convert.ToString(grid[ResourceLookup.GetIntAt(0), selectedCell.RowIndex].Value);
            }
        }
        return text;
    }

    protected override void Dispose(bool disposing)
    {
        // Owned components are released only on an explicit Dispose, not from a finalizer.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates only the container that Dispose releases.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
    }
}
