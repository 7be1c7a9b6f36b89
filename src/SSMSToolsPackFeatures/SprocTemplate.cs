/*
 * Holds stored-procedure generation settings and moves them between WinForms controls and XML.
 * LoadFromControls captures the UI values, ToXml writes them as five named children of a
 * SprocCreationParams element, and FromXml reads the same children back.
 */
using System;
using System.Xml.Linq;
using System.Windows.Forms;

public class SprocTemplate
{

    public string Prefix { get; set; } = "";
    public string Suffix { get; set; } = "";
    public string Template { get; set; } = "";
    public bool ReturnRow { get; set; } = false;
    public bool CreateSproc { get; set; } = false;

    public XElement ToXml()
    {
        try
        {


            // Booleans go in as XElement content, which writes lowercase true or false; bool.Parse
            // in FromXml ignores case, so these values round-trip.
            XElement element = new XElement($"SprocCreationParams", new XElement("Prefix", Prefix), new XElement("Suffix", Suffix), new XElement("Template", Template), new XElement("ReturnRow", ReturnRow), new XElement("CreateSproc", CreateSproc));
            return element;
        }
        catch (Exception)
        {
            throw;
        }
    }
    public void FromXml(XElement element)
    {
        try
        {
            // Each child must exist, or Element returns null and .Value throws. A missing child or
            // non-boolean text throws after the earlier properties are already overwritten.
            Prefix = element.Element("Prefix").Value;
            Suffix = element.Element("Suffix").Value;
            CreateSproc = bool.Parse(element.Element("CreateSproc").Value);
            Template = element.Element("Template").Value;
            ReturnRow = bool.Parse(element.Element("ReturnRow").Value);

            return;
        }
        catch (Exception)
        {

            throw;
        }
    }

    /// <summary>
    /// Takes a snapshot of the controls' current text and check states; later edits in the UI are
    /// not reflected until this runs again.
    /// </summary>
    public void LoadFromControls(TextBox prefix, TextBox suffix, RichTextBox template, CheckBox returnRow, CheckBox createSproc)
    {
        try
        {
            Prefix = prefix.Text;
            Suffix = suffix.Text;
            Template = template.Text;
            ReturnRow = returnRow.Checked;
            CreateSproc = createSproc.Checked;
        }
        catch (Exception)
        {
            throw;
        }
    }
}
