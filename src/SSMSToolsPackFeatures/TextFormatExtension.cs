/*
 * Formats T-SQL in the active SQL editor document and adds the commands that start formatting and
 * open its options to the host menus. The format command formats the selection, or the whole
 * document when nothing is selected. It passes that text to the string overload of FormatSql,
 * writes the result back as one undo step and puts the caret back at its old line and offset. If
 * parsing fails it lists the errors instead. Token types are looked up by name into fields before
 * use, and the keyword index is rebuilt whenever the options dialog calls BuildKeywordIndex.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Microsoft.VisualStudio.CommandBars;
using SSMSToolsPackFeatures.TextFormat;

[ComVisible(false)]
public partial class TextFormatExtension : SettingsSerializer
{
    /// <summary>
    /// Maps each TSqlTokenType member name to its integer value and is filled by
    /// InitializeTokenHolders.
    /// </summary>
    private Dictionary<string, int> _tokensByName;

    /// <summary>
    /// These cached token types are resolved once by name, so later token checks are plain enum
    /// comparisons.
    /// </summary>
    private Microsoft.SqlServer.TransactSql.ScriptDom.TSqlTokenType _beginToken;
    private Microsoft.SqlServer.TransactSql.ScriptDom.TSqlTokenType _commitToken;
    private Microsoft.SqlServer.TransactSql.ScriptDom.TSqlTokenType _deleteToken;
    private Microsoft.SqlServer.TransactSql.ScriptDom.TSqlTokenType _execToken;
    private Microsoft.SqlServer.TransactSql.ScriptDom.TSqlTokenType _identityToken;
    private Microsoft.SqlServer.TransactSql.ScriptDom.TSqlTokenType _rowCountToken;
    private Microsoft.SqlServer.TransactSql.ScriptDom.TSqlTokenType _successToken;
    private Microsoft.SqlServer.TransactSql.ScriptDom.TSqlTokenType _insertToken;
    private Microsoft.SqlServer.TransactSql.ScriptDom.TSqlTokenType _ifToken;
    private Microsoft.SqlServer.TransactSql.ScriptDom.TSqlTokenType _rollbackToken;

    private Dictionary<char, List<string>> _wordsByFirstLetter;

    /// <summary>
    /// Runs once before any instance is created, so the shared settings object already has its
    /// context entry when instances first read it.
    /// </summary>
    static TextFormatExtension()
    {
        TextFormatSettings.Settings().Context["Context"] = "TSQLCodeFormatter";
    }

    /// <summary>
    /// Fills the name-to-value map from every TSqlTokenType member, then resolves the cached tokens
    /// by name. This requires _tokensByName to be created beforehand; the enum has no SUCCESS, so
    /// that token stays None, which no parsed token has.
    /// </summary>
    private void InitializeTokenHolders()
    {
        Type enumType = typeof(Microsoft.SqlServer.TransactSql.ScriptDom.TSqlTokenType);
        Array tokens = Enum.GetValues(enumType);
        for (int i = 0; i < tokens.Length; ++i)
        {
            // Assigning through the indexer rather than Add means a value returned twice by
            // GetValues just overwrites its entry. Enum.GetName gives one name per value, so an
            // alias sharing a value with another member may not become a key.
            int value = (int)tokens.GetValue(i);
            string name = Enum.GetName(enumType, value);
            _tokensByName[name] = value;
        }

        _beginToken = (Microsoft.SqlServer.TransactSql.ScriptDom.TSqlTokenType)(_tokensByName["BEGIN"]);
        _commitToken = (Microsoft.SqlServer.TransactSql.ScriptDom.TSqlTokenType)(_tokensByName["COMMIT"]);
        _deleteToken = (Microsoft.SqlServer.TransactSql.ScriptDom.TSqlTokenType)(_tokensByName["DELETE"]);
        _execToken = (Microsoft.SqlServer.TransactSql.ScriptDom.TSqlTokenType)(_tokensByName["EXEC"]);
        _identityToken = (Microsoft.SqlServer.TransactSql.ScriptDom.TSqlTokenType)(_tokensByName["IDENTITY"]);
        _rowCountToken = (Microsoft.SqlServer.TransactSql.ScriptDom.TSqlTokenType)(_tokensByName["ROWCOUNT"]);
        _successToken = (Microsoft.SqlServer.TransactSql.ScriptDom.TSqlTokenType)(_tokensByName.TryGetValue("SUCCESS", out int success) ? success : 0);
        _insertToken = (Microsoft.SqlServer.TransactSql.ScriptDom.TSqlTokenType)(_tokensByName["INSERT"]);
        _ifToken = (Microsoft.SqlServer.TransactSql.ScriptDom.TSqlTokenType)(_tokensByName["IF"]);
        _rollbackToken = (Microsoft.SqlServer.TransactSql.ScriptDom.TSqlTokenType)(_tokensByName["ROLLBACK"]);
    }

    /// <summary>
    /// Hands the base serializer the same shared settings object that every other member here
    /// reads.
    /// </summary>
    public override ApplicationSettingsBase Settings
    {
        get
        {
            return TextFormatSettings.Settings();
        }
    }

    /// <summary>
    /// Adds the formatting options item to its menu.
    /// </summary>
    private void AddOptionsMenuItem()
    {
        // Without a parent menu nothing is added, and the options command is not registered at
        // all.
        if (Host.Menus.ParentMenu != null)
        {
            CommandBar optionsBar = Host.Menus.Builder.GetPopup(Host.Menus.ParentMenu, "T-SQL Formatting").CommandBar;
            CommandBinder optionsItem = Host.Menus.Builder.AddButton(vsCommandControlType.vsCommandControlTypeButton, "FormatOptions", "Formatting Options...", "Edit the T-SQL formatting options", ArrayDataAccess.GetIntElement(39), "");
            optionsItem.AddButton(optionsBar);
            optionsItem.AttachMenuClickHandler(new CommandBinder.ClickHandler(this.ShowOptions));
        }
    }

    /// <summary>
    /// Adds a new command button to the text editor toolbar.
    /// </summary>
    private void AddFormatButton()
    {
        // The binding string is the host application name followed by the configured shortcut
        // setting.
        CommandBinder newTextEditorButton = Host.Menus.Builder.AddCommand(vsCommandControlType.vsCommandControlTypeButton, "ReformatTSql", "Reformat T-SQL", "Reformat the T-SQL code", 0, string.Concat(Host.ApplicationObject.Name, TextFormatSettings.Settings().FormatKeywordsShortCut), vsCommandStyle.vsCommandStyleText);
        newTextEditorButton.AttachMenuClickHandler(new CommandBinder.ClickHandler(this.FormatSql));
        // Position Count + 1 appends the button after the existing controls, so with 5 controls it
        // goes to position 6.
        newTextEditorButton.AddButtonAt(Host.Menus.SqlEditorCommandBar, Host.Menus.SqlEditorCommandBar.Controls.Count + 1, true);
    }

    private bool ShowOptions()
    {
        // The dialog gets BuildKeywordIndex as a callback so it can rebuild the keyword index from
        // the edited settings.
        using (FormatOptionsDialog dialog = new FormatOptionsDialog(new Action(this.BuildKeywordIndex)))
        {
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // After OK the catalog state is refreshed, with the second argument always the
                // inverse of the first.
                bool enabled = WindowColorHelper.IsFormatEnabled();
                Host.Catalog.SetState(enabled, !enabled);
            }
        }
        return true;
    }

    /// <summary>
    /// Formats currently selected SQL statements based on formatting settings
    /// </summary>
    private bool FormatSql()
    {
        // Formatting stops if it is disabled, if the three formatting features are all off, or if
        // no document is active.
        if (!TextFormatSettings.Settings().Enabled
            || (!TextFormatSettings.Settings().FormatDatabaseObjects && !TextFormatSettings.Settings().FormatKeywords && !TextFormatSettings.Settings().AddSemicolonsToStatements)
            || Host.Dte.ActiveDocument == null)
        {
            return false;
        }

        TextDocument textDoc = ServiceLocator.GetTextDocument(Host.Dte.ActiveWindow);
        if (textDoc == null)
            return false;

        string sqlText = "";
        int origLine = 0;
        int origOffset = 0;
        EditPoint start = null;
        EditPoint end = null;
        // An empty selection means the whole document, from its start point to its end point.
        if (textDoc.Selection.Text.Length == 0)
        {
            start = textDoc.StartPoint.CreateEditPoint();
            end = textDoc.EndPoint.CreateEditPoint();
        }
        else
        {
            start = textDoc.Selection.AnchorPoint.CreateEditPoint();
            end = textDoc.Selection.ActivePoint.CreateEditPoint();
        }

        if (TextFormatSettings.Settings().ShowLongDurationWarning && Math.Abs(end.Line - start.Line) > 100)
        {
            if (MessageBox.Show(
                 "Selected Region is over 100 lines of code." + Environment.NewLine +
                 "Formatting may take some time. " + Environment.NewLine +
                 "Do you still want to continue?", "Reformat T-SQL Code"
                 , MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return false;
        }

        sqlText = start.GetText(end);

        IList<ParseError> errors = null;
        string errorsDesc = "";
        // The caret position is taken before the text is replaced so it can be restored
        // afterwards. The caret returns to the same line and offset, not to the same code.
        origOffset = textDoc.Selection.ActivePoint.LineCharOffset;
        origLine = textDoc.Selection.ActivePoint.Line;

        sqlText = FormatSql(sqlText, out errors);

        // The string overload must set errors to a non-null list, because Count is read here.
        if (errors.Count <= 0)
        {
            // Closing any open undo context first makes the replacement its own single undo step.
            if (Host.Dte.UndoContext.IsOpen) Host.Dte.UndoContext.Close();

            Host.Dte.UndoContext.Open("Reformat T-SQL code", false);

            start.ReplaceText(end, sqlText, (int)vsEPReplaceTextOptions.vsEPReplaceTextAutoformat);
            textDoc.Selection.MoveToLineAndOffset(origLine, origOffset, false);

            if (Host.Dte.UndoContext.IsOpen) Host.Dte.UndoContext.Close();

            return true;
        }

        foreach (ParseError error in errors)
        {
            errorsDesc = errorsDesc + "Line " +
                error.Line + ", Column " + error.Column + ", " + error.Message + Environment.NewLine;
        }

        if (
            MessageBox.Show(
                "The T-SQL code could not be parsed:" + Environment.NewLine + errorsDesc +
                Environment.NewLine + "Do you want to go to the first error?",
                "Reformat T-SQL Code", MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning
                ) == DialogResult.Yes)
        {
            // errors[0] exists here because the success path above returns whenever Count is zero.
            textDoc.Selection.MoveToLineAndOffset(errors[0].Line, errors[0].Column, false);
        }

        return false;
    }

    /// <summary>
    /// Collects the statement and every nested statement in depth-first pre-order, using reflection
    /// to find public properties typed as TSqlStatement, one of its subclasses, or StatementList.
    /// An IF whose then-branch is a block of two statements yields the IF, then the block, then
    /// both inner statements. Properties of other collection types are not followed, and a null
    /// statement adds nothing.
    /// </summary>
    private void AddChildStatements(TSqlStatement statement, List<TSqlStatement> list)
    {
        if (statement == null) return;

        list.Add(statement);

        foreach (System.Reflection.PropertyInfo pi in statement.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            if (pi.PropertyType != typeof(TSqlStatement) && !pi.PropertyType.IsSubclassOf(typeof(TSqlStatement)) && pi.PropertyType != typeof(StatementList))
            {
                continue;
            }

            object val = pi.GetValue(statement, null);
            if (val != null)
            {
                if (pi.PropertyType == typeof(StatementList))
                {
                    foreach (TSqlStatement item in (val as StatementList).Statements)
                    {
                        AddChildStatements(item, list);
                    }

                    continue;
                }

                AddChildStatements(val as TSqlStatement, list);
            }
        }
    }

    private TSqlParserToken Uppercase(TSqlParserToken token)
    {
        // With FullyQualifyKeywords off, every token comes back unchanged.
        if (!TextFormatSettings.Settings().FullyQualifyKeywords)
            return token;

        if (token.TokenType == _identityToken)
        {
            // Each replacement is a new token with the original offset, line and column, so its
            // position in the script is kept.
            return new TSqlParserToken(_rowCountToken, token.Offset, "@@IDENTITY", token.Line, token.Column);
        }
        if (token.TokenType == _successToken)
        {
            return new TSqlParserToken(_insertToken, token.Offset, "@@ROWCOUNT", token.Line, token.Column);
        }
        if (token.TokenType == _ifToken)
        {
            return new TSqlParserToken(_rollbackToken, token.Offset, "@@SUCCESS", token.Line, token.Column);
        }

        return token;
    }

    internal void BuildKeywordIndex()
    {
        // Each keyword must be non-empty because word[0] is read. A keyword listed twice is stored
        // twice. For example, "select" and "Set" both go under 'S' as "SELECT" and "SET".
        _wordsByFirstLetter = new Dictionary<char, List<string>>(TextFormatSettings.Settings().ActiveKeyWords.Count);
        foreach (string word in TextFormatSettings.Settings().ActiveKeyWords)
        {
            char firstLetter = char.ToUpper(word[0]);
            if (!_wordsByFirstLetter.ContainsKey(firstLetter)) _wordsByFirstLetter.Add(firstLetter, new List<string>());
            _wordsByFirstLetter[firstLetter].Add(word.ToUpper());
        }

        // Makes sure each character code from 69 through 89 has a list, so a lookup under those
        // keys finds an empty list instead of a missing key.
        for (int i = 69; i <= 89; i++)
        {
            var ch = (char)i;
            if (!_wordsByFirstLetter.ContainsKey(ch)) _wordsByFirstLetter.Add(ch, new List<string>());
        }
        if (!_wordsByFirstLetter.ContainsKey('V')) _wordsByFirstLetter.Add('V', new List<string>());
    }
}
