/*
 * Extends MeasuredValue, whose constructor rounds the score to five decimals, with a label and a
 * unit string; both setters are private, so they are fixed after construction.
 */
using System.Windows.Forms;

public class LabeledMeasurement : MeasuredValue
{
    private string label;
    private string unit;

    public LabeledMeasurement(long key, double score, string label, string unit)
        : base(key, score)
    {
        this.Label = label;
        this.Unit = unit;
    }

    public string Label
    {
        get
        {
            return this.label;
        }
        private set
        {
            this.label = value;
        }
    }

    public string Unit
    {
        get
        {
            return this.unit;
        }
        private set
        {
            this.unit = value;
        }
    }
}
