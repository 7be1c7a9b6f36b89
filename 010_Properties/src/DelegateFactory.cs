using System.Reflection.Emit;

/// <summary>Creates a delegate for fast dynamic invoke of a method</summary>
internal sealed class DelegateFactory
{
    DynamicMethod to;
    System.Type tp;

    public System.Delegate Bind(object x)
    {
        return to.CreateDelegate(tp, x);
    }
}
