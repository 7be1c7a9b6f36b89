using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SSMSToolsPackFeatures.TextFormat;

public partial class TextFormatExtension
{
    /// <summary>
    /// The connector creates the feature at its start; the feature puts "Reformat T-SQL" on the
    /// editor's bar and "Formatting Options..." in the popup "T-SQL Formatting" of the add-in's menu.
    /// </summary>
    public TextFormatExtension(AddInConnector owner) : base(owner)
    {
        // The token types are named in capitals here; the enum names them in mixed case.
        this._tokensByName = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        this.InitializeTokenHolders();
        this.BuildKeywordIndex();
        this.AddOptionsMenuItem();
        this.AddFormatButton();
    }

    /// <summary>
    /// The text parsed by ScriptDom's parser and written back token by token from the script's own
    /// stream, so whitespace and comments stay. Each token is qualified (Uppercase) and, with
    /// FormatKeywords, an active keyword set to upper or lower case. With AddSemicolonsToStatements,
    /// a semicolon follows the last token of each statement (AddChildStatements) that doesn't end in
    /// one. With parse errors the text comes back as it is.
    /// </summary>
    private string FormatSql(string sql, out IList<ParseError> errors)
    {
        TSqlScript script = (TSqlScript)new TSql160Parser(true).Parse(new StringReader(sql), out errors);
        if (errors.Count > 0)
            return sql;

        HashSet<int> statementEnds = new HashSet<int>();
        if (TextFormatSettings.Settings().AddSemicolonsToStatements)
        {
            List<TSqlStatement> statements = new List<TSqlStatement>();
            foreach (TSqlBatch batch in script.Batches)
                foreach (TSqlStatement statement in batch.Statements)
                    AddChildStatements(statement, statements);
            foreach (TSqlStatement statement in statements)
                if (script.ScriptTokenStream[statement.LastTokenIndex].TokenType != TSqlTokenType.Semicolon)
                    statementEnds.Add(statement.LastTokenIndex);
        }

        StringBuilder text = new StringBuilder(sql.Length);
        for (int i = 0; i < script.ScriptTokenStream.Count; i++)
        {
            string word = Uppercase(script.ScriptTokenStream[i]).Text;
            List<string> keywords;
            if (TextFormatSettings.Settings().FormatKeywords && !string.IsNullOrEmpty(word)
                && _wordsByFirstLetter.TryGetValue(char.ToUpper(word[0]), out keywords) && keywords.Contains(word.ToUpper()))
            {
                word = TextFormatSettings.Settings().SetToUpper ? word.ToUpper() : word.ToLower();
            }
            text.Append(word);
            if (statementEnds.Contains(i))
                text.Append(';');
        }
        return text.ToString();
    }
}
