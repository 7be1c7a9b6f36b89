/// <summary>
/// Holds three independent values, an ImagePageControl, a double and a string, each behind a
/// get/set method pair with no checks; until a setter runs, the getters return the defaults null, 0
/// and null.
/// </summary>
internal sealed class StateHolder
{
    private ImagePageControl state;
    private double amount;
    private string label;

    internal ImagePageControl GetState()
    {
        return state;
    }

    internal void SetState(ImagePageControl value)
    {
        state = value;
    }

    internal double GetAmount()
    {
        return amount;
    }

    internal void SetAmount(double value)
    {
        amount = value;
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
