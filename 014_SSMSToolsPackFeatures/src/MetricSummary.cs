/*
 * Keeps three double totals on top of ReportBase<double> and derives Ratio from First and
 * BaseRows. ToString renders them as labelled text lines, and ToDictionary renders them as
 * key/value pairs. Both format their numbers through FormatValue.
 */
using System;
using System.Collections.Generic;

public class MetricSummary : ReportBase<double>
{
	private double first;
	private double second;
	private double third;

	public double First
	{
		get { return first; }
		set { first = value; }
	}

	public double Second
	{
		get { return second; }
		set { second = value; }
	}

	public double Ratio
	{
		get
		{
			// When BaseRows is zero, the division is skipped and a looked-up value is returned
			// instead. For example, First 50 with BaseRows 10 gives 5.
			if (BaseRows != 0L)
			{
				return First / BaseRows;
			}
			return ResourceLookup.GetDoubleAt(2);
		}
	}

	public double Third
	{
		get { return third; }
		set { third = value; }
	}

	public MetricSummary()
	{
	}

	public override string ToString()
	{
		return

			 base.ToString()
			+ "Grand Gets  : " + this.FormatValue(First) + System.Environment.NewLine
			+ "Grand Hits  : " + this.FormatValue(Second) + System.Environment.NewLine
			+ "Grand Puts  : " + this.FormatValue(Ratio) + System.Environment.NewLine
			+ "Grand Net   : " + this.FormatValue(Third) + System.Environment.NewLine
			+ FormatCounters()
			;
	}

	/// <summary>
	/// "Gets Comp" adds the sign of CompTotalRows (-1, 0 or 1) to RowOffset.
	/// </summary>
	public override Dictionary<string, object> ToDictionary()
	{
		return new Dictionary<string, object>() {
			{"Comp Hash"	        ,CompHash}
			,{"Baseline Hash"       ,BaseRows}
			,{"Total Rows"          ,CompTotalRows}

		 ,{"Gets Comp"      ,RowOffset + Math.Sign(CompTotalRows)}
		 ,{"Gets Base"      ,FormatValue(First)}
		 ,{"Gets Comp Pct"  ,FormatValue(Average)}
		 ,{"Gets Total"     ,FormatValue(Total)}
		 ,{"Gets"           ,FormatValue(Ratio)}

		 ,{"Hits Comp"      ,FormatValue(Second)}
		 ,{"Hits Base"      ,FormatValue(Third)}
		};
	}

	/// <summary>
	/// Changing this changes both the text output and the dictionary output.
	/// </summary>
	public override string FormatValue(double value)
	{
		return GridWindowManager.FormatNumber(value);
	}
}
