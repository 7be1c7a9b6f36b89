/*
 * Summarizes a keyed set of readings as a KeyCounter<double> that adds its own primary, secondary
 * and limit values and a per-count average. It renders them either as text or as a name-to-value
 * dictionary. Describe and AsDictionary both pass every double through FormatKey, so changing
 * FormatKey changes every rendered number. Labels come from StringTable by numeric id.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The new Primary, Secondary and Counts hide the base members, so code holding this object as a
/// KeyCounter&lt;double&gt; reads the base values, not these.
/// </summary>
public class ReadingSummary : KeyCounter<double>
{
    #region " 屬性 "

    #region " Primary "

    /// <summary> 取得 或設定 主要數值。 </summary>
    public new double Primary { get; set; }

    #endregion

    #region " Secondary "

    /// <summary> 取得 或設定 次要數值。 </summary>
    public new double Secondary { get; set; }

    #endregion

    #region " Counts "

    /// <summary> 取得 每個計數項目的平均主要數值。 </summary>
    public new double Counts
    {
        get
        {
            // Averages Primary over Count: Primary 12 with Count 4 gives 3. A zero Count skips the
            // division and returns a stored array element instead.
            return Count != 0L ? Primary / Count : ArrayDataAccess.GetDoubleElement(2);
        }
    }

    #endregion

    #region " Limit "

    /// <summary> 取得 或設定 上限數值。 </summary>
    public double Limit { get; set; }

    #endregion

    #endregion

    #region " 方法 "

    #region " Describe "

    /// <summary> 建立相關詳細資訊字串。 </summary>
    /// <returns> 傳回包含這個物件相關的詳細資訊。 </returns>
    public override string Describe()
    {
        // Each labelled value ends with a newline, and DescribeDetails is appended last, after the
        // base description.
        return string.Concat(new string[]
        {
            base.Describe(),
            StringTable.GetString(48125),
            FormatKey(Primary),
            Environment.NewLine,
            StringTable.GetString(48123),
            FormatKey(Secondary),
            Environment.NewLine,
            StringTable.GetString(48114),
            FormatKey(Counts),
            Environment.NewLine,
            StringTable.GetString(48068),
            FormatKey(Limit),
            Environment.NewLine,
            DescribeDetails()
        });
    }

    #endregion

    #region " AsDictionary "

    /// <summary> 建立包含各項數值的集合。 </summary>
    /// <returns> 傳回名稱與數值的對照集合。 </returns>
    public override Dictionary<string, object> AsDictionary()
    {
        // Both the hidden base Primary and Secondary and this class's own values appear, under
        // separate labels. The rank entry shifts Rank by the sign of Trend, so Rank 5 with Trend
        // -3.2 yields 4.
        return new Dictionary<string, object>
        {
            { StringTable.GetString(48083), base.Key },
            { StringTable.GetString(48037), base.Count },
            { StringTable.GetString(48058), base.Trend },
            { StringTable.GetString(48015), base.Rank + Math.Sign(base.Trend) },
            { StringTable.GetString(48028), FormatKey(Primary) },
            { StringTable.GetString(48024), FormatKey(base.Secondary) },
            { StringTable.GetString(48020), FormatKey(base.Primary) },
            { StringTable.GetString(48016), FormatKey(Counts) },
            { StringTable.GetString(47976), FormatKey(Secondary) },
            { StringTable.GetString(47969), FormatKey(Limit) }
        };
    }

    #endregion

    #region " FormatKey "

    /// <summary> 將數值格式化為字串。 </summary>
    /// <param name="a"> 要格式化的數值。 </param>
    /// <returns> 傳回格式化後的字串。 </returns>
    public override string FormatKey(double a)
    {
        return GridOperationsCommandHost.FormatDecimal(a);
    }

    #endregion

    #endregion

    #region " 建構函式 "

    /// <summary> 初始化 <see cref="ReadingSummary" /> 類別的新執行個體。 </summary>
    public ReadingSummary()
    {
    }

    #endregion
}
