using EnvDTE;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.VisualStudio.TextManager.Interop;

/// <summary>
/// The short names under which the other helpers reach this class.
/// </summary>
public partial class ScriptWindowManager
{
	public System.Windows.Forms.Control j
	{
		get { return this.ActiveEditorControl; }
	}

	public IVsTextView k
	{
		get { return this.ActiveTextView; }
	}

	public UIConnectionInfo f
	{
		get { return this.CurrentConnectionInfo; }
	}

	public System.Windows.Forms.Control p(Document document)
	{
		return this.GetDocumentControl(document);
	}

	public void c(CommandHelpers.DocumentEventCallback documentOpeningHandler, CommandHelpers.DocumentEventAction documentOpenedHandler, CommandHelpers.DocumentEventAction documentClosingHandler, CommandHelpers.DocumentEventAction documentSavedHandler)
	{
		this.SubscribeDocumentEvents(documentOpeningHandler, documentOpenedHandler, documentClosingHandler, documentSavedHandler);
	}
}
