/// <summary>
/// Holds one setting as a key, a value, a description and an enabled flag, each behind a get/set
/// method pair; ToString returns the value, so text formatting shows it.
/// </summary>
internal sealed class Setting
{
    private string key;
    private string value;
    private string description;
    private bool enabled;

    internal string GetKey() => key;

    internal void SetKey(string a) => key = a;

    internal string GetValue() => value;

    internal void SetValue(string a) => value = a;

    internal string GetDescription() => description;

    internal void SetDescription(string a) => description = a;

    internal bool IsEnabled() => enabled;

    internal void SetEnabled(bool a) => enabled = a;

    public override string ToString() => GetValue();
}
