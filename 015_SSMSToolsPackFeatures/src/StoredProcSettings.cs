/*
 * Holds the prefix, suffix, template text and two flags used when generating a stored procedure,
 * and moves them between dialog controls, fields and XML. ReadFromControls fills the properties
 * from the dialog, ToXml writes each one as a child element, and LoadFromXml reads the same child
 * names back.
 */
using System.Xml.Linq;
using System.Web;
using System.Windows.Forms;

public class StoredProcSettings {
  private string prefix;

  private string suffix;

  private string template;

  private bool returnRow;

  private bool createSproc;
  public string Prefix {
    get {
      return prefix;
    }

    set {
      prefix = value;
      return;
    }
  }

  public string Suffix {
    get {
      return suffix;
    }

    set {
      suffix = value;
      return;
    }
  }

  public string Template {
    get {
      return template;
    }

    set {
      template = value;
      return;
    }
  }

  public bool ReturnRow {
    get {
      return returnRow;
    }

    set {
      returnRow = value;
      return;
    }
  }

  public bool CreateSproc {
    get {
      return createSproc;
    }

    set {
      createSproc = value;
      return;
    }
  }

  public XElement ToXml() {
    // Booleans are written as "true" or "false", which is the text bool.Parse in LoadFromXml
    // accepts.
    return new XElement("StoredProcSettings", new XElement("Prefix", Prefix)
    , new XElement("Suffix", Suffix), new XElement("Template", Template), new XElement("ReturnRow", ReturnRow), new XElement("CreateSproc", CreateSproc));
  }

  public void LoadFromXml(XElement element) {
    // Every child element must exist, because a missing one makes Element return null and reading
    // Value then throws.
    Prefix = element.Element("Prefix").Value;
    Suffix = element.Element("Suffix").Value;
    Template = element.Element("Template").Value;
    // bool.Parse throws FormatException on any text other than true or false, ignoring case.
    CreateSproc = bool.Parse(element.Element("CreateSproc").Value);
    ReturnRow = bool.Parse(element.Element("ReturnRow").Value);
  }

  public void ReadFromControls(TextBox prefixBox, TextBox suffixBox, RichTextBox templateBox, CheckBox returnRowBox, CheckBox createSprocBox) {
    Prefix = prefixBox.Text;
    CreateSproc = createSprocBox.Checked;
    Suffix = suffixBox.Text;
    ReturnRow = returnRowBox.Checked;
    Template = templateBox.Text;
  }

  public StoredProcSettings() {
    // The strings start empty so Prefix, Suffix and Template are never null before loading.
    prefix = "";
    suffix = "";
    template = "";
  }
}
