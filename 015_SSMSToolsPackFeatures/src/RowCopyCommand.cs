/*
 * Works like the cell copy command but calls the one-argument ProduceResult, with no literal
 * option. The operationFlags value chooses the output: 2 writes into the editor, 1 copies to the
 * clipboard and confirms, and any other value discards the text.
 */
using System.Windows.Forms;
using PostSharp.Patterns.Diagnostics;
using SSMSToolsPackFeatures.InsertStatements;
using Microsoft.SqlServer.Management.UI.Grid;
using static SSMSToolsPackB20.Constants;

[Log(AttributeExclude = false)]
internal sealed partial class RowCopyCommand : SqlValueFormatterBase
{
    public override void Execute(int operationFlags)
    {
        if (!InsertStatementsSettings.Current.Enabled)
        {
            MessageBox.Show(MsgBoxScriptsTrial, MsgCaptionWarning, MessageBoxButtons.OK,
                MessageBoxIcon.Warning);
            return;
        }

        savedIndex = operationFlags;

        // The tab index is set first so that SelectedResultTab and its grid list reflect that tab.
        BeStsh.SelectedResultTabIndex = 1;
        GridControls = BeStsh.SelectedResultTab.ResultsControl.GridUserControls;

        var u = FindFocusedControl(GridControls);
        // If no grid has focus, nothing is produced or shown.
        if (u != null)
        {
            var result = ProduceResult(u);
            writeResult(result);
        }
    }

    private void writeResult(string result)
    {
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
