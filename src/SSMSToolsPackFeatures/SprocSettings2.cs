/*
 * Holds prefix, suffix, template text and a create flag. Save and Load move them through an XML
 * element using the same child names, and SetOutput copies the current WinForms control values
 * into them.
 */
using System.Windows.Forms;
using System.Xml.Linq;

public class SprocSettings2
{
    public string Prefix { get; set; }

    public string Suffix { get; set; }

    public string Template { get; set; }

    public bool CreateSproc { get; set; }

    public XElement Save()
    {
        // CreateSproc is written as bool text such as "True", which bool.Parse in Load accepts
        // back.
        return new XElement("AsyncFileTableAlterViewSqlBuilder", new XElement("Prefix", Prefix), new XElement("Suffix", Suffix), new XElement("Template", Template), new XElement("CreateSproc", CreateSproc));
    }

    public void Load(XElement element)
    {
        // A missing child element makes Element return null and throws, so input must come from
        // Save's layout.
        Prefix = element.Element("Prefix").Value;
        Suffix = element.Element("Suffix").Value;
        Template = element.Element("Template").Value;
        CreateSproc = bool.Parse(element.Element("CreateSproc").Value);
    }

    public void SetOutput(TextBox txtPrefix, TextBox txtSuffix, RichTextBox txtTemplate, CheckBox chkCreateSproc)
    {
        Prefix = txtPrefix.Text;
        Suffix = txtSuffix.Text;
        Template = txtTemplate.Text;
        CreateSproc = chkCreateSproc.Checked;
    }

    public SprocSettings2()
    {
        // Strings start empty rather than null, and CreateSproc starts false.
        Prefix = "";
        Suffix = "";
        Template = "";
    }
}
