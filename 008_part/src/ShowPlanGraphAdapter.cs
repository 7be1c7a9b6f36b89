/*
 * Wraps a host control that holds an execution plan graph. The constructor searches the host's
 * controls once for the graph control and a view-only property panel, and every other member works
 * through those two references. The search methods match text against node display names and node
 * property values, tag each kind of match with its own ratio, and merge the results.
 * SelectNodeById selects a node and scrolls toward it, and CopyGraphToBitmap stacks an image of
 * the property panel above the graph image it reads back from the clipboard.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Microsoft.SqlServer.Management.SqlMgmt.ShowPlan;
using System.Windows.Forms;

public class ShowPlanGraphAdapter
{
    public ShowPlanGraphAdapter(Control hostControl)
    {
        HostControl = hostControl;
        // The control list is built only here, so Graph and GraphPanel stay fixed at the first
        // matching entries, or null if nothing matches. Later members use them directly, so the
        // adapter only works when both were found.
        var controls = ControlExtensions.a(HostControl).ToList();
        Graph = controls.OfType<GraphControl>().FirstOrDefault();
        // This matches on a substring of the full type name rather than on the type itself, so any
        // type whose full name contains that text qualifies, and the first one in list order wins.
        var controlQuery = controls.Where(control => control.GetType().FullName.Contains(".ViewOnlyPropertyRowSetControl")).FirstOrDefault();
        GraphPanel = controlQuery;
    }

    public string RootNodeName
    {
        get
        {
            // The 'as string' cast gives null when the key has no value or a non-string value,
            // which moves on to the next key. The property never returns null: it returns an empty
            // string when neither key yields text.
            var queryText = Graph.RootNode.NodeOriginal.Root["StatementText"] as string;
            if (queryText == null && (queryText = Graph.RootNode.NodeOriginal.Root["OriginalCompareStmt"] as string) == null)
            {
                queryText = string.Empty;
            }
            return queryText;
        }
    }

    public Control HostControl { get; private set; }
    public GraphControl Graph { get; private set; }
    public Control GraphPanel { get; private set; }

    public IEnumerable<LabeledMeasurement> FindNodes(string textToFind)
    {
        return this.FindNodesMatching(textToFind, MatchMode.All);
    }

    public IEnumerable<LabeledMeasurement> FindNodesMatching(string textToFind, MatchMode options)
    {
        // Only None is rejected here. The helpers compare with ==, so any value other than All or
        // a single Perform value gives empty results from both of them.
        if (!(options != MatchMode.None))
        {
            return new List<LabeledMeasurement>();
        }

        // Every query below is deferred, so matching runs when the caller enumerates the result,
        // against the graph's nodes at that moment.
        var nodes = this.Graph.Nodes.Cast<NodeDisplay>();
        var resultsProp = this.FindNodesByProperties(nodes, textToFind, options);
        // Union drops entries that LabeledMeasurement treats as equal. The merged list is then
        // sorted by Position descending and by Value ascending.
        return this.FindNodesByDisplayName(nodes, textToFind, options)
            .Union(resultsProp)
            .OrderByDescending(fn => fn.Position).ThenBy(fn => fn.Value);
    }

    IEnumerable<LabeledMeasurement> FindNodesByDisplayName(IEnumerable<NodeDisplay> nodes, string query, MatchMode options)
    {
        IEnumerable<LabeledMeasurement> queryResult = new List<LabeledMeasurement>();
        IEnumerable<LabeledMeasurement> queryResultJoin = new List<LabeledMeasurement>();
        IEnumerable<LabeledMeasurement> queryResultStarts = new List<LabeledMeasurement>();
        IEnumerable<LabeledMeasurement> queryResultEnds = new List<LabeledMeasurement>();

        // For example, query "scan" against the display name "Index Scan" fails the exact and
        // starts-with tests but passes ends-with and contains, which yields two measurements: one
        // with MidRatio and one with HighRatio.
        if (options == MatchMode.PerformExactMatch || options == MatchMode.All)
        {
            queryResultJoin = nodes.Where(n => n.DisplayName.Equals(query, StringComparison.OrdinalIgnoreCase))
                .Select(n => new LabeledMeasurement(n.ID, RatioTable.BaseRatio, StringVault.LookupString(8245), n.DisplayName));
        }

        if (options == MatchMode.PerformStartsWith || options == MatchMode.All)
        {
            // An empty query passes StartsWith, EndsWith and IndexOf for every name. A null query
            // makes StartsWith and IndexOf throw once the result is enumerated.
            queryResultStarts = nodes.Where(n => n.DisplayName.StartsWith(query, StringComparison.OrdinalIgnoreCase))
                .Select(n => new LabeledMeasurement(n.ID, RatioTable.LowRatio, StringVault.LookupString(8230), n.DisplayName));
        }

        if (options == MatchMode.PerformEndsWith || options == MatchMode.All)
        {
            queryResultEnds = nodes.Where(n => n.DisplayName.EndsWith(query, StringComparison.OrdinalIgnoreCase))
             .Select(n => new LabeledMeasurement(n.ID, RatioTable.MidRatio, StringVault.LookupString(8275), n.DisplayName));
        }

        if (options == MatchMode.PerformContains || options == MatchMode.All)
        {
            // Contains overlaps the other three tests. Under All, an exact match therefore also
            // produces starts-with, ends-with and contains entries, each with its own ratio.
            queryResult = nodes.Where(n => n.DisplayName.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0)
                .Select(n => new LabeledMeasurement(n.ID, RatioTable.HighRatio, StringVault.LookupString(8284), n.DisplayName));
        }
        return queryResultJoin.Union(queryResultStarts).Union(queryResultEnds).Union(queryResult);
    }

    private IEnumerable<LabeledMeasurement> FindNodesByProperties(IEnumerable<NodeDisplay> nodes, string query, MatchMode options)
    {
        if (!(options != MatchMode.None))
        {
            return new List<LabeledMeasurement>();
        }

        // Each property of each node becomes one Id/Property/Value triple, with the value turned
        // into text. A null value becomes an empty string, which every branch below skips, so
        // empty properties never match, even for an empty query. Each selected branch enumerates
        // this sequence again and reads the values anew.
        var flatNodeValuePropertyInfo = nodes.SelectMany(n => n.NodeOriginal.Properties.Cast<PropertyDescriptor>()
             .Select(pd => new
             {
                 Id = n.ID,
                 Property = pd.Name,
                 Value = (pd.GetValue(n) ?? (object)string.Empty).ToString(),
             }));
        IEnumerable<LabeledMeasurement> queryResult = new List<LabeledMeasurement>();
        IEnumerable<LabeledMeasurement> queryResultStart = new List<LabeledMeasurement>();
        IEnumerable<LabeledMeasurement> queryResultEnds = new List<LabeledMeasurement>();
        IEnumerable<LabeledMeasurement> queryResultExact = new List<LabeledMeasurement>();
        if (options == MatchMode.PerformExactMatch || options == MatchMode.All)
        {
            // The property name becomes the label, so the caller can tell which property held the
            // hit.
            queryResultExact = flatNodeValuePropertyInfo.Where(n => (n.Value != string.Empty) && n.Value.Equals(query, StringComparison.OrdinalIgnoreCase))
             .Select(n => new LabeledMeasurement(n.Id, RatioTable.BaseRatio, n.Property, n.Value));
        }

        if (options == MatchMode.PerformStartsWith || options == MatchMode.All)
        {
            queryResultStart = flatNodeValuePropertyInfo.Where(n => (n.Value != string.Empty) && n.Value.StartsWith(query, StringComparison.OrdinalIgnoreCase))
             .Select(n => new LabeledMeasurement(n.Id, RatioTable.LowRatio, n.Property, n.Value));
        }

        if (options == MatchMode.PerformEndsWith || options == MatchMode.All)
        {
            queryResultEnds = flatNodeValuePropertyInfo.Where(n => (n.Value != string.Empty) && n.Value.EndsWith(query, StringComparison.OrdinalIgnoreCase))
             .Select(n => new LabeledMeasurement(n.Id, RatioTable.MidRatio, n.Property, n.Value));
        }

        if (options == MatchMode.PerformContains || options == MatchMode.All)
        {
            queryResult = flatNodeValuePropertyInfo.Where(n => (n.Value != string.Empty) && n.Value.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0)
              .Select(n => new LabeledMeasurement(n.Id, RatioTable.HighRatio, n.Property, n.Value));
        }

        return queryResultExact.Union(queryResultStart).Union(queryResultEnds).Union(queryResult);
    }

    public void SelectNodeById(long nodeIdToZoom)
    {
        // Throws before touching the current selection, so a missing ID leaves the graph as it
        // was.
        NodeDisplay node = this.Graph.Nodes.Cast<NodeDisplay>().Where(n => n.ID == nodeIdToZoom).FirstOrDefault();
        if (node == null)
        {
            throw new Exception("Node with ID " + nodeIdToZoom.ToString() + " not found.");
        }

        // Deselect all nodes first
        this.Graph.SelectIDisplayObject(null);
        
        // Bring window to top
        this.Graph.Activate();

        // Select node
        this.Graph.SelectNode(node);

        // Scrolling applies only when the plan is wider than the view.
        if (this.Graph.hScrollBar.Visible)
        {
            // Calculate scroll position
            double magic = IntDecoder.fl(1);
            // The node's left edge, scaled by the IntDecoder factor and divided by the world
            // width, gives a fraction that is applied to the scroll bar's Maximum. Math.Min keeps
            // the result within the bar's range for nodes at the far right.
            var nodeXPercent = ((node.BoundingRect.Left) * magic) / this.Graph.WorldSize.Width;

            // set scroll position
            this.Graph.hScrollBar.Value = Math.Min(Convert.ToInt32(this.Graph.hScrollBar.Maximum * nodeXPercent), this.Graph.hScrollBar.Maximum);
        }
    }
    
    public Bitmap CopyGraphToBitmap()
    {
        // These are set to the world bounds before the clipboard step, so the log and message
        // below report the last size known when the failure happened.
        int height = 0;
        int width = 0;
        Bitmap screenShot = null;
        try
        {
            // The panel image and the clipboard image are disposed on exit. Only screenShot
            // outlives the method, and the caller owns it.
            using (var queryImage = new Bitmap(this.GraphPanel.Width, this.GraphPanel.Height))
            {
                this.GraphPanel.DrawToBitmap(queryImage, new Rectangle(0, 0, this.GraphPanel.Width, this.GraphPanel.Height));

                var worldControlBounds = this.Graph.WorldControlBounds;
                width = worldControlBounds.Width;
                height = worldControlBounds.Height;

                this.Graph.CopyGraphBitmapToClipboard();

                // If the clipboard holds no bitmap, the cast gives null. The next line then throws
                // into the catch below, which reports a clipboard problem.
                using (var executionPlanImage = Clipboard.GetImage() as Bitmap)
                {
                    width = Math.Max(queryImage.Width, executionPlanImage.Width);
                    // For example, a 800x200 panel and a 1200x900 plan give a 1200x1100 result,
                    // with the plan drawn starting at y=200.
                    height = queryImage.Height + executionPlanImage.Height;

                    screenShot = new Bitmap(width, height);
                    var location = new Point(0, 0);
                    using (var graph = Graphics.FromImage(screenShot))
                    {
                        // The white fill covers the strip to the right of whichever image is
                        // narrower.
                        graph.FillRectangle(Brushes.White, 0, 0, screenShot.Width, screenShot.Height);
                        foreach (var i in new[] { queryImage, executionPlanImage })
                        {
                            graph.DrawImage(i, location);
                            // The offset is the panel image's height, so the plan image starts
                            // directly beneath it.
                            location = new Point(location.X, location.Y + queryImage.Height);
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // The failure is logged with the last known width and height, then shown to the user.
            ErrorLogger.e("Execution Plan XQuality ScreenShot failed", ArgumentFormatter.k(new object[] { width, height }), ex);
            MessageBox.Show("Could not get images from Clipboard"
                + Environment.NewLine + Environment.NewLine + "Clipboard contains data. Possibly from another application"
                + Environment.NewLine + "Other possiblility is that another application had the" +
                " clipboard locked" + Environment.NewLine + Environment.NewLine +
                $"width:{width}, height:{height}", "Clipboard Error", MessageBoxButtons.OK,
                MessageBoxIcon.Error);

            // A 1x1 placeholder is returned so that callers always get a non-null bitmap, on
            // failure as well as on success.
            return new Bitmap(1, 1);
        }

        return screenShot;
    }
}
