/*
 * Holds the stored-procedure prefix, suffix, template text and two flags, filled from WinForms
 * controls and saved to or restored from XML. ToXElement and LoadFromXml use the same child
 * element names, so saved settings load back.
 */
using System.Windows.Forms;
using System.Xml.Linq;

public class SprocTemplateSettings
{
	public string Prefix { get; set; }
	public string Suffix { get; set; }
	public string Template { get; set; }
	public bool ReturnRow { get; set; }
	public bool CreateSproc { get; set; }

	public SprocTemplateSettings()
	{
		Prefix = "";
		Suffix = "";
		Template = "";
	}

	public XElement ToXElement()
	{
		// XElement writes the bools as "true" or "false", which bool.Parse accepts when loading.
		XElement newnode = new XElement("prefixsuffixtemplatesettings", new object[]
			{
				new XElement("Prefix", Prefix),
				new XElement("Suffix", Suffix),
				new XElement("Template", Template),
				new XElement("ReturnRow", ReturnRow),
				new XElement("CreateSproc", CreateSproc)
			});
		return newnode;
	}

	public void LoadFromXml(XElement node)
	{
		// A missing child element throws NullReferenceException, and any properties already
		// assigned keep their new values.
		Prefix = node.Element("Prefix").Value;
		Suffix = node.Element("Suffix").Value;
		Template = node.Element("Template").Value;
		ReturnRow = bool.Parse(node.Element("ReturnRow").Value);
		CreateSproc = bool.Parse(node.Element("CreateSproc").Value);
	}


	public void LoadFromControls(TextBox prefix, TextBox suffix, RichTextBox template, CheckBox returnrow, CheckBox createatproc)
	{
		Prefix = prefix.Text;
		Suffix = suffix.Text;
		ReturnRow = returnrow.Checked;
		Template = template.Text;
		CreateSproc = createatproc.Checked;
	}
}
