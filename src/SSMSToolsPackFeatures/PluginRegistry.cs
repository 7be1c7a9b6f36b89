/*
 * Discovers plug-ins by reflection and groups the items they produce. The constructor scans the
 * assembly containing CommandHost and creates one instance of each class assignable to Resolver
 * and one of each assignable to Filter. A class matching both gets two separate instances.
 * GroupByKey first runs every filter over the whole query list and pools their results under key
 * -1. It then asks every resolver about each query and keys those results by the query's
 * timestamp.
 */
using System;
using System.Collections.Generic;

internal sealed class PluginRegistry : CommandHost
{
    private const long ERROR_QUERYID = -1L;

    private List<Filter> filters = new List<Filter>();
    private List<Resolver> resolvers = new List<Resolver>();

    [LoggingStandardAspect]
    public PluginRegistry()
    {
        Type[] extensions = typeof(CommandHost).Assembly.GetTypes();
        Type t;

        for (int i = 0; i < extensions.Length; ++i)
        {
            t = extensions[i];
            if (t.IsClass)
            {
                if (typeof(Resolver).IsAssignableFrom(t))
                    resolvers.Add(Activator.CreateInstance(t) as Resolver);

                if (typeof(Filter).IsAssignableFrom(t))
                    filters.Add(Activator.CreateInstance(t) as Filter);
            }
        }
    }

    public IDictionary<long, IList<ProductItem>> GroupByKey(IList<RecordState> queries)
    {
        Dictionary<long, IList<ProductItem>> dRetValue = new Dictionary<long, IList<ProductItem>>();
        // The -1 entry is created up front, even when no filter returns anything, so the cast and
        // AddRange below always find a list.
        dRetValue[ERROR_QUERYID] = new List<ProductItem>();

        foreach (Filter c in filters)
        {
            IList<ProductItem> lRes = c.Apply(queries);
            if (lRes.Count > 0)
                (dRetValue[ERROR_QUERYID] as List<ProductItem>).AddRange(lRes);
        }

        foreach (RecordState qi in queries)
        {
            IList<ProductItem> lRes = CollectItems(qi);
            // Queries that resolve to nothing get no entry, and when two queries share a timestamp
            // only the later one's items remain.
            if (lRes.Count > 0)
                dRetValue[qi.GetTimestamp()] = lRes;
        }

        return dRetValue;
    }

    [LoggingStandardAspect]
    private IList<ProductItem> CollectItems(RecordState query)
    {
        List<ProductItem> Retvalues = new List<ProductItem>();
        foreach (Resolver c in resolvers)
        {
            Retvalues.AddRange(c.Resolve(query));
        }

        return Retvalues;
    }
}
