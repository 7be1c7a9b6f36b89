/*
 * Holds a low, high and average value and renders them, with a derived spread, as a four-line text
 * block.
 */
using System;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using System.Xml.Serialization;
using System.Drawing.Design;
using Microsoft.SqlServer.Management.SqlScriptPublish;
using Microsoft.SqlServer.Management.Smo;
using SqlSchema = Microsoft.SqlServer.Management.Smo.Schema;

public class RangeSummary
{
    private long average;
    private long low;
    private long high;

    public long Average
    {
        get { return this.average; }
        set { this.average = value; }
    }

    public long Low
    {
        get { return this.low; }
        set { this.low = value; }
    }

    public long High
    {
        get { return this.high; }
        set { this.high = value; }
    }

    public long Spread
    {
        // Measured from Average down to Low, not from Low to High: with Average 50, Low 20 and
        // High 90 this gives 30.
        get { return this.Average - this.Low; }
    }

    public virtual string Describe()
    {
        // Every one of the four lines ends with a newline, including the last, so the result ends
        // in a line break.
        return string.Format(StringTable.fh(39535), this.Average) + Environment.NewLine
            + string.Format(StringTable.fh(39544), this.Low) + Environment.NewLine
            + string.Format(StringTable.fh(39820), this.High) + Environment.NewLine
            + string.Format(StringTable.fh(39853), this.Spread) + Environment.NewLine;
    }
}
