/*
 * Wraps a WinForms host that holds a showplan graph and finds the graph control and a drawing
 * surface among the controls its GetControls returns. It then searches node names and node
 * property values as text, selects a node by ID and scrolls to it, and captures an image that
 * stacks the graph's clipboard rendering above a snapshot of the surface. Search results are
 * LabeledReading items that carry a LayoutScales value for the kind of match (exact, starts with,
 * ends with, contains) and are ranked by Position and then Value. Every member after the
 * constructor reads Graph or Canvas, which the constructor fills.
 */
using Microsoft.AnalysisServices.Graphing;
using Microsoft.SqlServer.Management.SqlMgmt.ShowPlan;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NodeDisplay = Microsoft.SqlServer.Management.SqlMgmt.ShowPlan.NodeDisplay;
using GraphNodeDisplay = Microsoft.AnalysisServices.Graphing.NodeDisplay;

public class PlanGraphViewer
{
    /// <summary>
    /// Enumerates the host's controls once. Graph is the first that is a GraphControl. Canvas is
    /// the first whose runtime type's full name contains that text, so Canvas may be the same
    /// object as Graph.
    /// </summary>
    public PlanGraphViewer(Control control)
    {
        // Initialize the instance variable
        this.Host = control;

        // Find the Control that contains the GraphCtrl
        List<Control> controls = control.GetControls().ToList();

        this.Graph = controls.OfType<GraphControl>().FirstOrDefault();

        // Find the GraphControl to play with
        this.Canvas = controls.Where(c => c.GetType().FullName.Contains("GraphControl")).FirstOrDefault();
    }

    /// <summary>
    /// Reads the root node's original data under "PhysicalOp", then falls back to "LogicalOp", then
    /// to an empty string. A stored value that is not a string counts as missing.
    /// </summary>
    public string StatementText => (this.Graph.RootNode.NodeOriginal.Root["PhysicalOp"] as string) ?? (this.Graph.RootNode.NodeOriginal.Root["LogicalOp"] as string) ?? "";

    public Control Host { get; private set; }

    public GraphControl Graph { get; private set; }

    public Control Canvas { get; private set; }

    /// <summary>
    /// Uses SearchMode.All, so all four kinds of match are returned.
    /// </summary>
    public IEnumerable<LabeledReading> Search(string str)
    {
        return this.SearchWithMode(str, SearchMode.All);
    }

    /// <summary>
    /// None returns an empty list straight away. Otherwise names and property values are searched
    /// separately, merged with Union (which drops items equal under LabeledReading's equality), and
    /// ordered by Position, highest first, then by Value. The query is deferred, so it reads the
    /// graph's nodes when it is enumerated.
    /// </summary>
    public IEnumerable<LabeledReading> SearchWithMode(string str, SearchMode mode)
    {
        if (mode == SearchMode.None)
        {
            return new List<LabeledReading>();
        }

        // Cast fails during enumeration if any node in the graph is not a ShowPlan NodeDisplay.
        IEnumerable<NodeDisplay> nodes = ((GraphCtrl)this.Graph).Nodes.Cast<NodeDisplay>();

        IEnumerable<LabeledReading> left = this.SearchNodeNames(nodes, str, mode);

        IEnumerable<LabeledReading> right = this.SearchNodeProperties(nodes, str, mode);
           
        return Enumerable.OrderByDescending(left.Union(right), bfx => bfx.Position).ThenBy(bfy => bfy.Value);
    }

