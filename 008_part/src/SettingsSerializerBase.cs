/*
 * Base for add-in settings persistence: a subclass returns an ApplicationSettingsBase from
 * Settings, and WriteSettings and ReadSettings move its values to and from XML. While Settings
 * stays null, as it does in this base, both methods return without doing anything. Each setting is
 * written as a wrapper holding name, value and runtime type elements in that order. Reading relies
 * on that same child order to rebuild the values. Initialize and OnLoaded are empty hooks for
 * subclasses.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Xml;

[ComVisible(false)]
public abstract class SettingsSerializerBase
{
	private AddInConnector owner;

	protected SettingsSerializerBase(AddInConnector owner)
	{
		this.owner = owner;
	}

	public AddInConnector Owner
	{
		get
		{
			return owner;
		}
	}

	public virtual void Initialize()
	{
	}

	public virtual ApplicationSettingsBase Settings
	{
		get
		{
			return null;
		}
	}

	public virtual void WriteSettings(XmlTextWriter writer)
	{
		if (Settings == null)
		{
			return;
		}
		writer.WriteStartElement(StringVault.LookupString(13750));
		writer.WriteAttributeString(StringVault.LookupString(13758), Settings.Context[(object)StringVault.LookupString(13731)].ToString());
		foreach (SettingsProperty property in Settings.Properties)
		{
			// A setting whose value is null is not written, so on read it keeps whatever value it
			// already had.
			if (Settings[property.Name] == null)
			{
				continue;
			}
			writer.WriteStartElement(StringVault.LookupString(13779));
			writer.WriteStartElement(StringVault.LookupString(13763));
			writer.WriteString(property.Name);
			writer.WriteEndElement();
			writer.WriteStartElement(StringVault.LookupString(13737));
			StringCollection collection = Settings[property.Name] as StringCollection;
			// A string collection is written as one child element per item. Every other value
			// becomes its invariant-culture string.
			if (collection != null)
			{
				foreach (string item in collection)
				{
					writer.WriteStartElement(StringVault.LookupString(13764));
					writer.WriteString(item);
					writer.WriteEndElement();
				}
			}
			else
			{
				writer.WriteString(Convert.ToString(Settings[property.Name], CultureInfo.InvariantCulture));
			}
			writer.WriteEndElement();
			writer.WriteStartElement(StringVault.LookupString(13758));
			// The runtime type name is stored so the value can be converted back when read.
			writer.WriteString(Settings[property.Name].GetType().AssemblyQualifiedName);
			writer.WriteEndElement();
			writer.WriteEndElement();
		}
		writer.WriteEndElement();
	}

	public virtual void ReadSettings(XmlDocument document)
	{
		if (Settings == null)
		{
			return;
		}
		XmlNode settingsNode = document.DocumentElement.SelectSingleNode(string.Concat(StringVault.LookupString(13769), Settings.Context[(object)StringVault.LookupString(13817)].ToString(), StringVault.LookupString(13799)));
		if (settingsNode == null)
		{
			return;
		}
		foreach (XmlNode settingNode in settingsNode.ChildNodes)
		{
			// Children are taken by position, matching the name, value and type order that
			// WriteSettings produces.
			XmlNode nameNode = settingNode.ChildNodes[0];
			XmlNode valueNode = settingNode.ChildNodes[1];
			XmlNode typeNode = settingNode.ChildNodes[2];
			// A stored name that is no longer defined in Settings is skipped.
			if (Settings.Properties[nameNode.InnerText] == null)
			{
				continue;
			}
			Type type = Type.GetType(typeNode.InnerText.Replace(StringVault.LookupString(13802), StringVault.LookupString(13338)));
			if (type == typeof(StringCollection))
			{
				StringCollection collection = new StringCollection();
				foreach (XmlNode itemNode in settingNode.ChildNodes[1].ChildNodes)
				{
					collection.Add(itemNode.InnerText);
				}
				Settings[nameNode.InnerText] = collection;
			}
			else
			{
				// Using the invariant culture here mirrors the write path, so numbers and dates
				// round-trip whatever the machine's locale is.
				Settings[nameNode.InnerText] = Convert.ChangeType(valueNode.InnerText, type, CultureInfo.InvariantCulture);
			}
		}
	}

	public virtual void OnLoaded()
	{
	}
}
