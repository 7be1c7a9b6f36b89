/*
 * Holds one SQL statement template made of a name, a creation time and four settings objects, and
 * converts it to and from XML. ToXElement builds a sqlstatementDefinition element from the name,
 * the creation time and each settings object's own XML output. LoadFrom reads those values back
 * and hands one child element to each settings object's own loader.
 */
using System;
using System.Xml.Linq;

public partial class Template
{
    /// <summary>
    /// Each new template starts with a distinct GUID string as its name, so templates can be told
    /// apart before anyone renames them.
    /// </summary>
    private string _templateName = Guid.NewGuid().ToString();
    private DateTime _createdOn = DateTime.Now;
    private StoredProcedureSettings _select = new StoredProcedureSettings();
    private SprocSettings _insert = new SprocSettings();
    private SprocTemplate _update = new SprocTemplate();
    private SprocSettings2 _delete = new SprocSettings2();
    /// <summary>
    /// This flag lives only in memory, because ToXElement doesn't write it and LoadFrom doesn't
    /// read it.
    /// </summary>
    private bool _toBeDeleted = false;
    public string TemplateName
    {
        get
        {
            return _templateName;
        }

        set
        {
            _templateName = value;
        }
    }

    public DateTime CreatedOn
    {
        get
        {
            return _createdOn;
        }

        private set
        {
            _createdOn = value;
        }
    }

    public StoredProcedureSettings Select
    {
        get
        {
            return _select;
        }

        set
        {
            _select = value;
        }
    }

    public SprocSettings Insert
    {
        get
        {
            return _insert;
        }

        set
        {
            _insert = value;
        }
    }

    public SprocTemplate Update
    {
        get
        {
            return _update;
        }

        set
        {
            _update = value;
        }
    }

    public SprocSettings2 Delete
    {
        get
        {
            return _delete;
        }

        set
        {
            _delete = value;
        }
    }

    public bool ToBeDeleted
    {
        get
        {
            return _toBeDeleted;
        }

        set
        {
            _toBeDeleted = value;
        }
    }

    /// <summary>
    /// An unnamed template (the page's default one) is written without its name attribute.
    /// </summary>
    public XElement ToXElement()
    {
        return new XElement("sqlstatementDefinition", TemplateName == null ? null : new XAttribute("templateName", TemplateName), new XAttribute("createdon", CreatedOn), Select.ToXElement(), Insert.ToXml(), Update.ToXml(), Delete.Save());
    }

    public void LoadFrom(XElement defXml)
    {
        // When the attribute is missing, as for a template written with a null name, a fresh GUID
        // is used, so that template gets a different name on each load.
        TemplateName = (defXml.Attribute("templateName")?.Value) ?? Guid.NewGuid().ToString();
        DateTime dt;
        // A missing attribute passes null to TryParse, which returns false, so CreatedOn falls
        // back to the current time.
        var created = DateTime.TryParse(defXml.Attribute("createdon")?.Value, out dt);
        CreatedOn = created ? dt : DateTime.Now;
        // Each of the four settings reads the element ToXElement writes for it under the root.
        Select.LoadXml(defXml.Element("namingConvention"));
        Insert.FromXml(defXml.Element("DapperCodeGenDesignerModel"));
        Update.FromXml(defXml.Element("SprocCreationParams"));
        Delete.Load(defXml.Element("AsyncFileTableAlterViewSqlBuilder"));
    }
}
