/*
 * Keeps SQL snippets as one XML string in the SqlSnippetSettings singleton and wires editor
 * commands that open SnippetDialog to edit it. LoadSnippeSettings parses that XML into an
 * in-memory dictionary, and each dialog handler calls it again after a non-cancelled close. The
 * singleton also holds three parallel string lists (shortcut, text, prompt flag).
 * SaveSnippetSettings converts these lists into the XML string. ReadXml runs that conversion after
 * the base import, and WriteXml fills the lists from the XML only for the duration of the base
 * export. key_LastWriteTimeUtc writes one snippet's timestamp back into the XML and saves.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Microsoft.VisualStudio.TextManager.Interop;
using SSMSToolsPackFeatures.SqlSnippet;

[ComVisible(false)]
public partial class SnippetSettingsPage : SettingsSerializer
{
    /// <summary>
    /// Rebuilt from scratch on every load and keyed by the upper-cased shortcut, so lookups ignore
    /// case.
    /// </summary>
    private Dictionary<string, SnippetEntry> lstSnippets;
    /// <summary>
    /// Passed to every SnippetDialog constructed in this class.
    /// </summary>
    private ReplacementTextsProvider dlgCreator;

    static SnippetSettingsPage()
    {
        // Runs once, before any instance is used, so every save and load of the singleton carries
        // this setting name in its context.
        SqlSnippetSettings.GetInstance().Context["SettingName"] = "SqlSnippets_BackwardsCompability";
    }

    /// <summary>
    /// Throws if a node lacks ShortCut, SnippetText or IgnorePromptDialog, or if the flag is not a
    /// valid Boolean, because Element(...).Value and bool.Parse are used without checks.
    /// </summary>
    private void LoadSnippeSettings()
    {
        lstSnippets = new Dictionary<string, SnippetEntry>();
        var xSnippetSettings = XDocument.Parse(SqlSnippetSettings.GetInstance().SqlSnippets);

        var intSortOrder = 0;
        foreach (var node in xSnippetSettings.Root.Elements("SqlSnippet"))
        {
            var strShortCut = node.Element("ShortCut").Value;
            var strSnippetText = node.Element("SnippetText").Value;
            // An empty body is replaced with a placeholder comment so the entry never holds blank
            // text.
            if (strSnippetText == "")
                strSnippetText = "--  SQL Snippet Text goes here..";
            var blnIgnorePromptDialog = bool.Parse(node.Element("IgnorePromptDialog").Value);
            var strModification = node.Element("LastModification").Value;
            // SortDate is optional, and a non-numeric value also leaves the last-used date null.
            var xmlDate = node.Element("SortDate");
            DateTime? dtmLastUsed = null;
            if (xmlDate != null)
            {
                var lngValue = 0L;
                if (long.TryParse(xmlDate.Value, out lngValue))
                    dtmLastUsed = new DateTime(lngValue);
            }
            // Example: shortcuts "sel" at position 0 and "SEL" at position 3 give the keys "SEL"
            // and "SEL_3".
            var strKey = strShortCut.ToUpper();

            //Duplicate shortcuts get the sort order appended to their key
            if (lstSnippets.ContainsKey(strKey))
                lstSnippets.Add(strKey + "_" + intSortOrder.ToString(), new SnippetEntry(strShortCut, strSnippetText, blnIgnorePromptDialog, strModification, dtmLastUsed));
            else
                lstSnippets.Add(strKey, new SnippetEntry(strShortCut, strSnippetText, blnIgnorePromptDialog, strModification, dtmLastUsed));
            // Counts every node, so the suffix is the node's zero-based position in the document.
            intSortOrder++;
        }
    }

    /// <summary>
    /// Matches the first node whose ShortCut equals GetName() exactly, case included. It does
    /// nothing when the entry is null, has no expiry, or matches no node.
    /// </summary>
    private void key_LastWriteTimeUtc(SnippetEntry lstSnippet)
    {
        if (lstSnippet == null) return;
        if (!lstSnippet.GetExpiry().HasValue)
            return;

        //Load the xml document
        var xmlDoc = XDocument.Parse(SqlSnippetSettings.GetInstance().SqlSnippets);
        var xmlNode = xmlDoc.Root.Elements("SqlSnippet").Where(q => q.Element("ShortCut").Value == lstSnippet.GetName()).FirstOrDefault();

        if (xmlNode == null)
            return;

        //SortDate nodes may not exist on snippets created before this feature was added
        var xmlSortNode = xmlNode.Element("SortDate");
        // An existing SortDate is overwritten in place; otherwise a new SortDate element is
        // appended to the node.
        if (xmlSortNode != null)
            xmlNode.Element("SortDate").Value = lstSnippet.GetExpiry().Value.Ticks.ToString();
        else
        {
            xmlNode.Add(new XElement("SortDate", lstSnippet.GetExpiry().Value.Ticks.ToString()));
        }

        //Save the xml document back to settings
        SqlSnippetSettings.GetInstance().SqlSnippets = xmlDoc.ToString();
        // Persists at once, so every call writes the settings store.
        SqlSnippetSettings.GetInstance().Save();
    }

    /// <summary>
    /// Adds nothing when the host has no main bar. The save button is placed on the bar of the
    /// "List" control, and the other two buttons are appended to the menu bar.
    /// </summary>
    private void AddSqlSnippetCommandBarButtons()
    {
        if (base.Host.CommandLayout.MainBar != null)
        {
            var cmdSSBarItem = base.Host.CommandLayout.ButtonFactory.FindCommandBarControl(base.Host.CommandLayout.MainBar, "List").CommandBar;

            //Snippet dialog
            var cmdSave = base.Host.CommandLayout.ButtonFactory.AddCommandLayoutButton(
                       EnvDTE80.vsCommandControlType.vsCommandControlTypeButton,
                       "Save SqlSnippets",
                       "cmdSaveSSPSqlSnippets",
                       "",
                       0,
                        "");
            cmdSave.AddButton(cmdSSBarItem);
            cmdSave.AddCommandBarButtonClickDelegate(OpenSqlSnippetsDialog);

            //Snippet from the editor selection
            var cmqShowManageFrm = base.Host.CommandLayout.ButtonFactory.AddStyledCommandLayoutButton(
                EnvDTE80.vsCommandControlType.vsCommandControlTypeButton,
                 "Manage SqlSnippets",
                 "cmdManageShowSSPSqlSnippetsFrm",
                 "",
                 0,
                  "", EnvDTE80.vsCommandStyle.vsCommandStyleText);
            cmqShowManageFrm.AddCommandBarButtonClickDelegate(ExtractSnippetFromTextEditorSelection);
            // Count + 1 places the button after the existing menu controls.
            cmqShowManageFrm.AddButtonAt(base.Host.CommandLayout.MenuCommandBar, base.Host.CommandLayout.MenuCommandBar.Controls.Count + 1, true);

            //Format the editor selection
            var cmqShowFrm = base.Host.CommandLayout.ButtonFactory.AddStyledCommandLayoutButton(
                  EnvDTE80.vsCommandControlType.vsCommandControlTypeButton,
                   "Create SSPSqlSnippet",
                   "cmdShowSSPSqlSnippetsFrm",
                   "",
                   0,
                    "", EnvDTE80.vsCommandStyle.vsCommandStyleText);
            cmqShowFrm.AddCommandBarButtonClickDelegate(FormatTextEditorSelection);
            cmqShowFrm.AddButtonAt(base.Host.CommandLayout.MenuCommandBar, base.Host.CommandLayout.MenuCommandBar.Controls.Count + 1, false);
        }
    }

    /// <summary>
    /// Returns the shared singleton, so the base serializer reads and writes the same object the
    /// handlers use.
    /// </summary>
    public override ApplicationSettingsBase Settings
    {
        get
        {
            return SqlSnippetSettings.GetInstance();
        }
    }

    private bool TryExpandSnippet(IVsTextView textView)
    {
        return base.Host.SnippetExpander.TryExpand(textView);
    }

    private bool TryInsertSnippet(IVsTextView textView)
    {
        return base.Host.SnippetExpander.TryInsert(textView);
    }

    /// <summary>
    /// The pattern has no Multiline option, so ^ and $ anchor to the whole string. It strips every
    /// carriage return and empties the text only when the text is all whitespace ending in a line
    /// feed.
    /// </summary>
    private string FormatSelection(string sqlText, string strSelectedText)
    {
        //Remove empty lines and carriage returns from the selected text
        strSelectedText = Regex.Replace(strSelectedText, @"^\s*$\n|\r", string.Empty);

        // The line breaks and both TAB placeholder forms become the plain placeholder, which is
        // then replaced everywhere by a newline plus the selection. Example: "SELECT\r\nFROM" with
        // selection "x" becomes "SELECT\r\nxFROM".
        sqlText = sqlText.Replace(Environment.NewLine, SqlSnippetFunctions.FormattedSelectionPlaceholder);
        sqlText = sqlText.Replace(SqlSnippetFunctions.FormattedSelectionPlaceholder_TAB2, SqlSnippetFunctions.FormattedSelectionPlaceholder);
        sqlText = sqlText.Replace(SqlSnippetFunctions.FormattedSelectionPlaceholder_TAB1, SqlSnippetFunctions.FormattedSelectionPlaceholder);
        sqlText = sqlText.Replace(SqlSnippetFunctions.FormattedSelectionPlaceholder, Environment.NewLine + strSelectedText);
        return sqlText;
    }

    /// <summary>
    /// Always returns true. The dispose runs in the finally block, so the dialog is released even
    /// when a reload throws.
    /// </summary>
    private bool OpenSqlSnippetsDialog()
    {
        var dialog = new SnippetDialog(base.Host, dlgCreator);
        try
        {
            if (dialog.ShowDialog() != DialogResult.Cancel)
            {
                // XDocument.Parse throws on an empty string, so the XML is built from the lists
                // first, giving LoadSnippeSettings something to parse.
                if (SqlSnippetSettings.GetInstance().SqlSnippets == "")
                    SaveSnippetSettings();
                //Reload our snippets once the form is closed
                LoadSnippeSettings();
            }
        }
        finally
        {
            dialog.Dispose();
        }
        return true;
    }

    private bool FormatTextEditorSelection()
    {
        var sqlDoc = ServiceLocator.GetWindowTextDocument(base.Host.Dte.ActiveWindow);
        // Whitespace-only selections count as empty, so nothing opens.
        if (sqlDoc == null || string.IsNullOrWhiteSpace(sqlDoc.Selection.Text))
            return false; //When no text is selected, do nothing

        var dialog = new SnippetDialog(base.Host, dlgCreator);
        try
        {
            //Multi-sql insertions are not allowed all at once
            if (!dialog.SingleSqlLine(sqlDoc.Selection.Text))
            {
                MessageBox.Show("You cannot insert multiple sql lines into a snippet", "Multi-line Sql Highlighted", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

            if (dialog.ShowDialog() != DialogResult.Cancel)
                LoadSnippeSettings();

            return true;
        }
        finally
        {
            dialog.Dispose();
        }
    }

    private bool ExtractSnippetFromTextEditorSelection()
    {
        var sqlDoc = ServiceLocator.GetWindowTextDocument(base.Host.Dte.ActiveWindow);
        if (sqlDoc == null) return false;
        var selectedText = sqlDoc.Selection.Text;
        // With no selection, the whole document is used. GetLines excludes its end line, hence the
        // + 1.
        if (selectedText == string.Empty)
        {
            var editPoint = sqlDoc.StartPoint.CreateEditPoint();
            var endingEditPoint = sqlDoc.EndPoint.CreateEditPoint();
            selectedText = editPoint.GetLines(editPoint.Line, endingEditPoint.Line + 1);
        }

        if (selectedText == string.Empty)
            return false;

        var editor = new SnippetDialog(base.Host, dlgCreator);
        try
        {
            // Prefills the dialog's "SqlSnippet" text box with the captured SQL.
            editor.AddTextBoxTextValue("SqlSnippet", selectedText);

            if (editor.ShowDialog() != DialogResult.Cancel)
                LoadSnippeSettings();

            return true;
        }
        finally
        {
            editor.Dispose();
        }
    }

    /// <summary>
    /// Returns early only when XML exists and its root has a SettingName attribute. Non-empty XML
    /// without that attribute is overwritten from the lists.
    /// </summary>
    public void SaveSnippetSettings()
    {
        if (SqlSnippetSettings.GetInstance().SqlSnippets != "" &&
            XDocument.Parse(SqlSnippetSettings.GetInstance().SqlSnippets).Root.Attribute("SettingName") != null)
            return;

        //We create a string of xml data to save
        var cmdStringBuilder = new StringBuilder();
        cmdStringBuilder.Append("<SqlSnippets SettingName=\"SqlSnippets_05\" Version=\"");
        // The Version attribute is the current UTC tick count.
        cmdStringBuilder.Append(DateTime.UtcNow.Ticks).Append("\">");

        var intCount = SqlSnippetSettings.GetInstance().SqlSnippetShortCut.Count;
        for (int i = 0; i < intCount; i++)
        {
            var strShortCut = SqlSnippetSettings.GetInstance().SqlSnippetShortCut[i];
            var strSnippetText = "";
            // When the text or flag list is shorter than the shortcut list, the text defaults to
            // "" and the flag to true. A flag that fails TryParse becomes false.
            if (SqlSnippetSettings.GetInstance().SqlSnippetText.Count > i)
                strSnippetText = SqlSnippetSettings.GetInstance().SqlSnippetText[i];
            var blnIgnorePromptDialog = true;
            if (SqlSnippetSettings.GetInstance().SqlSnippetIgnoreCase.Count > i)
                bool.TryParse(SqlSnippetSettings.GetInstance().SqlSnippetIgnoreCase[i], out blnIgnorePromptDialog);

            var snippetDetails = new SnippetEntry(strShortCut, strSnippetText, blnIgnorePromptDialog);
            cmdStringBuilder.Append(snippetDetails.ToXmlString());
        }
        cmdStringBuilder.Append("</SqlSnippets>");

        SqlSnippetSettings.GetInstance().SqlSnippets = cmdStringBuilder.ToString();
        // The lists are emptied after conversion so the snippets live only in the XML string.
        SqlSnippetSettings.GetInstance().SqlSnippetShortCut.Clear();
        SqlSnippetSettings.GetInstance().SqlSnippetIgnoreCase.Clear();
        SqlSnippetSettings.GetInstance().SqlSnippetText.Clear();
        SqlSnippetSettings.GetInstance().Save();
    }

    public override void ReadXml(XmlDocument document)
    {
        // Blanking the XML stops SaveSnippetSettings from returning early, so it rebuilds the XML
        // from whatever base.ReadXml leaves in the lists.
        SqlSnippetSettings.GetInstance().SqlSnippets = "";
        base.ReadXml(document);
        SaveSnippetSettings();
    }

    public override void WriteXml(XmlTextWriter writer)
    {
        // Cleared first so the lists hold exactly the XML's snippets for the base export.
        SqlSnippetSettings.GetInstance().SqlSnippetShortCut.Clear();
        SqlSnippetSettings.GetInstance().SqlSnippetIgnoreCase.Clear();
        SqlSnippetSettings.GetInstance().SqlSnippetText.Clear();

        var docSettings = XDocument.Parse(SqlSnippetSettings.GetInstance().SqlSnippets);
        foreach (var node in docSettings.Root.Elements("SqlSnippet"))
        {
            var strShortCut = node.Element("ShortCut").Value;
            var strSnippetText = node.Element("SnippetText").Value;
            // Only shortcut, text and flag go into the lists, so SortDate and LastModification are
            // not written by the base export.
            var blnIgnorePromptDialog = bool.Parse(node.Element("IgnorePromptDialog").Value);

            SqlSnippetSettings.GetInstance().SqlSnippetShortCut.Add(strShortCut);
            SqlSnippetSettings.GetInstance().SqlSnippetText.Add(strSnippetText);
            SqlSnippetSettings.GetInstance().SqlSnippetIgnoreCase.Add(blnIgnorePromptDialog.ToString());
        }
        base.WriteXml(writer);

        // Emptied again after export, restoring the state where only the XML string holds
        // snippets.
        SqlSnippetSettings.GetInstance().SqlSnippetShortCut.Clear();
        SqlSnippetSettings.GetInstance().SqlSnippetIgnoreCase.Clear();
        SqlSnippetSettings.GetInstance().SqlSnippetText.Clear();
    }
}
