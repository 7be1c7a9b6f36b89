/// <summary>
/// Holds a size as a long and a count as an int.
/// </summary>
public class MetricsRecord
{
    public long Size;

    public int Count;
}
