/*
 * Finds operator nodes in a query plan graph hosted in a Windows Forms control, moves the
 * selection and scroll position to a chosen node, and captures the plan as one image. The
 * constructor walks the host's control tree once and caches the graph control and a scroller
 * control, and every later member reads these cached references. A search matches a string against
 * each node's display name and against the text of its original node's property values, in up to
 * four ways: equals, starts with, ends with and contains. Results are lazy LINQ sequences, so
 * matching runs only when the caller enumerates them. The node ID carried in a result can be
 * passed to SelectNodeById to navigate to that node.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.AnalysisServices.Graphing;
using Microsoft.SqlServer.Management.SqlMgmt.ShowPlan;
using GraphControl = Microsoft.SqlServer.Management.SqlMgmt.ShowPlan.GraphControl;
using NodeDisplay = Microsoft.SqlServer.Management.SqlMgmt.ShowPlan.NodeDisplay;

public class GraphNodeFinder {
	/// <summary>
	/// FirstOrDefault leaves either cached control null when nothing matches, and the members below
	/// use them directly, so the host must already contain a rendered plan.
	/// </summary>
	public GraphNodeFinder(Control planContainer) {
		HostControl = planContainer;
		// Materialised once so that both lookups below reuse a single walk of the control tree.
		var controls = UiExtensions.GetAllControls(HostControl).ToList();
		GraphControl = controls.OfType<GraphControl>().FirstOrDefault();
		// The scroller is picked by a substring of its runtime type's full name, so any type whose
		// name contains that text qualifies, and the first one in walk order wins.
		InnerControl = controls.Where(control => control.GetType().FullName.Contains("ScrollBarEx")).FirstOrDefault();
	}

	/// <summary>
	/// Имя корневого оператора плана.
	/// </summary>
	public string RootText {
		get {
			// Prefers the extended display name, then the plain display name, then an empty
			// string, so the getter never returns null.
			var result = GraphControl.RootNode.NodeOriginal.Root["ElementDisplayNameExtended"] as String;

			if (result == null) {
				result = GraphControl.RootNode.NodeOriginal.Root["ElementDisplayName"] as String;

				if (result == null) {
					result = "";
				}
			}

			return result;
		}
	}

	/// <summary>
	/// Основной элемент, в котором отображается план.
	/// </summary>
	public Control HostControl { get; private set; }

	/// <summary>
	/// Контрол графа.
	/// </summary>
	public GraphControl GraphControl { get; private set; }

	/// <summary>
	/// Контрол скроллера прокрутки графа (далее скролл).
	/// </summary>
	public Control InnerControl { get; private set; }

	/// <summary>
	/// Shorthand for a search with Tier.Second, the tier that enables all four match kinds.
	/// </summary>
	public IEnumerable<LabelledSample> FindNodes(string internalImplName) {
		return this.FindNodesInScope(internalImplName, Tier.Second);
	}

	/// <summary>
	/// Tier.First yields nothing and Tier.Second runs all four match kinds. Third, Fourth, Fifth
	/// and Sixth each run only one kind: equals, starts-with, ends-with or contains. Any other tier
	/// value yields an empty result from both helpers.
	/// </summary>
	public IEnumerable<LabelledSample> FindNodesInScope(string implName, Tier searchOptions) {
		if (searchOptions == Tier.First) {
			return new List<LabelledSample>();
		}

		var search = ((GraphCtrl)GraphControl).Nodes.Cast<NodeDisplay>();
		var realExpre = FindByProperties(search, implName, searchOptions);
		// Union drops samples that compare equal, both across the two sources and across match
		// kinds within each.
		var realExpr = FindByDisplayName(search, implName, searchOptions).Union(realExpre);

		// Sorted by Key descending, then by Value ascending. Like the matching, the sort runs only
		// when the caller enumerates the result.
		return realExpr.OrderByDescending(x => x.Key)
			.ThenBy(node => node.Value);
	}

	/// <summary>
	/// Each match kind creates samples with its own layout constant, so one node can yield several
	/// samples. For example, searching "Sort" against a node named "Sort" satisfies equals,
	/// starts-with, ends-with and contains at once.
	/// </summary>
	private IEnumerable<LabelledSample> FindByDisplayName(IEnumerable<NodeDisplay> nodes, string search, Tier searchOptions) {
		// Empty defaults keep the final Union valid for the match kinds that the tier switches
		// off.
		IEnumerable<LabelledSample> equalsResult = new List<LabelledSample>();
		IEnumerable<LabelledSample> startsWithResult = new List<LabelledSample>();
		IEnumerable<LabelledSample> endsWithResult = new List<LabelledSample>();
		IEnumerable<LabelledSample> containsResult = new List<LabelledSample>();

		Func<NodeDisplay, LabelledSample> firstStepSearch = node => new LabelledSample(
			node.ID,
			LayoutConstants.BaseScale,
			"Operator ID",
			node.DisplayName
		);
		Func<NodeDisplay, LabelledSample> middleStepSearch = node => new LabelledSample(
			node.ID,
			LayoutConstants.LineWeight,
			"Text searches",
			node.DisplayName
		);
		Func<NodeDisplay, LabelledSample> lastStepSearch = node => new LabelledSample(
			node.ID,
			LayoutConstants.MarginWidth,
			"Descriptions",
			node.DisplayName
		);
		Func<NodeDisplay, LabelledSample> missingIndexStepSearch = node => new LabelledSample(
			node.ID,
			LayoutConstants.PaddingHeight,
			"Missing index",
			node.DisplayName
		);

		if (searchOptions == Tier.Third || searchOptions == Tier.Second) {
			equalsResult = nodes.Where(
				x => x.DisplayName.Equals(search, StringComparison.OrdinalIgnoreCase)
			).Select(firstStepSearch);
		}

		if (searchOptions == Tier.Fourth || searchOptions == Tier.Second) {
			startsWithResult = nodes.Where(
				x => x.DisplayName.StartsWith(search, StringComparison.OrdinalIgnoreCase)
			).Select(middleStepSearch);
		}

		if (searchOptions == Tier.Fifth || searchOptions == Tier.Second) {
			endsWithResult = nodes.Where(
				x => x.DisplayName.EndsWith(search, StringComparison.OrdinalIgnoreCase)
			).Select(lastStepSearch);
		}

		// With an empty search string, the starts-with, ends-with and contains tests match every
		// node, because an empty string is a prefix, a suffix and a substring at index 0.
		if (searchOptions == Tier.Sixth || searchOptions == Tier.Second) {
			containsResult = nodes.Where(
				x => x.DisplayName.IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0
			).Select(missingIndexStepSearch);
		}

		return equalsResult.Union(startsWithResult)
			.Union(endsWithResult)
			.Union(containsResult);
	}

	/// <summary>
	/// Flattens each node's original property descriptors into triples of node ID, property name
	/// and value text. The four match kinds are then applied to the value text, and each sample is
	/// labelled with the property name.
	/// </summary>
	private IEnumerable<LabelledSample> FindByProperties(IEnumerable<NodeDisplay> nodes, string search, Tier searchOptions) {
		IEnumerable<LabelledSample> equalsResult = new List<LabelledSample>();
		IEnumerable<LabelledSample> startsWithResult = new List<LabelledSample>();
		IEnumerable<LabelledSample> endsWithResult = new List<LabelledSample>();
		IEnumerable<LabelledSample> containsResult = new List<LabelledSample>();

		if (searchOptions == Tier.First) {
			return new List<LabelledSample>();
		}

		// Because t is lazy, each enabled match kind enumerates it anew and reads every property
		// value again.
		var t = nodes.Select(node => node.NodeOriginal.Properties.Cast<PropertyDescriptor>().Select(property => {
			var value = property.GetValue(node);
			// Null values become empty strings, and each filter below excludes empty text, so an
			// empty value never matches, even for an empty search.
			if (value == null) {
				value = "";
			}

			return new Triple<long, String, String>(node.ID, property.Name, value.ToString());
		})).SelectMany(property => property);

		// The four projections differ only in the layout constant, which marks the match kind that
		// produced the sample.
		Func<Triple<long, String, String>, LabelledSample> firstStepSearch = x => new LabelledSample(
			x.GetItem1(),
			LayoutConstants.BaseScale,
			x.GetItem2(),
			x.GetItem3()
		);
		Func<Triple<long, String, String>, LabelledSample> middleStepSearch = x => new LabelledSample(
			x.GetItem1(),
			LayoutConstants.LineWeight,
			x.GetItem2(),
			x.GetItem3()
		);
		Func<Triple<long, String, String>, LabelledSample> lastStepSearch = x => new LabelledSample(
			x.GetItem1(),
			LayoutConstants.MarginWidth,
			x.GetItem2(),
			x.GetItem3()
		);
		Func<Triple<long, String, String>, LabelledSample> missingIndexStepSearch = x => new LabelledSample(
			x.GetItem1(),
			LayoutConstants.PaddingHeight,
			x.GetItem2(),
			x.GetItem3()
		);

		if (searchOptions == Tier.Third || searchOptions == Tier.Second) {
			equalsResult = t.Where(
				x => x.GetItem3() != "" && x.GetItem3().Equals(search, StringComparison.OrdinalIgnoreCase)
			).Select(firstStepSearch);
		}

		if (searchOptions == Tier.Fourth || searchOptions == Tier.Second) {
			startsWithResult = t.Where(
				x => x.GetItem3() != "" && x.GetItem3().StartsWith(search, StringComparison.OrdinalIgnoreCase)
			).Select(middleStepSearch);
		}

		if (searchOptions == Tier.Fifth || searchOptions == Tier.Second) {
			endsWithResult = t.Where(
				x => x.GetItem3() != "" && x.GetItem3().EndsWith(search, StringComparison.OrdinalIgnoreCase)
			).Select(lastStepSearch);
		}

		if (searchOptions == Tier.Sixth || searchOptions == Tier.Second) {
			containsResult = t.Where(
				x => x.GetItem3() != "" && x.GetItem3().IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0
			).Select(missingIndexStepSearch);
		}

		return equalsResult.Union(startsWithResult)
			.Union(endsWithResult).Union(containsResult);
	}

	/// <summary>
	/// Throws if no displayed node has the ID. Otherwise it clears the current selection, selects
	/// and activates the node, and then scrolls horizontally toward the node's left edge.
	/// </summary>
	public void SelectNodeById(long id) {
		NodeDisplay nodeToNavigate = ((GraphCtrl)GraphControl).Nodes.Cast<NodeDisplay>().Where(x => x.ID == id).FirstOrDefault<NodeDisplay>();
		if (nodeToNavigate == null) {
			throw new Exception("Node display for id " + id + " not found. Make sure navigation is for a visible element.");
		}

		// Сбросить ссылку на выделенный элемент.
		((GraphCtrl)GraphControl).SelectIDisplayObject(null);

		((GraphCtrl)GraphControl).SelectNode(nodeToNavigate);
		GraphControl.Activate();

		// Without a visible horizontal scrollbar, no scrolling is done.
		if (!((GraphCtrl)GraphControl).hScrollBar.Visible) {
			return;
		}

		var bounds = nodeToNavigate.BoundingRect;
		// Maps the node's left edge from world width to scrollbar range. With Maximum 1000, Left
		// 300 and world width 1200, the position is 1000 × 300 / 1200 = 250. The next line caps
		// the value at Maximum.
		var position = Convert.ToInt32(((GraphCtrl)GraphControl).hScrollBar.Maximum * ((double)bounds.Left / ((GraphCtrl)GraphControl).WorldSize.Width));
		((GraphCtrl)GraphControl).hScrollBar.Value = Math.Min(position, ((GraphCtrl)GraphControl).hScrollBar.Maximum);
	}

	/// <summary>
	/// Stacks two images on a white canvas: the scroller as drawn on screen, and the graph bitmap
	/// that the graph control puts on the clipboard. On any exception it logs, shows an error box
	/// and returns a 1×1 bitmap, so callers always get an image.
	/// </summary>
	public Bitmap CaptureGraphImage() {
		var width = 0;
		var height = 0;

		try {
			Bitmap result = null;

			using (Bitmap bitmap = new Bitmap(InnerControl.Width, InnerControl.Height)) {
				InnerControl.DrawToBitmap(bitmap, new Rectangle(0, 0, InnerControl.Width, InnerControl.Height));

				((GraphCtrl)GraphControl).CopyGraphBitmapToClipboard();

				// These sizes serve only the error message. They are overwritten with the combined
				// size once the clipboard image is read.
				var boundsLocal = ((GraphCtrl)GraphControl).WorldControlBounds;
				width = boundsLocal.Width;
				height = boundsLocal.Height;

				// This replaces whatever the clipboard held. If the clipboard has no image, the
				// cast gives null and reading Width below throws, which leads to the catch branch.
				Bitmap localBitmap = System.Windows.Forms.Clipboard.GetImage() as Bitmap;
				using (localBitmap) {
					// The canvas is as wide as the wider image and as tall as both together. For
					// example, 800×100 and 600×400 give 800×500.
					width = Math.Max(bitmap.Width, localBitmap.Width);
					height = bitmap.Height + localBitmap.Height;

					result = new Bitmap(width, height);
					System.Drawing.Point currentPoint = new System.Drawing.Point(0, 0);

					using (System.Drawing.Graphics gfx = System.Drawing.Graphics.FromImage(result)) {
						// The white fill covers the strip beside the narrower image.
						gfx.FillRectangle(
							System.Drawing.Brushes.White,
							0,
							0,
							result.Width,
							result.Height
						);

						// Each image is drawn at the left edge, directly below the previous one.
						foreach (Bitmap currentBitmap in new Bitmap[] { bitmap, localBitmap }) {
							gfx.DrawImage(currentBitmap, currentPoint);

							currentPoint = new System.Drawing.Point(
								currentPoint.X,
								currentPoint.Y + currentBitmap.Height
							);
						}
					}
				}
			}

			// result is created inside the using blocks but is not disposed by them, so the caller
			// owns it.
			return result;
		} catch (Exception e) {
			TraceLogger.LogException(
				"Не получилось подогнать изображения плана с разных источников. Элемент: width {0}, heitgh {1}",
				AppInfo.n(new object[] { width, height }),
				e
			);
			MessageBox.Show(
				"Не получилось подогнать изображения плана с разных источников." +
				System.Environment.NewLine +
				"Для получения полных данных воспользуйтесь другими механизмами." +
				System.Environment.NewLine +
				String.Format("width {0}, heitgh {1}", width, height),
				"Ошибка",
				MessageBoxButtons.OK,
				MessageBoxIcon.Error
			);
			// Гарантирует результат.
			return new Bitmap(1, 1);
		}
	}
}
