/*
 * Base for objects that save and restore one ApplicationSettingsBase group inside a shared XML
 * settings document. A subclass supplies its group through Settings; while that returns null,
 * WriteXml and ReadXml do nothing. WriteXml emits a SettingsGroup element named by the group's
 * GroupName context value, with one Property element per non-null setting. ReadXml finds the
 * element by that same name and assigns the stored values back. Initialize and Finish are empty
 * hooks for subclasses.
 */
using System;
using System.Configuration;
using System.Runtime.InteropServices;

/// <summary>
///     Base class for objects that keep their settings group in an XML settings file.
/// </summary>
[ComVisible(false)]
public abstract partial class SettingsSerializer
{
    private AddInConnector m_owner;
    
    protected SettingsSerializer(AddInConnector owner)
    {
        m_owner = owner;
    }

    /// <summary>
    ///     Gets owner bound to current object.
    /// </summary>
    public AddInConnector Owner
    {
        get { return m_owner; }
    }

    /// <summary>
    ///     The owner, under the name the licence checker uses.
    /// </summary>
    public AddInConnector b
    {
        get { return m_owner; }
    }

    public virtual void Initialize()
    {
    }

    #region Settings handling

    /// <summary>
    ///     Gets current settings.
    /// </summary>
    public virtual ApplicationSettingsBase Settings
    {
        get { return null; }
    }

    public virtual void WriteXml(System.Xml.XmlTextWriter xmlWriter)
    {
        ApplicationSettingsBase settings = Settings;
        if (settings == null) return;
        
        xmlWriter.WriteStartElement("SettingsGroup");
        // ReadXml locates the group by this attribute, so the context must hold a GroupName entry;
        // if two groups share a name, only the first is read back.
        xmlWriter.WriteAttributeString("Name", settings.Context["GroupName"].ToString());

        foreach (SettingsProperty prop in settings.Properties)
        {
            // Null values are left out entirely, so on reading, such a property keeps whatever
            // value it already has.
            if (settings[prop.Name] == null) continue;

            // Each Property holds three children in fixed order: the setting name, the value, and
            // a second Name element carrying the value's assembly-qualified type; ReadXml reads
            // them by position, not by element name.
            if (settings[prop.Name] is System.Collections.Specialized.StringCollection)
            {
                xmlWriter.WriteStartElement("Property");
                xmlWriter.WriteStartElement("Name");
                xmlWriter.WriteString(prop.Name);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteStartElement("Value");
                // Every string becomes its own Item element; an empty collection yields an empty
                // Value, which reads back as an empty collection.
                foreach (string item in (settings[prop.Name] as System.Collections.Specialized.StringCollection))
                {
                    xmlWriter.WriteStartElement("Item");
                    xmlWriter.WriteString(item);
                    xmlWriter.WriteEndElement();
                }
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("Name");
                xmlWriter.WriteString(settings[prop.Name].GetType().AssemblyQualifiedName);
                xmlWriter.WriteEndElement();

                xmlWriter.WriteEndElement();
            }
            else
            {
                xmlWriter.WriteStartElement("Property");
                xmlWriter.WriteStartElement("Name");
                xmlWriter.WriteString(prop.Name);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteStartElement("Value");
                // Invariant culture keeps the text independent of the machine's locale, e.g. a
                // double 1.5 is written as "1.5" even where the decimal separator is a comma,
                // matching the invariant parse in ReadXml.
                xmlWriter.WriteString(Convert.ToString(settings[prop.Name], System.Globalization.CultureInfo.InvariantCulture));
                xmlWriter.WriteEndElement();
                xmlWriter.WriteStartElement("Name");
                xmlWriter.WriteString(settings[prop.Name].GetType().AssemblyQualifiedName);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
            }
        }

        xmlWriter.WriteEndElement(); // settings node
    }

    /// <summary>
    ///     Parse and apply settings from settings file.
    /// </summary>
    /// <param name="settingsDocument"></param>
    public virtual void ReadXml(System.Xml.XmlDocument settingsDocument)
    {
        ApplicationSettingsBase settings = Settings;
        if (settings == null) return;

        System.Xml.XmlNode settingsNode = settingsDocument.DocumentElement.SelectSingleNode("SettingsGroup[@Name='" + settings.Context["GroupName"].ToString() + "']");
        if (settingsNode == null) return;

        foreach (System.Xml.XmlNode node in settingsNode.ChildNodes)
        {
            System.Xml.XmlNodeList childs = node.ChildNodes;
            // These indexes expect exactly the layout WriteXml produces: name at 0, value at 1,
            // type at 2.
            System.Xml.XmlNode propNameNode = childs[0];
            System.Xml.XmlNode propValNode = childs[1];
            System.Xml.XmlNode propValTypeNode = childs[2];

            // Entries the current settings class does not declare are skipped, so unknown names in
            // the file are ignored.
            if (settings.Properties[propNameNode.InnerText] == null) continue;

            Type propValType = Type.GetType(propValTypeNode.InnerText.Replace("[", ""));
            
            if (propValType == typeof(System.Collections.Specialized.StringCollection))
            {
                System.Collections.Specialized.StringCollection strColl = new System.Collections.Specialized.StringCollection();
                // Each Item child of the value element becomes one string, kept in document order.
                foreach (System.Xml.XmlNode childNode in childs[1].ChildNodes)
                {
                    strColl.Add(childNode.InnerText);
                }
                settings[propNameNode.InnerText] = strColl;
            }
            else
            {
                // ChangeType with invariant culture reverses the write, e.g. the text "1.5" with
                // stored type System.Double yields the double 1.5.
                settings[propNameNode.InnerText] = Convert.ChangeType(propValNode.InnerText, propValType, System.Globalization.CultureInfo.InvariantCulture);
            }
        }
    }

    public virtual void Finish()
    {
    }

    #endregion // Settings Handling
}
