/*
 * Extends the TimeSpan tally's description by appending whatever g returns.
 */
using System;

public class DurationSummary : TallyMap<TimeSpan>
{
	public override string Describe()
	{
		return base.Describe() + this.g();
	}
}
