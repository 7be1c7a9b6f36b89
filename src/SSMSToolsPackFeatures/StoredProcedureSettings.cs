/*
 * Holds naming settings for generated stored procedures and moves them between XML, form controls
 * and its own properties; ToXElement writes the children that LoadXml reads back.
 */
using System.Xml.Linq;
using System.Windows.Forms;

public class StoredProcedureSettings
{
	public string Prefix { get; set; } = "";
	public string Suffix { get; set; } = "";
	public string Template { get; set; } = "";
	public bool AllDataIfNullInput { get; set; } = false;
	public bool CreateSproc { get; set; } = false;

	/// <summary>
	/// Booleans become "true" or "false" text, which bool.Parse in LoadXml accepts.
	/// </summary>
	public XElement ToXElement()
	{
		return new XElement(
			"namingConvention",
			new XElement("prefix", Prefix),
			new XElement("suffix", Suffix),
			new XElement("template", Template),
			new XElement("AllDataIfNullInput", AllDataIfNullInput),
			new XElement("CreateSproc", CreateSproc)
		);
	}

	/// <summary>
	/// Each child must exist and flags must parse as booleans, or loading throws midway with
	/// earlier properties already overwritten.
	/// </summary>
	public void LoadXml(XElement element)
	{
		Prefix = element.Element("prefix").Value;
		Template = element.Element("template").Value;
		Suffix = element.Element("suffix").Value;
		CreateSproc = bool.Parse(element.Element("CreateSproc").Value);
		AllDataIfNullInput = bool.Parse(element.Element("AllDataIfNullInput").Value);
	}

	public void LoadFromControls(TextBox txtNamingPrefix, TextBox txtNamingSuffix, RichTextBox txtTemplate, CheckBox chkIfNullGetAllData, CheckBox chkCreateSproc)
	{
		Prefix = txtNamingPrefix.Text;
		Template = txtTemplate.Text;
		Suffix = txtNamingSuffix.Text;
		CreateSproc = chkCreateSproc.Checked;
		AllDataIfNullInput = chkIfNullGetAllData.Checked;
	}
}
