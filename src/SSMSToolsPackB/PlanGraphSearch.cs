/*
 * Searches and captures a showplan graph that sits inside a given control. The constructor finds
 * the graph control and a split-viewer host among the host's descendants once, and every later
 * member works on those two references. FindNodes and FindNodesWithMode match a search text
 * against node display names and node property values, tag each hit with how it matched, and merge
 * the two result sets. RevealNode selects a node by ID and scrolls it into view. CaptureGraphImage
 * renders the graph and its host into one bitmap by way of the clipboard.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.SqlServer.Management.SqlMgmt.ShowPlan;

public class PlanGraphSearch
{
    public PlanGraphSearch(Control mainControl)
    {
        this.Host = mainControl;
        // The tree is flattened once and materialised, so both lookups below scan the same list.
        // Either lookup can come back null, and later members use Graph and GraphHost without
        // checking.
        List<Control> controls = ControlTree.GetControlTreeAsListByChildren(this.Host).ToList();
        this.Graph = controls.OfType<Microsoft.SqlServer.Management.SqlMgmt.ShowPlan.GraphControl>().FirstOrDefault();
        List<Control> controls2 = controls;
        // The split viewer is matched by a substring of its type's full name rather than by type,
        // so any type whose full name contains that text qualifies, and the first one in the list
        // wins.
        Func<Control, bool> isSplitViewer = x => x.GetType().FullName.Contains("SplitViewer");
        var splitViewers = controls2.Where(isSplitViewer);
        this.GraphHost = splitViewers.FirstOrDefault();
    }

    public string RootText
    {
        get
        {
            // Reads two root attributes in turn and takes the first one whose value is a string.
            // It falls back to an empty string, so callers never get null.
            return (this.Graph.RootNode.NodeOriginal.Root[StringResolver.ResolveString(11170)] as string)??(this.Graph.RootNode.NodeOriginal.Root[StringResolver.ResolveString(11188)] as string)??"";
        }
    }

    public Control Host { get; private set; }

    public Microsoft.SqlServer.Management.SqlMgmt.ShowPlan.GraphControl Graph { get; private set; }

    public Control GraphHost { get; private set; }

    public IEnumerable<NamedMeasurement> FindNodes(string value)
    {
        return this.FindNodesWithMode(value, MatchMode.Simple);
    }

    public IEnumerable<NamedMeasurement> FindNodesWithMode(string value, MatchMode mode)
    {
        // MatchMode.None yields an empty list at once. Simple runs all four match kinds, and each
        // other mode runs only its own kind.
        var comparisonMethod = mode;
        if (comparisonMethod == MatchMode.None)
        {
            return new List<NamedMeasurement>();
        }

        // Every step here is deferred LINQ, so the graph's nodes are only enumerated when the
        // caller iterates the result, and again on each further iteration.
        var nodes =
            ((Microsoft.AnalysisServices.Graphing.GraphCtrl) this.Graph).Nodes.Cast<NodeDisplay>();

        var results = this.FindByPropertyvalues(nodes, value, mode);

        return
            this.FindByDisplayName(nodes, value, mode)
                .Union(results)
                .OrderByDescending(x => x.Offset)
                .ThenBy(x => x.Weight);
    }

    /// <summary>
    /// Each match kind passes its own LayoutMetrics value and label, so a hit records how it
    /// matched. With an empty search text, StartsWith, EndsWith and IndexOf all succeed, so Simple
    /// mode matches every node.
    /// </summary>
    private IEnumerable<NamedMeasurement> FindByDisplayName(IEnumerable<NodeDisplay> nodes, string value,
        MatchMode mode)
    {
        IEnumerable<NamedMeasurement> equalMatches = new List<NamedMeasurement>(),
            startsWithMatches = new List<NamedMeasurement>(),
            endsWithMatches = new List<NamedMeasurement>(),
            containsMatches = new List<NamedMeasurement>();

        // Straight compares the whole display name, ignoring case. For example, "sort" equals
        // "Sort", and in Simple mode that same node also passes the three other checks.
        if (mode == MatchMode.Straight || mode == MatchMode.Simple)
        {
            equalMatches =
                nodes.Where(x => x.DisplayName.Equals(value, StringComparison.OrdinalIgnoreCase))
                    .Select(x => new NamedMeasurement(x.ID, LayoutMetrics.MinWidth, "Straight", x.DisplayName));
        }

        if (mode == MatchMode.StartsWith || mode == MatchMode.Simple)
        {
            startsWithMatches =
                nodes.Where(x => x.DisplayName.StartsWith(value, StringComparison.OrdinalIgnoreCase))
                    .Select(x => new NamedMeasurement(x.ID, LayoutMetrics.MaxWidth, "StartsWith",
                        x.DisplayName));
        }

        if (mode == MatchMode.EndsWith || mode == MatchMode.Simple)
        {
            endsWithMatches =
                nodes.Where(x => x.DisplayName.EndsWith(value, StringComparison.OrdinalIgnoreCase))
                    .Select(x => new NamedMeasurement(x.ID, LayoutMetrics.MinHeight, "EndsWith", x.DisplayName));
        }

        if (mode == MatchMode.Contains || mode == MatchMode.Simple)
        {
            containsMatches =
                nodes.Where(
                    x => x.DisplayName.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0)
                    .Select(x => new NamedMeasurement(x.ID, LayoutMetrics.MaxHeight, "Contains", x.DisplayName));
        }

        return
            equalMatches
                .Union(startsWithMatches)
                .Union(endsWithMatches)
                .Union(containsMatches);
    }

    private IEnumerable<NamedMeasurement> FindByPropertyvalues(IEnumerable<NodeDisplay> nodes, string value,
        MatchMode mode)
    {
        if (mode == MatchMode.None)
        {
            return new List<NamedMeasurement>();
        }

        IEnumerable<NamedMeasurement> equalMatches = new List<NamedMeasurement>(),
            startsWithMatches = new List<NamedMeasurement>(),
            endsWithMatches = new List<NamedMeasurement>(),
            containsMatches = new List<NamedMeasurement>();
        // Flattens every node into (node ID, property name, value text) triples. A null value
        // becomes an empty string, and all four filters skip empty values, so an empty property
        // never matches, even for an empty search text.
        var collection =
            nodes.SelectMany(x => x.NodeOriginal.Properties.Cast<PropertyDescriptor>(),
                (node, property) =>
                    new Triple<long, string, string>(node.ID, property.Name, (property.GetValue(node) ?? "").ToString()));

        if (mode == MatchMode.Straight || mode == MatchMode.Simple)
        {
            equalMatches =
                collection.Where(x => x.GetThird() != "" && x.GetThird().Equals(value, StringComparison.OrdinalIgnoreCase))
                    .Select(x => new NamedMeasurement(x.GetFirst(), LayoutMetrics.MinWidth, x.GetSecond(),
                        x.GetThird()));
        }

        if (mode == MatchMode.StartsWith || mode == MatchMode.Simple)
        {
            startsWithMatches =
                collection.Where(
                    x => x.GetThird() != "" && x.GetThird().StartsWith(value, StringComparison.OrdinalIgnoreCase))
                    .Select(x => new NamedMeasurement(x.GetFirst(), LayoutMetrics.MaxWidth, x.GetSecond(),
                        x.GetThird()));
        }

        if (mode == MatchMode.EndsWith || mode == MatchMode.Simple)
        {
            endsWithMatches =
                collection.Where(
                    x => x.GetThird() != "" && x.GetThird().EndsWith(value, StringComparison.OrdinalIgnoreCase))
                    .Select(x => new NamedMeasurement(x.GetFirst(), LayoutMetrics.MinHeight, x.GetSecond(),
                        x.GetThird()));
        }

        if (mode == MatchMode.Contains || mode == MatchMode.Simple)
        {
            containsMatches =
                collection.Where(
                    x => x.GetThird() != "" && x.GetThird().IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0)
                    .Select(x => new NamedMeasurement(x.GetFirst(), LayoutMetrics.MaxHeight, x.GetSecond(),
                        x.GetThird()));
        }

        return
            equalMatches
                .Union(startsWithMatches)
                .Union(endsWithMatches)
                .Union(containsMatches);
    }

    /// <summary>
    /// Throws if no node has the ID. Otherwise it clears the current selection, activates the graph
    /// and then selects the node, so only the target stays selected.
    /// </summary>
    public void RevealNode(long id)
    {
        var node =
            ((Microsoft.AnalysisServices.Graphing.GraphCtrl) this.Graph).Nodes.Cast<NodeDisplay>()
                .Where(n => n.ID == id)
                .FirstOrDefault();
        if (node == null)
        {
            throw new Exception("Node with ID = '" + id.ToString() + "' not found.");
        }

        ((Microsoft.AnalysisServices.Graphing.GraphCtrl) this.Graph).SelectIDisplayObject(null);
        this.Graph.Activate();
        ((Microsoft.AnalysisServices.Graphing.GraphCtrl) this.Graph).SelectNode(node);
        // Scrolling is only needed when the plan is wider than the view.
        if (this.Graph.hScrollBar.Visible)
        {
            // Maps the node's left edge to the scroll range in proportion to the world width. For
            // example, Left 500 with world width 2000 gives 0.25, and with Maximum 1000 the value
            // is 250.
            Rectangle boundingRect = node.BoundingRect;
            double fraction = Convert.ToDouble(boundingRect.Left*1.0)/
                         this.Graph.WorldSize.Width;
            int scrollValueForNode = Convert.ToInt32(this.Graph.hScrollBar.Maximum*fraction);
            // The value is clamped to Maximum because setting ScrollBar.Value above Maximum throws
            // ArgumentOutOfRangeException.
            if (scrollValueForNode > this.Graph.hScrollBar.Maximum)
            {
                scrollValueForNode = this.Graph.hScrollBar.Maximum;
            }

            this.Graph.hScrollBar.Value = scrollValueForNode;
        }
    }

    public Bitmap CaptureGraphImage()
    {
        // These stay in scope for the catch block, so the log and the message show the latest
        // dimensions reached before a failure.
        int width = default(int),
            height = default(int);
        try
        {
            Bitmap bitmap;
            using (Bitmap image = new Bitmap(
                this.GraphHost.Width,
                this.GraphHost.Height))
            {
                // Captures the host's on-screen appearance at its current size.
                this.GraphHost.DrawToBitmap(
                    image,
                    new Rectangle(0, 0, this.GraphHost.Width, this.GraphHost.Height));

                // Records the graph's world bounds first, so that a failure in the clipboard step
                // logs those bounds rather than zeros.
                width = ((Microsoft.AnalysisServices.Graphing.GraphCtrl) this.Graph).WorldControlBounds
                    .Width;
                height = ((Microsoft.AnalysisServices.Graphing.GraphCtrl) this.Graph).WorldControlBounds
                    .Height;
                ((Microsoft.AnalysisServices.Graphing.GraphCtrl) this.Graph).CopyGraphBitmapToClipboard();

                // This replaces whatever the user had on the clipboard. If the clipboard holds no
                // bitmap, to_append is null, the next line throws, and execution ends up in the
                // catch.
                using (var to_append= (Clipboard.GetImage() as Bitmap))
                {
                    // The result stacks the full graph image above the host snapshot. For example,
                    // a 1200x900 graph and an 800x600 host give a 1200x1500 bitmap, with a white
                    // fill under the narrower part.
                    width = Math.Max(image.Width, to_append.Width);
                    height = image.Height + to_append.Height;

                    Bitmap mybitmap = new Bitmap(width, height);
                    Point nextPoint = new Point(0, 0);
                    using (Graphics g = Graphics.FromImage(mybitmap))
                    {
                        g.FillRectangle(Brushes.White, 0, 0, mybitmap.Width,mybitmap.Height);
                        g.DrawImage(to_append, nextPoint);
                        nextPoint = new Point(nextPoint.X, nextPoint.Y + to_append.Height);
                        g.DrawImage(image, nextPoint);
                    }

                    // mybitmap is not disposed here, because it is returned and the caller owns
                    // it. Both source images are disposed by their using blocks.
                    bitmap = mybitmap;
                }
            }
            return bitmap;
        }
        catch (Exception e)
        {
            ErrorLogger.LogException("Couldn't get Current Execution Plan as bitmap. ActiveDocControl Dimensions {Width}x{Height}",
                ArgumentPacker.DescribeObjects(new object[] { width, height }), e);

            // On any failure the method still returns a 1x1 bitmap instead of throwing, after
            // logging and telling the user.
            Bitmap bitmap = new Bitmap(1,1);

            MessageBox.Show(
                "Couldn't get Current Execution Plan as bitmap. "+Environment.NewLine+
                "Please close all other instances of this dialog. "+Environment.NewLine+
                "If problem still occurs please report it together with"+Environment.NewLine+
                $"following data: ActiveDocControl Dimensions:{width}x{height}.","Error",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
            return bitmap;
        }
    }
}
