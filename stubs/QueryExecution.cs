// Stand-in for the host's private QueryExecution assembly: a span of the query text and the query
// editor's worker, which publishes (runs) a span with an event before and after.
namespace Microsoft.SqlServer.Management.QueryExecution
{
    using System;

    public interface ITextSpan
    {
        object TextView { get; }
    }

    /// <summary>A query editor's worker. The add-in hooks its events by name and reads the span being run from its
    /// non-public field <c>b</c>.</summary>
    public class QueryWorker
    {
#pragma warning disable CS0414 // read by the add-in through reflection
        private ITextSpan b;
#pragma warning restore CS0414
        public event EventHandler BeforeQueryPublish;
        public event EventHandler AfterQueryPublish;
        public void Publish(ITextSpan span, Action run)
        {
            b = span;
            BeforeQueryPublish?.Invoke(this, EventArgs.Empty);
            run();
            AfterQueryPublish?.Invoke(this, EventArgs.Empty);
        }
    }
}
