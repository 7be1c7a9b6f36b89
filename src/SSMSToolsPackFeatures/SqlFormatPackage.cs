/*
 * Re-cases T-SQL keywords in the active editor, either in the current selection or in the whole
 * document when nothing is selected, and adds the editor commands that trigger it. FormatDocument
 * runs the steps in a fixed order: FindSkippedRanges records comment-marker and GO-line ranges,
 * BuildKeywordTable and BuildDatabaseObjectList prepare lookups, and FormatText walks the text
 * once and edits a char array in place. The two sorted range lists are shared state, and the Skip
 * helpers consume them front to back as the walk moves forward. Each run rebuilds them, so each
 * format call starts from a fresh scan.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;
using PostSharp.Patterns.Diagnostics;
using SSMSToolsPackFeatures.TextFormat;

[ComVisible(false)]
public partial class SqlFormatPackage : PackageBase
{
    /// <summary>
    /// Start offset of each GO-line match, mapped to its length. SkipBatchSeparator removes entries
    /// from the front, so only one FormatText pass can use a given set.
    /// </summary>
    private SortedList<int, int> batchSeparatorRanges;
    
    /// <summary>
    /// Passed to Catalog.TryConnect by UpdateConnection.
    /// </summary>
    private Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo connectionInfo;
    
    /// <summary>
    /// Cleared by UpdateConnection and not read anywhere in this class.
    /// </summary>
    private bool isConnected;
    
    /// <summary>
    /// Uppercased active keywords grouped by their uppercased first character, so FormatKeyword
    /// searches one short list instead of the whole keyword set.
    /// </summary>
    private Dictionary<char, List<string>> keywordsByFirstChar;
    
    /// <summary>
    /// Start offset of each comment-marker or GO match, mapped to its length; runs of adjacent
    /// comment markers are merged into a single entry.
    /// </summary>
    private SortedList<int, int> skippedRanges;
    
    /// <summary>
    /// Returns the shared TextFormatSettings instance, the same object every method here reads its
    /// options from.
    /// </summary>
    [Log]
    public override ApplicationSettingsBase Settings
    {
        get
        {
            return global::SSMSToolsPackFeatures.TextFormat.TextFormatSettings.GetInstance();
        }
    }
    
    /// <summary>
    /// Returns false without editing when formatting is disabled, when both keyword and object
    /// formatting are off, or when no text document is active; otherwise it replaces the text and
    /// returns true.
    /// </summary>
    [Log]
    private bool FormatDocument()
    {
        if ((!global::SSMSToolsPackFeatures.TextFormat.TextFormatSettings.GetInstance().Enabled) || 
                    ((!global::SSMSToolsPackFeatures.TextFormat.TextFormatSettings.GetInstance().FormatDatabaseObjects) && 
                        (!global::SSMSToolsPackFeatures.TextFormat.TextFormatSettings.GetInstance().FormatKeywords)) || 
                    (base.Owner.Dte.ActiveDocument == null))
        {
            return false;
        }
        EnvDTE.TextDocument activeWindowTextDocument = ServiceLocator.GetWindowTextDocument(base.Owner.Dte.ActiveWindow);
        if ((activeWindowTextDocument == null))
        {
            return false;
        }
        // With no selection the whole document is reformatted, from StartPoint to EndPoint;
        // otherwise only the anchor-to-active span is reformatted.
        bool SelectionEmpty = (activeWindowTextDocument.Selection.Text.Length == 0);
        string CurrentText = "";
        EditPoint P1 = null;
        EditPoint P2 = null;
        int Active = 0;
        if (SelectionEmpty)
        {
            P1 = activeWindowTextDocument.StartPoint.CreateEditPoint();
            P2 = activeWindowTextDocument.EndPoint.CreateEditPoint();
            CurrentText = P1.GetText(P2);
        }
        else
        {
            P1 = activeWindowTextDocument.Selection.AnchorPoint.CreateEditPoint();
            P2 = activeWindowTextDocument.Selection.ActivePoint.CreateEditPoint();
            CurrentText = activeWindowTextDocument.Selection.Text;
        }
        // The caret offset is read before the replace, so the cursor can be put back afterwards.
        Active = activeWindowTextDocument.Selection.ActivePoint.AbsoluteCharOffset;
        // Ranges must be found on this exact text, because FormatText indexes its char array with
        // the same offsets.
        this.FindSkippedRanges(CurrentText);
        if (global::SSMSToolsPackFeatures.TextFormat.TextFormatSettings.GetInstance().FormatKeywords)
        {
            this.BuildKeywordTable();
        }
        if (global::SSMSToolsPackFeatures.TextFormat.TextFormatSettings.GetInstance().FormatDatabaseObjects)
        {
            this.BuildDatabaseObjectList();
        }
        CurrentText = this.FormatText(CurrentText);
        // Any open undo context is closed first, so the replace becomes one separate undoable
        // step.
        if (base.Owner.Dte.UndoContext.IsOpen)
        {
            base.Owner.Dte.UndoContext.Close();
        }
        base.Owner.Dte.UndoContext.Open("View text as text window", false);
        P1.ReplaceText(P2, CurrentText, 23);
        if (SelectionEmpty)
        {
            // If the text got shorter and the old caret offset now lies past the end, the caret
            // goes to the document end instead of an invalid offset.
            if ((Active > P2.AbsoluteCharOffset))
            {
                activeWindowTextDocument.Selection.EndOfDocument(false);
            }
            else
            {
                activeWindowTextDocument.Selection.MoveToAbsoluteOffset(Active, false);
            }
        }
        if (base.Owner.Dte.UndoContext.IsOpen)
        {
            base.Owner.Dte.UndoContext.Close();
        }
        return true;
    }
    
    /// <summary>
    /// Scans characters and collects word runs; when a non-word character ends a run, the run
    /// ending just before that character is offered for re-casing. Length never changes, because
    /// only the case of letters inside chars is altered.
    /// </summary>
    [Log]
    private string FormatText(string text)
    {
        // The trailing space makes a word at the very end get flushed by a delimiter; the return
        // statement drops it again.
        global::System.Char[] chars = (text + " ").ToCharArray();
        global::System.Int32 length = chars.Length;
        global::System.Text.StringBuilder word = new StringBuilder(50);
        global::System.Boolean inComment = false;
        global::System.Boolean formatKeywords = global::SSMSToolsPackFeatures.TextFormat.TextFormatSettings.GetInstance().FormatKeywords;
        global::System.Int32 position = 0;
        global::System.Boolean formatDatabaseObjects = global::SSMSToolsPackFeatures.TextFormat.TextFormatSettings.GetInstance().FormatDatabaseObjects;
        for (; (position < length); position += 1)
        {
            // A GO range is jumped first; only if none applied are '-', newline and comment ranges
            // considered.
            global::System.Int32 next = this.SkipBatchSeparator(position);
            if ((next >= length))
            {
                break;
            }
            if ((next == position))
            {
                // A '-' moves the scan one extra character and sets inComment until the next line
                // feed; while inComment is set, skippedRanges is not consulted.
                if ((chars[next] == '-'))
                {
                    next += 1;
                    inComment = true;
                }
                else if ((chars[next] == 10))
                {
                    inComment = false;
                }
                else if (! inComment)
                {
                    next = this.SkipCommentOrSeparator(position);
                    if ((next >= length))
                    {
                        break;
                    }
                }
            }
            position = next;
            global::System.Char current = chars[position];
            // Commas, '#' and '.' count as word characters, so "a.b" or "x," is tested as one word
            // and will not match a plain keyword.
            if (((global::System.Char.IsLetterOrDigit(current) || (current == '_')) || 
                        ((current == ',') || 
                            ((current == '#') || (current == '.')))))
            {
                word.Append(current);
                if ((word.Length == 4))
                {
                    if ((word.ToString() == "GO\t"))
                    {
                        word.Length = 0;
                    }
                }
            }
            else if ((word.Length > 0))
            {
                // Database-object formatting gets the word first; keyword casing is tried only if
                // that returned false.
                global::System.Boolean formatted = false;
                if (formatDatabaseObjects)
                {
                    formatted = this.FormatDatabaseObject(chars, word.ToString(), position);
                }
                if (formatKeywords)
                {
                    if (! formatted)
                    {
                        formatted = this.FormatKeyword(chars, word.ToString(), position);
                    }
                }
                word.Length = 0;
            }
        }
        // The length minus one strips the sentinel space added at the start.
        return new global::System.String(chars, 0, chars.Length - 1);
    }
    
    /// <summary>
    /// Only when a main bar exists, adds a "List" popup at its end holding a button that opens the
    /// options dialog.
    /// </summary>
    [Log]
    private void AddFormatMenuCommand()
    {
        if ((base.Owner.Controller.MainBar != null))
        {
            CommandBar commandBar = base.Owner.Controller.Builder.AddPopupAtEnd(base.Owner.Controller.MainBar, "List").CommandBar;
            CommandControl control = base.Owner.Controller.Builder.CreateCommand(global::EnvDTE80.vsCommandControlType.vsCommandControlTypeButton, "FormatMenu", "Format T-SQL", "TSQL Format", 28, "");
            control.AddButton(commandBar);
            control.SetClickHandler(new CommandControl.ClickHandler(this.ShowOptions));
        }
    }
    
    /// <summary>
    /// Registers the format command with a shortcut made of the key-binding prefix plus the
    /// configured key, wires it to FormatDocument and places it after the edit bar's existing
    /// controls.
    /// </summary>
    [Log]
    private void AddFormatKeywordsCommand()
    {
        CommandControl control = base.Owner.Controller.Builder.CreateCommandWithStyle(global::EnvDTE80.vsCommandControlType.vsCommandControlTypeButton, "FormatKeywordsCommandID", "Format Keywords", "Format Keywords", 0, string.Concat(base.Owner.CommandEvents.KeyBindingShortCutPrefix, global::SSMSToolsPackFeatures.TextFormat.TextFormatSettings.GetInstance().FormatKeywordsShortCut), global::EnvDTE80.vsCommandStyle.vsCommandStyleText);
        control.SetClickHandler(new CommandControl.ClickHandler(this.FormatDocument));
        control.AddButtonAt(base.Owner.Controller.EditBar, (base.Owner.Controller.EditBar.Controls.Count + 1), true);
    }
    
    /// <summary>
    /// Shows the options form modally and disposes it on close; always returns true.
    /// </summary>
    [Log]
    private bool ShowOptions()
    {
        using (OptionsForm3 optionsForm = new OptionsForm3())
        {
            optionsForm.ShowDialog();
        }
        return true;
    }
    
    /// <summary>
    /// Rebuilds both range lists from scratch, so leftovers from an earlier, partly consumed run
    /// are dropped.
    /// </summary>
    [Log]
    private void FindSkippedRanges(string text)
    {
        skippedRanges.Clear();
        batchSeparatorRanges.Clear();
        // Multiline and IgnoreCase let ^ match at every line start and accept "go" in any case;
        // the leading \s* can also take in preceding blank lines. For a comment, only the "--" is
        // matched, not the rest of the line.
        global::System.Text.RegularExpressions.MatchCollection matches = new global::System.Text.RegularExpressions.Regex("^\\s*((?<InComment>--)|(?:[\t ]*GO))", global::System.Text.RegularExpressions.RegexOptions.IgnoreCase | global::System.Text.RegularExpressions.RegexOptions.Multiline).Matches(text);
        global::System.Int32 previousIndex = 0;
        global::System.Int32 lastEnd = -1;
        foreach (global::System.Text.RegularExpressions.Match match in matches)
        {
            // A GO match always starts a new entry and also goes into batchSeparatorRanges; a
            // comment match starts a new entry only if it does not begin exactly where the last
            // entry ended.
            if (((!match.Groups["InComment"].Success) || (lastEnd != match.Index)))
            {
                skippedRanges.Add(match.Index, match.Length);
                lastEnd = (match.Index + match.Length);
                if ((!match.Groups["InComment"].Success))
                {
                    batchSeparatorRanges.Add(match.Index, match.Length);
                }
            }
            else
            {
                // Example: an entry at 10 with length 3 ends at 13; a comment match at 13 with
                // length 3 turns it into 10 with length 6, and previousIndex stays 10.
                skippedRanges[previousIndex] = skippedRanges[previousIndex] + match.Length;
                continue;
            }
            previousIndex = match.Index;
        }
    }
    
    [Log]
    private void OnKeywordTyped(string keyword, EnvDTE.TextSelection selection, bool flag, ref bool handled)
    {
    }
    
    /// <summary>
    /// Acts only in SQLSERVER-language documents and only for FROM, WHERE, GROUP BY or ORDER BY. It
    /// re-cases the word just left of the caret if that word is an active keyword.
    /// </summary>
    [Log]
    private void FormatPrecedingKeyword(string keyword, EnvDTE.TextSelection selection, bool flag)
    {
        if ((base.Owner.Dte.ActiveWindow.Document == null))
        {
            return;
        }
        EnvDTE.TextDocument document = ServiceLocator.GetWindowTextDocument(base.Owner.Dte.ActiveWindow);
        if (((document == null) || (document.Language.ToUpper() != "SQLSERVER")))
        {
            return;
        }
        if (((keyword != "FROM") && 
                    ((keyword != "WHERE") && 
                        ((keyword != "GROUP BY") && 
                            (keyword != "ORDER BY")))))
        {
            return;
        }
        // The copy keeps the caret position; moving the other point one word left lets GetText
        // return the preceding word.
        EnvDTE.EditPoint largerEditPoint = selection.ActivePoint.CreateEditPoint();
        EnvDTE.EditPoint originalEditPoint = largerEditPoint.CreateEditPoint();
        largerEditPoint.WordLeft(1);
        string word = largerEditPoint.GetText(originalEditPoint).Trim().ToUpper();
        if (TextFormatSettings.GetInstance().ActiveKeyWords.Contains(word))
        {
            // The word is deleted and reinserted in uppercase or lowercase according to
            // SetToUpper.
            largerEditPoint.Delete(word.Length);
            if (! TextFormatSettings.GetInstance().SetToUpper)
            {
                largerEditPoint.Insert(word.ToLower());
            }
            else
            {
                largerEditPoint.Insert(word);
            }
        }
    }
    
    [Log]
    public override void Initialize()
    {
    }
    
    /// <summary>
    /// Calls TryConnect with the stored connection info, then clears isConnected and returns true
    /// whatever the attempt did.
    /// </summary>
    [Log]
    private bool UpdateConnection(ExportProgress progress)
    {
        base.Owner.Catalog.TryConnect(this.connectionInfo, progress);
        this.isConnected = false;
        return true;
    }
    
    [Log]
    private void BuildDatabaseObjectList()
    {
    }
    
    /// <summary>
    /// Once position reaches the start of the earliest GO range, it returns that range's last index
    /// and removes the range, so the loop's increment resumes right after it. Earlier positions are
    /// returned unchanged.
    /// </summary>
    [Log]
    private global::System.Int32 SkipBatchSeparator(global::System.Int32 position)
    {
        if ((batchSeparatorRanges.Count > 0))
        {
            global::System.Int32 rangeStart = batchSeparatorRanges.Keys[0];
            if ((position >= rangeStart))
            {
                // Example: a range at 20 with length 4 returns 23, and the next iteration reads
                // index 24.
                position = rangeStart + batchSeparatorRanges[rangeStart] - 1;
                batchSeparatorRanges.RemoveAt(0);
            }
        }
        return position;
    }
    
    /// <summary>
    /// Allocates a new table on every call, so keywords removed from the settings do not linger.
    /// </summary>
    [Log]
    private void BuildKeywordTable()
    {
        this.keywordsByFirstChar = new Dictionary<char, List<string>>(SSMSToolsPackFeatures.TextFormat.TextFormatSettings.GetInstance().ActiveKeyWords.Count);
        foreach (string text in global::SSMSToolsPackFeatures.TextFormat.TextFormatSettings.GetInstance().ActiveKeyWords)
        {
            // An empty keyword string would throw here, because text[0] needs at least one
            // character.
            global::System.Char key = char.ToUpper(text[0]);
            if (!keywordsByFirstChar.ContainsKey(key))
            {
                keywordsByFirstChar.Add(key, new global::System.Collections.Generic.List<global::System.String>());
            }
            keywordsByFirstChar[key].Add(text.ToUpper());
        }
        // Char codes 60 through 90, plus '_', always get a key, even when their keyword list stays
        // empty.
        for (global::System.Int32 i = 60; i <= 90; i += 1)
        {
            global::System.Char key = ((global::System.Char)(i));
            if (!keywordsByFirstChar.ContainsKey(key))
            {
                keywordsByFirstChar.Add(key, new global::System.Collections.Generic.List<global::System.String>());
            }
        }
        if (!keywordsByFirstChar.ContainsKey('_'))
        {
            keywordsByFirstChar.Add('_', new global::System.Collections.Generic.List<global::System.String>());
        }
    }
    
    /// <summary>
    /// Works the same way as SkipBatchSeparator but on skippedRanges, jumping to the last index of
    /// the earliest comment or GO range once it is reached.
    /// </summary>
    [Log]
    private global::System.Int32 SkipCommentOrSeparator(global::System.Int32 position)
    {
        if ((skippedRanges.Count > 0))
        {
            global::System.Int32 rangeStart = skippedRanges.Keys[0];
            if ((position >= rangeStart))
            {
                position = rangeStart + skippedRanges[rangeStart] - 1;
                skippedRanges.RemoveAt(0);
            }
        }
        return position;
    }
    
    /// <summary>
    /// end is the index of the delimiter after the word, so the word fills end-word.Length up to
    /// end-1. Lookup is exact against uppercased entries, so a first character with no key returns
    /// false.
    /// </summary>
    [Log]
    private global::System.Boolean FormatKeyword(global::System.Char[] chars, string word, global::System.Int32 end)
    {
        word = word.ToUpper();
        global::System.Char firstChar = word[0];
        if ((keywordsByFirstChar.ContainsKey(firstChar) && keywordsByFirstChar[firstChar].Contains(word)))
        {
            // Example: "select" ended by a space at index 6 rewrites indices 0 to 5 to "SELECT"
            // when SetToUpper is on.
            for (global::System.Int32 index = end - word.Length; (index < end); index += 1)
            {
                if (SSMSToolsPackFeatures.TextFormat.TextFormatSettings.GetInstance().SetToUpper)
                {
                    chars[index] = char.ToUpper(chars[index]);
                }
                else
                {
                    chars[index] = char.ToLower(chars[index]);
                }
            }
            return true;
        }
        return false;
    }
}
