/// <summary>
/// Plain data holder pairing a 64-bit Offset with an int Count, both public fields.
/// </summary>
public class Measurement
{

	public long Offset;
	public int Count;

	public Measurement()
	{
	}
}
