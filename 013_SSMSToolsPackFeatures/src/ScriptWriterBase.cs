/*
 * Shared helpers for script writers: an output mode field, insertion at the start of the active
 * editor document, writes that flush after each call, and a file writer whose encoding is chosen
 * from a settings name.
 */
using System.IO;
using System.Text;
using SSMSToolsPackFeatures.InsertStatements;

internal class ScriptWriterBase
{
    /// <summary>
    /// Selects the output target for derived classes; BulkInsertScripter acts on values 3 and 4.
    /// </summary>
    protected int mode;

    public virtual void RunStep(int step)
    {
    }

    protected void InsertText(string text)
    {
        // Returns silently when there is no active window or text document; otherwise the text
        // goes before any existing content.
        EnvDTE.Window window = EditorContext.Instance.GetActiveWindow();
        if (window == null)
        {
            return;
        }

        EnvDTE.TextDocument document = Brace.GetTextDocument(window);
        if (document == null)
        {
            return;
        }

        document.StartPoint.CreateEditPoint().Insert(text);
    }

    protected void WriteTo(string text, TextWriter writer)
    {
        writer.Write(text);
        // Flushing after each write sends output on at once, at the cost of one flush per call.
        writer.Flush();
    }

    protected void WriteLineTo(string text, TextWriter writer)
    {
        writer.WriteLine(text);
        writer.Flush();
    }

    protected TextWriter CreateFileWriter(string path)
    {
        // The setting is matched against each encoding's EncodingName; no match falls back to
        // UTF-8, and an existing file is overwritten.
        Encoding encoding = Encoding.UTF8;
        string selectedEncoding = InsertStatementsSettings.GetInstance().Encoding;

        if (selectedEncoding == Encoding.ASCII.EncodingName)
        {
            encoding = Encoding.ASCII;
        }
        else if (selectedEncoding == Encoding.BigEndianUnicode.EncodingName)
        {
            encoding = Encoding.BigEndianUnicode;
        }
        else if (selectedEncoding == Encoding.Unicode.EncodingName)
        {
            encoding = Encoding.Unicode;
        }
        else if (selectedEncoding == Encoding.UTF32.EncodingName)
        {
            encoding = Encoding.UTF32;
        }
        else if (selectedEncoding == Encoding.UTF7.EncodingName)
        {
            encoding = Encoding.UTF7;
        }

        return new StreamWriter(path, false, encoding);
    }
}
