/*
 * Base for Object Explorer folder filters that Parse rebuilds from XML, choosing the concrete
 * filter by the element's type attribute; subclasses override sorting and matching, whose defaults
 * give an empty key and match nothing.
 */
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using SSMSToolsPackFeatures.OeCustomFolders;
using System;
using System.Xml.Linq;

internal abstract class FolderFilter
{
    public FolderFilter()
    {
        // Each construction draws a fresh GUID, so a filter rebuilt by Parse gets a new Id unless
        // a subclass overrides Id.
        this.Id = Guid.NewGuid().ToString();
    }

    public virtual string Id
    {
        get;
        private set;
    }

    public virtual string DisplayName
    {
        get;
        private set;
    }

    public bool ToBeDeleted
    {
        get;
        set;
    }

    public static FolderFilter Parse(XElement element)
    {
        // A missing type attribute throws NullReferenceException here; an unrecognised type falls
        // through to return null.
        switch (element.Attribute("type").Value)
        {
            case "ConditionFolder":
                {
                    // Enum.Parse is case-sensitive and throws ArgumentException if the text names
                    // no ConditionTypeEnum member.
                    object parsedConditionType = Enum.Parse(typeof(ConditionTypeEnum), element.Attribute("condition-type").Value);

                    ConditionTypeEnum value = (ConditionTypeEnum)parsedConditionType;
                    string arg = element.Attribute("condition-text").Value;

                    FolderFilter nextFilter = new ConditionFolder(value, arg);
                    return nextFilter;
                }
            case "CustomFolder":
                {
                    string name = element.Attribute("name").Value;
                    string value2 = element.Attribute("uniqueId").Value;
                    return new StringPair(name, value2);
                }
        }
        return null;
    }

    public virtual string GetSortKey()
    {
        return "";
    }

    public virtual bool Matches(INavigableItem item, bool flag)
    {
        return false;
    }

    public string GetDisplayName()
    {
        return this.DisplayName;
    }
}
