/*
 * GraphViewer wraps a WinForms host control that holds a show plan graph, and finds the graph
 * control and a drawable container among its children. It searches node display names and node
 * property values in four ordinal, case-insensitive modes. It can select a node by its ID and
 * scroll to it. It also renders the container plus the graph's own clipboard image into one
 * stacked bitmap. Every public member after the constructor reads the Graph or GraphUserControl
 * that the constructor resolved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.SqlMgmt.ShowPlan;
using GraphCtrl = Microsoft.AnalysisServices.Graphing.GraphCtrl;
using GraphingNodeDisplay = Microsoft.AnalysisServices.Graphing.NodeDisplay;
using Node = Microsoft.AnalysisServices.Graphing.Node;

public class GraphViewer
{
    /// <summary>
    /// Both lookups take the first match and leave the property null when no child matches; later
    /// members use Graph and GraphUserControl without null checks.
    /// </summary>
    public GraphViewer(Control ctl)
    {
        HostControl = ctl;

        //resolve the show plan graph control
        Graph = HostControl.Controls.OfType<GraphControl>().FirstOrDefault();

        //resolve the container that is drawn into the image
        GraphUserControl = HostControl.Controls.Cast<UserControl>().Where(x => x.GetType().FullName.Contains(StringConstants.fd(22304))).FirstOrDefault();
    }

    public string RootNodeName
    {
        get
        {
            //get the root node
            var sqlXML = Graph.RootNode.NodeOriginal.Root[StringConstants.fd(21506)] as string;

            //if the first value is missing, try the second one
            if (sqlXML == null)
            {
                sqlXML = Graph.RootNode.NodeOriginal.Root[StringConstants.fd(21524)] as string;
            }

            // When neither key yields a string, callers get an empty string, so the result is
            // never null.
            sqlXML = sqlXML ?? "";

            return sqlXML;
        }
    }

    public Control HostControl { get; private set; }

    public GraphControl Graph { get; private set; }

    public UserControl GraphUserControl { get; private set; }

    public IEnumerable<GraphItem> GetItems(string searchText)
    {
        // Runs every matching mode at once, so one node can appear once per mode it satisfies.
        return FindItems(searchText, ItemMode.All);
    }

    public IEnumerable<GraphItem> FindItems(string searchText, ItemMode comparison)
    {
        // None short-circuits before the graph is touched and returns an empty list.
        if (comparison == ItemMode.None)
        {
            return new List<GraphItem>();
        }

        // Get the nodes of the query execution plan.
        var allNodes = ((GraphCtrl) Graph).Nodes.Cast<NodeDisplay>();

        //match node names and properties
        var nodeResults = CreateNodeResults(allNodes, searchText, comparison);
        var propertyResults = CreatePropertyResults(allNodes, searchText, comparison);

        //combine and sort
        var results = nodeResults.Union(propertyResults).OrderByDescending(x => x.c).ThenBy(x => x.d);

        // The LINQ query is deferred, so matching runs only when the caller enumerates the result,
        // and it runs again on each enumeration.
        return results;
    }

    /// <summary>
    /// Each mode adds items only when it is requested directly or through All. For example, with
    /// All and search text "Scan", a node named "Index Scan" fails Exact and StartsWith but passes
    /// EndsWith and Contains, giving two items of different ItemKind.
    /// </summary>
    private IEnumerable<GraphItem> CreateNodeResults(IEnumerable<NodeDisplay> allNodes, string searchText, ItemMode comparison)
    {
        IEnumerable<GraphItem> result1 = new List<GraphItem>();
        IEnumerable<GraphItem> result2 = new List<GraphItem>();
        IEnumerable<GraphItem> result3 = new List<GraphItem>();
        IEnumerable<GraphItem> result4 = new List<GraphItem>();

        // An empty search text matches every name under StartsWith, EndsWith and Contains, but
        // matches only empty names under Exact; a null search text makes the other three filters
        // throw when the result is enumerated.
        if (comparison == ItemMode.Exact || comparison == ItemMode.All)
        {
            //find all nodes with an exact name match
            result1 = allNodes.Where(x => x.DisplayName.Equals(searchText, StringComparison.OrdinalIgnoreCase)).Select(x => new GraphItem(((Node)x).ID, ItemKind.Exact, StringConstants.fd(22324), x.DisplayName));
        }

        if (comparison == ItemMode.StartsWith || comparison == ItemMode.All)
        {
            result2 = allNodes.Where(x => x.DisplayName.StartsWith(searchText, StringComparison.OrdinalIgnoreCase)).Select(x => new GraphItem(((Node)x).ID, ItemKind.StartsWith, StringConstants.fd(22343), x.DisplayName));
        }

        if (comparison == ItemMode.EndsWith || comparison == ItemMode.All)
        {
            result3 = allNodes.Where(x => x.DisplayName.EndsWith(searchText, StringComparison.OrdinalIgnoreCase)).Select(x => new GraphItem(((Node)x).ID, ItemKind.EndsWith, StringConstants.fd(22346), x.DisplayName));
        }

        if (comparison == ItemMode.Contains || comparison == ItemMode.All)
        {
            result4 = allNodes.Where(x => x.DisplayName.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0).Select(x => new GraphItem(((Node)x).ID, ItemKind.Contains, StringConstants.fd(22365), x.DisplayName));
        }
        // Union drops only items that GraphItem's default equality treats as equal; items for the
        // same node with different ItemKind are kept separately.
        return result1.Union(result2).Union(result3).Union(result4);
    }

    private IEnumerable<GraphItem> CreatePropertyResults(IEnumerable<NodeDisplay> allNodes, string searchText, ItemMode comparison)
    {
        if (comparison == ItemMode.None)
        {
            return new List<GraphItem>();
        }

        // Flattens every property of every node into one record holding the node ID, the
        // descriptor name and the value as text.
        var properties2 = allNodes.SelectMany(x => x.NodeOriginal.Properties.Cast<PropertyDescriptor>(), (res, descriptor) => new PropertyRecord<long, string, string>(
            ((Node)res).ID,
            descriptor.Name,
            (descriptor.GetValue(res) ?? "").ToString() //a missing value is treated as an empty string
        ));

        IEnumerable<GraphItem> result1 = new List<GraphItem>();
        IEnumerable<GraphItem> result2 = new List<GraphItem>();
        IEnumerable<GraphItem> result3 = new List<GraphItem>();
        IEnumerable<GraphItem> result4 = new List<GraphItem>();

        // Records whose c() is empty are skipped in every mode, so an empty search text cannot
        // match them.
        if (comparison == ItemMode.Exact || comparison == ItemMode.All)
        {
            result1 = properties2.Where(x => x.c() != "" && x.c().Equals(searchText, StringComparison.OrdinalIgnoreCase)).Select(x => new GraphItem(x.jj(), ItemKind.Exact, x.b(), x.c()));
        }

        if (comparison == ItemMode.StartsWith || comparison == ItemMode.All)
        {
            result2 = properties2.Where(x => x.c() != "" && x.c().StartsWith(searchText, StringComparison.OrdinalIgnoreCase)).Select(x => new GraphItem(x.jj(), ItemKind.StartsWith, x.b(), x.c()));
        }

        if (comparison == ItemMode.EndsWith || comparison == ItemMode.All)
        {
            result3 = properties2.Where(x => x.c() != "" && x.c().EndsWith(searchText, StringComparison.OrdinalIgnoreCase)).Select(x => new GraphItem(x.jj(), ItemKind.EndsWith, x.b(), x.c()));
        }

        if (comparison == ItemMode.Contains || comparison == ItemMode.All)
        {
            result4 = properties2.Where(x => x.c() != "" && x.c().IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0).Select(x => new GraphItem(x.jj(), ItemKind.Contains, x.b(), x.c()));
        }

        return result1.Union(result2).Union(result3).Union(result4);
    }

    /// <summary>
    /// Searches all nodes linearly by ID and throws if no node has that ID.
    /// </summary>
    public void SelectNodeById(long id)
    {
        // Find the node object in the query execution plan that has the requested id.
        var result = ((GraphCtrl) Graph).Nodes.Cast<NodeDisplay>().Where(x => ((Node)x).ID == id).FirstOrDefault();

        if (result == null)
        {
            throw new Exception(StringConstants.fd(21531) + id.ToString() + StringConstants.fd(21555));
        }

        // Deselect any previously selected nodes in the query execution plan.
        ((GraphCtrl) Graph).SelectIDisplayObject(null);

        ((GraphCtrl) Graph).SelectNode((GraphingNodeDisplay)result);

        // The graph is activated and the node selected before scrolling, so the selection is
        // visible at the new scroll position.
        Graph.Activate();

        GraphControl_ScrollTransition(result);
    }

    /// <summary>
    /// Scrolls the graph horizontally to the position of the node.
    /// </summary>
    private void GraphControl_ScrollTransition(NodeDisplay result)
    {
        //we need to verify the the graph is big enough for a scroller
        if (!((GraphCtrl) Graph).hScrollBar.Visible)
        {
            // No scrolling is done when the horizontal bar is hidden.
            return;
        }

        var boundingRect = ((GraphingNodeDisplay)result).BoundingRect;

        //calc the percent
        var jumpAmount = boundingRect.Left * IntConstants.fk(1) / ((GraphCtrl) Graph).WorldSize.Width;

        // The node's share of the world width is scaled to the scroll range, then capped at
        // Maximum so the assignment below stays in range.
        var newValue = Convert.ToInt32(((GraphCtrl) Graph).hScrollBar.Maximum * jumpAmount);

        //enforce max
        newValue = Math.Min(newValue, ((GraphCtrl) Graph).hScrollBar.Maximum);

        ((GraphCtrl) Graph).hScrollBar.Value = newValue;
    }

    public Bitmap CaptureGraphBitmap()
    {
        // These sizes are declared outside the try block so the catch block can log whichever
        // sizes had been reached when the failure happened.
        var width = 0;
        var height = 0;

        try
        {
            Bitmap bitmap = null;

            using (var ImageView = new Bitmap(GraphUserControl.Width, GraphUserControl.Height))
            {
                GraphUserControl.DrawToBitmap(ImageView, new Rectangle(0, 0, GraphUserControl.Width, GraphUserControl.Height));

                // Until the clipboard image is read, width and height hold the world control
                // bounds, and these values are what gets logged if the copy fails.
                width = ((GraphCtrl) Graph).WorldControlBounds.Width;
                height = ((GraphCtrl) Graph).WorldControlBounds.Height;

                ((GraphCtrl) Graph).CopyGraphBitmapToClipboard();

                // The copy replaces the user's clipboard contents. If the clipboard holds no
                // bitmap, the cast yields null and reading its Width throws, which sends control
                // to the catch block.
                using (var ImageClipboard = Clipboard.GetImage() as Bitmap)
                {
                    //get info about the two images
                    width = Math.Max(ImageView.Width, ImageClipboard.Width);
                    // The two images are stacked vertically. For example, a 800x600 view and a
                    // 1200x900 graph image give a 1200x1500 bitmap, with the graph image drawn at
                    // y = 600.
                    height = ImageView.Height + ImageClipboard.Height;

                    bitmap = new Bitmap(width, height);
                    var position = new Point(0, 0);

                    // Copy the images into the new bitmap object.
                    using (var graphics = Graphics.FromImage(bitmap))
                    {
                        // The white fill covers the area beside the narrower image, which would
                        // otherwise stay transparent.
                        graphics.FillRectangle(Brushes.White, 0, 0, bitmap.Width, bitmap.Height);
                        graphics.DrawImage(ImageView, position);
                        position = new Point(position.X, position.Y + ImageView.Height);
                        graphics.DrawImage(ImageClipboard, position);
                    }
                }
            }

            // The two source images are disposed by their using blocks, and the caller owns the
            // returned bitmap.
            return bitmap;
        }

        catch (Exception ex)
        {
            TraceLogger.LogException(StringConstants.fd(21575), Utilities.FormatArguments(new object[] { width, height }), ex);

            MessageBox.Show(StringConstants.fd(21571) + Environment.NewLine + StringConstants.fd(21667) + Environment.NewLine + StringConstants.fd(21729) + string.Format(StringConstants.fd(21758), width, height), StringConstants.fd(22285), MessageBoxButtons.OK, MessageBoxIcon.Error);

            // On failure the method returns a 1x1 bitmap instead of null, after logging and
            // showing the error.
            return new Bitmap(1, 1);
        }
    }
}
