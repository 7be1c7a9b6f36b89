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
    /// The text parsed by ScriptDom's parser and written anew by its script generator, a semicolon
    /// after each statement when AddSemicolonsToStatements is on; each token then qualified
    /// (Uppercase) and, with FormatKeywords, an active keyword set to upper or lower case. With
    /// parse errors the text comes back as it is.
    /// </summary>
    private string FormatSql(string sql, out IList<ParseError> errors)
    {
        TSqlFragment script = new TSql160Parser(true).Parse(new StringReader(sql), out errors);
        if (errors.Count > 0)
            return sql;

        SqlScriptGeneratorOptions options = new SqlScriptGeneratorOptions();
        options.IncludeSemicolons = TextFormatSettings.Settings().AddSemicolonsToStatements;
        StringBuilder text = new StringBuilder(sql.Length);
        foreach (TSqlParserToken token in new Sql160ScriptGenerator(options).GenerateTokens(script))
        {
            string word = Uppercase(token).Text;
            List<string> keywords;
            if (TextFormatSettings.Settings().FormatKeywords && word.Length > 0
                && _wordsByFirstLetter.TryGetValue(char.ToUpper(word[0]), out keywords) && keywords.Contains(word.ToUpper()))
            {
                word = TextFormatSettings.Settings().SetToUpper ? word.ToUpper() : word.ToLower();
            }
            text.Append(word);
        }
        return text.ToString();
    }
}
