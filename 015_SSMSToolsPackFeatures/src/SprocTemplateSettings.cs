/*
 * Holds the settings for a stored-procedure template: name prefix, suffix, template text and two
 * flags. The values come either from form controls or from a saved XML element, and ToXml writes
 * them back out. ToXml and LoadXml use the same child element names, so a saved element loads back
 * to the same values.
 */
using System;
using System.Xml.Linq;
using System.Windows.Forms;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using System.Data.SqlClient;
using EnvDTE;
using PostSharp;

public class SprocTemplateSettings
{
	#region ========== CFGfile Functions ==========
	private string __prefix = "";
	private string __suffix = "";
	private string __templates = "";
	private bool __allDataIfNullInput = false;
	private bool __createSproc = false;

	public string Prefix
	{
		get { return __prefix; }
		set { __prefix = value; }
	}
	public string Suffix
	{
		get { return __suffix; }
		set { __suffix = value; }
	}
	public string Template
	{
		get { return __templates; }
		set { __templates = value; }
	}
	public bool AllDataIfNullInput
	{
		get { return __allDataIfNullInput; }
		set { __allDataIfNullInput = value; }
	}
	public bool CreateSproc
	{
		get { return __createSproc; }
		set { __createSproc = value; }
	}
	/// <summary>
	/// The bools are written as "true" or "false", which Boolean.Parse in LoadXml reads back.
	/// </summary>
	public XElement ToXml()
	{
		return new XElement("DGEN",
				new XElement("pprfx", Prefix),
				new XElement("psufx", Suffix),
				new XElement("PTemp", Template),
				new XElement("PAINull", AllDataIfNullInput),
				new XElement("PCreateSP", CreateSproc)
			);
	}
	/// <summary>
	/// Children are found by name, so their order doesn't matter. A missing child makes .Value
	/// throw. Any flag text other than "true" or "false" makes Boolean.Parse throw.
	/// </summary>
	public void LoadXml(XElement cfg)
	{
		Prefix = cfg.Element("pprfx").Value;
		AllDataIfNullInput = Boolean.Parse(cfg.Element("PAINull").Value);
		Template = cfg.Element("PTemp").Value;
		CreateSproc = Boolean.Parse(cfg.Element("PCreateSP").Value);
		Suffix = cfg.Element("psufx").Value;
	}
	/// <summary>
	/// Copies the controls' current text and checked state as they are, with no checks.
	/// </summary>
	public void LoadFromControls(TextBox prefxBox, TextBox suffxBox, RichTextBox tplBox, CheckBox aIDataCB, CheckBox createSprocCB)
	{
		Prefix = prefxBox.Text;
		Template = tplBox.Text;
		CreateSproc = createSprocCB.Checked;
		Suffix = suffxBox.Text;
		AllDataIfNullInput = aIDataCB.Checked;
	}
	#endregion
}
