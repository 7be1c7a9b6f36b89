/*
 * Keeps several double values on a TallyMap keyed by doubles, derives one ratio from two of them
 * and renders each key with six fixed decimals.
 */
using System;

using Microsoft.SqlServer.Management.UI.Grid;

using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo;
using PostSharp.Aspects.Advices;


public class Measurement : TallyMap<double>
{


    // -------------------------------------------------------------------------------------	
    //  get/set	[n]
    // -------------------------------------------------------------------------------------	

    private double second;
    public double Second
    {
        set
        {
            second = value;
        }
        get
        {
            return second;
        }
    }


    private double entries;
    public double Entries
    {
        set
        {
            entries = value;
        }
        get
        {
            return entries;
        }
    }

    public double High
    {
        get
        {
            // Divides Second by Entries but returns 0 when Entries is zero, avoiding the infinity
            // or NaN a double division by zero would give; Second 3 and Entries 4 give 0.75.
            return (entries != 0) ? second / entries : 0;
        }
    }

    private double depth;
    public double Depth
    {
        set
        {
            depth = value;
        }
        get
        {
            return depth;
        }
    }

    private double offset;
    public double Offset
    {
        set
        {
            offset = value;
        }
        get
        {
            return offset;
        }
    }



    // -------------------------------------------------------------------------------------	
    //  other
    // -------------------------------------------------------------------------------------	
    protected override String FormatKey(Double value)
    {
        // The fixed pattern pads or rounds to six decimals, so 1.5 becomes 1.500000, and uses the
        // current culture's decimal separator.
        return value.ToString("0.000000");
    }
}
