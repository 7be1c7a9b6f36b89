/// <summary>
/// The other half of 015's exporters' base (declared in no part; written from its callers): the connector under the
/// name the exporters reach it by.
/// </summary>
internal partial class ExportBase
{
    protected AddInConnector PackageHost;
}

/// <summary>The aspects woven into ExportBase's methods; PostSharp is not served, so they run as written.</summary>
internal static class AdviceHost40
{
    internal static readonly WovenAspect d = new WovenAspect(), f = d, h = d, j = d, l = d;

    internal static void Run()
    {
    }
}
