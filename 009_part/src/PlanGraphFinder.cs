/*
 * Locates an execution plan graph and a diagnostics control inside a host control, then searches,
 * selects and captures the plan's nodes. A search matches text case-insensitively against each
 * node's display name and its property values, tags every hit with a scale value for its match
 * kind, and returns the merged hits sorted. Selecting a node by ID highlights it and moves the
 * horizontal scrollbar toward it. Capturing stacks an image of the diagnostics control above a
 * plan image taken through the clipboard. The controls found by the constructor are used later
 * without null checks, so both must exist.
 */
using Microsoft.SqlServer.Management.SqlMgmt;
using Microsoft.SqlServer.Management.SqlMgmt.ShowPlan;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

public class PlanGraphFinder
{
    public PlanGraphFinder(Control control)
    {
        this.HostControl = control;
        // The lookup result is materialized once so both searches below scan the same list.
        List<Control> ds = ControlGridExtensions.GetAllControls(this.HostControl).ToList<Control>();
        this.GraphControl = ds.OfType<GraphControl>().FirstOrDefault<GraphControl>(); // This finds the execution plan control
        // The diagnostics control is found by a substring of its type's full name and stays null
        // if no control matches.
        this.FilterControl = ds.Where<Control>(x => x.GetType().FullName.Contains("GraphControlDiagnostics")).FirstOrDefault<Control>();
    }

    public string RootTitle
    {
        get
        {
            // Tries the statement text key first, then the T-SQL text key, and falls back to an
            // empty string so callers never get null.
            String rootNodeTSql = this.GraphControl.RootNode.NodeOriginal.Root["StatementText"] as String; ;
            if (rootNodeTSql == null)
            {
                rootNodeTSql = this.GraphControl.RootNode.NodeOriginal.Root["TSQLText"] as String; ;
                if (rootNodeTSql == null)
                {
                    rootNodeTSql = "";
                }
            }
            return rootNodeTSql;
        }
    }

    public Control HostControl { get; private set; }
    public GraphControl GraphControl { get; private set; }
    public Control FilterControl { get; private set; }
    public IEnumerable<LabeledOffsetValue> SearchNodes(string searchText)
    {
        // Runs every match kind at once.
        return this.SearchNodesByKind(searchText, MatchMode.All);
    }

    public IEnumerable<LabeledOffsetValue> SearchNodesByKind(string searchText, MatchMode mode)
    {
        // Returns an empty list for None so no graph nodes are read at all.
        if (mode == MatchMode.None)
        {
            return new List<LabeledOffsetValue>();
        }
        // Cast is lazy, so the graph's nodes are read only when the result is enumerated.
        IEnumerable<NodeDisplay> doNodes = Enumerable.Cast<NodeDisplay>(this.GraphControl.Nodes);
        IEnumerable<LabeledOffsetValue> propertyResults = this.SearchNodeProperties(doNodes, searchText, mode);
        // Hits are ordered by Offset from high to low, with ties broken by the matched text.
        return Enumerable.Union<LabeledOffsetValue>(this.SearchNodeNames(doNodes, searchText, mode), propertyResults).OrderByDescending(x => x.Offset).ThenBy(x => x.Value);
    }

    private IEnumerable<LabeledOffsetValue> SearchNodeNames(IEnumerable<NodeDisplay> nodes, string searchText, MatchMode mode)
    {
        // Each kind starts empty so kinds the mode skips add nothing to the union.
        IEnumerable<LabeledOffsetValue> doExactMatchResults = new List<LabeledOffsetValue>();
        IEnumerable<LabeledOffsetValue> doStartsWithResults = new List<LabeledOffsetValue>();
        IEnumerable<LabeledOffsetValue> doEndWithResults = new List<LabeledOffsetValue>();
        IEnumerable<LabeledOffsetValue> doContainsResults = new List<LabeledOffsetValue>();
        // Under All, one name can match several kinds: a node named "Sort" searched with "sort"
        // yields exact, starts-with, ends-with and contains hits, each with its own scale and
        // label.
        if (mode == MatchMode.ExactMatch || mode == MatchMode.All)
        {
            doExactMatchResults = nodes.Where(x => x.DisplayName.Equals(searchText, StringComparison.OrdinalIgnoreCase))
                .Select(x => new LabeledOffsetValue(x.ID, ScaleConstants.FirstScale, StringTable.fe(14676), x.DisplayName));
        }
        if (mode == MatchMode.StartsWith || mode == MatchMode.All)
        {
            doStartsWithResults = nodes.Where(x => x.DisplayName.StartsWith(searchText, StringComparison.OrdinalIgnoreCase))
                .Select(x => new LabeledOffsetValue(x.ID, ScaleConstants.SecondScale, StringTable.fe(14699), x.DisplayName));
        }
        if (mode == MatchMode.EndsWith || mode == MatchMode.All)
        {
            doEndWithResults = nodes.Where(x => x.DisplayName.EndsWith(searchText, StringComparison.OrdinalIgnoreCase))
                .Select(x => new LabeledOffsetValue(x.ID, ScaleConstants.ThirdScale, StringTable.fe(14718), x.DisplayName));
        }
        if (mode == MatchMode.Contains || mode == MatchMode.All)
        {
            doContainsResults = nodes.Where(x => x.DisplayName.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0)
                .Select(x => new LabeledOffsetValue(x.ID, ScaleConstants.FourthScale, StringTable.fe(14605), x.DisplayName));
        }
        // Union drops items that compare equal under LabeledOffsetValue's equality.
        return Enumerable.Union<LabeledOffsetValue>(Enumerable.Union<LabeledOffsetValue>(Enumerable.Union<LabeledOffsetValue>(doExactMatchResults, doStartsWithResults), doEndWithResults), doContainsResults);
    }

