/*
 * Holds a prefix, a suffix, template text and a create flag, fills them from WinForms controls,
 * and saves and loads them through an XElement whose child names FromXElement expects to match
 * those ToXElement writes.
 */
using System.Web;
using System.Windows.Forms;
using System.Xml.Linq;

public class SprocTemplate
{
    public string Prefix { get; set; }
    public string Suffix { get; set; }
    public string Template { get; set; }
    public bool CreateSproc { get; set; }

    public SprocTemplate()
    {
        Prefix = "";
        Suffix = "";
        Template = "";
    }

    #region " XML Serialization & Deserialization "

    public XElement ToXElement()
    {
        return new XElement(
            "DependedOnByConfig",
            new XElement("Prefix", Prefix),
            new XElement("Suffix", Suffix),
            new XElement("Template", Template),
            new XElement("CreateSproc", CreateSproc)
        );
    }

    public void FromXElement(XElement xElement)
    {
        Prefix = xElement.Element("Prefix").Value;
        Suffix = xElement.Element("Suffix").Value;
        Template = xElement.Element("Template").Value;
        // bool.Parse accepts the True or False text that ToXElement writes; a missing child
        // element makes Element return null, so the line throws.
        CreateSproc = bool.Parse(xElement.Element("CreateSproc").Value);
    }
    #endregion "XML"


    /// <summary>
    /// Template takes the rich text box's plain Text, so any formatting in it is dropped.
    /// </summary>
    public void ReadFromControls(TextBox tbx_Prefix, TextBox tbx_Suffix, RichTextBox rtfbx_EditTextBox, CheckBox chk_CreateSproc)
    {
        Prefix = tbx_Prefix.Text;

        Template = rtfbx_EditTextBox.Text;

        Suffix = tbx_Suffix.Text;

        CreateSproc = chk_CreateSproc.Checked;
    }
}
