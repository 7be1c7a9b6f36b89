/// <summary>
/// Plain holder with no validation: any tile, weight or label, including null, is stored as given.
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

	internal void SetItem(StatusTile a)
	{
		item = a;
	}

	internal double GetWeight()
	{
		return weight;
	}

	internal void SetWeight(double a)
	{
		weight = a;
	}

	internal string GetLabel()
	{
		return label;
	}

	internal void SetLabel(string a)
	{
		label = a;
	}

	public SessionState()
	{
	}
}
