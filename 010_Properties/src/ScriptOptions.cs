/// <summary>
/// Holds an enabled flag, a name and a path, defaulting to off and empty.
/// </summary>
public class ScriptOptions
{
    public bool IsEnabled = false;
    public string Name = "";
    public string Path = "";

}
