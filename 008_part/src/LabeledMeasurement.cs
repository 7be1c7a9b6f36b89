/// <summary>
/// A Measurement that also carries a label and unit string, both set only in the constructor.
/// </summary>
public class LabeledMeasurement : Measurement
{
  private string _label;
  private string _unit;

  public LabeledMeasurement(long val, double pct, string label, string unit) : base(val, pct)
  {
    Label = label;
    Unit = unit;
  }

  public string Label
  {
    get { return _label; }
    private set { _label = value; }
  }

  public string Unit
  {
    get { return _unit; }
    private set { _unit = value; }
  }
}
