/// <summary>A card paired with its findings (PlanDiagramControl.UpdateContent), declared nowhere in the first commit.</summary>
internal sealed class FilterKind<TFirst, TSecond> : PackageBase<TFirst, TSecond>
{
    internal FilterKind(TFirst first, TSecond second) : base(first, second) { }
}
