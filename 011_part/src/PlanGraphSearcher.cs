/*
 * Searches, selects and captures nodes of a plan graph hosted inside a Windows Forms control. The
 * constructor locates the graph control and a second host control among the host's descendants;
 * every later member reads from these. FindNodes matches a search string against each node's
 * display name and property values. SelectNodeById selects a node and scrolls to it.
 * CaptureGraphImage stacks a screenshot of the host control above an image of the graph taken
 * through the clipboard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.SqlServer.Management.SqlMgmt.ShowPlan;
using GraphCtrl = Microsoft.AnalysisServices.Graphing.GraphCtrl;

public class PlanGraphSearcher
{
    /// <summary>
    /// Captures the host and the two controls found under it; they are read again on every later
    /// call and never refreshed.
    /// </summary>
    public PlanGraphSearcher(Control hostControl)
    {
        this.HostControl = hostControl;
        // The descendant list is materialized once so both lookups below scan the same snapshot.
        List<Control> controls = ControlTree.a(this.HostControl).ToList();
        this.Graph = controls.OfType<GraphControl>().FirstOrDefault();
        // FirstOrDefault leaves GraphHostControl null when no type name matches, and the same
        // holds for Graph above.
        this.GraphHostControl = controls.Where(x => x.GetType().FullName.Contains(PayloadLoader.LookupPayload(19228))).FirstOrDefault();
    }

    /// <summary>
    /// Tries two keys on the root node's original data in order and falls back to an empty string,
    /// so the result is never null.
    /// </summary>
    public string NodeText
    {
        get
        {
            string text = this.Graph.RootNode.NodeOriginal.Root[PayloadLoader.LookupPayload(19706)] as string;
            if (text == null)
            {
                text = this.Graph.RootNode.NodeOriginal.Root[PayloadLoader.LookupPayload(19688)] as string;
                if (text == null)
                {
                    text = "";
                }
            }
            return text;
        }
    }

    public Control HostControl { get; private set; }

    public GraphControl Graph { get; private set; }

    public Control GraphHostControl { get; private set; }

    /// <summary>
    /// Searching without a mode runs every match kind.
    /// </summary>
    public System.Collections.Generic.IEnumerable<LabeledMeasurement> FindNodes(string from) => FindNodes(from, y.All);
    public System.Collections.Generic.IEnumerable<LabeledMeasurement> FindNodes(string from, y mode)
    {
        // Returns an empty list before touching Graph.
        if (mode == y.None)
        {
            return new List<LabeledMeasurement>();
        }
        // The node sequence is lazy, so the graph's node collection is read again by each match
        // query that runs.
        var nodes = ((GraphCtrl)this.Graph).Nodes.Cast<NodeDisplay>();
        var propMatches = GetPropertyMatches(nodes, from, mode);
        var displayNameMatches = GetDisplayNameMatches(nodes, from, mode);
        // Name matches and property matches are merged with Union and then ordered by Index
        // descending, with ties ordered by Ratio ascending.
        return displayNameMatches
            .Union(propMatches)
            .OrderByDescending(x => x.Index)
            .ThenBy(x => x.Ratio)
            ;
    }
    /// <summary>
    /// Each enabled match kind gets its own ordinal, case-insensitive test on DisplayName and its
    /// own LayoutDefaults margin value. Kinds left disabled stay as empty lists, so the unions
    /// below need no null checks.
    /// </summary>
    private System.Collections.Generic.IEnumerable<LabeledMeasurement> GetDisplayNameMatches(System.Collections.Generic.IEnumerable<NodeDisplay> nodes, string from, y mode)
    {
        System.Collections.Generic.IEnumerable<LabeledMeasurement> exactMatches = new List<LabeledMeasurement>()
            , startsWithMatches = new List<LabeledMeasurement>()
            , endsWithMatches = new List<LabeledMeasurement>()
            , containsMatches = new List<LabeledMeasurement>();
        // In All mode one node can satisfy several kinds; for "Sort" against "Sort", exact,
        // starts-with, ends-with and contains all match, producing four results.
        if (mode == y.Exact || mode == y.All)
        {
            System.Collections.Generic.IEnumerable<NodeDisplay> matches = nodes.Where(x => x.DisplayName.Equals(from, StringComparison.OrdinalIgnoreCase));
            exactMatches = matches.Select(x => new LabeledMeasurement(x.ID, LayoutDefaults.MarginLeft, PayloadLoader.LookupPayload(19208), x.DisplayName));
        }
        if (mode == y.StartsWith || mode == y.All)
        {
            System.Collections.Generic.IEnumerable<NodeDisplay> startsWithRecords = nodes.Where(x => x.DisplayName.StartsWith(from, StringComparison.OrdinalIgnoreCase));
            startsWithMatches = startsWithRecords.Select(x => new LabeledMeasurement(x.ID, LayoutDefaults.MarginTop, PayloadLoader.LookupPayload(19253), x.DisplayName));
        }
        if (mode == y.EndsWith || mode == y.All)
        {
            System.Collections.Generic.IEnumerable<NodeDisplay> endsWithRecords = nodes.Where(x => x.DisplayName.EndsWith(from, StringComparison.OrdinalIgnoreCase));
            endsWithMatches = endsWithRecords.Select(x => new LabeledMeasurement(x.ID, LayoutDefaults.MarginRight, PayloadLoader.LookupPayload(19234), x.DisplayName));
        }
        if (mode == y.Contains || mode == y.All)
        {
            System.Collections.Generic.IEnumerable<NodeDisplay> containsRecords = nodes.Where(x => x.DisplayName.IndexOf(from, StringComparison.OrdinalIgnoreCase) >= 0);
            containsMatches = containsRecords.Select(x => new LabeledMeasurement(x.ID, LayoutDefaults.MarginBottom, PayloadLoader.LookupPayload(19247), x.DisplayName));
        }
        // The returned sequence is deferred, so the queries run only when the caller enumerates
        // it.
        return exactMatches.Union(startsWithMatches).Union(endsWithMatches).Union(containsMatches);
    }
    /// <summary>
    /// Mirrors GetDisplayNameMatches, but tests every property value of every node and labels each
    /// hit with the property's name.
    /// </summary>
    private System.Collections.Generic.IEnumerable<LabeledMeasurement> GetPropertyMatches(System.Collections.Generic.IEnumerable<NodeDisplay> nodes, string from, y mode)
    {
        var exactMatches = (System.Collections.Generic.IEnumerable<LabeledMeasurement>)new List<LabeledMeasurement>();
        var startsWithMatches = (System.Collections.Generic.IEnumerable<LabeledMeasurement>)new List<LabeledMeasurement>();
        var endsWithMatches = (System.Collections.Generic.IEnumerable<LabeledMeasurement>)new List<LabeledMeasurement>();
        var containsMatches = (System.Collections.Generic.IEnumerable<LabeledMeasurement>)new List<LabeledMeasurement>();
        if (mode == y.None)
        {
            return new List<LabeledMeasurement>();
        }
        // Flattens nodes into (node ID, property name, value text) triples; a null value becomes
        // an empty string. This query is lazy, so GetValue runs once per pass for each enabled
        // match kind.
        var allProps = nodes.SelectMany(
            node => node.NodeOriginal.Properties.Cast<System.ComponentModel.PropertyDescriptor>(),
            (node, prop) => new
            {
                nodeID = node.ID,
                propName = prop.Name,
                propValue = (prop.GetValue(node) ?? "").ToString()
            }
        );
        // Empty values are skipped in every kind, since an empty search string would otherwise
        // match each blank property.
        if (mode == y.Exact || mode == y.All)
        {
            var exactProps = allProps.Where(x => x.propValue != "" && x.propValue.Equals(from, StringComparison.OrdinalIgnoreCase)).Select(x => new LabeledMeasurement(x.nodeID, LayoutDefaults.MarginLeft, x.propName, x.propValue));
            exactMatches = exactProps;
        }
        if (mode == y.StartsWith || mode == y.All)
        {
            var startsWithProps = allProps.Where(x => x.propValue != "" && x.propValue.StartsWith(from, StringComparison.OrdinalIgnoreCase)).Select(x => new LabeledMeasurement(x.nodeID, LayoutDefaults.MarginTop, x.propName, x.propValue));
            startsWithMatches = startsWithProps;
        }
        if (mode == y.EndsWith || mode == y.All)
        {
            var endsWithProps = allProps.Where(x => x.propValue != "" && x.propValue.EndsWith(from, StringComparison.OrdinalIgnoreCase)).Select(x => new LabeledMeasurement(x.nodeID, LayoutDefaults.MarginRight, x.propName, x.propValue));
            endsWithMatches = endsWithProps;
        }
        if (mode == y.Contains || mode == y.All)
        {
            var containsProps = allProps.Where(x => x.propValue != "" && x.propValue.IndexOf(from, StringComparison.OrdinalIgnoreCase) >= 0).Select(x => new LabeledMeasurement(x.nodeID, LayoutDefaults.MarginBottom, x.propName, x.propValue));
            containsMatches = containsProps;
        }
        return exactMatches.Union(startsWithMatches).Union(endsWithMatches).Union(containsMatches);
    }

    /// <summary>
    /// Throws when no node in the graph carries the ID, for example after the graph was rebuilt
    /// since the search.
    /// </summary>
    public void SelectNodeById(long nodeId)
    {
        var node = ((GraphCtrl)this.Graph).Nodes.Cast<NodeDisplay>().Where(x => x.ID == nodeId).FirstOrDefault();
        if (node == null)
        {
            throw new Exception("Lost connection to plan graph when trying to jump to node " + nodeId.ToString() + ".");
        }
        ((GraphCtrl)this.Graph).SelectIDisplayObject(null);
        // The selection is cleared before the graph is activated and the node selected.
        this.Graph.Activate();
        ((GraphCtrl)this.Graph).SelectNode(node);
        // Without a visible horizontal scrollbar there is nothing to scroll, so selection alone is
        // enough.
        if (!((GraphCtrl)this.Graph).hScrollBar.Visible)
        {
            return;
        }
        Rectangle rect = node.BoundingRect;
        // Maps the node's left edge to the scrollbar proportionally. With Left 500, a world width
        // of 2000 and a Maximum of 1000, percent is 0.25 and pos is 250.
        double percent = rect.Left * 1.0 / ((GraphCtrl)this.Graph).WorldSize.Width;
        // Min keeps pos within Maximum when the node's left edge lies at or beyond the world
        // width.
        int pos = Math.Min(Convert.ToInt32(((GraphCtrl)this.Graph).hScrollBar.Maximum * percent), ((GraphCtrl)this.Graph).hScrollBar.Maximum);
        ((GraphCtrl)this.Graph).hScrollBar.Value = pos;
    }
    /// <summary>
    /// Returns the combined image, or a 1x1 bitmap after logging and showing a message when any
    /// step fails.
    /// </summary>
    public System.Drawing.Bitmap CaptureGraphImage()
    {
        // Declared outside the try so the catch can report the size reached before the failure.
        int w = 0, h = 0;
        try
        {
            System.Drawing.Bitmap plan = null;
            // Renders the host control as currently shown, at its on-screen size.
            using (System.Drawing.Bitmap qry = new System.Drawing.Bitmap(this.GraphHostControl.Width, this.GraphHostControl.Height))
            {
                this.GraphHostControl.DrawToBitmap(qry, new System.Drawing.Rectangle(0, 0, this.GraphHostControl.Width, this.GraphHostControl.Height));
                // These world bounds are what gets reported if the clipboard step fails; they are
                // overwritten once the combined size is known.
                w = ((GraphCtrl)this.Graph).WorldControlBounds.Width;
                h = ((GraphCtrl)this.Graph).WorldControlBounds.Height;
                ((GraphCtrl)this.Graph).CopyGraphBitmapToClipboard();
                // CopyGraphBitmapToClipboard replaces whatever the clipboard held, and the graph
                // image is read back from it here.
                using (var img = System.Windows.Forms.Clipboard.GetImage() as System.Drawing.Bitmap)
                {
                    // The images are stacked vertically: a 800x200 capture and a 1200x900 graph
                    // give a 1200x1100 result.
                    w = Math.Max(qry.Width, img.Width);
                    h = qry.Height + img.Height;
                    plan = new System.Drawing.Bitmap(w, h);
                    System.Drawing.Point img2Pt = new System.Drawing.Point(0, 0);
                    using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(plan))
                    {
                        // The white fill covers the strip beside the narrower image, which the
                        // bitmap would otherwise leave transparent.
                        g.FillRectangle(System.Drawing.Brushes.White, 0, 0, plan.Width, plan.Height);
                        g.DrawImage(qry, img2Pt);
                        // The second image starts directly below the first.
                        img2Pt = new System.Drawing.Point(img2Pt.X, img2Pt.Y + qry.Height);
                        g.DrawImage(img, img2Pt);
                    }
                }
            }
            return plan;
        }
        catch (Exception ex)
        {
            TraceLogger.LogException("Error trying to generate execution plan image.", AppInfo.n(new object[] { w, h }), ex);
            MessageBox.Show("Sorry, we encountered an error trying to generate the image." + Environment.NewLine + "Maybe try with a smaller execution plan." + Environment.NewLine + PayloadLoader.LookupPayload(19419) + string.Format("Plan size: {0}, {1}", w, h)
                , "SSMS Tools"
                , MessageBoxButtons.OK
                , MessageBoxIcon.Error
            );
            // A placeholder bitmap rather than null, so callers always receive an image.
            return new System.Drawing.Bitmap(1, 1);
        }
    }
}
