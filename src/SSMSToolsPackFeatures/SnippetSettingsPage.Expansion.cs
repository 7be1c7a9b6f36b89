using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;
using EnvDTE;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.TextManager.Interop;
using SSMSToolsPackFeatures.SqlSnippet;

public partial class SnippetSettingsPage
{
    /// <summary>
    /// The connector creates the feature at its start: its commands go on the add-in's menus, and
    /// Tab in a query editor expands the snippet whose shortcut stands before the caret. The
    /// snippets are read when a shortcut is first expanded.
    /// </summary>
    public SnippetSettingsPage(AddInConnector host) : base(host)
    {
        this.dlgCreator = host.Handlers.OfType<ReplacementTextsProvider>().FirstOrDefault();
        host.SnippetExpander = new SnippetExpander(this.GetSnippets, this.key_LastWriteTimeUtc);
        this.AddSqlSnippetCommandBarButtons();
        CommandDispatcher.AddHandler(VSConstants.VSStd2KCmdID.TAB, (commandId, textView, input) => this.TryExpandSnippet(textView));
    }

    private Dictionary<string, SnippetEntry> GetSnippets()
    {
        if (this.lstSnippets == null)
        {
            // Snippets kept as the former parallel lists are converted first.
            this.SaveSnippetSettings();
            this.LoadSnippeSettings();
        }
        return this.lstSnippets;
    }
}

/// <summary>
/// Puts a snippet's text in place of its shortcut in a query editor.
/// </summary>
internal class SnippetExpander
{
    private readonly Func<Dictionary<string, SnippetEntry>> snippets;
    private readonly Action<SnippetEntry> used;

    public SnippetExpander(Func<Dictionary<string, SnippetEntry>> snippets, Action<SnippetEntry> used)
    {
        this.snippets = snippets;
        this.used = used;
    }

    /// <summary>
    /// The word before the caret is the shortcut (matched without regard to case); it is replaced
    /// by the snippet's text, whose lines take the indentation of the caret's line.
    /// </summary>
    public bool TryExpand(IVsTextView textView)
    {
        textView.GetCaretPos(out int line, out int column);
        textView.GetBuffer(out IVsTextLines buffer);
        buffer.GetLineText(line, 0, line, column, out string text);
        string shortCut = Regex.Match(text ?? "", @"\w+$").Value;
        return shortCut != "" && this.Replace(buffer, line, column - shortCut.Length, column, shortCut, text);
    }

    /// <summary>
    /// The selected text is the shortcut; it is replaced by the snippet's text.
    /// </summary>
    public bool TryInsert(IVsTextView textView)
    {
        textView.GetSelection(out int anchorLine, out int anchorColumn, out int endLine, out int endColumn);
        if (anchorLine != endLine || anchorColumn == endColumn)
            return false;
        textView.GetBuffer(out IVsTextLines buffer);
        buffer.GetLineText(anchorLine, 0, anchorLine, Math.Max(anchorColumn, endColumn), out string text);
        int start = Math.Min(anchorColumn, endColumn);
        return this.Replace(buffer, anchorLine, start, text.Length, text.Substring(start).Trim(), text);
    }

    private bool Replace(IVsTextLines buffer, int line, int start, int end, string shortCut, string lineText)
    {
        if (!SqlSnippetSettings.GetInstance().Enabled)
            return false;
        this.snippets().TryGetValue(shortCut.ToUpper(), out SnippetEntry snippet);
        if (snippet == null)
            return false;
        string indent = Regex.Match(lineText, @"^\s*").Value;
        buffer.CreateEditPoint(line, start, out object startPoint);
        buffer.CreateEditPoint(line, end, out object endPoint);
        ((EditPoint)startPoint).ReplaceText(endPoint, IndentSnippet(snippet.GetTitle(), indent), 0);
        snippet.SetExpiry(DateTime.Now);
        this.used(snippet);
        return true;
    }

    /// <summary>
    /// Puts the indentation after every line break of the snippet text; the first line gets none.
    /// </summary>
    private static string IndentSnippet(string snippetText, string indent)
    {
        return Regex.Replace(snippetText, "\r\n|\n|\r", Environment.NewLine + indent);
    }
}

/// <summary>
/// The placeholders of a snippet's text that stand for the editor's selection.
/// </summary>
public static class SqlSnippetFunctions
{
    public const string FormattedSelectionPlaceholder = "&#10;";
    public const string FormattedSelectionPlaceholder_TAB1 = "&#13;";
    public const string FormattedSelectionPlaceholder_TAB2 = "&#9;";
}

/// <summary>
/// Adds or changes one snippet: its shortcut and its text. OK writes it to the settings, in place
/// of a snippet with the same shortcut.
/// </summary>
public class SnippetDialog : Form
{
    private readonly TextBox shortCut = new TextBox { Name = "ShortCut", Dock = DockStyle.Top };
    private readonly TextBox snippetText = new TextBox { Name = "SqlSnippet", Dock = DockStyle.Fill, Multiline = true, AcceptsTab = true, ScrollBars = ScrollBars.Both };
    private readonly ReplacementTextsProvider replacementTexts;

    public SnippetDialog(AddInConnector host, ReplacementTextsProvider replacementTexts)
    {
        this.replacementTexts = replacementTexts;
        this.Text = "SQL Snippets";
        var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
        ok.Click += (sender, e) => this.SaveSnippet();
        this.Controls.Add(this.snippetText);
        this.Controls.Add(this.shortCut);
        this.Controls.Add(ok);
        this.Controls.Add(new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom });
        this.AcceptButton = ok;
    }

    /// <summary>
    /// A text of one line becomes the shortcut; a text of several lines is refused.
    /// </summary>
    public bool SingleSqlLine(string text)
    {
        if (Regex.IsMatch(text.Trim(), "[\r\n]"))
            return false;
        this.shortCut.Text = text.Trim();
        return true;
    }

    public void AddTextBoxTextValue(string textBoxName, string value)
    {
        this.Controls[textBoxName].Text = value;
    }

    private void SaveSnippet()
    {
        var settings = SqlSnippetSettings.GetInstance();
        var document = XDocument.Parse(settings.SqlSnippets == "" ? "<SqlSnippets/>" : settings.SqlSnippets);
        document.Root.Elements("SqlSnippet").Where(node => node.Element("ShortCut").Value == this.shortCut.Text).Remove();
        document.Root.Add(new XElement("SqlSnippet",
            new XElement("ShortCut", this.shortCut.Text),
            new XElement("SnippetText", this.snippetText.Text),
            new XElement("IgnorePromptDialog", true),
            new XElement("LastModification", DateTime.Now.Ticks)));
        settings.SqlSnippets = document.ToString();
        settings.Save();
    }
}
