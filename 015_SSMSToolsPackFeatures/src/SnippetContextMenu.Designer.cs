internal sealed partial class SnippetContextMenu : global::System.Windows.Forms.ContextMenuStrip
{
	private global::System.ComponentModel.IContainer components;

	private global::System.Windows.Forms.ToolStripMenuItem CopyCellToolStripMenuItem;

	private global::System.Windows.Forms.ToolStripMenuItem AppendInMicrosoftSQLServerManagementStudioToolStripMenuItem;

	private global::System.Windows.Forms.ToolStripMenuItem AppendInActiveDocumentToolStripMenuItem;

	private global::System.Windows.Forms.ToolStripMenuItem PrependInActiveDocumentToolStripMenuItem;

	private global::System.Windows.Forms.ToolStripMenuItem InsertInActiveDocumentToolStripMenuItem;

	private global::System.Windows.Forms.ToolStripMenuItem ReplaceInActiveDocumentToolStripMenuItem;

	protected override void Dispose(
		bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}

		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.components = new global::System.ComponentModel.Container();
	}
}
