// Stand-in for the host's private QueryExecution assembly: the span of an error in the query text.
namespace Microsoft.SqlServer.Management.QueryExecution
{
    public interface ITextSpan
    {
        object TextView { get; }
    }
}
