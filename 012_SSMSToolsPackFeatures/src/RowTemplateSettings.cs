/*
 * Holds a row template's prefix, suffix, template text and two flags, which are filled either from
 * WinForms controls or from XML. ToXElement writes one child element per setting, and LoadFromXml
 * reads those same child names, so the two methods must change together.
 */
using System.Xml;
using System.Xml.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

public class RowTemplateSettings
{
    private string prefix = "";
    private string suffix = "";
    private string template = "";
    private bool returnRow;
    private bool createSproc;
    public string Prefix
    {
        get { return prefix; }
        set { prefix = value; }
    }
    public string Suffix
    {
        get { return suffix; }
        set { suffix = value; }
    }
    public string Template
    {
        get { return template; }
        set { template = value; }
    }
    public bool ReturnRow
    {
        get { return returnRow; }
        set { returnRow = value; }
    }
    public bool CreateSproc
    {
        get { return createSproc; }
        set { createSproc = value; }
    }
    /// <summary>
    /// Flags are written as "true" or "false" text, which bool.Parse in LoadFromXml accepts when
    /// reloading.
    /// </summary>
    public System.Xml.Linq.XElement ToXElement()
    {
        return new XElement("SerializedInsertClipping",
            new XElement("Prefix", this.Prefix),
            new XElement("Suffix", this.Suffix),
            new XElement("Template", this.Template),
            new XElement("ReturnRow", this.ReturnRow),
            new XElement("CreateSproc", this.CreateSproc)
        );
    }
    /// <summary>
    /// A missing child element makes Value throw on null, and bad flag text makes bool.Parse throw,
    /// leaving the properties assigned before it already changed.
    /// </summary>
    public void LoadFromXml(XElement root)
    {
        this.Prefix = root.Element("Prefix").Value;
        this.ReturnRow = bool.Parse(root.Element("ReturnRow").Value);
        this.Suffix = root.Element("Suffix").Value;
        this.CreateSproc = bool.Parse(root.Element("CreateSproc").Value);
        this.Template = root.Element("Template").Value;
    }
    /// <summary>
    /// The parameters ReturnRow and CreateSproc shadow the properties of the same names, hence the
    /// this qualifiers.
    /// </summary>
    public void LoadFromControls(TextBox Prefix_TextBox, TextBox Suffix_TextBox, RichTextBox Template_TextBox, CheckBox ReturnRow, CheckBox CreateSproc)
    {
        this.Prefix = Prefix_TextBox.Text;
        this.ReturnRow = ReturnRow.Checked;
        this.Suffix = Suffix_TextBox.Text;
        this.CreateSproc = CreateSproc.Checked;
        this.Template = Template_TextBox.Text;
    }
}