    /// <summary>
    /// Each enabled mode adds one ordinal, case-insensitive test on DisplayName, each with its own
    /// scale and label. Under All one node can yield several readings: for the query "scan", the
    /// name "Scan" passes all four tests, and "Index Scan" passes ends with and contains. An empty
    /// query passes starts with, ends with and contains for every name.
    /// </summary>
    private IEnumerable<LabeledReading> SearchNodeNames(IEnumerable<NodeDisplay> nodes, string s, SearchMode mode)
    {
        // Disabled modes keep these empty lists, so the Union at the end works for any mode.
        IEnumerable<LabeledReading> el1 = new List<LabeledReading>();
        IEnumerable<LabeledReading> el2 = new List<LabeledReading>(); 
        IEnumerable<LabeledReading> el3 = new List<LabeledReading>();
        IEnumerable<LabeledReading> el4 = new List<LabeledReading>();

        Func<NodeDisplay, bool> op = null;
        Func<NodeDisplay, bool> op2 = null;
        Func<NodeDisplay, bool> op3 = null;
        Func<NodeDisplay, bool> op4 = null;

        if (mode == SearchMode.Exact || mode == SearchMode.All)
        {
            if (op == null)
            {
                op = nd => nd.DisplayName.Equals(s, StringComparison.OrdinalIgnoreCase);
            }

            el1 = nodes.Where(op).Select(c => new LabeledReading(c.ID, LayoutScales.HeaderScale, "Node Name", c.DisplayName));
        }

        if (mode == SearchMode.StartsWith || mode == SearchMode.All)
        {
            if (op2 == null)
            {
                op2 = nd => nd.DisplayName.StartsWith(s, StringComparison.OrdinalIgnoreCase);
            }

            el2 = nodes.Where(op2).Select(c => new LabeledReading(c.ID, LayoutScales.RowScale, "Node Starts With", c.DisplayName));
        }

        if (mode == SearchMode.EndsWith || mode == SearchMode.All)
        {
            if (op3 == null)
            {
                op3 = nd => nd.DisplayName.EndsWith(s, StringComparison.OrdinalIgnoreCase);
            }

            el3 = nodes.Where(op3).Select(c => new LabeledReading(c.ID,  LayoutScales.ColumnScale, "Node Ends With", c.DisplayName));
        }

        if (mode == SearchMode.Contains || mode == SearchMode.All)
        {
            if(op4 == null)
            {
                op4 = nd => nd.DisplayName.IndexOf(s, StringComparison.OrdinalIgnoreCase) >= 0;
            }

            el4 = nodes.Where(op4).Select(c => new LabeledReading(c.ID, LayoutScales.PaddingScale, "Node Contains", c.DisplayName));
        }

        // Union keeps first-seen order (exact, starts with, ends with, contains); the caller
        // applies the final ordering.
        return el1.Union(el2).Union(el3).Union(el4);
    }

    /// <summary>
    /// Matches the same four tests against property values, and each reading is labeled with the
    /// property's name rather than a fixed label. Properties whose value text is empty never match,
    /// even for an empty query.
    /// </summary>
    private IEnumerable<LabeledReading> SearchNodeProperties(IEnumerable<NodeDisplay> nodes, string s, SearchMode mode)
    {
        IEnumerable<LabeledReading> el1 = new List<LabeledReading>();
        IEnumerable<LabeledReading> el2 = new List<LabeledReading>();
        IEnumerable<LabeledReading> el3 = new List<LabeledReading>();
        IEnumerable<LabeledReading> el4 = new List<LabeledReading>();

        string query = s;

        // Repeats the caller's None check so direct calls also get an empty result.
        if (mode == SearchMode.None)
        {
            return new List<LabeledReading>();
        }

        // Flattens every node's original property descriptors into (node ID, property name, value
        // text) triples, with null values as empty text. This sequence is deferred, so under All
        // each property value is read and converted once per enabled mode, four times in all.
        IEnumerable<Triple<long, string, string>> options = nodes.SelectMany((NodeDisplay nd) => nd.NodeOriginal.Properties.Cast<PropertyDescriptor>(), (NodeDisplay nd, PropertyDescriptor pd) => new Triple<long, string, string>(nd.ID, pd.Name, (pd.GetValue(nd) ?? "").ToString()));

        if (mode == SearchMode.Exact || mode == SearchMode.All)
        {
            el1 = options.Where(c => c.GetThird() != "" && c.GetThird().Equals(query, StringComparison.OrdinalIgnoreCase)).Select(c => new LabeledReading(c.GetFirst(), LayoutScales.HeaderScale, c.GetSecond(), c.GetThird()));
        }

        if (mode == SearchMode.StartsWith || mode == SearchMode.All)
        {
            el2 = options.Where(c => c.GetThird() != "" && c.GetThird().StartsWith(query, StringComparison.OrdinalIgnoreCase)).Select(c => new LabeledReading(c.GetFirst(), LayoutScales.RowScale, c.GetSecond(), c.GetThird()));
        }

        if (mode == SearchMode.EndsWith || mode == SearchMode.All)
        {
            el3 = options.Where(c => c.GetThird() != "" && c.GetThird().EndsWith(query, StringComparison.OrdinalIgnoreCase)).Select(c => new LabeledReading(c.GetFirst(), LayoutScales.ColumnScale, c.GetSecond(), c.GetThird()));
        }

        if (mode == SearchMode.Contains || mode == SearchMode.All)
        {
            el4 = options.Where(c => c.GetThird() != "" && c.GetThird().IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0).Select(c => new LabeledReading(c.GetFirst(), LayoutScales.PaddingScale, c.GetSecond(), c.GetThird()));
        }

        return el1.Union(el2).Union(el3).Union(el4);
    }

