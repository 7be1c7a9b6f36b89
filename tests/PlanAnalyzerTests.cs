using static TestHost;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Host;
using Microsoft.SqlServer.Management.SqlMgmt.ShowPlan;
using Xunit;

public class PlanAnalyzerTests
{
    static object Call(object target, string method, params object[] args) => target.GetType().GetMethod(method).Invoke(target, args);

    static IEnumerable<Control> All(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

    /// <summary>Query > Display Estimated Execution Plan in the host, its nodes given the properties the rules read.</summary>
    static List<NodeDisplay> ShowPlan(HostWindow host)
    {
        host.Editor.Text = "select * from Orders join Customers on 1 = 1";
        host.Dte.ExecuteCommand("Query.DisplayEstimatedExecutionPlan");
        var nodes = All(host.ActiveQuery).OfType<GraphControl>().Single().Nodes.Cast<NodeDisplay>().ToList();
        nodes[1].NodeOriginal.Properties.Add(new PlanProperty("Compile_memory", "5001"));   // over the default 5000
        nodes[2].NodeOriginal.Properties.Add(new PlanProperty("Compile_memory", "5000"));
        nodes[2].NodeOriginal.Properties.Add(new PlanProperty("Compile_time", "5001"));     // a compile time is no memory
        nodes[2].NodeOriginal.Properties.Add(new PlanProperty("1003", "Scan"));
        nodes[2].NodeOriginal.Properties.Add(new PlanProperty("1008", "10001"));            // rows over the default 10000
        return nodes;
    }

    [Fact]
    public void TheRulesReportTheNodesWhosePropertiesCrossTheirThresholds()
    {
        // The records are made here from the plan the host shows, as the runner makes them, and the rules engine runs over them.
        var host = new HostWindow();
        host.LoadAddIn();
        host.Show();
        try
        {
            var nodes = ShowPlan(host);

            var recordType = Type.GetType("RecordState, SSMSAddIn");
            var records = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(recordType));
            foreach (var node in nodes)
            {
                var record = Activator.CreateInstance(recordType);
                Call(record, "SetTimestamp", (long)node.ID);
                Call(record, "SetTitle", node.DisplayName);
                Call(record, "SetMetadata", node.NodeOriginal.Properties.Cast<PropertyDescriptor>().ToDictionary(p => p.Name, p => (string)p.GetValue(node.NodeOriginal)));
                records.Add(record);
            }
            var found = (IDictionary)Call(Activator.CreateInstance(Type.GetType("PluginRegistry, SSMSAddIn")), "GroupByKey", records);

            string Codes(long id) => string.Join(",", ((IEnumerable)found[id]).Cast<object>().Select(i => Call(i, "GetCode") + ":" + Call(i, "GetName")));
            Assert.Equal(new long[] { -1, 1, 2 }, found.Keys.Cast<long>().OrderBy(k => k));
            Assert.Equal("615:EnterpriseRule_compileMemory15000EnterpriseRule_compileMemory2", Codes(1));
            Assert.Equal("839:EnterpriseRule_estimatedHighNumber110000EnterpriseRule_estimatedHighNumber2", Codes(2));
            Assert.Equal("", Codes(-1));
        }
        finally { host.Close(); Application.DoEvents(); }
    }

    [Fact]
    public void TheAnalyzeCommandRunsTheRulesOverTheShownPlanAndListsWhatTheyFound()
    {
        var host = new HostWindow();
        host.LoadAddIn();
        host.Show();
        try
        {
            ShowPlan(host);
            var settings = Type.GetType("SSMSToolsPackFeatures.SqlEPA.EPACustomSettings, SSMSAddIn").GetMethod("Default").Invoke(null, null);
            settings.GetType().GetProperty("Enabled").SetValue(settings, true);

            TestHost.All(host.MenuBar.Items).First(i => i.Text == "5767").PerformClick();      // the analyze command on the add-in's menu

            // The runner lists the rules' findings (name, then code) in its tip over the plan, the cheapest first.
            var tip = All(host.ActiveQuery).Single(c => c.GetType().Name == "FloatingTip");
            Assert.Equal(new[] { "615", "839" }, All(tip).OfType<RichTextBox>().Select(t => t.Text.Split('\n').Last()).OrderBy(c => c));
            var close = All(tip).OfType<Button>().Single(b => b.Name == "btnClose");             // its close button lies within it
            Assert.True(close.Left >= 0 && close.Right <= close.Parent.ClientSize.Width, close.Bounds + " in " + close.Parent.ClientSize);
        }
        finally { host.Close(); Application.DoEvents(); }
    }
}
