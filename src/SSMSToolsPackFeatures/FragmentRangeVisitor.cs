/*
 * Tests whether a zero-based cursor lies inside a fragment's source span and whether one
 * fragment's tokens nest inside another's. Subclasses walking the tree use these checks along with
 * the stored start line and column.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;

internal class FragmentRangeVisitor : Microsoft.SqlServer.TransactSql.ScriptDom.TSqlFragmentVisitor
{
    protected int startLine;
    protected int startColumn;
    private long cursor;

    public FragmentRangeVisitor(int line, int column)
    {
        cursor = (line+1) * 388L + (column+1);
        startLine = line;
        startColumn = column;
    }

    protected bool ContainsPosition(TSqlFragment fragment)
    {
        long start = fragment.StartLine * 388L + fragment.StartColumn;
        var lastTokenIndex = fragment.ScriptTokenStream[fragment.LastTokenIndex];
        // The end is measured past the last token's text, so a cursor just after the fragment
        // still counts as inside.
        long end = lastTokenIndex.Line * 388L + lastTokenIndex.Column + lastTokenIndex.Text.Length;

        return start <= cursor && cursor <= end;
    }

    protected bool ContainsFragment(TSqlFragment ancestor, TSqlFragment token)
    {
        if (token == null || ancestor == null)
            return false;

        return ancestor.FirstTokenIndex <= token.FirstTokenIndex &&
               token.LastTokenIndex <= ancestor.LastTokenIndex;
    }

    protected string WrapWithQuotes(string name, QuoteType quoteType)
    {
        if (quoteType == QuoteType.SquareBracket)
            name = "[" + name + "]";
        else if (quoteType == QuoteType.DoubleQuote)
            name = $"\"{name}\"";

        return name;
    }

}
