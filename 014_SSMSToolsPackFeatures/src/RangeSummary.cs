/*
 * Holds two pairs of 64-bit numbers and two doubles for a report, and renders them either as
 * labeled text after the base report text or as a name-to-value dictionary.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

public class RangeSummary : ReportBase<string>
{
	public KeyValuePair<Int64, Int64> Lower { get; set; }
	public KeyValuePair<Int64, Int64> Upper { get; set; }

	public double Scale { get; set; }
	public double Offset { get; set; }

	/// <summary>
	/// Each value goes on its own labeled line; Upper and Lower print Key before Value, separated
	/// by a slash.
	/// </summary>
	public override string ToString() {
		return base.ToString()
			+ string.Format("{0}: {1}", "MBytesReserved", Scale) + Environment.NewLine
			+ string.Format("{0}: {1}", "MBytesUsed", Offset) + Environment.NewLine
			+ string.Format("{0}: {1}/{2}", "BytesDataPagesReserved", Upper.Key, Upper.Value) + Environment.NewLine
			+ string.Format("{0}: {1}/{2}", "UnusedRows", Lower.Key, Lower.Value) + Environment.NewLine
			+ TableOptions2String();
	}
	/// <summary>
	/// Pairs print Value before Key here, and the doubles are formatted through
	/// ToStringSmartSeconds.
	/// </summary>
	public override Dictionary<string, object> ToDictionary() {

		return new Dictionary<string, object>
		{
			{ nameof(RowsCount), RowsCount },
			{ nameof(RowsForCompressionEstimation), RowsForCompressionEstimation },
			{ nameof(IndexRowsCount),  IndexRowsCount },
			{ nameof(EstimatedRowsCount), EstimatedRowsCount + Math.Sign(IndexRowsCount) },
			{ nameof(DataPagesCount), DataPagesCount },
			{ nameof(IndexPagesCount), IndexPagesCount },
			{ "UnusedRows", string.Format(@"{0}/{1}", Lower.Value, Lower.Key) },
			{ "BytesDataPagesReserved", string.Format(@"{0}/{1}", Upper.Value, Upper.Key) },
			{ "MBytesReserved", Scale.ToStringSmartSeconds() },
			{ "MBytesUsed", Offset.ToStringSmartSeconds() },
		};
	}
}
