using PostSharp.Aspects;

// PostSharp weaves each aspect-bearing method to call an aspect held in a generated static table;
// the tables are not in the first commit. Each holds, per woven method, the aspect instance the
// method calls, created by Initialize.

/// <summary>The aspect the woven methods call: PostSharp's method boundary, with no hook of its own.</summary>
internal sealed class WovenAspect : OnMethodBoundaryAspect
{
}

internal static class MethodTable45
{
    public static WovenAspect AddMenuCommandsAspect;
    public static WovenAspect CopyFullToClipboardAspect;
    public static WovenAspect CopyToClipboardAspect;
    public static WovenAspect SaveFullToFileAspect;
    public static WovenAspect SaveToFileAspect;
    public static WovenAspect CaptureScreenshotAspect;
    public static WovenAspect AskFileNameAspect;

    public static void Initialize()
    {
        AddMenuCommandsAspect = new WovenAspect();
        CopyFullToClipboardAspect = new WovenAspect();
        CopyToClipboardAspect = new WovenAspect();
        SaveFullToFileAspect = new WovenAspect();
        SaveToFileAspect = new WovenAspect();
        CaptureScreenshotAspect = new WovenAspect();
        AskFileNameAspect = new WovenAspect();
    }
}

/// <summary>The aspect that the replacement texts' woven methods call.</summary>
internal static class LoggingAspect
{
    public static readonly WovenAspect Instance = new WovenAspect();
}
