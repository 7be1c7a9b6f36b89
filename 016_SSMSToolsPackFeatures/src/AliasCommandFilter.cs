/*
 * Closes countdown windows when a command arrives, decides from the table count and a setting
 * whether to prefix column aliases, and wraps names in brackets unless they are plain identifiers.
 */
using Microsoft.VisualStudio.TextManager.Interop;
using SSMSToolsPackFeatures.EdPlus;
using System;
using System.Linq;
using System.Windows.Forms;
using static Microsoft.VisualStudio.VSConstants;

internal sealed class AliasCommandFilter
{
    /// <summary>
    /// Closes every open CountdownForm, ignoring any error, and returns false so the command still
    /// counts as unhandled.
    /// </summary>
    private bool HandleCommand(VSStd2KCmdID commandId, IVsTextView textView, IntPtr inputArgs)
    {
        try
        {
            foreach (System.Windows.Forms.Form form in Application.OpenForms.Cast<Form>().Where((Form kobs) => kobs is CountdownForm))
            {
                form.Close();
            }
        }
        catch { }
        return false;
    }

    private bool ShouldPrefixAlias(int tableCount)
    {
        if (tableCount == 0) return false;
        // One table with the setting off gives false; any count of two or more gives true.
        if (tableCount == 1 && !EdPlusSettings.Default().IncludeTableAliasForSingleTable) return false;
        if (tableCount >= 1) return true;
        return false;
    }

    private string EscapeName(string name)
    {
        #region ESCAPE PATHETIC STUPID SPACES

        if (name == "") return name;
        char firstChar = name.First();
        // "dbo.Orders" passes unchanged because dots are allowed, while "Order Details" becomes
        // "[Order Details]".
        if (char.IsLetter(firstChar) || firstChar == '_' || firstChar == 'X')
        {
            if (name.All(ch => char.IsLetterOrDigit(ch) || ch == '_' || ch == 'X' || ch == '.' || ch == '#'))
            {
                return name;
            }
        }
        return "[" + name + "]";

        #endregion
    }
}
