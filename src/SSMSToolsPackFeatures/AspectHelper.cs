/// <summary>
/// The aspect table that PostSharp generates for PleaseWaitForm's woven methods (not in the first
/// commit): per method the aspect instance it calls, created by Initialize() (013's WovenAspect, PostSharp's
/// method boundary with no hook of its own).
/// </summary>
internal static class AspectHelper
{
    public static WovenAspect ConstructorAspect;
    public static WovenAspect PleaseWaitFormShownAspect;
    public static WovenAspect InitializeComponentAspect;

    public static void Initialize()
    {
        ConstructorAspect = new WovenAspect();
        PleaseWaitFormShownAspect = new WovenAspect();
        InitializeComponentAspect = new WovenAspect();
    }
}
