/*
 * Manages SQL snippets kept as one XML string in a shared settings singleton, alongside three
 * parallel string lists of shortcuts, texts and ignore-case flags used for import and export.
 * SaveSnippets builds the XML from those lists once, marks its root with a key attribute and
 * clears them. ExportSettings refills the lists from the XML only while the base export runs.
 * LoadSqlSnippetsFromSettings parses the XML into a dictionary keyed by uppercased shortcut, and
 * each dialog action reloads it unless cancelled. The XML string must be non-empty before any
 * parse, which is why ImportSettings and the settings dialog run SaveSnippets when it is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using EnvDTE;
using Microsoft.VisualStudio.TextManager.Interop;
using SSMSToolsPackFeatures.SqlSnippet;
using System.Configuration;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using PostSharp.Patterns.Diagnostics;
using System.Text.RegularExpressions;

[ComVisible(false)]
public class SqlSnippetOptionsPage : SqlSnippet
{
    /// <summary>
    /// Name of the root attribute that marks the XML as already built; SaveSnippets writes it with
    /// the current UTC ticks.
    /// </summary>
    private static readonly string SqlSnippetKey = StringTable.fh(13217);

    /// <summary>
    /// Keyed by the uppercased shortcut, so shortcuts differing only in case collide here; rebuilt
    /// from scratch on each load.
    /// </summary>
    private Dictionary<string, DocumentInfo> SqlSnippetShortDic;
    private ReplacementSettings replacementSettings;

    [Log]
    static SqlSnippetOptionsPage()
    {
        SqlSnippetSettings.Instance().Context[StringTable.fh(12564)] = StringTable.fh(12574);
    }

    [Log]
    private void LoadSqlSnippetsFromSettings()
    {
        // Replaced rather than merged, so snippets removed from the XML disappear. XDocument.Parse
        // throws on an empty string, so the XML must exist first.
        SqlSnippetShortDic = new Dictionary<string, DocumentInfo>();
        var d = XDocument.Parse(SqlSnippetSettings.Instance().SqlSnippets);
        var i = 0;
        foreach (var r in d.Root.Elements("SqlSnippet"))
        {
            var shortCut = r.Element("ShortCut").Value;
            var text = r.Element("Text").Value;

            // An empty body is stored as a single line break, so a snippet never expands to
            // nothing.
            if (text == "") text = Environment.NewLine;

            // bool.Parse accepts only "true" or "false" in any case; any other value throws and
            // aborts the whole load.
            var ignoreCase = bool.Parse(r.Element("IgnoreCase").Value);

            var author = r.Element("Author").Value;
            var ModifyDate = r.Element("ModifyDate");
            var td = (DateTime?) null;
            // ModifyDate is optional and holds raw DateTime ticks; a missing or non-numeric value
            // leaves the date null instead of failing.
            if(!(ModifyDate == null))
            {
                var n = 0L;
                if (long.TryParse(ModifyDate.Value, out n)) td = new DateTime(n);
            }
            var s = shortCut.ToUpper();

            // A later shortcut that collides once uppercased is kept under a key suffixed with its
            // position. For example, "sel" at index 0 and "SEL" at index 3 give the keys "SEL" and
            // "SEL_3".
            if (SqlSnippetShortDic.ContainsKey(s))
            {
                SqlSnippetShortDic.Add(s + "_" + i.ToString(), new DocumentInfo(shortCut, text, ignoreCase, author, td));
            }
            else
            {
                SqlSnippetShortDic.Add(s, new DocumentInfo(shortCut, text, ignoreCase, author, td));
            }

            i += 1;
        }
    }

    [Log]
    private void UpdateSqlSnippetModifyDate(DocumentInfo qs)
    {
        // Nothing is written when there is no snippet or no date.
        if (qs == null || !qs.GetExpiry().HasValue) return;

        var d = XDocument.Parse(SqlSnippetSettings.Instance().SqlSnippets);
        // Matches the first element whose ShortCut equals the name exactly, case included, unlike
        // the uppercased dictionary keys.
        var r = d.Root.Elements("SqlSnippet").Where(w => w.Element("ShortCut").Value == qs.GetName()).FirstOrDefault();
        
        if (r != null)
        {
            // Entries may lack the element, so it is added. It is stored as ticks, matching how
            // LoadSqlSnippetsFromSettings reads it.
            if (r.Element("ModifyDate") == null)
            {
                r.Add(new XElement("ModifyDate", qs.GetExpiry().Value.Ticks.ToString()));
            }
            else
            {
                r.Element("ModifyDate").Value = qs.GetExpiry().Value.Ticks.ToString();
            }

            // The whole document is serialized back and saved at once, so the change persists
            // immediately.
            SqlSnippetSettings.Instance().SqlSnippets = d.ToString();
            SqlSnippetSettings.Instance().Save();
        }
    }

    [Log]
    public override ApplicationSettingsBase Settings { get { return SqlSnippetSettings.Instance(); } }

    [Log]
    private bool SqlSnippetManager(IVsTextView pTextView)
    {
        return base.Package.profileManager.ShowSqlSnippetManager(pTextView);
    }

    [Log]
    private bool SqlSnippetSaveToXml(IVsTextView pTextView)
    {
        return base.Package.profileManager.SaveSqlSnippetToXMLFile(pTextView);
    }

    [Log]
    private string DoSnippetReplacement(string snippetPattern, string snippetText)
    {
        // Turns both "\n" and "\r\n" in the snippet text into the platform line break before it is
        // spliced into the pattern; a lone "\r" is left as is.
        snippetText = System.Text.RegularExpressions.Regex.Replace(snippetText, @"\r?\n", Environment.NewLine);
        // Order matters here. Every line break and the tab and carriage-return entities are first
        // collapsed to "&#10;". Each "&#10;" is then expanded to a new line followed by the
        // snippet text. For example, "a&#9;b" with text "x" becomes "a", a new line, then "xb".
        snippetPattern = snippetPattern.Replace(Environment.NewLine, "&#10;");
        snippetPattern = snippetPattern.Replace("&#9;", "&#10;");
        snippetPattern = snippetPattern.Replace("&#13;", "&#10;");
        snippetPattern = snippetPattern.Replace("&#10;", Environment.NewLine + snippetText);

        return snippetPattern;
    }

    [Log]
    private bool SqlSnippetManagerSettings()
    {
        var m = new SnippetDialog(base.Package, replacementSettings);
        try
        {
          // Any result other than Cancel counts as a possible change.
          if (m.ShowDialog() != DialogResult.Cancel)
            {
                // If the XML is still empty after the dialog, it is first built from the lists,
                // because the reload cannot parse an empty string.
                if (SqlSnippetSettings.Instance().SqlSnippets == "")
                    SaveSnippets();

                LoadSqlSnippetsFromSettings();
            }
        }
        finally
        {
            // Disposal sits in finally so the dialog is released even when saving or reloading
            // throws.
            if (m != null)
                ((IDisposable)m).Dispose();
        }
        return true;
    }

    [Log]
    private bool CreateSqlSnippetFromSelection()
    {
        var activeWindowTextDocument = base.Package.applicationObject.ActiveWindow.GetActiveWindowTextDocument();

        // Whitespace-only or empty selections return false before any dialog is created.
        if (activeWindowTextDocument == null || String.IsNullOrWhiteSpace(activeWindowTextDocument.Selection.Text)) return false;

        using (var qsm = new SnippetDialog(base.Package, replacementSettings))
        {
            // A false result from UsedShortCut for the selected text shows the warning and ends
            // without opening the dialog.
            if (!qsm.UsedShortCut(activeWindowTextDocument.Selection.Text))
            {
                MessageBox.Show(@"A snippet with this content already exists.", @"Snippet exists", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (qsm.ShowDialog() != DialogResult.Cancel)
            {
                LoadSqlSnippetsFromSettings();
            }
        }

        return true;
    }

    [Log]
    private bool CreateSqlSnippetFromSelectionOrCurrentLine()
    {
        EditPoint ep2 = null;

        var activeWindowTextDocument = base.Package.applicationObject.ActiveWindow.GetActiveWindowTextDocument();

        if (activeWindowTextDocument == null) return false;

        var st = String.Empty;

        // With no selection, the text runs from the start point's line through the end point's
        // line; GetLines excludes its end line, hence the plus one.
        if (activeWindowTextDocument.Selection.Text == String.Empty)
        {
            var se = activeWindowTextDocument.StartPoint.CreateEditPoint();
            ep2 = activeWindowTextDocument.EndPoint.CreateEditPoint();
            st = se.GetLines(se.Line, ep2.Line + 1);
        }
        else
            st = activeWindowTextDocument.Selection.Text;

        // An empty document also yields an empty string and returns false here.
        if (st == String.Empty) return false;

        using (var qsm = new SnippetDialog(base.Package, replacementSettings))
        {
            // Prefills the dialog with a fixed name from the string table and the captured text.
            qsm.SetSnippet(StringTable.fh(13234), st);
            if (qsm.ShowDialog() != DialogResult.Cancel)
            {
                LoadSqlSnippetsFromSettings();
            }
        }

        return true;
    }

    [Log]
    public void SaveSnippets()
    {
        // Returns early only when the XML exists and its root carries the key attribute; XML
        // without it is overwritten from the lists.
        if (SqlSnippetSettings.Instance().SqlSnippets != "")
            if (XDocument.Parse(SqlSnippetSettings.Instance().SqlSnippets).Root.Attribute(SqlSnippetKey) != null)
                return;

        var r = new StringBuilder();
        r.Append($"<SqlSnippets {SqlSnippetKey}=\"{DateTime.UtcNow.Ticks}\">");

        var count = SqlSnippetSettings.Instance().SqlSnippetShortCut.Count;
        // The shortcut list sets the count. Shorter text or flag lists fall back to an empty text
        // and ignore-case true, but an unparsable flag becomes false because bool.TryParse sets
        // its output to false on failure.
        for (var i = 0; i < count; i++)
        {
            var s = SqlSnippetSettings.Instance().SqlSnippetShortCut[i];
            var text = "";
            if (SqlSnippetSettings.Instance().SqlSnippetText.Count > i)
                text = SqlSnippetSettings.Instance().SqlSnippetText[i];

            var iC = true;
            if (SqlSnippetSettings.Instance().SqlSnippetIgnoreCase.Count > i)
                bool.TryParse(SqlSnippetSettings.Instance().SqlSnippetIgnoreCase[i], out iC);

            var q = new DocumentInfo(s, text, iC);
            r.Append(q.ToXmlString());
        }

        r.Append("</SqlSnippets>");

        SqlSnippetSettings.Instance().SqlSnippets = r.ToString();

        // The lists are cleared once their contents live in the XML, then everything is saved
        // together.
        SqlSnippetSettings.Instance().SqlSnippetShortCut.Clear();
        SqlSnippetSettings.Instance().SqlSnippetIgnoreCase.Clear();
        SqlSnippetSettings.Instance().SqlSnippetText.Clear();
        SqlSnippetSettings.Instance().Save();
    }

    [Log]
    public override void ImportSettings(XmlDocument f)
    {
        // Emptying the XML gets past the early return in SaveSnippets, so it rebuilds from the
        // lists as they stand after the base import.
        SqlSnippetSettings.Instance().SqlSnippets = "";
        base.ImportSettings(f);

        SaveSnippets();
    }

    [Log]
    public override void ExportSettings(XmlTextWriter r)
    {
        // The lists are refilled from the XML so the base export writes the current snippets;
        // Author and ModifyDate are not carried over.
        SqlSnippetSettings.Instance().SqlSnippetShortCut.Clear();
        SqlSnippetSettings.Instance().SqlSnippetIgnoreCase.Clear();
        SqlSnippetSettings.Instance().SqlSnippetText.Clear();

        foreach (var v in XDocument.Parse(SqlSnippetSettings.Instance().SqlSnippets).Root.Elements("SqlSnippet"))
        {
            var shortCut = v.Element("ShortCut").Value;
            var text = v.Element("Text").Value;
            // Flags are written through bool.ToString as "True" or "False", which both bool.Parse
            // and bool.TryParse accept on the way back in.
            var ignoreCase = bool.Parse(v.Element("IgnoreCase").Value);
           
            SqlSnippetSettings.Instance().SqlSnippetShortCut.Add(shortCut);
            SqlSnippetSettings.Instance().SqlSnippetText.Add(text);
            SqlSnippetSettings.Instance().SqlSnippetIgnoreCase.Add(ignoreCase.ToString());
        }
        base.ExportSettings(r);

        // Cleared again afterwards so the XML stays the only store between exports.
        SqlSnippetSettings.Instance().SqlSnippetShortCut.Clear();
        SqlSnippetSettings.Instance().SqlSnippetIgnoreCase.Clear();
        SqlSnippetSettings.Instance().SqlSnippetText.Clear();
    }
}
