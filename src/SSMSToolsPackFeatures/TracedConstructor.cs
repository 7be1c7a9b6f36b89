/// <summary>
/// Holds three public string fields, each null until assigned, with no behavior.
/// </summary>
internal sealed class TracedConstructor
{
    public string FirstValue;

    public string SecondValue;

    public string ThirdValue;
}
