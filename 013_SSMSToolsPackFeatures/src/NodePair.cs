/// <summary>
/// Plain holder for two Node references, First and Second.
/// </summary>
internal sealed class NodePair
{
	internal Node First;
	internal Node Second;

	public NodePair()
	{
	}
}
