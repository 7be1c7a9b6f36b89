/*
 * Holds three independent values, a RatingControl, a ratio and a label, behind plain getter and
 * setter methods with no validation; each getter returns null or zero until its setter runs.
 */
using PostSharp.Aspects;

[Debug]
internal sealed class StateHolder
{
    private RatingControl target;

    private double ratio;

    private string label;

    internal RatingControl GetTarget()
    {
        return target;
    }

    internal void SetTarget(RatingControl value)
    {
        target = value;
    }

    internal double GetRatio()
    {
        return ratio;
    }

    internal void SetRatio(double value)
    {
        ratio = value;
    }

    internal string GetLabel()
    {
        return label;
    }

    internal void SetLabel(string value)
    {
        label = value;
    }
}
