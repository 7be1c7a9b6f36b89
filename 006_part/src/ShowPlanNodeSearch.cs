/*
 * Searches, selects and captures the nodes of an execution-plan graph found inside a host control.
 * The constructor walks the host's descendants once to find the graph control and a child host
 * control, and every other member reads those two. A search scans node display names and each
 * node's property values under one or more match tiers, tags each hit with its tier's ratio and
 * label, then merges and sorts the hits. A hit's node ID can be passed to SelectNodeById to select
 * that node and scroll to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.SqlServer.Management.SqlMgmt.ShowPlan;
using System.ComponentModel;

public class ShowPlanNodeSearch
{
	public ShowPlanNodeSearch(Control control)
	{
		Host = control;
		// The descendant list is materialized once so both lookups below reuse the same walk;
		// either property stays null if nothing matches.
		var controls = ControlHelper.GetControlsRecursive(Host).ToList();
		Graph = controls.OfType<GraphControl>().FirstOrDefault();
		ChildGraphHost = controls.Where(a => a.GetType().FullName.Contains(StringLookup.Get(38019))).FirstOrDefault();
	}

	public string RootTitle
	{
		get
		{
			// The root is tried under two keys in turn, and an empty string is returned when
			// neither holds a string, so callers never get null.
			var a = Graph.RootNode.NodeOriginal.Root[StringLookup.Get(37473)] as string;
			if (a == null) a = Graph.RootNode.NodeOriginal.Root[StringLookup.Get(38295)] as string;
			if (a == null) a = "";
			return a;
		}
	}

	public Control Host { get; private set; }
	public GraphControl Graph { get; private set; }
	public Control ChildGraphHost { get; private set; }

	public IEnumerable<LabeledMeasurement> FindNodes(string findWhat)
	{
		return FindNodesWithMode(findWhat, MatchMode.All);
	}

	public IEnumerable<LabeledMeasurement> FindNodesWithMode(string findWhat, MatchMode mode)
	{
		if (mode == MatchMode.None)
		{
			return new List<LabeledMeasurement>();
		}
		// The queries built from here are deferred, so names and property values are read only
		// when the caller enumerates the result.
		var nodeDisplays = Graph.Nodes.Cast<NodeDisplay>();
		var valueResults = FindByPropertyValue(nodeDisplays, findWhat, mode);
		// Union drops hits that compare equal; the rest are sorted by Key descending, then by
		// Score ascending.
		return FindByDisplayName(nodeDisplays, findWhat, mode)
			.Union(valueResults)
			.OrderByDescending(a => a.Key)
			.ThenBy(a => a.Score);
	}

	private IEnumerable<LabeledMeasurement> FindByDisplayName(IEnumerable<NodeDisplay> nodes, string findWhat, MatchMode mode)
	{
		IEnumerable<LabeledMeasurement> exactResults = new List<LabeledMeasurement>();
		IEnumerable<LabeledMeasurement> startsWithResults = new List<LabeledMeasurement>();
		IEnumerable<LabeledMeasurement> endsWithResults = new List<LabeledMeasurement>();
		IEnumerable<LabeledMeasurement> containsResults = new List<LabeledMeasurement>();

		// Under All every tier runs, so a node whose name equals findWhat also satisfies the
		// starts-with, ends-with and contains tiers. An empty findWhat passes the last three tiers
		// for every node.
		if (mode == MatchMode.Exact || mode == MatchMode.All)
		{
			exactResults =
				from a in nodes
				where a.DisplayName.Equals(findWhat, StringComparison.OrdinalIgnoreCase)
				select new LabeledMeasurement(a.ID, ScaleFactors.MinimumRatio, StringLookup.Get(38071), a.DisplayName);
		}
		if (mode == MatchMode.StartsWith || mode == MatchMode.All)
		{
			startsWithResults =
				from a in nodes
				where a.DisplayName.StartsWith(findWhat, StringComparison.OrdinalIgnoreCase)
				select new LabeledMeasurement(a.ID, ScaleFactors.MaximumRatio, StringLookup.Get(38058), a.DisplayName);
		}
		if (mode == MatchMode.EndsWith || mode == MatchMode.All)
		{
			endsWithResults =
				from a in nodes
				where a.DisplayName.EndsWith(findWhat, StringComparison.OrdinalIgnoreCase)
				select new LabeledMeasurement(a.ID, ScaleFactors.DefaultRatio, StringLookup.Get(38105), a.DisplayName);
		}
		if (mode == MatchMode.Contains || mode == MatchMode.All)
		{
			containsResults =
				from a in nodes
				where a.DisplayName.IndexOf(findWhat, StringComparison.OrdinalIgnoreCase) >= 0
				select new LabeledMeasurement(a.ID, ScaleFactors.ScaleStep, StringLookup.Get(38092), a.DisplayName);
		}
		return exactResults.Union(startsWithResults).Union(endsWithResults).Union(containsResults);
	}

	private IEnumerable<LabeledMeasurement> FindByPropertyValue(IEnumerable<NodeDisplay> nodes, string findWhat, MatchMode mode)
	{
		if (mode == MatchMode.None)
		{
			return new List<LabeledMeasurement>();
		}
		// Flattens each node into (ID, property name, value text) triples, turning null values
		// into empty strings; the triples are rebuilt, and GetValue is called again, each time a
		// tier query enumerates them.
		var properties = nodes.SelectMany(
			a => a.NodeOriginal.Properties.Cast<PropertyDescriptor>(),
			(a, property) => new Triple<long, string, string>(a.ID, property.Name, (property.GetValue(a) ?? "").ToString()));

		IEnumerable<LabeledMeasurement> exactResults = new List<LabeledMeasurement>();
		IEnumerable<LabeledMeasurement> startsWithResults = new List<LabeledMeasurement>();
		IEnumerable<LabeledMeasurement> endsWithResults = new List<LabeledMeasurement>();
		IEnumerable<LabeledMeasurement> containsResults = new List<LabeledMeasurement>();

		if (mode == MatchMode.Exact || mode == MatchMode.All)
		{
			// Empty values are skipped in every tier, so an empty findWhat cannot match every
			// blank property.
			exactResults =
				from p in properties
				where p.GetThird() != "" && p.GetThird().Equals(findWhat, StringComparison.OrdinalIgnoreCase)
				select new LabeledMeasurement(p.GetFirst(), ScaleFactors.MinimumRatio, p.GetSecond(), p.GetThird());
		}
		if (mode == MatchMode.StartsWith || mode == MatchMode.All)
		{
			startsWithResults =
				from p in properties
				where p.GetThird() != "" && p.GetThird().StartsWith(findWhat, StringComparison.OrdinalIgnoreCase)
				select new LabeledMeasurement(p.GetFirst(), ScaleFactors.MaximumRatio, p.GetSecond(), p.GetThird());
		}
		if (mode == MatchMode.EndsWith || mode == MatchMode.All)
		{
			endsWithResults =
				from p in properties
				where p.GetThird() != "" && p.GetThird().EndsWith(findWhat, StringComparison.OrdinalIgnoreCase)
				select new LabeledMeasurement(p.GetFirst(), ScaleFactors.DefaultRatio, p.GetSecond(), p.GetThird());
		}
		if (mode == MatchMode.Contains || mode == MatchMode.All)
		{
			containsResults =
				from p in properties
				where p.GetThird() != "" && p.GetThird().IndexOf(findWhat, StringComparison.OrdinalIgnoreCase) >= 0
				select new LabeledMeasurement(p.GetFirst(), ScaleFactors.ScaleStep, p.GetSecond(), p.GetThird());
		}
		return exactResults.Union(startsWithResults).Union(endsWithResults).Union(containsResults);
	}

	public void SelectNodeById(long nodeID)
	{
		var nodeDisplay = Graph.Nodes.Cast<NodeDisplay>().Where(a => a.ID == nodeID).FirstOrDefault();
		// An unknown ID throws instead of returning, so callers should pass IDs taken from search
		// results.
		if (nodeDisplay == null) throw new Exception(StringLookup.Get(38286) + nodeID.ToString() + StringLookup.Get(38326));
		// Selecting null first, before selecting the node, clears any existing selection so only
		// the found node stays selected.
		Graph.SelectIDisplayObject(null);
		Graph.SelectNode(nodeDisplay);
		Graph.Activate();
		if (!Graph.hScrollBar.Visible) return;
		var size = nodeDisplay.BoundingRect;
		// Horizontal position is the node's left edge as a fraction of the world width, mapped
		// onto the scrollbar range: Left 500 in a 2000-wide world with Maximum 400 gives 0.25 and
		// value 100. Min caps the value at Maximum when the fraction exceeds 1.
		var d = (double) size.Left / Graph.WorldSize.Width;
		var num2 = Math.Min(Convert.ToInt32(Graph.hScrollBar.Maximum * d), Graph.hScrollBar.Maximum);
		Graph.hScrollBar.Value = num2;
	}

	public Bitmap CaptureGraphImage()
	{
		Bitmap result = null;
		int width = 0;
		int height = 0;
		try
		{
			Bitmap bitmap2 = null;
			using (var bitmap = new Bitmap(ChildGraphHost.Width, ChildGraphHost.Height))
			{
				ChildGraphHost.DrawToBitmap(bitmap, new Rectangle(0, 0, ChildGraphHost.Width, ChildGraphHost.Height));
				width = Graph.WorldControlBounds.Width;
				height = Graph.WorldControlBounds.Height;
				// The graph image is fetched through the clipboard, so this replaces whatever the
				// clipboard held.
				Graph.CopyGraphBitmapToClipboard();
				using (var bitmap3 = Clipboard.GetImage() as Bitmap)
				{
					// The output stacks the child host's rendering above the graph image on a
					// white background: an 800×200 host and a 1200×900 graph give 1200×1100.
					width = Math.Max(bitmap.Width, bitmap3.Width);
					height = bitmap.Height + bitmap3.Height;
					bitmap2 = new Bitmap(width, height);
					var point = new Point(0, 0);
					using (var graphics = Graphics.FromImage(bitmap2))
					{
						graphics.FillRectangle(Brushes.White, 0, 0, bitmap2.Width, bitmap2.Height);
						graphics.DrawImage(bitmap, point);
						point = new Point(point.X, point.Y + bitmap.Height);
						graphics.DrawImage(bitmap3, point);
					}
				}
			}
			result = bitmap2;
		}
		catch (Exception obj)
		{
			// Width and height hold the last values set before the failure, which is what the log
			// and message report.
			TraceLog.WriteException(StringLookup.Get(38314), TextFormatter.Format(new object[] { width, height }), obj);
			MessageBox.Show(
				StringLookup.Get(38310) + Environment.NewLine + StringLookup.Get(38150) + Environment.NewLine +
				StringLookup.Get(38208) + string.Format(StringLookup.Get(38253), width, height), StringLookup.Get(38044), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			// A 1×1 bitmap is returned so callers get a bitmap even after the failure.
			result = new Bitmap(1, 1);
		}
		return result;
	}
}