    private IEnumerable<LabeledOffsetValue> SearchNodeProperties(IEnumerable<NodeDisplay> nodes, string searchText, MatchMode mode)
    {
        IEnumerable<LabeledOffsetValue> doExactMatchResults = new List<LabeledOffsetValue>();
        IEnumerable<LabeledOffsetValue> doStartsWithResults = new List<LabeledOffsetValue>();
        IEnumerable<LabeledOffsetValue> doEndWithResults = new List<LabeledOffsetValue>();
        IEnumerable<LabeledOffsetValue> doContainsResults = new List<LabeledOffsetValue>();
        if (mode == MatchMode.None)
        {
            return new List<LabeledOffsetValue>();
        }
        // Flattens the nodes into one triple per property: node ID, property name and value text,
        // with a null value turned into an empty string.
        IEnumerable<Triple<long, string, string>> props = nodes.SelectMany<NodeDisplay, PropertyDescriptor, Triple<long, string, string>>(x => x.NodeOriginal.Properties.Cast<PropertyDescriptor>(), (x, y) => new Triple<long, string, string>(x.ID, y.Name, (y.GetValue(x) ?? "").ToString()));
        if (mode == MatchMode.ExactMatch || mode == MatchMode.All)
        {
            // Empty values are excluded, but an empty search text still matches every non-empty
            // value under StartsWith, EndsWith and Contains.
            doExactMatchResults = props.Where(x => x.Third() != "" && x.Third().Equals(searchText, StringComparison.OrdinalIgnoreCase))
                .Select(x => new LabeledOffsetValue(x.First(), ScaleConstants.FirstScale, x.Second(), x.Third()));
        }
        if (mode == MatchMode.StartsWith || mode == MatchMode.All)
        {
            doStartsWithResults = props.Where(x => x.Third() != "" && x.Third().StartsWith(searchText, StringComparison.OrdinalIgnoreCase))
                .Select(x => new LabeledOffsetValue(x.First(), ScaleConstants.SecondScale, x.Second(), x.Third()));
        }
        if (mode == MatchMode.EndsWith || mode == MatchMode.All)
        {
            doEndWithResults = props.Where(x => x.Third() != "" && x.Third().EndsWith(searchText, StringComparison.OrdinalIgnoreCase))
                .Select(x => new LabeledOffsetValue(x.First(), ScaleConstants.ThirdScale, x.Second(), x.Third()));
        }
        if (mode == MatchMode.Contains || mode == MatchMode.All)
        {
            doContainsResults = props.Where(x => x.Third() != "" && x.Third().IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0)
                .Select(x => new LabeledOffsetValue(x.First(), ScaleConstants.FourthScale, x.Second(), x.Third()));
        }
        // Unlike name hits, property hits are labeled with the property name instead of a fixed
        // label.
        return Enumerable.Union<LabeledOffsetValue>(Enumerable.Union<LabeledOffsetValue>(Enumerable.Union<LabeledOffsetValue>(doExactMatchResults, doStartsWithResults), doEndWithResults), doContainsResults);
    }

