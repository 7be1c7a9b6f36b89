/// <summary>
/// The aspect table that PostSharp generates for PleaseWaitForm's woven methods (not in the first
/// commit): per method the aspect instance it calls, created by a() (013's WovenAspect, PostSharp's
/// method boundary with no hook of its own).
/// </summary>
internal static class AspectHelper
{
    public static WovenAspect b;
    public static WovenAspect d;
    public static WovenAspect f;

    public static void a()
    {
        b = new WovenAspect();
        d = new WovenAspect();
        f = new WovenAspect();
    }
}
