/*
 * Holds fixed layout factors, a reading that adds a label and category, and a finder that wraps
 * controls from a control tree as PlanGraphViewer items. The finder runs a keyword search over
 * every item and keys each item's results by its viewer. It can also capture graph bitmaps, either
 * of all items or only of the first focused one. Items are gathered once in the constructor, so
 * controls added to the tree later are not included.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

public class LayoutScales
{
    public static double HeaderScale;
    public static double RowScale;
    public static double BorderScale;
    public static double ColumnScale;
    public static double PaddingScale;
    public static double SpacingScale;

    /// <summary>
    /// The static constructor runs before the first access to any of these fields, so readers
    /// always see these values unless code reassigns the public fields.
    /// </summary>
    static LayoutScales()
    {
        HeaderScale = 1.0;
        RowScale = 2.0;
        SpacingScale = 6.0;
        PaddingScale = 4.0;
        ColumnScale = 3.0;
        BorderScale = 5.0;
    }
}

public class LabeledReading : RoundedReading
{
    string _label;
    public string Label
    {
        get { return _label; }
        private set { _label = value; }
    }

    string _category;
    public string Category
    {
        get { return _category; }
        private set { _category = value; }
    }

    /// <summary>
    /// Position and value go through the base constructor, so the value is rounded to two decimals
    /// before the label and category are set.
    /// </summary>
    public LabeledReading(long position, double value, string label, string category)
        : base(position, value)
    {
        Label = label;
        Category = category;
    }
}

public class ControlFinder
{
    public List<PlanGraphViewer> Items { get; private set; }
    public Control Root { get; private set; }

    public ControlFinder(Control root)
    {
        // The list is materialized with ToList, so the tree is walked once here rather than on
        // every use of Items.
        Items = ControlTreeHelper.GetAllControls(root)
            .Where(control => control.GetType().Name == "")
            .Select(control => new PlanGraphViewer(control))
            .ToList();
        Root = root;
    }

    public virtual IDictionary<PlanGraphViewer, IEnumerable<LabeledReading>> BuildIndex(string keyword)
    {
        // Defaults to Contains mode.
        return BuildIndex(keyword, SearchMode.Contains);
    }

    public virtual IDictionary<PlanGraphViewer, IEnumerable<LabeledReading>> BuildIndex(string keyword, SearchMode mode)
    {
        // This query is lazy: SearchWithMode runs for each item only while the foreach below
        // enumerates it.
        var entries = Items.Select(item => new Pair<PlanGraphViewer, IEnumerable<LabeledReading>>(item, item.SearchWithMode(keyword, mode)));
        var index = new Dictionary<PlanGraphViewer, IEnumerable<LabeledReading>>();

        foreach (var entry in entries)
        {
            // Dictionary.Add throws ArgumentException when two entries have equal keys.
            index.Add(entry.GetFirst(), entry.GetSecond());
        }

        return index;
    }

    public Bitmap FirstFocusedBitmap()
    {
        // Returns null when no item's canvas or graph has focus; only the first focused item is
        // captured.
        return Items
            .Where(item => item.Canvas.Focused || item.Graph.Focused)
            .Select(item => item.CaptureGraphImage())
            .FirstOrDefault();
    }

    public IEnumerable<Bitmap> GetBitmaps()
    {
        // The capture is deferred, so every enumeration of the result captures fresh bitmaps.
        return Items.Select(item => item.CaptureGraphImage());
    }
}
