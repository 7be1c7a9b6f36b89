/*
 * Copies from the focused result grid to the clipboard or into the editor, provided the
 * insert-statement feature is enabled. CopyCellValue selects the results tab, finds the focused
 * grid, builds text with ProduceResult and passes it to writeResult, which picks the target from
 * savedIndex set earlier in the same call.
 */
using Microsoft.SqlServer.Management.UI.Grid;
using PostSharp.Patterns.Diagnostics;
using System.Windows.Forms;
using SSMSToolsPackFeatures.InsertStatements;
using static SSMSToolsPackB20.Constants;

[Log(AttributeExclude = false)]
internal sealed partial class CellCopyCommand : SqlValueFormatterBase
{
    public override void Execute(int operationFlags)
    {
        CopyCellValue(operationFlags, false);
    }

    /// <summary>
    /// asSqlLiterals is passed straight to ProduceResult; Execute always passes false.
    /// </summary>
    public void CopyCellValue(int operationFlags, bool asSqlLiterals)
    {
        if (!InsertStatementsSettings.Current.Enabled)
        {
            MessageBox.Show(MsgBoxScriptsTrial, MsgCaptionWarning, MessageBoxButtons.OK,
                MessageBoxIcon.Warning);
            return;
        }

        // This must be stored before writeResult runs, because writeResult picks the output target
        // from it.
        savedIndex = operationFlags;

        BeStsh.SelectedResultTabIndex = 1;
        GridControls = BeStsh.SelectedResultTab.ResultsControl.GridUserControls;

        GridControl u = FindFocusedControl(GridControls);
        if (u != null)
        {
            var result = ProduceResult(u, asSqlLiterals);
            writeResult(result);
        }
    }

    private void writeResult(string result)
    {
        // A value of 2 writes into the editor and 1 copies to the clipboard. Any other value drops
        // the text without a message.
        if (2 == savedIndex)
        {
            Main.WriteResultInEditor(result, true);
        }
        else if (1 == savedIndex)
        {
            Clipboard.SetText(result);
            MessageBox.Show(MsgBoxCopiedToClipboard, MsgCaptionInformation, MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }
    }
}
