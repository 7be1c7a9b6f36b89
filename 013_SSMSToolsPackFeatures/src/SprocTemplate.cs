/*
 * Keeps stored-procedure template settings and copies them between WinForms controls and XML;
 * ApplyXml reads ToXml's output back by child element name.
 */
using System;
using System.Windows.Forms;
using System.Xml.Linq;

public class SprocTemplate
{
    public string Prefix { get; set; } = "";
    public string Suffix { get; set; } = "";
    public string Template { get; set; } = "";
    public bool CreateSproc { get; set; } = false;

    public XElement ToXml()
    {
        // ApplyXml never checks this root name, only its children.
        return new XElement("EventAudit",
            new XElement("Prefix", Prefix),
            new XElement("Suffix", Suffix),
            new XElement("Template", Template),
            new XElement("CreateSproc", CreateSproc)
        );
    }

    public void ApplyXml(XElement doc)
    {
        Prefix = doc.Element("Prefix").Value;
        Template = doc.Element("Template").Value;
        Suffix = doc.Element("Suffix").Value;
        // XElement writes a bool as "true" or "false", which Boolean.Parse reads back; a missing
        // child makes Element return null, so reading Value throws.
        CreateSproc = Boolean.Parse(doc.Element("CreateSproc").Value);
    }

    public void ReadFromControls(TextBox p, TextBox s, RichTextBox t, CheckBox createSproc)
    {
        Prefix = p.Text;
        Suffix = s.Text;
        CreateSproc = createSproc.Checked;
        Template = t.Text;
    }
}
