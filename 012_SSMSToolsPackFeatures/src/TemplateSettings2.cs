/*
 * Holds four template settings (prefix, suffix, template text and a create-sproc flag) and moves
 * them between properties, an XML element and WinForms controls. ToXml names each child element
 * after its property, and LoadFromXml reads the same names back, so the two stay a matched pair.
 */
using System;
using System.Windows.Forms;
using System.Xml.Linq;

// ReSharper disable once CheckNamespace
public class TemplateSettings2
{
    public string Prefix { get; set; } = "";

    public string Suffix { get; set; } = "";

    public string Template { get; set; } = "";

    public bool CreateSproc { get; set; }

    public XElement ToXml()
    {
        return new XElement
        (
            "MvcModelScriptOptions",
            new XElement(nameof(Prefix), Prefix),
            new XElement(nameof(Suffix), Suffix),
            new XElement(nameof(Template), Template),
            new XElement(nameof(CreateSproc), CreateSproc)
        );
    }

    /// <summary>
    /// Requires all four child elements; a missing one makes Element return null, and reading Value
    /// then throws.
    /// </summary>
    public void LoadFromXml(XElement element)
    {
        Prefix = element.Element(nameof(Prefix)).Value;
        // Boolean.Parse accepts the "true"/"false" text that ToXml writes for the flag, ignoring
        // case.
        CreateSproc = Boolean.Parse(element.Element(nameof(CreateSproc)).Value);
        Template = element.Element(nameof(Template)).Value;
        Suffix = element.Element(nameof(Suffix)).Value;
    }

    /// <summary>
    /// Copies control values without checking them, so empty text boxes give empty strings.
    /// </summary>
    public void LoadFromControls(TextBox prefixTextBox, TextBox suffixTextBox, RichTextBox snippetRichTextBox, CheckBox createSproc)
    {
        Prefix = prefixTextBox.Text;
        Suffix = suffixTextBox.Text;
        CreateSproc = createSproc.Checked;
        Template = snippetRichTextBox.Text;
    }
}
