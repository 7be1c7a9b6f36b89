/*
 * Builds a report outline from a list of pages, using rule and source classes it finds by
 * reflection at construction. The results from all sources are pooled under key -1. The rule
 * results for each page are stored under that page's count.
 */
using System;
using System.Collections.Generic;

internal sealed class ResultGrouper : GroupingBase
{
    public ResultGrouper()
    {
        // Scans every type in the assembly that defines GroupingBase; a class matching both checks
        // is instantiated twice, once for each list.
        System.Type[] types = typeof(GroupingBase).Assembly.GetTypes();


        foreach (System.Type type in types)
        {
            if (!type.IsClass)
                continue;


            if (typeof(AnalysisRule).IsAssignableFrom(type))
            {
                this.rules.Add(Activator.CreateInstance(type) as AnalysisRule);
            }

            if (typeof(IGroupSource).IsAssignableFrom(type))
            {
                this.sources.Add(Activator.CreateInstance(type) as IGroupSource);
            }

        }
    }

    public IDictionary<long, IList<ReportItem>> GroupResults(IList<PageStore> pages)
    {

        Dictionary<long, IList<ReportItem>> outline = new Dictionary<long, IList<ReportItem>>();

        // Key -1 is created first, so it exists even when no source returns any items.
        outline[-1] = new List<ReportItem>();

        foreach (var source in sources)
        {
            var sourceItems = source.a(pages);
            var count = sourceItems.Count;

            if (count > 0)
            {
                (outline[-1] as List<ReportItem>).AddRange(sourceItems);
            }
        }
        

        foreach (PageStore page in pages)
        {
            IList<ReportItem> items = this.Collect(page);
            if (items.Count > 0)
            {
                // Pages with no items get no entry; when two pages share a count, the later page
                // overwrites the earlier one.
                outline[page.GetCount()] = items;
            }
        }
        return outline;
    }

    private IList<ReportItem> Collect(PageStore page)
    {
        List<ReportItem> outline = new List<ReportItem>();


        foreach (var rule in rules)
        {
            // Items are ordered first by the order in which rules were discovered, then by each
            // rule's own output order.
            outline.AddRange(rule.c(page));
        }
        return outline;
    }




    /// <summary>
    /// Field initializers run before the constructor body, so both lists exist when the constructor
    /// fills them.
    /// </summary>
    private List<IGroupSource> sources = new List<IGroupSource>();

    private List<AnalysisRule> rules = new List<AnalysisRule>();
}
