/// <summary>The card's short members that the panel (PlanDiagramControl) calls, not in the first commit.</summary>
internal sealed partial class ItemCard
{
    /// <summary>The card's key in the findings: the plan node's id.</summary>
    internal long e()
    {
        return this.GetCustomValue();
    }

    /// <summary>Colours the strip by the index just stored; what the level selects besides is not in the first commit.</summary>
    private void UpdateStripColor(int level)
    {
        this.DisplayIdleStageCheckReapplyKey();
    }
}
