/*
 * Bundles four settings objects under a name and a creation time, and writes or reads them as one
 * "package" XML element. An aspect placed on the class logs any exception raised in its methods or
 * constructor. The constructor creates all four settings objects. FromXml relies on that, because
 * it loads into the existing objects instead of creating new ones.
 */
using System;
using System.Xml.Linq;
using PostSharp.Aspects;
using PostSharp.Extensibility;

[Serializable]
[MulticastAttributeUsage(MulticastTargets.Method | MulticastTargets.InstanceConstructor, Inheritance = MulticastInheritance.Multicast)]
public class SavedOpenedTabsCollectionLogAspect : OnMethodBoundaryAspect
{
    /// <summary>
    /// The base call keeps the aspect's default exception flow, and the logging is added on top of
    /// it.
    /// </summary>
    public override void OnException(MethodExecutionArgs args)
    {
        base.OnException(args);
        PackCollectionSettings.LogPackCollectionException(args.Exception, "Error with Save/Load Opened Tabs");
    }
}

[SavedOpenedTabsCollectionLogAspect]
public class TemplateRecord
{
    public string TemplateName { get; set; }
    public DateTime CreatedOn { get; private set; }
    public SprocTemplateSettings Select { get; set; }
    public StoredProcSettings Insert { get; set; }
    public SprocTemplateSettings2 Update { get; set; }
    public SprocTemplate Delete { get; set; }
    public bool ToBeDeleted {get; set;}

    public XElement ToXml()
    {
        XElement packageElement = new XElement("package",
                            new XAttribute("name", TemplateName),
                            new XAttribute("createdOn", CreatedOn),
                            this.Select.ToXml(),
                            this.Insert.ToXml(),
                            this.Update.ToXml(),
                            this.Delete.ToXElement());
        return packageElement;
    }

    public void FromXml(XElement PackageElement)
    {
        string templateName = PackageElement.Attribute("name")?.Value;
        // A missing name attribute gives the record a fresh GUID string as its name, while an
        // empty attribute is kept as an empty name.
        if (templateName == null)
        {
            templateName = Guid.NewGuid().ToString();
        }
        this.TemplateName = templateName;

        bool createdOnsuccessfulParse = DateTime.TryParse(PackageElement.Attribute("createdOn")?.Value, out var createdOn);
        // A missing or unparsable createdOn falls back to the moment of loading.
        this.CreatedOn = createdOnsuccessfulParse ? createdOn : DateTime.Now;

        // These calls fill the objects made by the constructor, so the four properties must not be
        // null when FromXml runs.
        this.Select.LoadXml(PackageElement.Element("DGEN"));
        this.Update.FromXml(PackageElement.Element("Snippet"));
        this.Delete.FromXElement(PackageElement.Element("DependedOnByConfig"));
        this.Insert.LoadFromXml(PackageElement.Element("StoredProcSettings"));

    }

    public TemplateRecord()
    {
        this.TemplateName = Guid.NewGuid().ToString();
        this.CreatedOn = DateTime.Now;
        this.Select = new SprocTemplateSettings();
        this.Insert = new StoredProcSettings();
        this.Update = new SprocTemplateSettings2();
        this.Delete = new SprocTemplate();
    }
}
