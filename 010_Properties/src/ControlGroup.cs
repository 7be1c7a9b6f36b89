/*
 * Wraps every control under a root whose runtime type name equals a fixed literal in a
 * GraphNodeFinder, then sends text searches and image captures to those wrappers. The item list is
 * built once in the constructor, so controls added later are not searched.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

public class ControlGroup
{
    private List<GraphNodeFinder> items;
    private Control root;

    public ControlGroup(Control root)
    {
        IEnumerable<Control> controls = UiExtensions.GetAllControls(root);
        // Filters by exact type name rather than by type, so subclasses with other names are
        // skipped.
        this.Items = controls
            .Where(c => c.GetType().Name == "ControlTypeName")
            .Select(c => new GraphNodeFinder(c))
            .ToList();
        this.Root = root;
    }

    public List<GraphNodeFinder> Items { get => items; private set => items = value; }
    public Control Root { get => root; private set => root = value; }

    public virtual IDictionary<GraphNodeFinder, IEnumerable<LabelledSample>> FindMatches(string text)
    {
        return this.FindMatchesWithMode(text, Tier.Second);
    }

    public virtual IDictionary<GraphNodeFinder, IEnumerable<LabelledSample>> FindMatchesWithMode(string text, Tier mode)
    {
        var pairs = this.Items.Select(item =>
            new Pair<GraphNodeFinder, IEnumerable<LabelledSample>>(item, item.FindNodesInScope(text, mode)));

        var result = new Dictionary<GraphNodeFinder, IEnumerable<LabelledSample>>();
        foreach (var pair in pairs)
        {
            // Dictionary.Add throws if two items compare equal as keys.
            result.Add(pair.GetFirst(), pair.GetSecond());
        }

        return result;
    }

    public Bitmap GetFocusedBitmap()
    {
        // Returns null when no item's inner or graph control has focus; FirstOrDefault stops the
        // lazy query, so only the first focused item is captured.
        return this.Items
            .Where(item => item.InnerControl.Focused || item.GraphControl.Focused)
            .Select(item => item.CaptureGraphImage())
            .FirstOrDefault();
    }

    public IEnumerable<Bitmap> GetBitmaps()
    {
        return this.Items.Select(item => item.CaptureGraphImage());
    }
}
