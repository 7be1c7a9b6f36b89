/*
 * Holds two strings set once by the constructor and joins them with looked-up text pieces to build
 * its Name and description.
 */
using System;
using System.Security;

internal sealed class StringPairCondition : CustomFolderCondition
{
    private string firstValue;
    private string secondValue;

    public StringPairCondition(global::System.String firstValue, global::System.String secondValue)
    {
        this.firstValue = firstValue;
        this.secondValue = secondValue;
    }

    public override global::System.String Name
    {
        get
        {
            return StringTable.fj(48834) + firstValue + StringTable.fj(48855) + secondValue;
        }
    }

    public override System.String GetDescription()
    {
        // Both values pass through SecurityElement.Escape here, so XML-special characters are
        // replaced, while Name joins them unescaped.
        return StringTable.fj(48849) + SecurityElement.Escape(this.firstValue) + StringTable.fj(48866) + SecurityElement.Escape(this.secondValue) + StringTable.fj(48875);
    }
}
