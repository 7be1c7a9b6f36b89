/// <summary>A card paired with its findings (PlanDiagramControl.UpdateContent), declared nowhere in the first commit.</summary>
internal sealed class FilterKind<TFirst, TSecond>
{
    private readonly TFirst first;
    private readonly TSecond second;

    internal FilterKind(TFirst first, TSecond second)
    {
        this.first = first;
        this.second = second;
    }

    internal TFirst a()
    {
        return this.first;
    }

    internal TSecond b()
    {
        return this.second;
    }
}
