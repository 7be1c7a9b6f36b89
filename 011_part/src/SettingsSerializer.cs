using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;

[ComVisible(false)]
public abstract class SettingsSerializer
{
    private readonly HostContext _owner;

    protected SettingsSerializer(HostContext owner)
    {
        _owner = owner;
    }

    public virtual async Task SaveAsync(CancellationToken cancellationToken)
    {
        await Task.CompletedTask;
    }

    public HostContext Owner
    {
        get { return _owner; }
    }

    public virtual void OnLoaded()
    {
    }

    public virtual ApplicationSettingsBase Settings
    {
        get { return null; }
    }

    /// <summary>
    /// Does nothing when no settings object is supplied; derived classes opt in by overriding
    /// Settings.
    /// </summary>
    public virtual void WriteXml(XmlTextWriter writer)
    {
        if (Settings == null)
        {
            return;
        }

        writer.WriteStartElement(PayloadLoader.LookupPayload(21324));
        writer.WriteAttributeString(PayloadLoader.LookupPayload(21364), Settings.Context[PayloadLoader.LookupPayload(21369)].ToString());

        // Each property is written as three child elements in a fixed order: name, value, type.
        // ReadXml reads them by position, so this order must not change.
        foreach (SettingsProperty property in Settings.Properties)
        {
            if (Settings[property.Name] == null)
            {
                continue;
            }

            writer.WriteStartElement(PayloadLoader.LookupPayload(21347));

            writer.WriteStartElement(PayloadLoader.LookupPayload(21139));
            writer.WriteString(property.Name);
            writer.WriteEndElement();

            writer.WriteStartElement(PayloadLoader.LookupPayload(21145));
            // A StringCollection is written as one child element per item; any other value is
            // written as its invariant-culture text.
            if (Settings[property.Name] is StringCollection items)
            {
                foreach (string item in items)
                {
                    writer.WriteStartElement(PayloadLoader.LookupPayload(21150));
                    writer.WriteString(item);
                    writer.WriteEndElement();
                }
            }
            else
            {
                writer.WriteString(Convert.ToString(Settings[property.Name], CultureInfo.InvariantCulture));
            }
            writer.WriteEndElement();

            writer.WriteStartElement(PayloadLoader.LookupPayload(21364));
            // The type name is taken from the runtime value.
            writer.WriteString(Settings[property.Name].GetType().AssemblyQualifiedName);
            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        writer.WriteEndElement();
    }

    public virtual void ReadXml(XmlDocument document)
    {
        if (Settings == null)
        {
            return;
        }

        // The section is found by the settings context entry, which is the same key WriteXml puts
        // in the attribute.
        XmlNode root = document.DocumentElement.SelectSingleNode(string.Concat(
            PayloadLoader.LookupPayload(21123),
            Settings.Context[PayloadLoader.LookupPayload(21171)].ToString(),
            PayloadLoader.LookupPayload(21181)));
        // A document without this section leaves every setting unchanged.
        if (root == null)
        {
            return;
        }

        foreach (XmlNode node in root.ChildNodes)
        {
            XmlNode nameNode = node.ChildNodes[0];
            // Entries naming properties that the current settings class no longer has are skipped
            // rather than treated as errors.
            if (Settings.Properties[nameNode.InnerText] == null)
            {
                continue;
            }

            XmlNode valueNode = node.ChildNodes[1];
            XmlNode typeNode = node.ChildNodes[2];

            Type type = Type.GetType(typeNode.InnerText.Replace(PayloadLoader.LookupPayload(21152), PayloadLoader.LookupPayload(21200)));
            if (type == typeof(StringCollection))
            {
                var collection = new StringCollection();
                foreach (XmlNode item in node.ChildNodes[1].ChildNodes)
                {
                    collection.Add(item.InnerText);
                }
                Settings[nameNode.InnerText] = collection;
            }
            else
            {
                // The invariant culture makes parsing independent of the current thread culture.
                Settings[nameNode.InnerText] = Convert.ChangeType(valueNode.InnerText, type, CultureInfo.InvariantCulture);
            }
        }
    }

    public virtual void OnSaved()
    {
    }
}
