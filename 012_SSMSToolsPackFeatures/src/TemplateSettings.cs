/*
 * Holds a code template with its prefix, suffix and two flags, and moves these values between
 * WinForms controls and XML. ReadFromControls fills it from the editor; ToXml writes each value as
 * a named child of SettingsDefinition, and LoadXml reads the same names back, so both must keep
 * matching element names.
 */
using System.Windows.Forms;
using System.Xml.Linq;

public class TemplateSettings
{
    private string prefix;
    private string suffix;
    private string template;
    private bool allDataIfNullInput;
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

    public bool AllDataIfNullInput
    {
      get { return allDataIfNullInput; }
      set { allDataIfNullInput = value; }
    }

    public bool CreateSproc
    {
      get { return createSproc; }
      set { createSproc = value; }
    }

    public XElement ToXml()
    {
      // Flags are written as "true" or "false", which bool.Parse in LoadXml accepts, so ToXml
      // output loads back.
      return new XElement(XName.Get("SettingsDefinition"),
        new XElement(XName.Get("Prefix"), (object)Prefix),
        new XElement(XName.Get("Suffix"), (object)Suffix),
        new XElement(XName.Get("Template"), (object)Template),
        new XElement(XName.Get("AllDataIfNullInput"), (object)AllDataIfNullInput),
        new XElement(XName.Get("CreateSproc"), (object)CreateSproc));
    }

    public void LoadXml(XElement element)
    {
      // Every child must exist: a missing one makes Element return null and Value throw, and bad
      // flag text makes bool.Parse throw, leaving earlier properties already overwritten.
      Prefix = element.Element(XName.Get("Prefix")).Value;
      Suffix = element.Element(XName.Get("Suffix")).Value;
      Template = element.Element(XName.Get("Template")).Value;
      AllDataIfNullInput = bool.Parse(element.Element(XName.Get("AllDataIfNullInput")).Value);
      CreateSproc = bool.Parse(element.Element(XName.Get("CreateSproc")).Value);
    }

    public void ReadFromControls(TextBox prefixBox, TextBox suffixBox, RichTextBox templateBox, CheckBox allDataIfNullInputBox, CheckBox createSprocBox)
    {
      Prefix = prefixBox.Text;
      Suffix = suffixBox.Text;
      Template = templateBox.Text;
      AllDataIfNullInput = allDataIfNullInputBox.Checked;
      CreateSproc = createSprocBox.Checked;
    }

    public TemplateSettings()
    {
      // Strings start empty, not null; both flags start false.
      prefix = "";
      suffix = "";
      template = "";
    }
}
