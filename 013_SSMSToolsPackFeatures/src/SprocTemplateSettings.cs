/*
 * Holds one stored-procedure snippet's settings, filled from WinForms controls or from a "snippet"
 * XML element; ToXml writes the same child elements that FromXml reads back.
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

  /// <summary>
  /// Strings start empty rather than null, so ToXml writes empty elements for unset values.
  /// </summary>
  public SprocTemplateSettings()
  {
    Prefix = "";
    Suffix = "";
    Template = "";
  }

  public XElement ToXml()
  {
    return new XElement( "snippet",
      new XElement( "prefix", Prefix ),
      new XElement("suffix", Suffix ),
      new XElement("template", Template ),
      new XElement("returnRow", ReturnRow),
      new XElement("createSproc", CreateSproc)
      );
  }

  public void FromXml(XElement entry)
  {
    // Any missing child element makes Element return null, so reading Value throws.
    Prefix = entry.Element("prefix").Value;
    Suffix = entry.Element("suffix").Value;
    Template = entry.Element("template").Value;
    // bool.Parse accepts the "true"/"false" text that ToXml writes and throws FormatException on
    // other text.
    ReturnRow = bool.Parse(entry.Element("returnRow").Value);
    CreateSproc = bool.Parse(entry.Element("createSproc").Value);
  }

  public void ReadFromControls(TextBox prefix, TextBox suffix, RichTextBox template, CheckBox returnRow, CheckBox createSproc)
  {
    Prefix = prefix.Text;
    Suffix = suffix.Text;
    Template = template.Text;
    ReturnRow = returnRow.Checked;
    CreateSproc = createSproc.Checked;
  }
}
