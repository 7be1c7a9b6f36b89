/// <summary>The card's strip colour, which its level sets; not in the first commit.</summary>
internal sealed partial class ItemCard
{
    /// <summary>Colours the strip by the index just stored; what the level selects besides is not in the first commit.</summary>
    private void UpdateStripColor(int level)
    {
        this.DisplayIdleStageCheckReapplyKey();
    }
}
