using PostSharp.Aspects;

/// <summary>
/// An aspect that the features name as an attribute. PostSharp, which would weave it into what it
/// marks, is not served, so the marked code runs as written.
/// </summary>
public sealed class LoggingStandardAspect : OnMethodBoundaryAspect
{
}
