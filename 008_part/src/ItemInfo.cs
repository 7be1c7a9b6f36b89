/// <summary>
/// Plain record of an active flag, a title and a description, with both strings starting empty.
/// </summary>
public class ItemInfo
{
	public bool IsActive;
	public string Title = "";
	public string Description = "";

	public ItemInfo()
	{

	}

}
