/*
 * Text statistics summary built on KeyCounter<object>. Describe adds Subtype() to the base text.
 * AsDictionary exposes the inherited values under NameSpace keys.
 */
using System.Collections.Generic;
using PostSharp.Aspects;
using PostSharp.Patterns.Diagnostics;

public class TextSummary : KeyCounter<object>
{
    #region Constructor
    public TextSummary()
    {
    }
    #endregion Constructor

    #region Overrides
    [Log]
    public override string Describe()
    {
        return base.Describe() + Subtype();
    }

    [Log]
    public override Dictionary<string, object> AsDictionary()
    {
        return new Dictionary<string, object>
        {
            {NameSpace.NullOrEmptyStringCount, Total},
            {NameSpace.NA_STRING_COUNT, Offset},
            {NameSpace.BLANK_STRING_COUNT, Balance},
            {NameSpace.ABSOLUTE_VARIANCE, Limit + System.Math.Sign(Balance)},
            {NameSpace.MAX, Secondary},
            {NameSpace.MIN, base.Primary}
        };
    }
    #endregion Overrides
}
