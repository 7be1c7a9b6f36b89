using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.Management.SqlMgmt.ShowPlan;

/// <summary>The runner's other half, not in the first commit: it runs the rules over one plan graph's nodes.</summary>
internal sealed partial class EpaRunner
{
    private GraphControl graph;

    private IDictionary<long, IList<ProductItem>> findings;

    internal EpaRunner(GraphControl graph)
    {
        this.graph = graph;
        this.commandHost = new PluginRegistry();
    }

    internal IDictionary<long, IList<ProductItem>> GetFindings()
    {
        return findings;
    }

    /// <summary>Makes a record of each node, runs the rules over them and lists what they found in the plan's tip.</summary>
    internal void Run()
    {
        findings = commandHost.GroupByKey(graph.Nodes.OfType<NodeDisplay>().Select(CreateFromNodeDisplayAdvTipProperties).ToList());
        var tip = GetFloatingTip(graph, true);
        tip.LayoutItems(findings.Values.SelectMany(items => items).ToList());
        tip.Show();
    }
}
