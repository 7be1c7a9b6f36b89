/*
 * Holds five procedure-template settings that can be filled from form controls, written to an XML
 * element, and read back from one. ToXElement and LoadFromXElement use the same child element
 * names. Each child is looked up by name, so element order in the input does not matter.
 */
using System.Xml.Linq;
using System.Windows.Forms;
using PostSharp.Patterns.Diagnostics;

public class ProcedureTemplateSettings
{
    /// <summary>
    /// Strings start empty rather than null, so a fresh instance serializes as empty elements.
    /// </summary>
    private string _prefix = "";
    private string _suffix = "";
    private string _template = "";

    private bool _allDataIfNullInput;
    private bool _createSproc;

    public string Prefix
    {
        [Log(AttributePriority = 3)]
        get { return _prefix; }
        [Log(AttributePriority = 3)]
        set { _prefix = value; }
    }

    public string Suffix
    {
        [Log(AttributePriority = 3)]
        get { return _suffix; }
        [Log(AttributePriority = 3)]
        set { _suffix = value; }
    }

    public string Template
    {
        [Log(AttributePriority = 3)]
        get { return _template; }
        [Log(AttributePriority = 3)]
        set { _template = value; }
    }

    public bool AllDataIfNullInput
    {
        [Log(AttributePriority = 2)]
        get { return _allDataIfNullInput; }
        [Log(AttributePriority = 2)]
        set { _allDataIfNullInput = value; }
    }

    public bool CreateSproc
    {
        [Log(AttributePriority = 2)]
        get { return _createSproc; }
        [Log(AttributePriority = 2)]
        set { _createSproc = value; }
    }

    [Log]
    public XElement ToXElement()
    {
        // Booleans are written through XML conversion as "true" or "false", which bool.Parse in
        // LoadFromXElement accepts.
        return new XElement("history_obj",
            new XElement("Prefix", Prefix),
            new XElement("Suffix", Suffix),
            new XElement("Template", Template),
            new XElement("AllDataIfNullInput", AllDataIfNullInput),
            new XElement("CreateSproc", CreateSproc)
            );
    }

    [Log]
    public void LoadFromXElement(XElement x)
    {
        // A missing child element makes Element return null, so the method throws and leaves the
        // properties set before it already overwritten.
        Prefix = x.Element("Prefix").Value;
        Template = x.Element("Template").Value;
        CreateSproc = bool.Parse(x.Element("CreateSproc").Value);
        AllDataIfNullInput = bool.Parse(x.Element("AllDataIfNullInput").Value);
        Suffix = x.Element("Suffix").Value;
    }

    [Log]
    public void LoadFromControls(TextBox tPrefix, TextBox tSuffix, RichTextBox tTemplate, CheckBox cSproc, CheckBox cIfBlank)
    {
        Prefix = tPrefix.Text;
        Suffix = tSuffix.Text;
        Template = tTemplate.Text;

        // cIfBlank feeds AllDataIfNullInput and cSproc feeds CreateSproc, which is not the order
        // of the parameters.
        AllDataIfNullInput = cIfBlank.Checked;
        CreateSproc = cSproc.Checked;
    }
}
