/*
 * Holds one named template with its creation time and four settings sections for select, insert,
 * update and delete, and converts it to and from an XML element. The constructor fills every
 * property, so a new record can be serialized at once; LoadFromXml overwrites the record in place
 * and falls back to defaults for a missing name or date.
 */
using System;
using System.Xml.Linq;

public class TemplateRecord
{
    #region Fields and Public Properties

    public string TemplateName
    {
        get;
        set;
    }

    public DateTime CreatedOn
    {
        get;
        // Set only by the constructor and LoadFromXml.
        private set;
    }

    public ProcedureTemplateSettings Select
    {
        get;
        set;
    }

    public SprocTemplateSettings Insert
    {
        get;
        set;
    }

    public SprocTemplateSettings2 Update
    {
        get;
        set;
    }

    public SprocTemplate Delete
    {
        get;
        set;
    }

    /// <summary>
    /// ToXml does not write this flag, so it does not survive a round trip through XML.
    /// </summary>
    public bool ToBeDeleted
    {
        get; set;
    }

    #endregion

    #region Serialization

    public XElement ToXml()
    {
        XElement root_serialized;

        // Each section writes its own child element, so all four sections must be non-null here.
        root_serialized = new XElement((XName)StringTable.GetString(80046), new object[]
        {
                new XAttribute((XName)StringTable.GetString(80061), TemplateName),
                new XAttribute((XName)StringTable.GetString(80048), CreatedOn),
                Select.ToXElement(),
                Insert.ToXml(),
                Update.ToXml(),
                Delete.ToXml()
        });

        return root_serialized;
    }

    public void LoadFromXml(XElement serialized_root)
    {
        DateTime created_on_result;

        // A missing name attribute falls back to a new GUID string, the same default the
        // constructor uses.
        TemplateName = serialized_root.Attribute((XName)StringTable.GetString(80010))?.Value ?? (Guid.NewGuid()).ToString();

        CreatedOn = DateTime.TryParse(serialized_root.Attribute((XName)StringTable.GetString(80025))?.Value, out created_on_result) ? created_on_result : DateTime.Now;

        // Element returns null for an absent child, and that null is passed straight to the
        // section's loader.
        Select.LoadFromXElement(serialized_root.Element((XName)StringTable.GetString(80019)));
        Delete.ApplyXml(serialized_root.Element((XName)StringTable.GetString(79976)));
        Update.LoadFromXml(serialized_root.Element((XName)StringTable.GetString(79969)));
        Insert.FromXml(serialized_root.Element((XName)StringTable.GetString(79998)));
    }

    #endregion

    public TemplateRecord()
    {
        var id_guid = Guid.NewGuid();

        TemplateName = id_guid.ToString();
        CreatedOn = DateTime.Now;
        Select = new ProcedureTemplateSettings();
        Insert = new SprocTemplateSettings();
        Update = new SprocTemplateSettings2();
        Delete = new SprocTemplate();
    }
}
