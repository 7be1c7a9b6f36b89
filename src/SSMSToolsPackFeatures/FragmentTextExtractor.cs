/*
 * Joins the texts of a fragment's tokens, first through last inclusive, to rebuild its source
 * text; a null fragment or unset (-1) token indices give an empty string.
 */
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

public class FragmentTextExtractor
{
    public static string GetFragmentText(TSqlFragment fragment)
    {
        if (fragment == null ||
            fragment.FirstTokenIndex == -1 || fragment.LastTokenIndex == -1) return "";

        return string.Join("", fragment.ScriptTokenStream.Skip(fragment.FirstTokenIndex).Take(fragment.LastTokenIndex - fragment.FirstTokenIndex + 1).Select(token => token.Text).ToList());
    }
}
