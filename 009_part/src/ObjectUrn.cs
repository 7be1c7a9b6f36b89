/// <summary>
/// Urn subclass that adds no members; both constructors just forward to the SFC Urn base.
/// </summary>
public class ObjectUrn : Microsoft.SqlServer.Management.Sdk.Sfc.Urn
{

	public ObjectUrn()
	{
	}

	public ObjectUrn(string value)
		: base(value)
	{
	}

}
