/*
 * Subclasses the SFC Urn type and passes both constructors straight to the base class.
 */
using Microsoft.SqlServer.Management.Sdk.Sfc;

public class ObjectUrn : Urn
{
	public ObjectUrn() : base()
    {
	}

	public ObjectUrn(string value) : base(value)
    {
	}
}
