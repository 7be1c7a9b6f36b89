/*
 * Stores a condition type and a text value, both fixed by the constructor through private setters
 * and read back by public getters. Name and GetDescription each fill a looked-up format string
 * with these two values.
 */
using SSMSToolsPackFeatures.OeCustomFolders;
using System;
using System.Security;

internal sealed class CustomFolderCondition2 : CustomFolderCondition
{
    private ConditionTypeEnum conditionType;
    private global::System.String conditionValue;

    public CustomFolderCondition2(ConditionTypeEnum conditionType, global::System.String conditionValue)
    {
        this.SetConditionValue(conditionValue);
        this.SetConditionType(conditionType);
    }

    public ConditionTypeEnum GetConditionType()
    {
        return conditionType;
    }

    private void SetConditionType(ConditionTypeEnum value)
    {
        conditionType = value;
    }

    public global::System.String GetConditionValue()
    {
        return conditionValue;
    }

    private void SetConditionValue(global::System.String value)
    {
        conditionValue = value;
    }

    public override global::System.String Name
    {
        get
        {
            return string.Format(StringTable.fj(48795), (object) this.GetConditionType(), (object) this.GetConditionValue());
        }
    }

    public override System.String GetDescription()
    {
        // Unlike Name, the type is cast to int, so its numeric value is written, and Escape
        // replaces XML-special characters in the value.
        return string.Format(StringTable.fj(48800), (object) (int) this.GetConditionType(), (object) SecurityElement.Escape(this.GetConditionValue()));
    }
}
