internal sealed partial class Setting
{
	/// <summary>
	/// The setters do no checks, so null or duplicate names are stored as given.
	/// </summary>
	private string name;
	private string value;
	private string note;
	private bool enabled;

	internal string GetName()
	{
		return name;
	}

	internal void SetName(string value)
	{
		name = value;
	}

	internal string GetValue()
	{
		return value;
	}

	internal void SetValue(string newValue)
	{
		value = newValue;
	}

	internal string GetNote()
	{
		return note;
	}

	internal void SetNote(string value)
	{
		note = value;
	}

	internal bool GetEnabled()
	{
		return enabled;
	}

	internal void SetEnabled(bool value)
	{
		enabled = value;
	}

	/// <summary>
	/// Returns the value, not the name, so lists that display items through ToString show each
	/// setting's value.
	/// </summary>
	public override string ToString()
	{
		return this.GetValue();
	}
}
