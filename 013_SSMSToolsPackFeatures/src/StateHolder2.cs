/// <summary>
/// Groups five public, mutable fields with no logic or validation.
/// </summary>
internal sealed class StateHolder2
{
    public string Label;
    public string Value;
    public string Tag;
    public bool IsEnabled;
    public int Position;
}
