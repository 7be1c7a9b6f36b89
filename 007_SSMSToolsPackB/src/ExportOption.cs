/// <summary>
/// Plain holder pairing a display title with a value and a default flag; both strings start empty.
/// </summary>
public class ExportOption {
	public bool IsDefault = false;
	public string Title = "";
	public string Value = "";
	public ExportOption() { }
}
