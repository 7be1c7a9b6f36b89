using System.Collections.Generic;

/// <summary>The rules engine as the analyzer holds it: the records of one plan grouped by node id.</summary>
internal interface CommandHost
{
    IDictionary<long, IList<ProductItem>> GroupByKey(IList<RecordState> queries);
}

/// <summary>A rule over one plan node's properties.</summary>
internal interface Resolver
{
    IList<ProductItem> Resolve(RecordState query);
}

/// <summary>A rule over all the nodes of a plan.</summary>
internal interface Filter
{
    IList<ProductItem> Apply(IList<RecordState> queries);
}

/// <summary>The aspects woven into RecordState's accessors; PostSharp is not served, so they run as written.</summary>
internal static class AspectMethodSet35
{
    internal static readonly LoggingStandardAspect GetMetadataAspect = new LoggingStandardAspect(), SetMetadataAspect = GetMetadataAspect, GetTimestampAspect = GetMetadataAspect, SetTimestampAspect = GetMetadataAspect, GetTitleAspect = GetMetadataAspect, SetTitleAspect = GetMetadataAspect, ConstructorAspect = GetMetadataAspect;

    internal static void Initialize() { }
}

/// <summary>The aspects woven into ProductItem's accessors.</summary>
internal static class AspectMethodSet36
{
    internal static readonly LoggingStandardAspect ConstructorAspect = new LoggingStandardAspect(), GetNameAspect = ConstructorAspect, SetNameAspect = ConstructorAspect, GetCodeAspect = ConstructorAspect, SetCodeAspect = ConstructorAspect, GetPriceAspect = ConstructorAspect, SetPriceAspect = ConstructorAspect;

    internal static void Initialize() { }
}
