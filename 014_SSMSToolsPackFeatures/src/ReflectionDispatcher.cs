/// <summary>
/// Declares a sealed internal class that has no members or behavior.
/// </summary>
internal sealed class ReflectionDispatcher
{
}
