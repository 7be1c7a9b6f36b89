/*
 * Base for providers that save and load an ApplicationSettingsBase as XML on behalf of an
 * AddInHost owner. A subclass returns its settings from Settings; the default null makes
 * WriteSettings and ReadSettings return at once. WriteSettings writes one element per non-null
 * property holding its name, its value and its assembly-qualified type, and ReadSettings reads
 * those three children back by position and converts the value. Initialize and Finish are empty
 * hooks for subclasses.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Xml;

[ComVisible(false)]
public abstract class SettingsProviderBase
{
	private AddInHost owner;

	protected SettingsProviderBase(AddInHost owner)
	{
		this.owner = owner;
	}

	public AddInHost Owner
	{
		get
		{
			return this.owner;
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
		ApplicationSettingsBase applicationSettingsBase = this.Settings;
		if (applicationSettingsBase == null)
		{
			return;
		}
		writer.WriteStartElement(ResourceStringLoader.GetString(30526));
		writer.WriteAttributeString(ResourceStringLoader.GetString(30518), this.Settings.Context[ResourceStringLoader.GetString(30669)].ToString());
		foreach (SettingsProperty settingsProperty in this.Settings.Properties)
		{
			// Null values are skipped because the type element below is taken from the value's
			// GetType, which needs an instance.
			if (this.Settings[settingsProperty.Name] == null)
			{
				continue;
			}
			// The name, value and type children are written in this order because ReadSettings
			// reads them as child nodes 0, 1 and 2.
			writer.WriteStartElement(ResourceStringLoader.GetString(30663));
			writer.WriteStartElement(ResourceStringLoader.GetString(30679));
			writer.WriteString(settingsProperty.Name);
			writer.WriteEndElement();
			writer.WriteStartElement(ResourceStringLoader.GetString(30674));
			// A StringCollection is written as one child element per item so ReadSettings can
			// rebuild it from the child nodes; any other value becomes invariant-culture text.
			if (this.Settings[settingsProperty.Name] is StringCollection)
			{
				foreach (string text in (this.Settings[settingsProperty.Name] as StringCollection))
				{
					writer.WriteStartElement(ResourceStringLoader.GetString(30696));
					writer.WriteString(text);
					writer.WriteEndElement();
				}
			}
			else
			{
				writer.WriteString(Convert.ToString(this.Settings[settingsProperty.Name], CultureInfo.InvariantCulture));
			}
			writer.WriteEndElement();
			writer.WriteStartElement(ResourceStringLoader.GetString(30518));
			writer.WriteString(this.Settings[settingsProperty.Name].GetType().AssemblyQualifiedName);
			writer.WriteEndElement();
			writer.WriteEndElement();
		}
		writer.WriteEndElement();
	}

	public virtual void ReadSettings(XmlDocument document)
	{
		ApplicationSettingsBase applicationSettingsBase = this.Settings;
		if (applicationSettingsBase == null)
		{
			return;
		}
		// The XPath is built around a value from the settings Context; when nothing matches, the
		// settings stay unchanged.
		XmlNode setNode = document.DocumentElement.SelectSingleNode(string.Concat(ResourceStringLoader.GetString(30695), this.Settings.Context[ResourceStringLoader.GetString(30711)].ToString(), ResourceStringLoader.GetString(30601)));
		if (setNode == null)
		{
			return;
		}
		foreach (XmlNode xmlNode in setNode.ChildNodes)
		{
			XmlNode nameNode = xmlNode.ChildNodes[0];
			XmlNode valueNode = xmlNode.ChildNodes[1];
			XmlNode typeNode = xmlNode.ChildNodes[2];
			// Stored entries whose names are no longer among the settings' Properties are ignored.
			if (this.Settings.Properties[nameNode.InnerText] == null)
			{
				continue;
			}
			// A substring replacement is applied to the stored type name before Type.GetType
			// resolves it.
			Type type = Type.GetType(typeNode.InnerText.Replace(ResourceStringLoader.GetString(30602), ResourceStringLoader.GetString(30618)));
			if (type == typeof(StringCollection))
			{
				StringCollection stringCollection = new StringCollection();
				foreach (XmlNode itemNode in valueNode.ChildNodes)
				{
					stringCollection.Add(itemNode.InnerText);
				}
				this.Settings[nameNode.InnerText] = stringCollection;
			}
			else
			{
				// Converting with the invariant culture mirrors WriteSettings, so text such as 1.5
				// reads back as the same double under any current culture.
				this.Settings[nameNode.InnerText] = Convert.ChangeType(valueNode.InnerText, type, CultureInfo.InvariantCulture);
			}
		}
	}

	public virtual void Finish()
	{
	}
}
