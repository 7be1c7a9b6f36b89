/// <summary>
/// How a request to show an object in Object Explorer ended.
/// </summary>
public enum ConnectionResult
{
    Connected,
    ServerNotFound,
    Filtered
}
