/*
 * Rebuilds a ScriptDom fragment's original source text by joining the text of its tokens in order.
 */
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using PostSharp.Patterns.Diagnostics;

[Log]
public class TokenTextExtractor
{
    public static string ExtractText(TSqlFragment fragment)
    {
        string result;
        if (fragment == null || fragment.FirstTokenIndex == -1 || fragment.LastTokenIndex == -1)
            return string.Empty;

        // Both token indexes are inclusive, so indexes 3 to 5 take three tokens.
        result = string.Join("", fragment.ScriptTokenStream.Skip(fragment.FirstTokenIndex).Take(fragment.LastTokenIndex - fragment.FirstTokenIndex + 1).Select(t => t.Text).ToList());
        return result;
    }
}
