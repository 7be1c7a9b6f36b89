/*
 * Stores one template with a name, a creation time and four settings objects for select, insert,
 * update and delete, and converts it to and from an XElement. The constructor fills every
 * property, so a new instance can be serialized or loaded at once. ToXml nests each settings
 * object's element under one root. LoadFromXml reads the name and date with fallbacks and passes
 * each child element to its settings object.
 */
using System;
using System.Xml.Linq;

/// <summary>
/// Usage: storage class for the template
/// </summary>
public class TemplateDefinition
{
    public string TemplateName { get; set; }
    /// <summary>
    /// Set only inside this class, by the constructor or LoadFromXml.
    /// </summary>
    public DateTime CreatedOn { get; private set; }
    public TemplateSettings Select { get; set; }
    public RowTemplateSettings Insert { get; set; }
    public SprocTemplateSettings Update { get; set; }
    public TemplateSettings2 Delete { get; set; }
    public bool ToBeDeleted { get; set; }

    public TemplateDefinition()
    {
        // A fresh GUID string gives an unnamed template a distinct name.
        Guid g = Guid.NewGuid();
        TemplateName = g.ToString();
        CreatedOn = DateTime.Now;

        Select = new TemplateSettings();
        Insert = new RowTemplateSettings();
        Update = new SprocTemplateSettings();
        Delete = new TemplateSettings2();
    }

    /// <summary>
    /// converting the template into an xml element
    /// </summary>
    public XElement ToXml()
    {
        return new XElement((XName)StringTable.fh(82357),
            new XAttribute((XName)StringTable.fh(82368), TemplateName),
            new XAttribute((XName)StringTable.fh(82387), CreatedOn),
            Select.ToXml(),
            Insert.ToXElement(),
            Update.ToXElement(),
            Delete.ToXml());
    }

    /// <summary>
    /// loading the template from an xml element, missing name or date get default values
    /// </summary>
    public void LoadFromXml(XElement element)
    {
        XAttribute nameAttribute = element.Attribute((XName)StringTable.fh(82393));
        string name = nameAttribute == null ? null : nameAttribute.Value;
        // Only a missing attribute gets a generated name; an empty value is kept.
        if (name == null)
        {
            Guid g = Guid.NewGuid();
            name = g.ToString();
        }
        TemplateName = name;

        XAttribute createdOnAttribute = element.Attribute((XName)StringTable.fh(82404));
        string createdOnText = createdOnAttribute == null ? null : createdOnAttribute.Value;
        DateTime createdOn;
        // TryParse returns false for null or unparseable text, so the current local time is used.
        CreatedOn = DateTime.TryParse(createdOnText, out createdOn) ? createdOn : DateTime.Now;

        Select.LoadXml(element.Element((XName)StringTable.fh(82181)));
        Insert.LoadFromXml(element.Element((XName)StringTable.fh(82418)));
        Update.LoadFromXml(element.Element((XName)StringTable.fh(82428)));
        Delete.LoadFromXml(element.Element((XName)StringTable.fh(82427)));
    }
}
