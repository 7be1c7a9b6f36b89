/*
 * Holds a named set of RecordSet entries tied to a database value, with an on/off flag, and
 * converts it to and from an XML filter element. Entries live in a BindingList without duplicates,
 * can be looked up by path or by an Object Explorer item, and can be reordered by page index.
 * ToXml writes the attributes and appends each entry's own XML. Parse reads them back and rebuilds
 * entries from clause children.
 */
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using System.ComponentModel;
using System.Linq;
using System.Security;
using System.Xml.Linq;

internal sealed class Workspace
{
    /// <summary>
    /// One shared instance with empty name and database, so its item list is shared by every caller
    /// using it.
    /// </summary>
    public static readonly Workspace Default = new Workspace("", "", false);
    private BindingList<RecordSet> items;
    private string name;
    private bool enabled;
    private string database;

    public Workspace(string name, string database, bool enabled)
    {
        SetName(name);
        SetDatabase(database);
        items = new BindingList<RecordSet>();
        SetEnabled(enabled);
    }

    public string GetName()
    {
        return name;
    }

    private void SetName(string value)
    {
        name = value;
    }

    public bool IsEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    public string GetDatabase()
    {
        return database;
    }

    private void SetDatabase(string value)
    {
        database = value;
    }

    public void Update(string value1, string value2)
    {
        SetName(value1);
        SetDatabase(value2);
    }

    public void AddItem(RecordSet value1)
    {
        // Null values and entries already present, as judged by Contains, are ignored, so the list
        // never holds duplicates.
        if(value1!=null)
            if( items.Contains(value1)==false)
                items.Add( value1 );
    }

    public void SortItems()
    {
        // Builds a new list instead of sorting in place, so a list taken earlier from GetItems
        // keeps the old order and misses later changes. OrderBy is stable, so equal page indices
        // keep insertion order.
        items = new BindingList<RecordSet>
        (
            items.OrderBy( item => item.GetPageIndex() ).ToList()
        );
    }

    public RecordSet FindMatchingItem(INavigableItem e)
    {
        foreach(var item in items)
            if(item.HasMatchingItem(e))
                return item;
        return null;
    }

    public RecordSet FindItemByName(string value)
    {
        // Compares each entry's path, not the workspace name, and returns null when no path is
        // equal.
        return items.Where( p => p.GetPath()==value ).FirstOrDefault();
    }

    public BindingList<RecordSet> GetItems()
    {
        return items;
    }

    public void RemoveItem(RecordSet value)
    {
        if(value!=null)
            items.Remove( value );
    }

    public string ToXml()
    {
        // The enabled flag is written as "True" or "False", which bool.Parse accepts when reading
        // it back.
        string s = "<filter name='" + SecurityElement.Escape(GetName())
                    + "' where='" + SecurityElement.Escape(GetDatabase())
                    + "' enabled='" + IsEnabled()
                    + "' caption='false'>";
        foreach(var item in items )
            s += item.ToXml();
        return s + "</filter>";
    }

    public static Workspace Parse(string value)
    {
        XDocument document = XDocument.Parse(value);
        // A missing name, where or enabled attribute throws here. A blank name or where returns
        // null instead.
        var name = document.Root.Attribute("name").Value;
        if(string.IsNullOrWhiteSpace(name))
            return null;
        var __where = document.Root.Attribute("where").Value;
        if(string.IsNullOrWhiteSpace(__where))
            return null;
        var enabled = bool.Parse(document.Root.Attribute("enabled").Value);
        var filter = new Workspace(name, __where, enabled);
        // Only clause children are read. Null or duplicate results are dropped by AddItem.
        foreach(var node in document.Root.Elements())
        {
            if(node.Name=="clause")
            {
                var clause = RecordSet.q(node);
                filter.AddItem(clause);
            }
        }
        return filter;
    }
}
