/// <summary>
/// Holds an item's title, description and enabled flag; they default to empty strings and false.
/// </summary>
public class ItemInfo
{
    public string Title = "";
    public string Description = "";
    public bool Enabled = false;
}
