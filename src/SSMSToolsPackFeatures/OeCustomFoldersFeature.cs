/*
 * Two kinds of custom folder rule, each storing its values once at construction and turning them
 * into text through format strings looked up in StringTable. Label shows the raw values, while
 * GetDescription escapes the user-supplied strings for XML with SecurityElement.Escape.
 */
using System.Security;
using SSMSToolsPackFeatures.OeCustomFolders;

#region Custom folders entry types

internal sealed partial class ConditionFilter : CustomFolderRule
{
    private ConditionTypeEnum m_ConditionType;
    private string m_Value;

    public ConditionFilter(ConditionTypeEnum p_ConditionType, string p_Value)
        : base()
    {
        // The private setters are called only here, so the condition and value stay fixed after
        // construction.
        SetValue(p_Value);
        SetConditionType(p_ConditionType);
    }

    public ConditionTypeEnum GetConditionType()
    {
        return m_ConditionType;
    }

    private void SetConditionType(ConditionTypeEnum p_ConditionType)
    {
        m_ConditionType = p_ConditionType;
    }

    public string GetValue()
    {
        return m_Value;
    }

    private void SetValue(string p_Value)
    {
        m_Value = p_Value;
    }

    public override string Label
    {
        get
        {
            return string.Format(StringTable.GetString(60059), GetConditionType(), GetValue());
        }
    }

    public override string GetDescription()
    {
        // The enum is cast to int, so the description carries the numeric condition. Label passes
        // the enum itself, which string.Format renders by name. Escape turns a value such as "a<b"
        // into "a&lt;b".
        return string.Format(StringTable.GetString(60012), (int)GetConditionType(), SecurityElement.Escape(GetValue()));
    }
}

internal sealed class NameValuePair : CustomFolderRule
{
    private string m_Name;
    private string m_Value;

    public NameValuePair(string p_Name, string p_Value)
        : base()
    {
        m_Name = p_Name;
        m_Value = p_Value;
    }

    public override string Label
    {
        get
        {
            return string.Concat(StringTable.GetString(60018), m_Name, StringTable.GetString(59975), m_Value);
        }
    }

    public override string GetDescription()
    {
        // Both the name and the value are escaped here, whereas Label concatenates them unescaped.
        return string.Concat(
            StringTable.GetString(59997),
            SecurityElement.Escape(m_Name),
            StringTable.GetString(59986),
            SecurityElement.Escape(m_Value),
            StringTable.GetString(59947));
    }
}

#endregion
