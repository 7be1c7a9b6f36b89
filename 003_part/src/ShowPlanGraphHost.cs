/*
 * Wraps a control that displays a query plan graph: the constructor searches the control's
 * descendants once for the graph control and a second rendering host, and every other member uses
 * those two references without checking them. Searching turns each graph node, and each property
 * of the node behind it, into PlanItem records. These are matched against the query with up to
 * four string tests, then merged and sorted. SelectNodeById selects a node and scrolls the view
 * toward it. CaptureGraphBitmap combines the rendered host with the graph image taken from the
 * clipboard into one bitmap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Microsoft.AnalysisServices.Graphing;
using Microsoft.SqlServer.Management.SqlMgmt.ShowPlan;
using NodeDisplay = Microsoft.SqlServer.Management.SqlMgmt.ShowPlan.NodeDisplay;

public class ShowPlanGraphHost
{
    /// <summary>
    /// Prefers the root node's physical operator name and falls back to its logical name, then to
    /// an empty string, so the result is never null.
    /// </summary>
    public String RootLabel {
        get {
            String strName = this.Graph.RootNode.NodeOriginal.Root["physicalOpName"] as String;

            if (strName == null) {
                strName = this.Graph.RootNode.NodeOriginal.Root["logicalOpName"] as String;
                if (strName == null) {
                    strName = "";
                }
            }

            return strName;
        }
    }

    Control _controlExecutionPlan;
    public Control HostControl { 
        get { return _controlExecutionPlan; }
        private set { _controlExecutionPlan = value; }
    }

    GraphControl _graph;
    public GraphControl Graph { 
        get { return _graph; }
        private set { _graph = value; }
    }

    Control _controlGraph;
    public Control GraphHost { 
        get { return _controlGraph; }
        private set { _controlGraph = value; }
    }


    /// <summary>
    /// Collects all descendants once. Graph is the first GraphControl found, and GraphHost is the
    /// first control whose type's full name contains the given fragment. Either can be null when no
    /// such control exists.
    /// </summary>
    public ShowPlanGraphHost(Control _executionPlan){
        this.HostControl = _executionPlan;

        List<Control> allChildControls = ControlCollector.allChildren(this.HostControl).ToList();
        Graph = allChildControls.OfType<GraphControl>().FirstOrDefault();
        GraphHost = (from control in allChildControls
                        where control.GetType().FullName.Contains("SSMSToolsPackB11.GraphCtrlLuma")
                        select control).FirstOrDefault();
    }

    public IEnumerable<PlanItem> SearchItems(String strQuery) {
        return SearchItemsByMode(strQuery, SearchMode.all);
    }
    /// <summary>
    /// The default SearchMode value short-circuits to an empty list. Results are lazy LINQ queries,
    /// so Graph.Nodes is read only when the caller enumerates. Union drops items that PlanItem's
    /// default equality treats as equal, and the final order is ID descending, then GroupName.
    /// </summary>
    public IEnumerable<PlanItem> SearchItemsByMode(String strQuery, SearchMode searchIn) { 
        if (searchIn == default(SearchMode)) {
            return new List<PlanItem>();
        }

        IEnumerable<NodeDisplay> allGraphNodes = Graph.Nodes.Cast<NodeDisplay>();

        IEnumerable<PlanItem> foundNodesGraph = findInGraph(allGraphNodes, strQuery, searchIn);

        IEnumerable<PlanItem> foundNodesControls = findInControls(allGraphNodes, strQuery, searchIn);

        return foundNodesGraph.Union(foundNodesControls).OrderByDescending(n => n.ID).ThenBy(n => n.GroupName);
    }

    /// <summary>
    /// Every test reads the node's DisplayName. The mode chooses the comparison: displayName means
    /// full equality, nodeType prefix, subtreeCost suffix and queryPlan substring. With all, one
    /// node can match several tests; for example, query "Sort" against "Sort" yields four PlanItems
    /// differing only in kind.
    /// </summary>
    IEnumerable<PlanItem> findInGraph(IEnumerable<NodeDisplay> nodes, String _query, SearchMode searchIn) {
        String query = _query;
        IEnumerable<PlanItem> foundNodesDisplayName = new List<PlanItem>();
        IEnumerable<PlanItem> foundNodesNodeType = new List<PlanItem>();
        IEnumerable<PlanItem> foundNodesSubtreeCost = new List<PlanItem>();
        IEnumerable<PlanItem> foundNodesQueryPlan = new List<PlanItem>();

        if(searchIn== SearchMode.displayName || searchIn== SearchMode.all){
            foundNodesDisplayName = nodes
                .Where(n => n.DisplayName.Equals(query, StringComparison.OrdinalIgnoreCase))
                .Select(n => new PlanItem(n.ID, PlanItemKind.NodesFullEquals, 
                    "dusplayName contains", n.DisplayName));
        }

        if (searchIn == SearchMode.nodeType || searchIn == SearchMode.all) {
            foundNodesNodeType = nodes
                .Where(n => n.DisplayName.StartsWith(query, StringComparison.OrdinalIgnoreCase))
                .Select(n => new PlanItem(n.ID, PlanItemKind.NodesStarts, "nodeType", n.DisplayName));
        }

        if (searchIn == SearchMode.subtreeCost || searchIn == SearchMode.all) {
            foundNodesSubtreeCost = nodes
                .Where(n => n.DisplayName.EndsWith(query, StringComparison.OrdinalIgnoreCase))
                .Select(n => new PlanItem(n.ID, PlanItemKind.NodesEnds, "subtree cost", n.DisplayName));
        }

        if (searchIn == SearchMode.queryPlan || searchIn == SearchMode.all) {
            foundNodesQueryPlan = nodes
                .Where(n => n.DisplayName.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0)
                .Select(n => new PlanItem(n.ID, PlanItemKind.NodesContains, "queryPlan", n.DisplayName));
        }

        // Union merges the four sets in order and removes duplicates under PlanItem's equality, so
        // identical records from different tests appear once.
        return foundNodesDisplayName.Union(foundNodesNodeType).Union(foundNodesSubtreeCost).Union(foundNodesQueryPlan);
    }

    IEnumerable<PlanItem> findInControls(IEnumerable<NodeDisplay> nodes, String _query, SearchMode searchIn) {
        String query = _query;
        IEnumerable<PlanItem> foundNodesDisplayName = new List<PlanItem>();
        IEnumerable<PlanItem> foundNodesNodeType = new List<PlanItem>();
        IEnumerable<PlanItem> foundNodesSubtreeCost = new List<PlanItem>();
        IEnumerable<PlanItem> foundNodesQueryPlan = new List<PlanItem>();
        // Repeats the caller's guard so this helper also returns empty for the default mode when
        // called on its own.
        if (searchIn == default(SearchMode)) {
            return new List<PlanItem>();
        }
        // Flattens every node into one triple per property of its original node: node ID, property
        // name, and the value as text. A null value becomes "", for example a property with no
        // value gives (id, name, "").
        IEnumerable<Triple<Int64, String, String>> allControlsNodes = nodes.SelectMany(n => n.NodeOriginal.Properties.Cast<PropertyDescriptor>(),
                (n, m) => new Triple<Int64, String, String>(n.ID, m.Name, (m.GetValue(n) ?? "").ToString()));

        if (searchIn == SearchMode.displayName || searchIn == SearchMode.all) {
            // Empty values are excluded in every test. Without this filter, an empty query would
            // match all of them by equality, and StartsWith, EndsWith and IndexOf would match
            // every value anyway.
            foundNodesDisplayName = allControlsNodes
                .Where(n => n.GetThird() != "" && n.GetThird().Equals(query, StringComparison.OrdinalIgnoreCase))
                .Select(n => new PlanItem(n.GetFirst(), PlanItemKind.NodesFullEquals, n.GetSecond(), n.GetThird()));
        }
        
        if (searchIn == SearchMode.nodeType || searchIn == SearchMode.all) {
            foundNodesNodeType = allControlsNodes
                .Where(n => n.GetThird() != "" && n.GetThird().StartsWith(query, StringComparison.OrdinalIgnoreCase))
                .Select(n => new PlanItem(n.GetFirst(), PlanItemKind.NodesStarts, n.GetSecond(), n.GetThird()));
        }

        if (searchIn == SearchMode.subtreeCost || searchIn == SearchMode.all) {
            foundNodesSubtreeCost = allControlsNodes
                .Where(n => n.GetThird() != "" && n.GetThird().EndsWith(query, StringComparison.OrdinalIgnoreCase))
                .Select(n => new PlanItem(n.GetFirst(), PlanItemKind.NodesEnds, n.GetSecond(), n.GetThird()));
        }

        if (searchIn == SearchMode.queryPlan || searchIn == SearchMode.all) {
            foundNodesQueryPlan = allControlsNodes
                .Where(n => n.GetThird() != "" && n.GetThird().IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0)
                .Select(n => new PlanItem(n.GetFirst(), PlanItemKind.NodesContains, n.GetSecond(), n.GetThird()));
        }

        return foundNodesDisplayName.Union(foundNodesNodeType).Union(foundNodesSubtreeCost).Union(foundNodesQueryPlan);
    }

    /// <summary>
    /// Throws when no node has the ID. Clearing the selection first leaves only the requested node
    /// selected.
    /// </summary>
    public void SelectNodeById(long id){
        NodeDisplay item = Graph.Nodes.Cast<NodeDisplay>().Where(n => n.ID == id).FirstOrDefault();
        if (item == null) { throw new Exception("No node in QueryPlan with id " + id.ToString() + ".");}

        //Deselect anything currently selected
        this.Graph.SelectIDisplayObject(null);

        this.Graph.SelectNode((Microsoft.AnalysisServices.Graphing.NodeDisplay)item);
        // Activating gives the graph control focus so the selection shows as active.
        this.Graph.Activate();

        // A hidden horizontal scrollbar means the graph fits horizontally, so no scrolling is
        // needed.
        if (!this.Graph.hScrollBar.Visible)
        {
            return;
        }

        // Maps the node's left edge proportionally onto the scrollbar range. For example, Left 500
        // in a world width of 2000 gives 0.25, and with Maximum 400 the value becomes 100.
        // Math.Min keeps the value from exceeding Maximum.
        Rectangle boundingRectangle = ((Microsoft.AnalysisServices.Graphing.NodeDisplay)item).BoundingRect;
        //Calculate the percentage into the graph based on the X-coordinate location
        double percentXCoordinate = ((float)boundingRectangle.Left) / this.Graph.WorldSize.Width;
        //Translate the percentage into an appropriate scrollbar value
        int scrollbarValue = Convert.ToInt32(this.Graph.hScrollBar.Maximum * percentXCoordinate);
        //Set the scrollbar just to the left of the Node in question
        this.Graph.hScrollBar.Value = Math.Min(scrollbarValue, this.Graph.hScrollBar.Maximum); 
    }


    /// <summary>
    /// Returns a new bitmap owned by the caller. On any failure it returns a 1x1 bitmap instead of
    /// throwing. The clipboard's contents are replaced as a side effect.
    /// </summary>
    public Bitmap CaptureGraphBitmap()
    {
        Int32 w = 0;
        Int32 h = 0;

        try
        {
            Bitmap graphBitmap = new Bitmap(GraphHost.Width, GraphHost.Height);
            // The using block disposes graphBitmap even on the return path; only finalBitmap
            // survives the method.
            using (graphBitmap)
            {
                GraphHost.DrawToBitmap(graphBitmap, new Rectangle(0, 0, GraphHost.Width, GraphHost.Height));

                // Recording the world bounds before the clipboard step means a failure there
                // reports these sizes rather than zeros.
                w = this.Graph.WorldControlBounds.Width;
                h = this.Graph.WorldControlBounds.Height;
                this.Graph.CopyGraphBitmapToClipboard();

                // If the clipboard holds no bitmap, canvasBitmap is null, and reading its Width
                // throws and ends in the catch block.
                using (Bitmap canvasBitmap = Clipboard.GetImage() as Bitmap) {
                    // The combined image is as wide as the wider part and as tall as both
                    // together. For example, a host of 800x100 and a graph of 1200x600 give
                    // 1200x700.
                    w = Math.Max(graphBitmap.Width, canvasBitmap.Width);
                    h = graphBitmap.Height + canvasBitmap.Height;
                    
                    Bitmap finalBitmap = new Bitmap(w, h);
                    Point drawFrom = new Point(0, 0);

                    using (Graphics g = Graphics.FromImage(finalBitmap))
                    {
                        // The white fill covers the area that the narrower image leaves empty. The
                        // clipboard image is drawn below the host image, and the host image is
                        // drawn at the origin.
                        g.FillRectangle(Brushes.White, 0, 0, finalBitmap.Width, finalBitmap.Height);
                        drawFrom = new Point(drawFrom.X, drawFrom.Y + graphBitmap.Height);
                        g.DrawImage(canvasBitmap, drawFrom);

                        g.DrawImage(graphBitmap, new Point(0, 0));
                    }
                    return finalBitmap;
                }
            }

        }
        catch (Exception ee)
        {
            // w and h hold the last sizes computed before the failure and go to both the log call
            // and the message box.
            String title = "Execution plan as bitmap";
            object[] obj = new object[2];
            obj[0] = w;
            obj[1] = h;

            Logger.e(title, AppResources.k(obj), ee);

            MessageBox.Show("Get Execution plan as bitmap failed." + Environment.NewLine + "Also Excuse.." + Environment.NewLine + "• make sure, manually set all rows in TreeView Execution plan checkbox. • result now..: " + String.Format("width: {0}, height: {1}", w, h), "ssmsToolsPanel4", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return new Bitmap(1, 1);
        }
    }
}
