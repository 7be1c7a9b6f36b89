/*
 * Holds five settings for generating stored procedures: prefix, suffix, template, a return-row
 * flag and a create-sproc flag. They can be filled from WinForms controls, saved as an XML element
 * and loaded back. ToXml and FromXml use the same child element names, so an element written by
 * ToXml can be read by FromXml.
 */
using System;
using System.Xml.Linq;
using System.Windows.Forms;

public class SprocSettings {
    private string _prefix = "";
    private string _suffix = "";
    private string _template = "";
    private Boolean _returnRow = false;
    private Boolean _createSproc = false;

    public String Prefix { get => _prefix; set => _prefix = value; }
    public String Suffix { get => _suffix; set => _suffix = value; }
    public String Template { get => _template; set => _template = value; }
    public Boolean ReturnRow { get => _returnRow; set => _returnRow = value; }
    public Boolean CreateSproc { get => _createSproc; set => _createSproc = value; }

    public XElement ToXml() {
        // XElement writes the booleans as "true" or "false", and Boolean.Parse in FromXml accepts
        // that text.
        XElement xml = new XElement("DapperCodeGenDesignerModel",
            new XElement("Prefix", this.Prefix),
            new XElement("Suffix", this.Suffix),
            new XElement("Template", this.Template),
            new XElement("ReturnRow", this.ReturnRow),
            new XElement("CreateSproc", this.CreateSproc));

        return xml;
    }

    /// <summary>
    /// Expects the element shape that ToXml produces. The child elements may appear in any order.
    /// </summary>
    public void FromXml(XElement root) {
        try {
            // If a child element is missing, Element returns null and reading Value throws.
            // Non-boolean text makes Boolean.Parse throw. Properties assigned before the failure
            // keep their new values, and the exception reaches the caller.
            this.Prefix = root.Element("Prefix").Value;
            this.ReturnRow = Boolean.Parse(root.Element("ReturnRow").Value);
            this.Template = root.Element("Template").Value;
            this.Suffix = root.Element("Suffix").Value;
            this.CreateSproc = Boolean.Parse(root.Element("CreateSproc").Value);

        } catch (Exception) {

            throw;
        }
    }

    /// <summary>
    /// Copies the controls' current text and checked state as they are, with no trimming or
    /// validation.
    /// </summary>
    public void ReadFromControls(TextBox PrefixTextBox, TextBox SuffixTextBox, RichTextBox TemplateTextBox, CheckBox ReturnRowCheckBox, CheckBox CreateSprocCheckBox) {
        try {
            this.Prefix = PrefixTextBox.Text;
            this.Template = TemplateTextBox.Text;
            this.CreateSproc = CreateSprocCheckBox.Checked;
            this.Suffix = SuffixTextBox.Text;
            this.ReturnRow = ReturnRowCheckBox.Checked;

        } catch (Exception) {

            throw;
        }
    }

}
