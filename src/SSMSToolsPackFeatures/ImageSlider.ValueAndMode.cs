using System;
using System.Collections.Generic;

/// <summary>The slider's short members that the panel (PlanDiagramControl) calls, not in the first commit.</summary>
internal sealed partial class ImageSlider
{
    internal void AddValueChanged(EventHandler<SampleArgs> handler)
    {
        this.ValueChanged += handler;
    }

    internal void SetMode(int mode)
    {
        this.Mode = mode;
    }

    /// <summary>The presets that mode 2 steps through: the starts of the bar's green, orange and red bands.</summary>
    private void LoadPresets()
    {
        this.values = new List<double> { 0.0, 0.25, 0.5 };
    }
}
