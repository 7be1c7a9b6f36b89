/*
 * Urn subclass with no behaviour of its own; both constructors forward to Urn.
 */
using Microsoft.SqlServer.Management.Sdk.Sfc;

public class ObjectUrn : Urn
{
    public ObjectUrn() : base()
    {
    }

    public ObjectUrn(string unescapedUrn) : base(unescapedUrn)
    {
    }
}
