/*
 * Holds a bindable list of Template items, loaded from sqlstatementDefinition elements and saved
 * back as XML.
 */
using System.ComponentModel;
using System.Xml.Linq;

public class ItemStore
{
	private BindingList<Template> items = new BindingList<Template>();

	[StateManagement]
	public BindingList<Template> Items
	{
		get
		{
			return items;
		}
		set
		{
			items = value;
		}
	}

	[StateManagement]
	public ItemStore()
	{
	}

	[StateManagement]
	public void LoadItems(XDocument xml)
	{
		// Appends to Items without clearing it, so loading twice duplicates entries.
		foreach (XElement item in xml.Root.Elements((XName)"sqlstatementDefinition"))
		{
			Template template = new Template();
			template.LoadFrom(item);
			Items.Add(template);
		}
	}

	[StateManagement]
	public XDocument ToXml()
	{
		XElement xElement = new XElement((XName)"bookmarks");
		XDocument xDocument = new XDocument(new object[1]
		{
			xElement
		});
		foreach (Template template in Items)
		{
			// Items marked ToBeDeleted stay in the list but are left out of the output.
			if (!template.ToBeDeleted)
			{
				XElement content = template.ToXElement();
				xElement.Add(content);
			}
		}
		return xDocument;
	}
}
