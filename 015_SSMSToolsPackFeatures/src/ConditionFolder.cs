/*
 * Folder filter holding one condition type and check value, fixed at construction because both
 * setters are private; DisplayName and GetSortKey each format the pair through StringTable format
 * strings.
 */
using SSMSToolsPackFeatures.OeCustomFolders;

#region Condition Conditions subclasses

internal sealed class ConditionFolder : FolderFilter
{
    private ConditionTypeEnum conditionType;
    private string conditionValue;

    public ConditionFolder(ConditionTypeEnum aConditionType, string aCheckValue)
    {
        SetConditionValue(aCheckValue);
        SetConditionType(aConditionType);
    }

    public ConditionTypeEnum GetConditionType()
    {
        return conditionType;
    }

    private void SetConditionType(ConditionTypeEnum aConditionType)
    {
        conditionType = aConditionType;
    }

    public string GetConditionValue()
    {
        return conditionValue;
    }

    private void SetConditionValue(string aCheckValue)
    {
        conditionValue = aCheckValue;
    }

    public override string DisplayName
    {
        get { return string.Format(StringTable.fh(35668), GetConditionType(), GetConditionValue()); }
    }

    public override string GetSortKey()
    {
        // The enum goes in as its integer, and SecurityElement.Escape turns characters such as <
        // and & in the value into XML entities.
        return string.Format(StringTable.fh(35673), (int)GetConditionType(), System.Security.SecurityElement.Escape(GetConditionValue()));
    }
}

#endregion
