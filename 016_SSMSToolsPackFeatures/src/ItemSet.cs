/*
 * Holds a named, described set of SearchScope entries with an enabled flag, and converts it to and
 * from an XML string. The constructor and Assign set the name and description, and AddItem,
 * RemoveItem and SortItems maintain the list. FindItem and FindItemByName return the first
 * matching entry, or null when nothing matches. BuildXml writes the three values as root
 * attributes followed by each entry's Describe text, and Parse reads that shape back, rebuilding
 * entries from "entry" children.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Security;
using System.Xml.Linq;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
#pragma warning disable 1591

internal sealed class ItemSet
{
    /// <summary>
    /// One shared instance whose list is still mutable, so any entry added to it is seen by every
    /// user of Empty.
    /// </summary>
    public static readonly ItemSet Empty =
        new ItemSet( "", "", false );

    private BindingList<SearchScope> items;
    private string name;
    private bool isEnabled;
    private string description;

    public ItemSet( string name,
        string description, bool isEnabled )
    {
        this.items = new BindingList<SearchScope>();

        this.SetName( name );
        this.SetDescription( description );
        this.SetIsEnabled( isEnabled );
    }

    public string GetName()
    {
        return this.name;
    }

    private void SetName( string value )
    {
        this.name = value;
    }

    public bool GetIsEnabled()
    {
        return this.isEnabled;
    }

    public void SetIsEnabled( bool value )
    {
        this.isEnabled = value;
    }

    public string GetDescription()
    {
        return this.description;
    }

    private void SetDescription( string value )
    {
        this.description = value;
    }

    public void Assign( string name, string description )
    {
        this.SetName( name );
        this.SetDescription( description );
    }

    public void AddItem( SearchScope item )
    {
        // Null entries and entries the list already contains (by Equals) are ignored, so an entry
        // appears at most once.
        if( item != null && !this.items.Contains( item ) )
            this.items.Add( item );
    }

    public void SortItems()
    {
        // Builds a new list instead of sorting in place, so a list obtained earlier from GetItems
        // keeps the old order.
        this.items = new BindingList<SearchScope>(
            this.items.OrderBy( n => n.GetPriority() ).ToList() );
    }

    public SearchScope FindItem(
        INavigableItem navigableItem )
    {
        return
            ( from item in this.items
                where item.HasMatchingItem( navigableItem )
                select item ).FirstOrDefault();
    }

    public SearchScope FindItemByName( string name )
    {
        return
            ( from n in this.items
                where n.GetLabel() == name
                select n ).FirstOrDefault();
    }

    public BindingList<SearchScope> GetItems()
    {
        return this.items;
    }

    public void RemoveItem( SearchScope item )
    {
        if( item != null )
            this.items.Remove( item );
    }

    public string BuildXml()
    {
        // Name and description are escaped for attribute values, and the bool is written as "True"
        // or "False", which bool.Parse in Parse accepts.
        var value = $@"<sverweis
    databaseRelativePath=""{SecurityElement.Escape(this.GetName())}""
    objectTreePath=""{SecurityElement.Escape(this.GetDescription())}""
    useTabularDdl=""{this.GetIsEnabled()}"">";

        foreach( var entry in this.items )
            value += entry.Describe();

        return value + "</sverweis>";
    }

    public static ItemSet Parse( string xml )
    {
        var xdocument = XDocument.Parse( xml );

        // A missing attribute gives a null XAttribute, so reading Value throws rather than
        // returning null.
        var name =
            xdocument.Root.Attribute( "databaseRelativePath" ).Value;

        // A blank name or description makes Parse return null instead of a set.
        if( string.IsNullOrWhiteSpace( name ) )
            return null;

        var description =
            xdocument.Root.Attribute( "objectTreePath" ).Value;

        if( string.IsNullOrWhiteSpace( description ) )
            return null;

        var isEnabled =
            bool.Parse(
                xdocument.Root.Attribute( "useTabularDdl" ).Value );

        var itemSet = new ItemSet( name,
            description, isEnabled );

        foreach( var element in xdocument.Root.Elements() )
        {
            // Only children named "entry" become items, and AddItem then drops null results and
            // duplicates.
            if( element.Name != "entry" )
                continue;

            var item = SearchScope.Parse( element );

            itemSet.AddItem( item );
        }

        return itemSet;
    }
}
