/// <summary>
/// Mutable pair of a byte total and a count, kept as public fields.
/// </summary>
public class StatsRecord
{
    public long ByteCount;
    public int Count;
}
