/*
 * Sends a script either into the editor or to the clipboard with a confirmation box, depending on
 * the mode field.
 */
using PostSharp.Aspects;
using System.Windows.Forms;


internal sealed class ValueCopier : ValueFormatterBase
{
	private void OutputScript(string script)
	{
		if (mode == 8)
		{
			try
			{
				EditorContext.ab.e(false, false);
				base.InsertText(script);
			}
			finally
			{
				// Runs in finally, so this call follows the insert even when it throws.
				EditorContext.ab.e(true, false);
			}
		}
		if (mode == 7)
		{
			Clipboard.SetText(script);
			MessageBox.Show("Script Copied", "SSMS Tools", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}
	}
}
