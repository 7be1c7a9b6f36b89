/*
 * Holds a stored-procedure template's prefix, suffix, template text and create flag, filled from
 * WinForms controls or a Params element; FromXml reads the children ToXml writes.
 */
using System.Windows.Forms;
using System.Xml.Linq;

public class SprocTemplateSettings
{
	private string prefix = "";

	private string suffix = "";

	private string template = "";

	private bool createSproc;

	public string Prefix
	{
		get
		{
			return prefix;
		}
		set
		{
			prefix = value;
		}
	}

	public string Suffix
	{
		get
		{
			return suffix;
		}
		set
		{
			suffix = value;
		}
	}

	public string Template
	{
		get
		{
			return template;
		}
		set
		{
			template = value;
		}
	}

	public bool CreateSproc
	{
		get
		{
			return createSproc;
		}
		set
		{
			createSproc = value;
		}
	}

	public XElement ToXml()
	{
		// CreateSproc is written as lowercase "true" or "false", which bool.Parse accepts.
		return new XElement("Params", new XElement("Prefix", Prefix), new XElement("Suffix", Suffix), new XElement("Template", Template), new XElement("CreateSproc", CreateSproc));
	}

	public void FromXml(XElement element)
	{
		// A missing child makes Element return null, so .Value throws.
		Prefix = element.Element("Prefix").Value;
		Suffix = element.Element("Suffix").Value;
		Template = element.Element("Template").Value;
		// Any other text makes bool.Parse throw FormatException.
		CreateSproc = bool.Parse(element.Element("CreateSproc").Value);
	}

	public void LoadFromControls(TextBox prefixBox, TextBox suffixBox, RichTextBox templateBox, CheckBox createSprocBox)
	{
		// Copies control text as is, without trimming.
		Prefix = prefixBox.Text;
		Suffix = suffixBox.Text;
		Template = templateBox.Text;
		CreateSproc = createSprocBox.Checked;
	}
}
