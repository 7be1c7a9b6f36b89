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

    /// <summary>Makes a record of each node, runs the rules over them and lists what they found in the plan's tip and in the side panel.</summary>
    internal void Run()
    {
        findings = commandHost.GroupByKey(graph.Nodes.OfType<NodeDisplay>().Select(CreateFromNodeDisplayAdvTipProperties).ToList());
        var tip = GetFloatingTip(graph, true);
        tip.LayoutItems(findings.Values.SelectMany(items => items).ToList());
        tip.Show();
        this.GetPlanDiagram(graph.Parent).ApplyGroups(findings);
    }

    /// <summary>The side panel beside the plan (a card for each node, its findings listed); created on the first run.</summary>
    private PlanDiagramControl GetPlanDiagram(System.Windows.Forms.Control parent)
    {
        var panel = parent.Controls.OfType<PlanDiagramControl>().FirstOrDefault();
        if (panel == null)
        {
            // The cards' pictures are the plan operators' icons, which the host's nodes draw themselves.
            panel = new PlanDiagramControl(graph.Nodes.OfType<NodeDisplay>().Select(node => new ItemCard(null, node.ID, 0, node.DisplayName)));
            parent.Controls.Add(panel);
        }
        return panel;
    }
}
