/// <summary>The card's short members that the panel (PlanDiagramControl) calls, not in the first commit.</summary>
internal sealed partial class ItemCard
{
    /// <summary>The card's key in the findings: the plan node's id.</summary>
    internal long e()
    {
        return this.GetCustomValue();
    }

    internal double i()
    {
        return this.GetConsumptionIndex();
    }

    internal void m(double consumptionIndex, int level)
    {
        this.SetConsumption(consumptionIndex, level);
    }

    internal void d(string customToolTipText)
    {
        this.SetToolTipText(customToolTipText);
    }

    /// <summary>Back to the plain (white) strip, before new findings are applied.</summary>
    internal void n()
    {
        this.DisplayConsumptionLevelStage();
    }

    internal void o()
    {
        this.DisplayIdleStageCheckReapplyKey();
    }

    /// <summary>Colours the strip by the index just stored; what the level selects besides is not in the first commit.</summary>
    private void q(int level)
    {
        this.DisplayIdleStageCheckReapplyKey();
    }
}
