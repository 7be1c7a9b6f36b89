/*
 * Sends text where CopyTarget says: 3 writes it into the current editor, 4 puts it on the
 * clipboard and tells the user, and any other value does nothing.
 */
#region Imports

using System.Windows.Forms;

#endregion

#region ClipboardCopier

internal sealed class ClipboardCopier : TextCopyBase
{
    #region Private Methods

    private void CopyText(string text)
    {
        if (CopyTarget == 3)
        {
            try
            {
                EditorAccessor.Current.SetReadOnly(false, false);
                base.WriteText(text);
            }
            finally
            {
                // This sits in finally so the editor returns to read-only even when writing
                // throws.
                EditorAccessor.Current.SetReadOnly(true, false);
            }
        }
        else if (CopyTarget == 4)
        {
            Clipboard.SetText(text, TextDataFormat.UnicodeText);
            MessageBox.Show("The text has been copied to the clipboard.", "Grid Data Operations",
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }

    #endregion
}

#endregion
