/*
 * Holds one stored-procedure snippet's settings and converts them between an XML "Snippet" element
 * and Windows Forms controls. ToXml and FromXml use the same five child element names, so FromXml
 * can read back what ToXml writes.
 */
using System.Windows.Forms;
using System.Xml.Linq;

public class SprocTemplateSettings2
{
    /// <summary>
    /// Text settings start as empty strings rather than null.
    /// </summary>
    private string _prefix = "";
    private string _suffix = "";
    private string _template = "";
    private bool _returnRow;
    private bool _createSproc;

    public string Prefix
    {
        get
        {
            return _prefix;
        }
        set
        {
            _prefix = value;
        }
    }

    public string Suffix
    {
        get
        {
            return _suffix;
        }
        set
        {
            _suffix = value;
        }
    }

    public string Template
    {
        get
        {
            return _template;
        }
        set
        {
            _template = value;
        }
    }

    public bool ReturnRow
    {
        get
        {
            return _returnRow;
        }
        set
        {
            _returnRow = value;
        }
    }

    public bool CreateSproc
    {
        get
        {
            return _createSproc;
        }
        set
        {
            _createSproc = value;
        }
    }

    public XElement ToXml()
    {
        // XElement writes the two flags as "true" or "false", which bool.Parse in FromXml accepts.
        return new XElement("Snippet", 
            new XElement("Prefix", Prefix),
            new XElement("Suffix", Suffix),
            new XElement("Template", Template),
            new XElement("ReturnRow", ReturnRow),
            new XElement("CreateSproc", CreateSproc));
    }
    public void FromXml(XElement snippet)
    {
        // A missing child element makes Element return null, so reading Value throws, and
        // properties set on earlier lines keep their new values.
        Prefix = snippet.Element("Prefix").Value;
        Suffix = snippet.Element("Suffix").Value;
        // bool.Parse throws on any text other than true or false.
        ReturnRow = bool.Parse(snippet.Element("ReturnRow").Value);
        CreateSproc = bool.Parse(snippet.Element("CreateSproc").Value);
        Template = snippet.Element("Template").Value;
    }
    public void LoadFromControls(TextBox prefix, TextBox suffix, RichTextBox tempalte, CheckBox returnRecord, CheckBox createSproc)
    {
        // Copies the controls' current values into the properties.
        Prefix = prefix.Text;
        Suffix = suffix.Text;
        Template = tempalte.Text;
        CreateSproc = createSproc.Checked;
        ReturnRow = returnRecord.Checked;
    }
}
