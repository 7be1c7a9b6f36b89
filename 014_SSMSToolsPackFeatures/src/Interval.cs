/*
 * Holds a minimum, maximum and step as settable longs, derives a span from them, and renders all
 * four as labelled text; subclasses may override the text and the dictionary export.
 */
using System;
using System.Collections.Generic;

public abstract class Interval
{
	private long minimum;

	private long maximum;

	private long step;

	public long Minimum
	{
		get
		{
			return this.minimum;
		}
		set
		{
			this.minimum = value;
		}
	}

	public long Maximum
	{
		get
		{
			return this.maximum;
		}
		set
		{
			this.maximum = value;
		}
	}

	public long Span
	{
		get
		{
			// Computed on each read, not stored; e.g. Minimum 10 and Maximum 4 give 6.
			return this.Minimum - this.Maximum;
		}
	}

	public long Step
	{
		get
		{
			return this.step;
		}
		set
		{
			this.step = value;
		}
	}

	public Interval()
	{
	}

	public virtual string Describe()
	{
		// Labels are filled in argument order: Minimum, Maximum, Step, then Span.
		return string.Format("Requests Cell Count: {0}" + Environment.NewLine + "Request Memory In Bytes: {1}" + Environment.NewLine + "Thread Count: {2}" + Environment.NewLine + "Client Time Out: {3}" + Environment.NewLine, this.Minimum, this.Maximum, this.Step, this.Span);
	}

	public virtual Dictionary<string, object> ToDictionary()
	{
		// The base version gives a new, empty dictionary on each call.
		return new Dictionary<string, object>();
	}
}
