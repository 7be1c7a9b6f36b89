/*
 * Holds a named, titled group of filter sets in a BindingList and converts it to and from a
 * "scriptpart" XML element. Items are added without duplicates, can be sorted by limit, and are
 * searched by navigable item or by description. ToXml writes the name, title and expanded flag as
 * attributes, followed by each item's summary. FromXml reads the same attributes back and rebuilds
 * the items from matching child elements.
 */
using System.ComponentModel;
using System.Linq;
using System.Security;
using System.Xml.Linq;
using JetBrains.Annotations;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

internal sealed class ItemGroup
{
    /// <summary>
    /// Its name and title are empty, so the XML it produces is rejected by FromXml, which returns
    /// null for blank values.
    /// </summary>
    [NotNull] public static readonly ItemGroup Default = new ItemGroup("", "", false);

    [NotNull] private BindingList<FilterSet> _items;

    [NotNull] private string _name;

    private bool _isExpanded;

    [NotNull] private string _title;

    public ItemGroup([NotNull] string name, [NotNull] string title, bool isExpanded)
    {
        SetName(name);
        SetTitle(title);
        SetExpanded(isExpanded);
        _items = new BindingList<FilterSet>();
    }

    [NotNull]
    public string GetName()
    {
        return _name;
    }

    private void SetName([NotNull] string name)
    {
        _name = name;
    }

    public bool IsExpanded()
    {
        return _isExpanded;
    }

    public void SetExpanded(bool isExpanded)
    {
        _isExpanded = isExpanded;
    }

    [NotNull]
    public string GetTitle()
    {
        return _title;
    }

    private void SetTitle([NotNull] string title)
    {
        _title = title;
    }

    public void SetNameAndTitle([NotNull] string name, [NotNull] string title)
    {
        SetName(name);
        SetTitle(title);
    }

    /// <summary>
    /// Null items and items the list already contains are ignored, so each FilterSet appears at
    /// most once.
    /// </summary>
    public void AddItem([CanBeNull] FilterSet item)
    {
        if ((item != null) && !_items.Contains(item))
            _items.Add(item);
    }

    public void SortItems()
    {
        // This swaps in a new list instance, so a list obtained earlier from GetItems stays
        // unsorted. OrderBy is stable, so items with equal limits keep their insertion order.
        _items = new BindingList<FilterSet>(_items.OrderBy(item => item.GetLimit()).ToList());
    }

    [CanBeNull]
    public FilterSet FindItem([NotNull] INavigableItem navigableItem)
    {
        // Returns the first matching item in list order.
        foreach (var item in _items)
        {
            if (!item.HasMatchingEntry(navigableItem))
                continue;

            return item;
        }

        return null;
    }

    [CanBeNull]
    public FilterSet FindItemByName([NotNull] string name)
    {
        foreach (var item in _items)
        {
            // The comparison is ordinal and case-sensitive.
            if (item.GetDescription() == name)
            {
                return item;
            }
        }

        return null;
    }

    [NotNull]
    public BindingList<FilterSet> GetItems()
    {
        return _items;
    }

    public void RemoveItem([CanBeNull] FilterSet item)
    {
        if (item != null)
            _items.Remove(item);
    }

    [NotNull]
    public string ToXml()
    {
        // The name goes into partname, the title into description and the expanded flag into
        // isexecutable. The bool is formatted as "True" or "False", which bool.Parse in FromXml
        // accepts.
        var data = string.Format(@"<scriptpart partname=""{0}"" description=""{1}"" isexecutable=""{2}"">",
            SecurityElement.Escape(GetName()), SecurityElement.Escape(GetTitle()), IsExpanded());

        foreach (var item in _items)
        {
            // Item summaries are appended as they are, without escaping.
            data += item.Summarize();
        }

        data += "</scriptpart>";

        return data;
    }

    [CanBeNull]
    public static ItemGroup FromXml([NotNull] string data)
    {
        var xdoc = XDocument.Parse(data);
        // If this attribute, or any other attribute read below, is absent, Attribute returns null
        // and reading Value throws.
        var name = xdoc.Root.Attribute("partname").Value;
        if (string.IsNullOrWhiteSpace(name))
            return null;

        var title = xdoc.Root.Attribute("description").Value;
        if (string.IsNullOrWhiteSpace(title))
            return null;

        var isExpandedFlag = bool.Parse(xdoc.Root.Attribute("isexecutable").Value);
        var group = new ItemGroup(name, title, isExpandedFlag);

        // Only child elements named "navigationItemsFilterData" (what FilterSet.Summarize writes)
        // are read as filter sets; other children are ignored. Items that FromXml returns as null,
        // or that are already present, are dropped by AddItem.
        foreach (var xelement in xdoc.Root.Elements().Where(p => p.Name == "navigationItemsFilterData"))
        {
            var item = FilterSet.FromXml(xelement);
            group.AddItem(item);
        }

        return group;
    }
}
