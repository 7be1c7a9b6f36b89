/*
 * Declares an empty static Main, so running the program does nothing.
 */
using PostSharp;

internal sealed class Module1
{
    private static void Main()
    {
    }
}
