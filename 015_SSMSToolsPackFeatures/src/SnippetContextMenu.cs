using global::System;
using global::System.Windows.Forms;

/// <summary>
/// Define a context menu strip for the selected data grid cell.
/// </summary>
internal sealed partial class SnippetContextMenu : global::System.Windows.Forms.ContextMenuStrip
{
	/// <summary>
	/// Occurs on the click of the CopyCellToolStripMenuItem.
	/// </summary>
	/// <param name="sender"/>
	/// The source of the event.
	/// <param name="e">
	/// The <see cref="EventArgs"/> instance containing the event data.
	/// </param>
	private void CopyCellToolStripMenuItem_Click(
		object sender,
		EventArgs e)
	{
		// Clipboard.SetText throws on an empty string, which this property returns when no cell is
		// selected, so an empty text is not copied.
		var selectedCellText = this.SelectedCellText;
		if (!string.IsNullOrEmpty(selectedCellText))
		{
			global::System.Windows.Forms.Clipboard.SetText(selectedCellText);
		}
	}

	/// <summary>
	/// Occurs on the click of the AppendInMicrosoftSQLServerManagementStudioToolStripMenuItem.
	/// </summary>
	/// <param name="sender"/>
	/// The source of the event.
	/// <param name="e">
	/// The <see cref="EventArgs"/> instance containing the event data.
	/// </param>
	private void AppendInMicrosoftSQLServerManagementStudioToolStripMenuItem_Click(
		object sender,
		EventArgs e)
	{
		var selectedCellText = this.SelectedCellText;
		// The text is read before the new window opens, since opening it may change focus or the
		// active document.
		var window = global::DteHost.SqlEditor.NewQueryWindow();
		if (
			window != null)
		{
			// A new window's document is expected to be empty, so replacing its text amounts to
			// filling it.
			this.ModifyTextDocument(selectedCellText, window.Document);
		}
	}

	/// <summary>
	/// Occurs on the click of the AppendInActiveDocumentToolStripMenuItem.
	/// </summary>
	/// <param name="sender"/>
	/// The source of the event.
	/// <param name="e">
	/// The <see cref="EventArgs"/> instance containing the event data.
	/// </param>
	private void AppendInActiveDocumentToolStripMenuItem_Click(
		object sender,
		EventArgs e)
	{
		var textDocument = global::Twosome.TextDocument(global::DteHost.DTE.ActiveDocument);
		if (textDocument != null)
		{
			var selectedCellText = this.SelectedCellText;
			textDocument.EndPoint.CreateEditPoint().Insert(global::System.Environment.NewLine + selectedCellText);
		}
	}

	/// <summary>
	/// Occurs on the click of the PrependInActiveDocumentToolStripMenuItem.
	/// </summary>
	/// <param name="sender"/>
	/// The source of the event.
	/// <param name="e">
	/// The <see cref="EventArgs"/> instance containing the event data.
	/// </param>
	private void PrependInActiveDocumentToolStripMenuItem_Click(
		object sender,
		EventArgs e)
	{
		var textDocument = global::Twosome.TextDocument(global::DteHost.DTE.ActiveDocument);
		if (textDocument != null)
		{
			var selectedCellText = this.SelectedCellText;
			textDocument.StartPoint.CreateEditPoint().Insert(selectedCellText + global::System.Environment.NewLine);
		}
	}

	/// <summary>
	/// Occurs on the click of the InsertInActiveDocumentToolStripMenuItem.
	/// </summary>
	/// <param name="sender"/>
	/// The source of the event.
	/// <param name="e">
	/// The <see cref="EventArgs"/> instance containing the event data.
	/// </param>
	private void InsertInActiveDocumentToolStripMenuItem_Click(
		object sender,
		EventArgs e)
	{
		var textDocument = global::Twosome.TextDocument(global::DteHost.DTE.ActiveDocument);
		if (textDocument != null)
		{
			var selectedCellText = this.SelectedCellText;
			var editPoint = textDocument.CreateEditPoint(null);
			// Inserts at the caret's line and column; any selected text stays in place rather than
			// being replaced.
			editPoint.MoveToLineAndOffset(textDocument.Selection.CurrentLine, textDocument.Selection.CurrentColumn);
			editPoint.Insert(selectedCellText);
		}
	}

	/// <summary>
	/// Occurs on the click of the ReplaceInActiveDocumentToolStripMenuItem.
	/// </summary>
	/// <param name="sender"/>
	/// The source of the event.
	/// <param name="e">
	/// The <see cref="EventArgs"/> instance containing the event data.
	/// </param>
	private void ReplaceInActiveDocumentToolStripMenuItem_Click(
		object sender,
		EventArgs e)
	{
		var selectedCellText = this.SelectedCellText;
		this.ModifyTextDocument(selectedCellText, global::DteHost.DTE.ActiveDocument);
	}

	/// <summary>
	/// Occurs to modify the text document.
	/// </summary>
	/// <param name="value">
	/// The value modify the text of the document with.
	/// </param>
	/// <param name="document">
	/// The document.
	/// </param>
	private void ModifyTextDocument(
		string value,
		global::EnvDTE.Document document)
	{
		// Returns when there is no document or it has no text document, so nothing changes.
		if (document == null)
		{
			return;
		}

		var textDocument = global::Twosome.TextDocument(document);
		if (textDocument == null)
		{
			return;
		}

		// Replaces everything from the start point to the end point with the value, so the whole
		// document text is overwritten.
		textDocument.StartPoint.CreateEditPoint().ReplaceText(textDocument.EndPoint, value, global::ResourceTables.GetInt(33));
	}

	/// <summary>
	/// Gets the selected cell's text.
	/// </summary>
	/// <value>
	/// A value indicating the selected cell's text.
	/// </value>
	private string SelectedCellText
	{
		get
		{
			// For text boxes the whole text is returned, not just the selected part.
			if (this.SourceControl is global::System.Windows.Forms.RichTextBox || this.SourceControl is global::System.Windows.Forms.TextBox)
			{
				return this.SourceControl.Text;
			}

			var dataGridView = this.SourceControl as global::System.Windows.Forms.DataGridView;
			// Any source control that is neither a TextBox, a RichTextBox nor a DataGridView
			// leaves this null.
			if (dataGridView.SelectedCells.Count == 0)
			{
				return string.Empty;
			}

			var dataGridViewCell = dataGridView.SelectedCells[0];
			var selectedCellText = string.Empty;
			if (dataGridViewCell != null)
			{
				// Reads column 0 of the selected cell's row, not the selected cell itself, so a
				// cell picked in any column yields the first column's value.
				selectedCellText = global::System.Convert.ToString(dataGridView[0, dataGridViewCell.RowIndex].Value);
			}

			return selectedCellText;
		}
	}
}
