/*
 * Rebuilds a parsed T-SQL fragment's source text by joining the text of its tokens from the script
 * token stream, or returns an empty string for null or unpositioned fragments.
 */
using System;
using System.Linq;

using Microsoft.SqlServer.TransactSql.ScriptDom;

                public class FragmentTextExtractor
    {

        public static  string GetFragmentText(TSqlFragment fragment)
        {
            String TokensText;

            if (fragment == null || fragment.FirstTokenIndex == -1 || fragment.LastTokenIndex == -1)
            {
                TokensText = "";
            } else
            {
                // Token indexes are inclusive, so indexes 3 to 5 take three tokens.
                TokensText = string.Join("", fragment.ScriptTokenStream.Skip(fragment.FirstTokenIndex).Take(fragment.LastTokenIndex - fragment.FirstTokenIndex + 1).Select(tkn => tkn.Text).ToList());
            }

            return TokensText;
        }
    }
