/*
 * Holds three text settings and two flags, fills them from form controls or from an XML element,
 * and writes them back as XML whose child names LoadFromXml reads.
 */
using EnvDTE;
using System.Windows.Forms;
using System.Xml.Linq;

public class GenerationSettings
{
  public string Prefix { get; set; } = "";
  public string Suffix { get; set; } = "";
  public string Template { get; set; } = "";

  public bool AllDataIfNullInput { get; set; }
  public bool CreateSproc { get; set; }

  public XElement ToXml()
  {
    // XElement writes the flags as "true" or "false", which bool.Parse in LoadFromXml reads back.
    return new XElement("QuerySearchTemplateList",
      new XElement("Prefix", Prefix),
      new XElement("Suffix", Suffix),
      new XElement("Template", Template),
      new XElement("AllDataIfNullInput", AllDataIfNullInput),
      new XElement("CreateSproc", CreateSproc)
    );
  }

  public void LoadFromXml(XElement parent)
  {
    // Every child must exist: a missing element makes Element return null so Value throws, and
    // flag text that is not a boolean makes bool.Parse throw.
    Prefix = parent.Element("Prefix").Value;
    Suffix = parent.Element("Suffix").Value;
    Template = parent.Element("Template").Value;
    AllDataIfNullInput = bool.Parse(parent.Element("AllDataIfNullInput").Value);
    CreateSproc = bool.Parse(parent.Element("CreateSproc").Value);
  }
  public void LoadFromControls(TextBox tbPrefix, TextBox tbSuffix, RichTextBox tbTemplate, CheckBox cbAllDataIfNullInput, CheckBox cbCreateSproc)
  {
    Prefix = tbPrefix.Text;
    Suffix = tbSuffix.Text;
    Template = tbTemplate.Text;

    CreateSproc = cbCreateSproc.Checked;
    AllDataIfNullInput = cbAllDataIfNullInput.Checked;
  }

}
