using System.IO;

/// <summary>
/// The other half of 015's exporters' base (declared in no part; written from its callers): the connector under the
/// name the exporters reach it by, and the short names of the base's writers.
/// </summary>
internal partial class ExportBase
{
    protected AddInConnector PackageHost;

    protected void a(string text)
    {
        this.InsertIntoActiveDocument(text);
    }

    protected void b(string text, TextWriter writer)
    {
        this.WriteText(text, writer);
    }

    protected void c(string text, TextWriter writer)
    {
        this.WriteLine(text, writer);
    }
}

/// <summary>The aspects woven into ExportBase's methods; PostSharp is not served, so they run as written.</summary>
internal static class AdviceHost40
{
    internal static readonly WovenAspect d = new WovenAspect(), f = d, h = d, j = d, l = d;

    internal static void Run()
    {
    }
}
