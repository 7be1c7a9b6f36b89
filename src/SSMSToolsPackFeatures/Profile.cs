/// <summary>
/// Holds an ItemCard payload, a ratio and a label behind paired get and set methods with no checks,
/// so each getter returns whatever its setter last stored, or the field's default value.
/// </summary>
internal sealed class Profile
{
    private ItemCard payload;
    private double ratio;
    private string label;
    internal ItemCard GetPayload()
    {
        return payload;
        
    }

    internal void SetPayload(ItemCard value)
    {
        payload = value;
        
    }

    internal double GetRatio()
    {
        return ratio;
        
    }

    internal void SetRatio(double GridControlTimeElapsed)
    {
        ratio = GridControlTimeElapsed;
        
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
