/*
 * Provides shared output helpers for text generators: writing a message to a TextWriter and
 * flushing it at once, opening a file writer whose encoding follows the insert-statements
 * settings, and inserting text at the start of the active editor's buffer. Subclasses can override
 * Refresh, which does nothing here.
 */
using System.IO;
using System.Text;
using SSMSToolsPackFeatures.InsertStatements;

using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;

internal class TextOutputHelper
{
    protected int Threshold;

    public virtual void Refresh(int value) {
    }

    #region Internal Methods

    protected void InsertIntoActiveEditor(string filename) {
        IVsWindowFrame vsWindowFrame = EditorAccessor.Instance.GetActiveFrame();
        // When no editor frame is active, nothing is inserted.
        if (vsWindowFrame != null) {
            using (ITextEdit textEdit = ((ITextView)EditorAccessor.Instance.GetSelectedTextView(vsWindowFrame)).TextBuffer.CreateEdit())
            {
                // Offset 0 puts the text at the top of the buffer, whatever the caret position.
                textEdit.Insert(0, filename);
                textEdit.Apply();
            }
        }
    }

    /// <summary>
    /// Flushing after each write makes the output visible immediately instead of waiting in the
    /// writer's buffer.
    /// </summary>
    protected void WriteAndFlush(string messageIn, TextWriter whitePaperWriter) {
        whitePaperWriter.Write(messageIn);
        whitePaperWriter.Flush();
    }

    protected void WriteLineAndFlush(string messageIn, TextWriter whitePaperWriter) {
        whitePaperWriter.WriteLine(messageIn);
        whitePaperWriter.Flush();
    }

    protected TextWriter CreateFileWriter(string filename) {
        Encoding encoding = Encoding.UTF8;
        // The setting is compared against each encoding's EncodingName, and any unmatched value
        // falls back to UTF-8.
        if (InsertStatementsSettings.GetInstance().Encoding == Encoding.ASCII.EncodingName) {
            encoding = Encoding.ASCII;
        } else if (InsertStatementsSettings.GetInstance().Encoding == Encoding.BigEndianUnicode.EncodingName) {
            encoding = Encoding.BigEndianUnicode;
        } else if (InsertStatementsSettings.GetInstance().Encoding == Encoding.Unicode.EncodingName) {
            encoding = Encoding.Unicode;
        } else if (InsertStatementsSettings.GetInstance().Encoding == Encoding.UTF32.EncodingName) {
            encoding = Encoding.UTF32;
        } else if (InsertStatementsSettings.GetInstance().Encoding == Encoding.UTF7.EncodingName) {
            encoding = Encoding.UTF7;
        }
        // Passing false overwrites an existing file instead of appending to it.
        return new StreamWriter(filename, false, encoding);
    }

    #endregion Internal Methods
}
