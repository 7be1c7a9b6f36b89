/*
 * Declares a type whose only member is a static constructor that calls @or.a() once.
 */
using PostSharp.Aspects.Internals;

internal sealed class ParserSetup
{
	[DebuggerAspectGeneratedCode]
	static ParserSetup()
	{
		@or.a();
	}
}