    /// <summary>
    /// Finds the node with a linear scan and throws if no node has that ID. It then clears the
    /// selection, selects the node and activates the graph. Only the horizontal scroll bar is
    /// moved, and only when it is visible.
    /// </summary>
    public void SelectNodeById(long num)
    {
        // Find the node of interest
        NodeDisplay nodeOfInterest =
            ((GraphCtrl)this.Graph).Nodes.Cast<NodeDisplay>().Where(nd => nd.ID == num).FirstOrDefault();

        // If we don't find the node, it's probably a bug we need to know about
        if (nodeOfInterest == null)
        {
            throw new Exception("ERROR: Source node ID not found in this plan! Please report this to the support team. NodeID=" + num.ToString() + "");
        }

        // Clear the current selection
        ((GraphCtrl)this.Graph).SelectIDisplayObject(null);

        // Select the node
        ((GraphCtrl)this.Graph).SelectNode((GraphNodeDisplay)nodeOfInterest);

        // Activate the graph
        this.Graph.Activate();

        // If the scroll bar is visible, we need to figure out things the hard way
        if (((GraphCtrl)this.Graph).hScrollBar.Visible)
        {
            // Get the node
            Rectangle brect = ((GraphNodeDisplay)nodeOfInterest).BoundingRect;

            // Determine percentage of how far into the plan it is
            double per = (((double)brect.Left * 1.0) / (((GraphCtrl)this.Graph).WorldSize.Width));

            // Move the bar to that percent
            int val = Convert.ToInt32(((GraphCtrl)this.Graph).hScrollBar.Maximum * per);
            ((GraphCtrl)this.Graph).hScrollBar.Value = Math.Min(val, ((GraphCtrl)this.Graph).hScrollBar.Maximum);
        }
    }

    /// <summary>
    /// Draws Canvas into a bitmap, has the graph copy its own bitmap to the clipboard, and reads
    /// that bitmap back. The clipboard image goes on top and the canvas snapshot below it, on a
    /// white background. The user's clipboard contents are replaced as a side effect. Any failure,
    /// including an empty clipboard that makes img null, is logged and shown to the user, and the
    /// method returns a 1x1 bitmap, so it never returns null.
    /// </summary>
    public Bitmap CaptureGraphImage()
    {
        // Declare our return value
        Bitmap concatimg = null;

        // Declared outside the try so that the error report can show the last size computed.
        int width = 0;
        int height = 0;

        try
        {
            // Setup our destination bitmaps
            using (Bitmap rightDest = new Bitmap(this.Canvas.Width, this.Canvas.Height))
            {
                // Perform the copy
                this.Canvas.DrawToBitmap(rightDest, new Rectangle(0, 0, this.Canvas.Width, this.Canvas.Height));

                // Determine the actual visible size
                Size rectControlBounds = ((GraphCtrl)this.Graph).WorldControlBounds;

                // Hold the graph's world size until the clipboard image is read, so a failure in
                // the clipboard step reports that size.
                width = rectControlBounds.Width;
                height = rectControlBounds.Height;

                // Copy to the clipboard
                ((GraphCtrl)this.Graph).CopyGraphBitmapToClipboard();

                // Take the image from the system clipboard
                using (Bitmap img = System.Windows.Forms.Clipboard.GetImage() as Bitmap)
                {
                    // Create a new image
                    width = Math.Max(rightDest.Width, img.Width);
                    // Stacked vertically: a canvas of 800x600 and a clipboard image of 1200x900
                    // give a 1200x1500 result.
                    height = rightDest.Height + img.Height;

                    concatimg = new Bitmap(width, height);

                    // Perform the concatenation with graphics
                    Point batch = new Point(0, 0);

                    // Get the graphics object
                    using (Graphics g = Graphics.FromImage(concatimg))
                    {
                        // Fill with white
                        g.FillRectangle(Brushes.White, 0, 0, concatimg.Width, concatimg.Height);

                        // Draw the graph image above the control image
                        g.DrawImage(img, batch);

                        // Shift down by the clipboard image's height so the second image starts
                        // where the first one ends.
                        batch = new Point(batch.X, batch.Y + img.Height);

                        g.DrawImage(rightDest, batch);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Logs the size that was reached before the failure along with the exception.
            TraceLogger.LogException("Could not capture the plan graph image", ApplicationState.FormatArguments(new object[] { width, height }), ex);

            MessageBox.Show("Could not capture the execution plan image." + Environment.NewLine + "The plan may be too large to render." + Environment.NewLine + "Image size: " + string.Format("{0} x {1}", width, height), "Execution Plan", MessageBoxButtons.OK, MessageBoxIcon.Error);

            // A 1x1 bitmap signals failure to callers in place of a null result.
            concatimg = new Bitmap(1, 1);
        }

        // Return the concatenation style bitmap (since we don't know which is bigger)
        return concatimg;
    }
}
