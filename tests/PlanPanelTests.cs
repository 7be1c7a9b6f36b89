using static TestHost;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Host;
using Microsoft.SqlServer.Management.SqlMgmt.ShowPlan;
using Xunit;

public class PlanPanelTests
{
    static IEnumerable<Control> Controls(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));

    static object Call(object target, string method) => target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(target, null);

    [Fact]
    public void TheAnalyzeCommandShowsASidePanelWithACardForEachNodeTheRulesFound() => WithHost((host, connector) =>
    {
        var settings = Type.GetType("SSMSToolsPackFeatures.SqlEPA.EPACustomSettings, SSMSAddIn").GetMethod("Default").Invoke(null, null);
        var enabled = settings.GetType().GetProperty("Enabled");
        var old = enabled.GetValue(settings);
        enabled.SetValue(settings, true);
        host.Editor.Text = "select * from Orders join Customers on 1 = 1";
        host.Dte.ExecuteCommand("Query.DisplayEstimatedExecutionPlan");
        var graph = Controls(host.ActiveQuery).OfType<GraphControl>().Single();
        var nodes = graph.Nodes.Cast<NodeDisplay>().ToList();
        nodes[1].NodeOriginal.Properties.Add(new PlanProperty("Compile_memory", "5001"));   // over the default 5000
        nodes[2].NodeOriginal.Properties.Add(new PlanProperty("1003", "Scan"));
        nodes[2].NodeOriginal.Properties.Add(new PlanProperty("1008", "10001"));            // rows over the default 10000
        // The shown cards: node id, the codes of its findings, the colour of its strip.
        string[] Run()
        {
            All(host.MenuBar.Items).First(i => i.Text == "5767").PerformClick();
            var panel = graph.Parent.Controls.Cast<Control>().Single(c => c.GetType().Name == "PlanDiagramControl");   // beside the plan
            return Controls(panel).Where(c => c.GetType().Name == "ItemCard" && c.Visible).Select(card => Call(card, "GetCustomValue") + ":"
                + string.Join(",", ((IEnumerable)card.GetType().GetField("Items", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(card)).Cast<object>().Select(f => Call(f, "GetCode")))
                + ":" + Controls(card).Single(c => c.Name == "MemoryPanel").BackColor.Name).ToArray();
        }
        try
        {
            // Both findings are priced 15 (a hidden value: the key), over the panel's threshold of 3 and the strip's red band.
            Assert.Equal(new[] { "1:615:DarkRed", "2:839:DarkRed" }, Run());
            Assert.Equal("2/3", Controls(graph.Parent).OfType<Label>().Single(l => l.Name == "highestPenaltyLabel").Text);

            nodes[1].NodeOriginal.Properties.Remove(nodes[1].NodeOriginal.Properties.Find("Compile_memory", false));
            Assert.Equal(new[] { "2:839:DarkRed" }, Run());                                     // the same panel, its cards re-laid
        }
        finally { enabled.SetValue(settings, old); }
    });
}
