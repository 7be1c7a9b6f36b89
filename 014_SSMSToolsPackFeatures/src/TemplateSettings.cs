/*
 * Holds a text snippet's prefix, suffix, template and two flags, writes them to a TextSnippet XML
 * element, and fills them back from that element or from form controls.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Xml.Linq;

public class TemplateSettings
{
    public string Prefix { get; set; } = "";
    public string Suffix { get; set; } = "";
    public string Template { get; set; } = "";
    public bool ReturnRow { get; set; } = false;
    public bool CreateSproc { get; set; } = false;

    public XElement ToXml()
    {
        // Child names must match those LoadFromXml reads; bools are written as "true"/"false",
        // which bool.Parse accepts.
        return new XElement("TextSnippet",
            new XElement("Prefix", Prefix),
            new XElement("Suffix", Suffix),
            new XElement("Template", Template),
            new XElement("CreateSproc", CreateSproc),
            new XElement("ReturnRow", ReturnRow)
        );
    }

    public void LoadFromXml(XElement node)
    {
        // A missing child makes Element return null and Value throw, and invalid boolean text
        // makes bool.Parse throw; either leaves earlier properties already overwritten.
        Prefix = node.Element("Prefix").Value;
        ReturnRow = bool.Parse(node.Element("ReturnRow").Value);
        Suffix = node.Element("Suffix").Value;
        CreateSproc = bool.Parse(node.Element("CreateSproc").Value);
        Template = node.Element("Template").Value;
    }

    public void LoadFromControls(
        TextBox txtPrefix,
        TextBox txtSuffix,
        RichTextBox txtTemplate,
        CheckBox chkReturnRow,
        CheckBox chkSproc)
    {
        // Copies the controls' current values as they are, with no validation.
        Prefix = txtPrefix.Text;
        Suffix = txtSuffix.Text;
        Template = txtTemplate.Text;
        ReturnRow = chkReturnRow.Checked;
        CreateSproc = chkSproc.Checked;
    }
}
