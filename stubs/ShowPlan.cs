// Stand-in for the host's private graphical execution plan assemblies (SqlMgmt.ShowPlan and the
// Graphing control). Called members only; the host stand-in builds a graph from its own nodes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.SqlServer.Management.SqlMgmt.ShowPlan
{
    public class Node
    {
        public Node(int id) { ID = id; Properties = new PropertyDescriptorCollection(null); }
        public int ID { get; }
        public Hashtable Root { get; } = new Hashtable();
        public PropertyDescriptorCollection Properties { get; set; }
        public double RelativeCost { get; set; }
    }
    public class NodeDisplay
    {
        public NodeDisplay(Node node, string displayName, Rectangle bounds) { NodeOriginal = node; DisplayName = displayName; BoundingRect = bounds; }
        public Node NodeOriginal { get; }
        public int ID => NodeOriginal.ID;
        public string DisplayName { get; }
        public string Name => DisplayName;
        public Rectangle BoundingRect { get; }
    }
    public class GraphControl : Microsoft.AnalysisServices.Graphing.GraphCtrl
    {
        public HScrollBar hScrollBar { get; } = new HScrollBar();
        public NodeDisplay RootNode => Nodes.Count > 0 ? (NodeDisplay)Nodes[0] : null;
        public Size WorldSize => WorldControlBounds.Size;
        public void Activate() { Focus(); }
    }
}

namespace Microsoft.AnalysisServices.Graphing
{
    using Microsoft.SqlServer.Management.SqlMgmt.ShowPlan;

    public class GraphCtrl : Control
    {
        public ArrayList Nodes { get; } = new ArrayList();
        public object SelectedObject { get; private set; }
        public Rectangle WorldControlBounds { get; set; }
        public void SelectIDisplayObject(object displayObject) { SelectedObject = displayObject; }
        public void SelectNode(NodeDisplay node) { SelectedObject = node; }
        public void CopyGraphBitmapToClipboard()
        {
            var b = new Bitmap(Math.Max(1, WorldControlBounds.Width), Math.Max(1, WorldControlBounds.Height));
            DrawToBitmap(b, new Rectangle(Point.Empty, b.Size));
            Clipboard.SetImage(b);
        }
    }
}
