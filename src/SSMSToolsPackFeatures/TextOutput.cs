/*
 * Places generated text either at the start of the active script window's document or in a writer,
 * flushing after every write. File writers take their encoding from the name stored in the
 * insert-statements settings.
 */
using System.IO;
using System.Text;
using EnvDTE;
using SSMSToolsPackFeatures.InsertStatements;

internal partial class TextOutput
{
	protected int destination;

	public virtual void DocumentHelper(int a)
	{
	}

	protected void InsertText(string statements)
	{
		EnvDTE.Window activeWindow = ExplorerContext.ScriptWindows.GetActiveWindow();
		// With no active window or text document, the method returns without inserting or raising
		// an error.
		if (activeWindow == null)
		{
			return;
		}
		EnvDTE.TextDocument textDocument = ServiceLocator.GetWindowTextDocument(activeWindow);
		if (textDocument == null)
		{
			return;
		}
		// StartPoint puts the text before any existing content, not at the caret.
		EditPoint editPoint = textDocument.StartPoint.CreateEditPoint();
		editPoint.Insert(statements);
	}

	protected void WriteText(string textToWrite, TextWriter output)
	{
		output.Write(textToWrite);
		// Flushing each write sends it to the stream at once.
		output.Flush();
	}

	protected void WriteLine(string textToWrite, TextWriter output)
	{
		output.WriteLine(textToWrite);
		output.Flush();
	}

	protected TextWriter CreateWriter(string path)
	{
		// UTF-8 remains when the stored name matches none of the checked EncodingName values.
		Encoding encoding = Encoding.UTF8;
		if (InsertStatementsSettings.GetInstance().Encoding == Encoding.ASCII.EncodingName)
		{
			encoding = Encoding.ASCII;
		}
		else if (InsertStatementsSettings.GetInstance().Encoding == Encoding.BigEndianUnicode.EncodingName)
		{
			encoding = Encoding.BigEndianUnicode;
		}
		else if (InsertStatementsSettings.GetInstance().Encoding == Encoding.Unicode.EncodingName)
		{
			encoding = Encoding.Unicode;
		}
		else if (InsertStatementsSettings.GetInstance().Encoding == Encoding.UTF32.EncodingName)
		{
			encoding = Encoding.UTF32;
		}
		else if (InsertStatementsSettings.GetInstance().Encoding == Encoding.UTF7.EncodingName)
		{
			encoding = Encoding.UTF7;
		}
		// The file is appended to when IntConstants.fl(0) is nonzero, otherwise overwritten.
		TextWriter textWriter = new StreamWriter(path, IntConstants.fl(0) != 0, encoding);
		return textWriter;
	}
}
