/*
 * Splits the cursor options in the record's metadata on spaces, tests each token against a regular
 * expression, and returns one finding per qualifying match. If the metadata key is missing, the
 * result is an empty list. A match at the very start of a token is never reported. A later match
 * is reported only when the text before it contains "--" or the text after it contains a newline.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// Query Analysis Item Class
/// </summary>
internal sealed class TokenPatternRule : Resolver
{
    /// <summary>
    /// Performs Given test to determine if Query Analysis Item is Found
    /// </summary>
    /// <param name="myQaiContext">RecordState class</param>
    /// <returns>List of Query Analysis Itens found</returns>
    public IList<ProductItem> Resolve(RecordState myQaiContext)
    {
        List<ProductItem> results = new List<ProductItem>();
        if (!myQaiContext.GetMetadata().ContainsKey("allCursorOptions"))
        {
            return results;
        }

        var aOptions = myQaiContext.GetMetadata()["allCursorOptions"].Split(' ');
        foreach (var opt in aOptions)
        {
            var objRegExp = new Regex(StringTable.fh(16122));
            var matchResults = objRegExp.Matches(opt);
            foreach(Match match in matchResults)
            {
                // A match at index 0 is dropped, so a token that begins with the pattern adds
                // nothing.
                if (match.Index > 0)
                {
                    // If the prefix holds "--", the match is reported at once; otherwise it is
                    // reported only if a newline follows it.
                    if (!opt.Substring(0, match.Index).Contains("--"))
                    {
                        if (!opt.Substring(match.Index + match.Length).Contains("\n"))
                        {
                            continue;
                        }
                    }

                    var item = new ProductItem();
                    item.SetPrice(IntConstants.fo(11));
                    item.SetName("Cursor declared with \"" + opt + "\" may be performance and resource intensive.");
                    // The matched text is placed between two fixed strings to form the code.
                    item.SetCode(StringTable.fh(15960) + match.Value + StringTable.fh(16279));
                    results.Add(item);
                }
            }   
        }

        return results;
    }
}
