/*
 * Tests fragments against a zero-based line and column by turning each position into one number,
 * line times 390 plus column, both one-based, so start and end comparisons become single numeric
 * checks. Protected helpers also test token-range nesting and wrap identifiers in quotes.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using PostSharp.Patterns.Diagnostics;

[Log(AttributePriority = -9000)]
class TokenRangeVisitor : TSqlFragmentVisitor
{
    #region Private Fields
    private long fragmentSearchTarget;
    protected int StartLine;
    protected int StartColumn;
    #endregion Private Fields

    public TokenRangeVisitor(int line, int column)
    {
        this.fragmentSearchTarget = ((long)(line + 1) * 390 + (column + 1));
        this.StartLine = line;
        this.StartColumn = column;
    }

    protected bool StartsWithinRange(TSqlFragment fragment)
    {
        var indexOfLastToken = fragment.ScriptTokenStream[fragment.LastTokenIndex];
        // The end position is the last token's start plus its text length, so a caret just after
        // the final token still counts.
        var lastFragmentTokenPosition = (long)indexOfLastToken.Line * 390 + indexOfLastToken.Column + indexOfLastToken.Text.Length;
        return ((long)fragment.StartLine * 390 + fragment.StartColumn <= this.fragmentSearchTarget && (this.fragmentSearchTarget <= lastFragmentTokenPosition));
    }

    protected bool ContainsFragment(TSqlFragment fragment, TSqlFragment recipient)
    {
        if (fragment == null || recipient == null)
        {
            return false;
        }
        else if (fragment.FirstTokenIndex <= recipient.FirstTokenIndex && recipient.LastTokenIndex <= fragment.LastTokenIndex)
        {
            return true;
        }

        return false;
    }

    protected string WrapWithQuotes(string originalString, QuoteType quoteType)
    {
        // Any other quote type returns the string unchanged.
        switch (quoteType)
        {
            case QuoteType.DoubleQuote:
                originalString = '\"' + originalString + '\"';
                break;
            case QuoteType.SquareBracket:
                originalString = '[' + originalString + ']';
                break;
        }
        return originalString;
    }
}
