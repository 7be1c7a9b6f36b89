/// <summary>
/// Adds a read-only label and description to OffsetValue, whose constructor stores the offset and
/// rounds the value to five decimal places.
/// </summary>
public class LabeledOffsetValue : OffsetValue
{
    private string label;
    private string description;

    public LabeledOffsetValue(long offset, double value, string label, string description)
        : base(offset, value)
    {
        Label = label;
        Description = description;
    }

    public string Label
    {
        get => label;
        private set => label = value;
    }

    public string Description
    {
        get => description;
        private set => description = value;
    }
}
