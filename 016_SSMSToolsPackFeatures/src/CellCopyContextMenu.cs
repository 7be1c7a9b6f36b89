/*
 * Context menu for a text box, rich text box or data grid that takes a string from the control
 * that opened it and either copies it to the clipboard or writes it into an editor text buffer.
 * Every handler gets that string from GetSelectedText. The editor actions take a window frame from
 * ajs.ab and a text view from ajs.ab.t. Buffer changes go through one ITextEdit that is applied
 * and then disposed in a finally block, so the edit is released even if inserting throws.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

internal sealed class CellCopyContextMenu : ContextMenuStrip
{
    /// <summary>
    /// Created in InitializeComponent and disposed along with the menu.
    /// </summary>
    private IContainer components;

    private void CopyToClipboard_Click(object sender, EventArgs e)
    {
        string text = this.GetSelectedText();
        // Clipboard.SetText throws on null or empty strings, so an empty source copies nothing.
        if (!string.IsNullOrEmpty(text))
        {
            Clipboard.SetText(text);
        }
    }

    private void OpenInNewWindow_Click(object sender, EventArgs e)
    {
        string text = this.GetSelectedText();
        // The text is read before the frame is fetched, and nothing is written when ajs.ab.p()
        // returns null.
        Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame frame = ajs.ab.p();
        if (frame != null)
        {
            this.ReplaceText(text, frame);
        }
    }

    private void InsertAtTop_Click(object sender, EventArgs e)
    {
        Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame frame = ajs.ab.d;
        if (frame != null)
        {
            string text = this.GetSelectedText();
            Microsoft.VisualStudio.Text.ITextEdit edit = ajs.ab.t(frame).TextBuffer.CreateEdit();
            try
            {
                // Offset 0 puts the text before the first character, and the trailing newline
                // keeps the old first line on its own line.
                edit.Insert(0, text + Environment.NewLine);
                edit.Apply();
            }
            finally
            {
                if (edit != null)
                {
                    edit.Dispose();
                }
            }
        }
    }

    private void AppendAtEnd_Click(object sender, EventArgs e)
    {
        Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame frame = ajs.ab.d;
        if (frame != null)
        {
            string text = this.GetSelectedText();
            Microsoft.VisualStudio.Text.Editor.IWpfTextView view = ajs.ab.t(frame);
            Microsoft.VisualStudio.Text.ITextEdit edit = view.TextBuffer.CreateEdit();
            try
            {
                // The snapshot length is the offset just past the last character, so the text
                // lands after everything, and the leading newline starts it on a fresh line.
                edit.Insert(
                    view.TextBuffer.CurrentSnapshot.Length,
                    Environment.NewLine + text);
                edit.Apply();
            }
            finally
            {
                if (edit != null)
                {
                    edit.Dispose();
                }
            }
        }
    }

    private void InsertAtCursor_Click(object sender, EventArgs e)
    {
        Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame frame = ajs.ab.d;
        if (frame != null)
        {
            string text = this.GetSelectedText();
            Microsoft.VisualStudio.Text.Editor.IWpfTextView view = ajs.ab.t(frame);
            Microsoft.VisualStudio.Text.ITextEdit edit = view.TextBuffer.CreateEdit();
            try
            {
                Microsoft.VisualStudio.Text.Editor.CaretPosition caret = view.Caret.Position;
                // Inserts at the caret's buffer offset with the newline before the text, so a
                // caret in mid-line splits that line.
                edit.Insert(
                    caret.BufferPosition.Position,
                    Environment.NewLine + text);
                edit.Apply();
            }
            finally
            {
                if (edit != null)
                {
                    edit.Dispose();
                }
            }
        }
    }

    private void ReplaceCurrent_Click(object sender, EventArgs e)
    {
        string text = this.GetSelectedText();
        this.ReplaceText(text, ajs.ab.d);
    }

    private void ReplaceText(string text, Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame frame)
    {
        if (frame != null)
        {
            Microsoft.VisualStudio.Text.Editor.IWpfTextView view = ajs.ab.t(frame);
            Microsoft.VisualStudio.Text.ITextEdit edit = view.TextBuffer.CreateEdit();
            try
            {
                // The span from 0 to the full snapshot length covers the whole buffer, so all old
                // contents are replaced.
                edit.Replace(0, view.TextBuffer.CurrentSnapshot.Length, text);
                edit.Apply();
            }
            finally
            {
                if (edit != null)
                {
                    edit.Dispose();
                }
            }
        }
    }

    private string GetSelectedText()
    {
        string text = default;
        // Text boxes give their whole Text, not just the selected part.
        if (this.SourceControl is RichTextBox
            || this.SourceControl is TextBox)
        {
            text = this.SourceControl.Text;
        }
        else
        {
            // Any other source control is treated as a DataGridView.
            DataGridView grid = this.SourceControl as DataGridView;
            if (grid.SelectedCells.Count == 0)
            {
                // With no selection, a fixed message string is returned instead of cell data, and
                // that string is what gets copied or written.
                text = "Не выбраны ячейки";
            }
            else
            {
                DataGridViewCell cell = grid.SelectedCells[0];
                // Reads column 0 of the row holding the first selected cell, not that cell's own
                // value: selecting row 3, column 2 yields grid[0, 3]. Convert.ToString turns a
                // null value into an empty string.
                text = Convert.ToString(grid[0, cell.RowIndex].Value);
            }
        }

        return text;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (this.components != null)
            {
                this.components.Dispose();
            }
        }

        // Base disposal runs whether or not disposing is true.
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new Container();
    }
}
