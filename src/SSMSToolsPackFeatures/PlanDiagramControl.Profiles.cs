using System.Collections.Generic;

/// <summary>
/// The panel's other half, not in the first commit: the slider's first two modes show the cards listed
/// as profiles (card, ratio, label). Nothing in the first commit fills these lists; the panel puts its
/// slider in mode 3 (UpdateContent), which re-filters the findings instead.
/// </summary>
internal sealed partial class PlanDiagramControl
{
    private readonly List<Profile> firstViewProfiles = new List<Profile>();
    private readonly List<Profile> secondViewProfiles = new List<Profile>();

    /// <summary>Shows each profile's card whose ratio is at or above the percentage, its label as the tip.</summary>
    private void ShowProfiles(double percentage, IList<Profile> profiles)
    {
        foreach (var profile in profiles)
        {
            profile.GetPayload().Visible = !(profile.GetRatio() < percentage);
            profile.GetPayload().SetToolTipText(this.TruncateText(profile.GetLabel()));
        }
    }

    private void ShowFirstViewProfiles(double percentage, IList<Profile> profiles)
    {
        this.ShowProfiles(percentage, profiles);
    }
}
