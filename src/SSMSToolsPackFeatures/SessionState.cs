/// <summary>
/// Holds a StatusTile, a double weight and a string label as plain mutable state; paired get and
/// set methods store values unchecked, and unset fields read as null or zero.
/// </summary>
internal sealed class SessionState
{
	private StatusTile item;

	private double weight;

	private string label;

	internal StatusTile GetItem()
	{
		return item;
	}

	internal void SetItem(StatusTile value)
	{
		item = value;
	}

	internal double GetWeight()
	{
		return weight;
	}

	internal void SetWeight(double value)
	{
		weight = value;
	}

	internal string GetLabel()
	{
		return label;
	}

	internal void SetLabel(string value)
	{
		label = value;
	}

	public SessionState()
	{
	}
}