    public void SelectNodeById(long id)
    {
        // Takes the first node whose ID matches.
        NodeDisplay doExtract = this.GraphControl.Nodes.Cast<NodeDisplay>().Where<NodeDisplay>(x => x.ID == id).FirstOrDefault<NodeDisplay>();
        if (doExtract == null)
        {
            // An unknown ID throws instead of leaving the current selection in place.
            throw new Exception("Node chooers " + id.ToString() + " NOT found");
        }
        // The current selection is cleared before the node is selected.
        this.GraphControl.SelectIDisplayObject(null);
        // The graph is activated before selecting so the new selection lands on a focused control.
        this.GraphControl.Activate();
        this.GraphControl.SelectNode(doExtract);
        // With no horizontal scrollbar the whole plan already fits, so no scrolling is needed.
        if (this.GraphControl.hScrollBar.Visible == false)
        {
            return;
        }
        System.Drawing.Rectangle boundingRectangle = doExtract.BoundingRect;
        // The node's left edge as a fraction of the world width, e.g. Left 500 in a world 2000
        // wide gives 0.25.
        double doRightSideLogicalSizeInPercentage = boundingRectangle.Left * 1.0 / this.GraphControl.WorldSize.Width;
        // The fraction is scaled to the scrollbar range and capped at Maximum; with Maximum 400
        // the example above gives 100.
        int doExtractRihtValue = Math.Min(Convert.ToInt32(this.GraphControl.hScrollBar.Maximum * doRightSideLogicalSizeInPercentage), this.GraphControl.hScrollBar.Maximum);
        this.GraphControl.hScrollBar.Value = doExtractRihtValue;
    }

    public System.Drawing.Bitmap CaptureGraphImage()
    {
        int doWidth = 0;
        int doHeight = 0;
        System.Drawing.Bitmap result = null;
        try
        {
            System.Drawing.Bitmap graphConvertedToTxt = null;
            // The diagnostics control is rendered first and forms the top band of the final image.
            using (System.Drawing.Bitmap newBitMap = new System.Drawing.Bitmap(this.FilterControl.Width, this.FilterControl.Height))
            {
                this.FilterControl.DrawToBitmap(newBitMap, new System.Drawing.Rectangle(0, 0, this.FilterControl.Width, this.FilterControl.Height));
                doWidth = this.GraphControl.WorldControlBounds.Width;
                doHeight = this.GraphControl.WorldControlBounds.Height;
                // Copying the graph replaces whatever the clipboard held before.
                this.GraphControl.CopyGraphBitmapToClipboard();
                // If the clipboard has no bitmap, reading its Width throws and control passes to
                // the catch block.
                using (System.Drawing.Bitmap graphConvertedImage = Clipboard.GetImage() as System.Drawing.Bitmap)
                {
                    // The output is as wide as the wider image and as tall as both combined, e.g.
                    // 800x40 over 1200x600 gives 1200x640.
                    doWidth = Math.Max(newBitMap.Width, graphConvertedImage.Width);
                    doHeight = newBitMap.Height + graphConvertedImage.Height;
                    graphConvertedToTxt = new System.Drawing.Bitmap(doWidth, doHeight);
                    System.Drawing.Point a = new System.Drawing.Point(0, 0);
                    using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(graphConvertedToTxt))
                    {
                        // A white fill covers the area beside the narrower image, which would
                        // otherwise stay transparent.
                        g.FillRectangle(System.Drawing.Brushes.White, 0, 0, graphConvertedToTxt.Width, graphConvertedToTxt.Height);
                        g.DrawImage(newBitMap, a);
                        // The plan image is drawn directly below the diagnostics band.
                        a = new System.Drawing.Point(a.X, a.Y + newBitMap.Height);
                        g.DrawImage(graphConvertedImage, a);
                    }
                }
            }
            result = graphConvertedToTxt;
        }
        catch (Exception exc)
        {
            // The logged size is the combined size if it was computed, otherwise the graph's world
            // bounds, or zero if the failure came earlier.
            TraceLog.LogException("As of now with AND/OR sub queries Hstore can't have width:{0} nor height{1}", GarveBexUtil.DescribeObjects(new object[] { doWidth, doHeight }), exc);
            string strMessage = string.Concat("Can't Copy Query Hstore Sql Execution Plan, it is too large.", Environment.NewLine, "So Query Hstore Feature Will Not Store a Query.", Environment.NewLine, "We are sorry for the inconvenience. ", String.Format("Your Graphical Plan Width is {0}, Height is {1}", doWidth, doHeight));
            MessageBox.Show(strMessage, "Excution Plan Too Large For Query Hstore", MessageBoxButtons.OK, MessageBoxIcon.Error);
            // A 1x1 bitmap is returned instead of null, so callers always get an image.
            result = new Bitmap(1, 1);
        }
        return result;
    }
}
