/*
 * Builds a context menu that takes a text value from the control that opened it and sends that
 * value to the clipboard or into SQL editor documents through the EnvDTE automation model. Each
 * click handler first gets the text from GetValue, which reads the menu's SourceControl. It then
 * inserts the value at the start, end or caret of the active document, or replaces a document's
 * whole text through InsertToNewTabDoc. The active document comes from GlobalSettings, and a
 * handler leaves the editor untouched when no text document is available.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using EnvDTE;

internal sealed class CellContextMenu : ContextMenuStrip
{
    private ToolStripMenuItem copyToolStripMenuItem;
    private ToolStripMenuItem appendToNewTabWindowToolStripMenuItem;
    private ToolStripMenuItem appendToSQLEditorHomeTabWindowToolStripMenuItem;
    private ToolStripMenuItem appendToCurrentSQLEditorContentsToolStripMenuItem1;
    private ToolStripMenuItem insertValueAtCursorToolStripMenuItem;
    private ToolStripMenuItem replaceSQLEditorContentsToolStripMenuItem;
    private IContainer components;

    #region Event Handlers

    [LogExceptionsAspect]
    private void copyToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
        string value = GetValue();
        // Clipboard.SetText rejects null or empty text, so such values are skipped rather than
        // passed on.
        if (!string.IsNullOrEmpty(value))
        {
            Clipboard.SetText(value);
        }
    }

    [LogExceptionsAspect]
    private void appendToNewTabWindowToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
        string tabText = GetValue();
        Window activeWindow = GlobalSettings.ActiveWindowProvider.GetActiveWindow();
        if (activeWindow != null)
        {
            // NewFile opens a fresh editor window, and its document then receives the value as its
            // entire contents.
            Window newWindow = activeWindow.DTE.ItemOperations.NewFile();
            InsertToNewTabDoc(tabText, newWindow.Document);
        }
    }

    [LogExceptionsAspect]
    private void appendToSQLEditorHomeTabWindowToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
        EnvDTE.TextDocument activeDoc = GlobalSettings.Instance.ActiveDocument.GetTextDocument();
        if (activeDoc != null)
        {
            // The newline after the value keeps the document's existing first line on its own
            // line.
            activeDoc.StartPoint.CreateEditPoint().Insert(GetValue() + Environment.NewLine);
        }
    }

    [LogExceptionsAspect]
    private void appendToCurrentSQLEditorContentsToolStripMenuItem1_Click(object sender, System.EventArgs e)
    {
        EnvDTE.TextDocument activeDoc = GlobalSettings.Instance.ActiveDocument.GetTextDocument();
        if (activeDoc != null)
        {
            // The newline goes before the value so it starts on a fresh line after the existing
            // last line.
            activeDoc.EndPoint.CreateEditPoint().Insert(Environment.NewLine + GetValue());
        }
    }

    [LogExceptionsAspect]
    private void insertValueAtCursortolStripMenuItem_Click(object sender, System.EventArgs e)
    {
        EnvDTE.TextDocument activeDoc = GlobalSettings.Instance.ActiveDocument.GetTextDocument();
        if (activeDoc != null)
        {
            string value = GetValue();
            EnvDTE.EditPoint point = activeDoc.CreateEditPoint(null);
            // Moving the edit point to the selection's line and column makes the value land at the
            // caret rather than at the document start.
            point.MoveToLineAndOffset(activeDoc.Selection.CurrentLine, activeDoc.Selection.CurrentColumn);
            point.Insert(value);
        }
    }

    [LogExceptionsAspect]
    private void replaceSQLEditorContentsToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
        string value = GetValue();
        // Unlike the append handlers, this overwrites the whole active document with the value.
        InsertToNewTabDoc(value, GlobalSettings.Instance.ActiveDocument);
    }
    #endregion

    #region Worker Methods

    [LogExceptionsAspect]
    private void InsertToNewTabDoc(string value, Document doc)
    {
        if (doc != null)
        {
            TextDocument textDoc = doc.GetTextDocument();

            if (textDoc != null)
            {
                // The edit spans from the start point to the end point, so the entire existing
                // text is replaced by value.
                textDoc.StartPoint.CreateEditPoint().ReplaceText(textDoc.EndPoint, value, IntConstants.fl(23));
            }
        }
    }

    [LogExceptionsAspect]
    private string GetValue()
    {
        string result = string.Empty;

        // Text boxes yield their whole text rather than a selection.
        if (SourceControl is RichTextBox || SourceControl is TextBox)
        {
            result = SourceControl.Text;
        }
        else
        {
            DataGridView gridView = SourceControl as DataGridView;

            if (gridView.SelectedCells.Count == 0)
            {
                // An empty selection yields this message, which the handlers then copy or insert
                // as if it were the value.
                result = "Invalid selection.";
            }
            else
            {
                DataGridViewCell selCell = gridView.SelectedCells[0];

                // Reads column 0 of the row holding the first selected cell, not that cell itself.
                // For example, selecting column 3 of row 5 returns row 5's first cell, and a null
                // cell value becomes an empty string.
                result = Convert.ToString(gridView[0, selCell.RowIndex].Value);
            }
        }

        return result;
    }

    #endregion

    protected override void Dispose(bool disposing)
    {
        // The component container is disposed only on the managed path, while base disposal always
        // runs.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    [LogExceptionsAspect]
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
    }
}
