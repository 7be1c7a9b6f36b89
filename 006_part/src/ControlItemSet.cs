/*
 * Wraps each control named AutosRichTextBox, taken from what p.a yields for an owner control, in a
 * ShowPlanNodeSearch, then runs searches and image captures across that list. The list is built
 * once in the constructor, so controls added to the owner later are not included.
 * GroupFieldsByName maps each wrapper to its FindNodesWithMode results. The bitmap methods call
 * CaptureGraphImage either on the first focused wrapper or on all of them.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

public class ControlItemSet
{
    private List<ShowPlanNodeSearch> items;
    private Control owner;

    public ControlItemSet(Control owner)
    {
        // The runtime type name is compared as a string, so a subclass with a different name is
        // skipped.
        this.Items = (from control in global::p.a(owner)
                      where control.GetType().Name == "AutosRichTextBox"
                      select control).Select((Control control) => new ShowPlanNodeSearch(control)).ToList();
        this.Owner = owner;
    }

    public List<ShowPlanNodeSearch> Items
    {
        get
        {
            return items;
        }
        private set
        {
            items = value;
        }
    }

    public Control Owner
    {
        get
        {
            return owner;
        }
        private set
        {
            owner = value;
        }
    }

    public virtual IDictionary<ShowPlanNodeSearch, IEnumerable<LabeledMeasurement>> GroupFieldsByName(string text)
    {
        return this.GroupFieldsByName(text, MatchMode.CONTAINS_CHECK);
    }

    public virtual IDictionary<ShowPlanNodeSearch, IEnumerable<LabeledMeasurement>> GroupFieldsByName(string text, MatchMode mode)
    {
        // Every item becomes a key, even one whose search returns no measurements.
        return this.Items.Select((ShowPlanNodeSearch item) => new Pair<ShowPlanNodeSearch, IEnumerable<LabeledMeasurement>>(item, item.FindNodesWithMode(text, mode))).ToDictionary((Pair<ShowPlanNodeSearch, IEnumerable<LabeledMeasurement>> pair) => pair.GetFirst(), (Pair<ShowPlanNodeSearch, IEnumerable<LabeledMeasurement>> pair) => pair.GetSecond());
    }

    public Bitmap GetFocusedBitmap()
    {
        // Returns null when no item's graph host or graph has focus; if several qualify, only the
        // first one in list order is captured.
        return this.Items.Where((ShowPlanNodeSearch item) => item.ChildGraphHost.Focused || item.Graph.Focused).Select((ShowPlanNodeSearch item) => item.CaptureGraphImage()).FirstOrDefault();
    }

    public IEnumerable<Bitmap> GetBitmaps()
    {
        // The query is deferred, so each enumeration captures new images.
        return this.Items.Select((ShowPlanNodeSearch item) => item.CaptureGraphImage());
    }
}
