/*
 * Walks the active query document from its last line up to its first and folds text between marker
 * strings into outline sections. Each pass tracks two marker pairs, the user pair Key/Value and
 * the default pair DefaultKey/DefaultValue, each on its own stack, and each pair is switched on by
 * a separate setting. The whole pass runs inside one named undo context. Separately,
 * AfterDocumentOpen stores a text document in td, and AppInitialized later uses it once to rewrite
 * fixed SELECT patterns and then clears it.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Collections.Generic;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.SqlServer.Management.Smo;
using EnvDTE;
using EnvDTE80;
using System.Configuration;
using SSMSToolsPackFeatures.Common.CommandbarUtilities;
using SSMSToolsPackFeatures.Common.Dialogs;
using SSMSToolsPackFeatures.ReplacementTexts;
using SSMSToolsPackFeatures.Regions;
using PostSharp.Extensibility;

[OnMethodErrorSinkAspect]
[System.Runtime.InteropServices.ComVisible(false)]
public partial class ReplaceTextsCommand : PackageBase
{
    /// <summary>
    /// Returns the shared synchronized settings instance, so this property and DoReplacement read
    /// the same Enabled and RegionsEnabled values.
    /// </summary>
    public override ApplicationSettingsBase Settings { get { return DebugReleaseAndRegionSettings.Instance(); } }

    #region variables
    private CommandBarComboBox replacementComboBox;
    /// <summary>
    /// Key and DefaultKey are start markers and Value and DefaultValue are end markers; all four
    /// start empty.
    /// </summary>
    private string Key = string.Empty;
    private string Value = string.Empty;
    private string DefaultKey = string.Empty;
    private string DefaultValue = string.Empty;

    /// <summary>
    /// Set by AfterDocumentOpen, read by AppInitialized and reset to null there after use.
    /// </summary>
    private TextDocument td;

    #endregion

    /// <summary>
    /// Shows the replacement dialog modally, disposes it when it closes, and returns true whatever
    /// the user chose.
    /// </summary>
    private bool GenerateComboBox()
    {
        using (ReplacementDialog f = new ReplacementDialog())
        {
            f.ShowDialog();
        }

        return true;
    }

    private void AppInitialized(string guid, int id, ref object customIn, ref object customOut)
    {
        if (DebugReleaseAndRegionSettings.Instance().Enabled && td != null)
        {
            #region 
            bool IsReplacementTextEnabled = false;
            try
            {
                // If reading the combo box throws, the method returns early and td is not cleared.
                IsReplacementTextEnabled = replacementComboBox.Enabled;
            }
            catch
            {
                return;
            }

            if (IsReplacementTextEnabled)
            {
                // Only the "(default)" selection triggers the two fixed SELECT rewrites.
                if (replacementComboBox.Text == "(default)")
                {
                    td.ReplaceText("SELECT * FROM {", "SELECT *  -- ctrl+shift+i", 0x100);
                    td.ReplaceText("SELECT {", "SELECT  -- ctrl+shift+i", 0x100);
                }
            }
            // Clearing td means the rewrites run at most once for each captured document.
            td = null;
            #endregion
        }
    }

    private bool ApplyDefaultReplacement()
    {
        #region 
        // The "(text)" entry shows a message and returns false instead of applying the default
        // pair.
        if (replacementComboBox.Text == "(text)")
        {
            MessageBox.Show("textkeyvalue", "text", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }
        else
        {
            return ModifyByReplacement(DefaultKey, DefaultValue);
        }
        #endregion
    }

    private bool ApplyUserDefinedReplacement()
    {
        return ModifyByReplacement(this.Key, this.Value);
    }

    private bool ModifyCurrentDocument()
    {
        return this.DoReplacement(this.Host.DTE.ActiveDocument);
    }

    private bool DoReplacement(EnvDTE.Document document)
    {
        #region 
        EditPoint editPoint;
        try
        {
            TextDocument tds = NodeWeight.TryGetTextDocumentFromDocument(document);
            if (tds == null)
            {
                return false;
            }

            // Any undo context that is already open is closed first, so this pass becomes its own
            // single undo step.
            if (this.Host.DTE.UndoContext.IsOpen)
            {
                this.Host.DTE.UndoContext.Close();
            }
            this.Host.DTE.UndoContext.Open("SSMSBoost ReplaceText");

            editPoint = tds.EndPoint.CreateEditPoint();
            Stack<int> stackDefault = new Stack<int>(10);
            var debugReleaseSectionsEnabled = DebugReleaseAndRegionSettings.Instance().Enabled;
            Stack<int> stackCurrent = new Stack<int>(10);
            var regionEnabled = DebugReleaseAndRegionSettings.Instance().RegionsEnabled;
            editPoint.StartOfLine();
            while (true)
            {
                string str = editPoint.GetText(editPoint.LineLength);
                if (str.Length > 0)
                {
                    if (regionEnabled)
                    {
                        ApplyReplacementToString(editPoint, str, ref stackCurrent, this.Key, this.Value);
                    }

                    if (debugReleaseSectionsEnabled)
                    {
                        ApplyReplacementToString(editPoint, str, ref stackDefault, this.DefaultKey, this.DefaultValue);
                    }
                }

                if (editPoint.Line == 1)
                {
                    break;
                }

                // Moving to the start of the line before stepping up leaves the edit point at the
                // beginning of the previous line, where GetText(LineLength) reads that whole line.
                editPoint.StartOfLine();
                editPoint.LineUp(1);
            }

            if (this.Host.DTE.UndoContext.IsOpen)
            {
                this.Host.DTE.UndoContext.Close();
            }
            return true;
        }
        catch
        {
            throw;
        }
        #endregion
    }

    /// <summary>
    /// Checks for the end marker before the start marker, so a line that holds both pushes its own
    /// offset and pops it straight away.
    /// </summary>
    private void ApplyReplacementToString(EditPoint editPoint, string str, ref Stack<int> stack, string replacementKey, string replacementValue)
    {
        #region 
        int idx = str.IndexOf(replacementValue);
        if (idx >= 0) // if we find the old replacement string
        {
            // The pushed offset is the absolute position just past the end marker on this line.
            stack.Push(editPoint.AbsoluteCharOffset + idx + replacementValue.Length); // we store it on the stack
        }

        if (str.Contains(replacementKey)) // if we find the new replacemnt string
        {
            // A start marker with no pending end marker below it is ignored.
            if (stack.Count > 0)
            { // and if we find a token to replace
                int x = stack.Pop(); // get the stack index to replace
                editPoint.LineDown(1); // go one line down
                editPoint.OutlineSection(x - editPoint.AbsoluteCharOffset); // outline the text up to the replacement token
                editPoint.LineUp(1); // go back up a line to prepare for the next loop
            }
        }
        #endregion
    }

    void AfterDocumentOpen(object state)
    {
        // The captured document may be null, a case that AppInitialized checks before it uses td.
        td = NodeWeight.TryGetTextDocumentFromWindow(base.Host.DTE.ActiveWindow);
    }

    /// <summary>
    /// Keeps its own document reference, read through the owner's host, separate from the td field.
    /// </summary>
    private sealed class ActiveDocumentTracker
    {
        public TextDocument activeDocument;
        public ReplaceTextsCommand owner;

        internal void TrackActiveDocument(object state)
        {
            activeDocument = NodeWeight.TryGetTextDocumentFromWindow(this.owner.Host.DTE.ActiveWindow);
        }
    }
}
