using System;
using System.ComponentModel;
using System.Xml.Linq;

/// <summary>
/// The other half of FilterSet: a new set and a set read back from what Summarize writes.
/// </summary>
internal sealed partial class FilterSet
{
    /// <summary>
    /// The description is the set's key in its group (FindItemByName); a new set without one gets
    /// a fresh id, as each rule does.
    /// </summary>
    public FilterSet(string description)
    {
        _filters = new BindingList<CustomFolderRule>();
        SetDescription(string.IsNullOrEmpty(description) ? Guid.NewGuid().ToString() : description);
    }

    public static FilterSet FromXml(XElement element)
    {
        FilterSet set = new FilterSet("");
        set.SetLabel(element.Attribute("Title").Value);
        set.SetSortOrder(int.Parse(element.Attribute("FiltersActionAnd").Value));
        set.SetPriority(int.Parse(element.Attribute("FiltersActionOr").Value));
        set.SetLimit(int.Parse(element.Attribute("ConnectionTimeout").Value));
        set.SetEnabled(bool.Parse(element.Attribute("ShowUnfilteredResults").Value));
        foreach (XElement rule in element.Elements())
        {
            set.AddEntry(CustomFolderRule.FromXml(rule));
        }
        return set;
    }
}
