/// <summary>
/// Extends Sample with a label and a category that are set only in the constructor; the base
/// constructor still rounds the value.
/// </summary>
public class LabeledSample : Sample
{
    private string label;
    public string Label { get { return label; } private set { label = value; } }

    private string category;
    public string Category { get { return category; } private set { category = value; } }


    public LabeledSample(long ticks, double value, string label, string category)
        : base(ticks, value)
    {
        this.Label = label;
        this.Category = category;
    }
}
