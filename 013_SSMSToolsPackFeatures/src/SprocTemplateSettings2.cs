/*
 * Holds the prefix, suffix, template text and two flags used to generate a stored procedure, and
 * moves them between WinForms controls, an XML element and its own properties. Values come in
 * through LoadFromControls or LoadFromXml and go out through ToXml, whose child element names
 * LoadFromXml reads back.
 */
using System.Windows.Forms;
using System.Xml.Linq;

public class SprocTemplateSettings2
{
    string prefix;
    string suffix;
    string template;
    bool returnRow;
    bool createSproc;
    public string Prefix { 
        get {
            return prefix;
        }
        set {
            prefix = value; 
        }
    }
    public string Suffix
    {
        get
        {
            return suffix;
        }
        set
        {
            suffix = value;
        }
    }
    public string Template
    {
        get
        {
            return template;
        }
        set
        {
            template = value;
        }
    }
    public bool ReturnRow
    {
        get
        {
            return returnRow;
        }
        set
        {
            returnRow = value;
        }
    }
    public bool CreateSproc
    {
        get
        {
            return createSproc;
        }
        set
        {
            createSproc = value;
        }
    }
    /// <summary>
    /// Booleans are written in XElement's text form, which bool.Parse in LoadFromXml accepts; the
    /// root name is not checked when loading.
    /// </summary>
    public XElement ToXml()
    {
        try
        {
            return new XElement("HotKeySettings",
                    new XElement("Prefix", Prefix)
                    , new XElement("Suffix", Suffix)
                    , new XElement("Template", Template)
                    , new XElement("ReturnRow", ReturnRow)
                    , new XElement("CreateSproc", CreateSproc)
                    );
        }
        catch
        {
            throw;  
        }
    }
    
    public void LoadFromXml(XElement x)
    {
        try
        {

            // A missing child makes Element return null, so reading Value throws, and bool.Parse
            // throws FormatException on text other than true or false; either exception is
            // rethrown, and properties assigned before it keep their new values.
            Prefix = x.Element("Prefix").Value;

            CreateSproc = bool.Parse(x.Element("CreateSproc").Value);

            Template = x.Element("Template").Value;
            Suffix = x.Element("Suffix").Value;
            ReturnRow = bool.Parse(x.Element("ReturnRow").Value);
        }
        catch
        {
            throw;
        }
    }


    /// <summary>
    /// Copies the controls' current text and check states, so every control passed must be
    /// non-null.
    /// </summary>
    public void LoadFromControls(System.Windows.Forms.TextBox pre, TextBox suf, RichTextBox template, CheckBox returnrow, CheckBox sproc)
    {
        try
        {
            Prefix = pre.Text;

            Template = template.Text;
            CreateSproc = sproc.Checked;
            ReturnRow = returnrow.Checked;
            Suffix = suf.Text;
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Strings start empty and both flags start false.
    /// </summary>
    public SprocTemplateSettings2()
    {
        prefix = "";
        suffix = "";
        template = "";
    }

}
