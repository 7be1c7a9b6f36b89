internal sealed partial class Setting
{
	private string name;
	private string value;
	private string note;
	private bool enabled;

	internal string GetName()
	{
		return name;
	}

	internal void SetName(string a)
	{
		name = a;
	}

	internal string GetValue()
	{
		return value;
	}

	internal void SetValue(string a)
	{
		value = a;
	}

	internal string GetNote()
	{
		return note;
	}

	internal void SetNote(string a)
	{
		note = a;
	}

	internal bool GetEnabled()
	{
		return enabled;
	}

	internal void SetEnabled(bool a)
	{
		enabled = a;
	}

	/// <summary>
	/// Returns only the value, so a Setting shown as text displays its value, not its name.
	/// </summary>
	public override string ToString()
	{
		return this.GetValue();
	}
}
