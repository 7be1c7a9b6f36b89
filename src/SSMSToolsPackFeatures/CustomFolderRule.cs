using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using SSMSToolsPackFeatures.OeCustomFolders;
using System;
using System.Xml.Linq;

/// <summary>
///     Abstract condition for some item.
/// </summary>
internal abstract class CustomFolderRule
{
    public CustomFolderRule()
    {
        // Each instance gets a fresh id; FromXml does not restore a saved id, so a reloaded rule
        // gets a new one.
        Id = Guid.NewGuid().ToString();
    }

    /// <summary>
    ///     id.
    /// </summary>
    /// <value>
    ///     The id.
    /// </value>
    public virtual string Id { get; private set; }

    /// <summary>
    ///     Displayed name.
    /// </summary>
    /// <value>
    ///     The label.
    /// </value>
    public virtual string Label { get; private set; }

    /// <summary>
    ///     Gets or sets a value indicating whether [to be deleted].
    /// </summary>
    /// <value>
    ///     <c>true</c> if [to be deleted]; otherwise, <c>false</c>.
    /// </value>
    public bool ToBeDeleted { get; set; }

    /// <summary>
    ///     Creates a rule from its XML element.
    /// </summary>
    /// <param name="element">The element.</param>
    public static CustomFolderRule FromXml(XElement element)
    {
        CustomFolderRule newCondition;

        // A missing type attribute throws a NullReferenceException rather than falling through to
        // the null result.
        var type = element.Attribute(StringTable.GetString(60047)).Value;

        if (type == StringTable.GetString(60041))
        {
            // Enum.Parse is case-sensitive here and throws if the attribute text names no
            // ConditionTypeEnum member; a missing attribute throws before that.
            var conditionType = Enum.Parse(typeof(ConditionTypeEnum), element.Attribute(StringTable.GetString(60042)).Value);
            var value = element.Attribute(StringTable.GetString(60039)).Value;
            newCondition = new ConditionFilter((ConditionTypeEnum)conditionType, value);
        }
        else if (type == StringTable.GetString(60032))
        {
            var regSvrName = element.Attribute(StringTable.GetString(60061)).Value;
            var relativePath = element.Attribute(StringTable.GetString(60062)).Value;
            newCondition = new NameValuePair(regSvrName, relativePath);
        }
        else
        {
            // An unrecognised type yields null, so callers must skip or handle null rules.
            newCondition = null;
        }

        return newCondition;
    }

    public virtual string GetDescription()
    {
        return "";
    }

    /// <summary>
    /// The base rule never matches, so a subclass that does not override this places no items.
    /// </summary>
    public virtual bool IsMatch(
        INavigableItem item,
        bool indentLevel)
    {
        return false;
    }

    public string GetLabel()
    {
        return Label;
    }
}
