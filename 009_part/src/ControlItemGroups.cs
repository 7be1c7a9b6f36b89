/*
 * Finds every control under an owner whose runtime type name equals a looked-up string, wraps each
 * in a PlanGraphFinder, and runs searches and image captures over that list. Items is built once
 * in the constructor, so controls added under the owner later are not included.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

public class ControlItemGroups
{
    public ControlItemGroups(Control owner)
    {
        Items = ControlGridExtensions.GetAllControls(owner)
            .Where(_ => _.GetType().Name == StringTable.fe(14777))
            .Select(_ => new PlanGraphFinder(_))
            .ToList();
        Owner = owner;
    }

    public List<PlanGraphFinder> Items { get; private set; }

    public Control Owner { get; private set; }

    public virtual IDictionary<PlanGraphFinder, IEnumerable<LabeledOffsetValue>> GroupMatches(string text)
    {
        return GroupMatches(text, MatchMode.Contains);
    }

    public virtual IDictionary<PlanGraphFinder, IEnumerable<LabeledOffsetValue>> GroupMatches(string text, MatchMode matchMode)
    {
        // Select is lazy, so each item's SearchNodesByKind runs only when the foreach below
        // enumerates it, once per item.
        var pairs = Items.Select(item => new Pair<PlanGraphFinder, IEnumerable<LabeledOffsetValue>>(item, item.SearchNodesByKind(text, matchMode)));
        var groups = new Dictionary<PlanGraphFinder, IEnumerable<LabeledOffsetValue>>();
        foreach (var pair in pairs)
        {
            groups.Add(pair.First(), pair.Second());
        }
        return groups;
    }

    /// <summary>
    /// Image of the first item whose filter or graph has the focus
    /// </summary>
    public Bitmap FindFocusedBitmap()
    {
        // Returns null when no item's filter or graph control has focus, or when Items is empty.
        return Items
            .Where(item => item.FilterControl.Focused || item.GraphControl.Focused)
            .Select(item => item.CaptureGraphImage())
            .FirstOrDefault();
    }

    public IEnumerable<Bitmap> GetBitmaps()
    {
        return Items.Select(item => item.CaptureGraphImage());
    }
}
