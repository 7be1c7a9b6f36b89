/*
 * Builds an index of the controls under an owner whose runtime type name equals a resource-loaded
 * name, and wraps each one in a PlanGraphSearch. Keyword searches call each wrapper's SearchRows
 * and collect the results per item into a dictionary. The image helpers capture graph bitmaps
 * either from the focused item or from every item. The item list is built once, in the
 * constructor, so controls added later are never indexed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

public class ControlItemIndex
{
    private List<PlanGraphSearch> items;
    public List<PlanGraphSearch> Items { get { return items; } private set { items = value; } }

    private Control owner;
    public Control Owner { get { return owner; } private set { owner = value; } }


    public ControlItemIndex(Control owner)
    {
        // Matching is on the exact type name, not on the type, so a subclass with another name is
        // skipped; ToList fixes the set at this point.
        this.Items = ControlWalker.GetAllControls(owner).Where(control => control.GetType().Name == EmbeddedResourceLoader.GetDataValue(8836)).Select(control => new PlanGraphSearch(control)).ToList();
        this.Owner = owner;
    }

    public virtual IDictionary<PlanGraphSearch, IEnumerable<LabeledSample>> FindByKeyword(string keyword)
    {
        // Delegates to the mode-taking overload, passing a default mode cast from a constant.
        return this.FindByKeywordAndMode(keyword, (SearchMode)IntConstants.Get(1));
    }

    public virtual IDictionary<PlanGraphSearch, IEnumerable<LabeledSample>> FindByKeywordAndMode(string keyword, SearchMode mode)
    {
        // Select is lazy, so SearchRows runs for each item only as the loop below advances.
        var entries = this.Items.Select(item => new { Item = item, Samples = item.SearchRows(keyword, mode) });
        var result = new Dictionary<PlanGraphSearch, IEnumerable<LabeledSample>>();
        var enumerator = entries.GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                var entry = enumerator.Current;
                // Dictionary.Add throws ArgumentException if the same item key is added twice.
                result.Add(entry.Item, entry.Samples);
            }
        }
        finally
        {
            if (enumerator != null)
                enumerator.Dispose();
        }

        return result;
    }

    public System.Drawing.Bitmap FirstFocusedImage()
    {
        // Returns null when no item's viewer or graph control has focus; FirstOrDefault stops the
        // lazy chain, so only one image is captured.
        return this.Items.Where(item => item.ViewerControl.Focused || item.GraphControl.Focused).Select(item => item.CaptureGraphImage()).FirstOrDefault();
    }

    public IEnumerable<System.Drawing.Bitmap> AllImages()
    {
        // Lazy, so every enumeration calls CaptureGraphImage again and produces new bitmaps.
        return this.Items.Select(item => item.CaptureGraphImage());
    }
}
