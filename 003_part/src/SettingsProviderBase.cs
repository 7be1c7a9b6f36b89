/*
 * Base class for settings providers bound to an AddInHost, and a subclass supplies an
 * ApplicationSettingsBase through Settings. WriteXml writes one wrapper element tagged with a
 * value from the settings context, holding a name, value and type entry for each non-null setting.
 * ReadXml finds that wrapper by a query built from the same context and restores each known
 * setting from those entries. Initialize and Flush are empty hooks for subclasses. With Settings
 * null, both methods do nothing.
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
	private AddInHost host;

	protected SettingsProviderBase(AddInHost host)
	{
		this.host = host;
	}

	public AddInHost Context
	{
		get
		{
			return this.host;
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

	public virtual void WriteXml(XmlTextWriter writer)
	{
		if (this.Settings != null)
		{
			writer.WriteStartElement(StringTable.fe(38293));
			writer.WriteAttributeString(StringTable.fe(38285), this.Settings.Context[(object)StringTable.fe(38272)].ToString());
			foreach (SettingsProperty property in this.Settings.Properties)
			{
				// Null values are skipped, and this also keeps the GetType call below from running
				// on null.
				if (this.Settings[property.Name] == null)
				{
					continue;
				}
				writer.WriteStartElement(StringTable.fe(38394));
				writer.WriteStartElement(StringTable.fe(38368));
				writer.WriteString(property.Name);
				writer.WriteEndElement();
				writer.WriteStartElement(StringTable.fe(38378));
				// A StringCollection is written as one child element per entry; any other value is
				// written as its invariant-culture text.
				if (this.Settings[property.Name] is StringCollection)
				{
					foreach (string text in this.Settings[property.Name] as StringCollection)
					{
						writer.WriteStartElement(StringTable.fe(38375));
						writer.WriteString(text);
						writer.WriteEndElement();
					}
				}
				else
				{
					// Invariant culture matches the culture used when reading the value back.
					writer.WriteString(Convert.ToString(this.Settings[property.Name], (IFormatProvider)CultureInfo.InvariantCulture));
				}
				writer.WriteEndElement();
				writer.WriteStartElement(StringTable.fe(38285));
				// The assembly-qualified type name is stored so ReadXml can rebuild the value's
				// type.
				writer.WriteString(this.Settings[property.Name].GetType().AssemblyQualifiedName);
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}
	}

	public virtual void ReadXml(XmlDocument document)
	{
		if (this.Settings != null)
		{
			// The query text wraps the context value in strings from StringTable; if nothing
			// matches, no setting changes.
			XmlNode xmlNode = document.DocumentElement.SelectSingleNode(StringTable.fe(38362) + this.Settings.Context[(object)StringTable.fe(38346)].ToString() + StringTable.fe(38340));
			if (xmlNode != null)
			{
				foreach (XmlNode childNode in xmlNode.ChildNodes)
				{
					// Children are read by position (name, value, type), the order WriteXml writes
					// them in.
					XmlNode xmlNode2 = childNode.ChildNodes[0];
					XmlNode xmlNode3 = childNode.ChildNodes[1];
					XmlNode xmlNode4 = childNode.ChildNodes[2];
					// Entries whose name is not a property of the current Settings are ignored.
					if (this.Settings.Properties[xmlNode2.InnerText] != null)
					{
						Type type = Type.GetType(xmlNode4.InnerText.Replace(StringTable.fe(37945), StringTable.fe(37929)));
						if (type == typeof(StringCollection))
						{
							StringCollection stringCollection = new StringCollection();
							// Each child of the value entry becomes one collection item, reversing
							// the per-entry write.
							foreach (XmlNode childNode2 in childNode.ChildNodes[1].ChildNodes)
							{
								stringCollection.Add(childNode2.InnerText);
							}
							this.Settings[xmlNode2.InnerText] = stringCollection;
						}
						else
						{
							// Any non-collection value is parsed back from its stored text into
							// the recorded type.
							this.Settings[xmlNode2.InnerText] = Convert.ChangeType(xmlNode3.InnerText, type, (IFormatProvider)CultureInfo.InvariantCulture);
						}
					}
				}
			}
		}
	}

	public virtual void Flush()
	{
	}
}
