/// <summary>
/// Tree node that also carries a category, label, URL and tooltip. These are set once by the
/// constructor and are read-only outside the class, while the first three arguments pass unchanged
/// to TreeNode2.
/// </summary>
public class ItemNode : TreeNode2
{
	private string ms0;
	private string ms1;
	private string ms2;
	private string ms3;

	public ItemNode(string sLabel, byte[] by, int ID, string category, string label, string url, string tooltip) : base(sLabel, by, ID)
	{
		ms0 = category;
		ms1 = label;
		ms2 = url;
		ms3 = tooltip;
	}

	public string Category { get => ms0; private set => ms0 = value; }
	public string Label { get => ms1; private set => ms1 = value; }
	public string Url { get => ms2; private set => ms2 = value; }
	public string Tooltip { get => ms3; private set => ms3 = value; }
}
