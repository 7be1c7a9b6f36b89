/// <summary>
/// Holds a single empty private static Idle method and no state.
/// </summary>
internal sealed class Module1
{

	private static void Idle()
	{
	}
}
