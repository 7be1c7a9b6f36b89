/// <summary>
/// Sample that also carries a label and unit, both set only through the constructor; key and value
/// handling, including the two-decimal rounding, come from the base class.
/// </summary>
public class LabelledSample : Sample
{
    private string label;
    private string unit;

    public LabelledSample(long toNode, double rows, string label, string unit)
        : base(toNode, rows)
    {
        this.Label = label;
        this.Unit = unit;
    }

    public string Label
    {
        get
        {
            return label;
        }

        private set
        {
            label = value;
        }
    }

    public string Unit
    {
        get
        {
            return unit;
        }

        private set
        {
            unit = value;
        }
    }
}
