/// <summary>
/// Simple data holder for detection results
/// </summary>
public class PageMatch
{
	/// <summary>
	/// The primary category detected
	/// </summary>
	private string _Path;
	/// <summary>
	/// Human-readable description of the file type
	/// </summary>
	private string _Content;
	/// <summary>
	/// Additional technical details about the file
	/// </summary>
	private string _Title;
	/// <summary>
	/// The primary category detected
	/// </summary>
	public string Path { get => _Path; set => _Path = value; }
	/// <summary>
	/// Human-readable description of the file type
	/// </summary>
	public string Content { get => _Content; set => _Content = value; }
	/// <summary>
	/// Additional technical details about the file
	/// </summary>
	public string Title { get => _Title; set => _Title = value; }
	/// <summary>
	/// Initializes a new instance of the PageMatch class
	/// </summary>
	/// <param name="path">The primary category</param>
	/// <param name="content">The description</param>
	/// <param name="title">The details</param>
	public PageMatch(string path, string content, string title)
	{
		// Values are stored as given; null is allowed for each of the three parts and no check is
		// made here.
		Path = path;
		Content = content;
		Title = title;
	}

	/// <summary>
	/// Returns a string representation of the detection result
	/// </summary>
	/// <returns>A formatted string containing all result information</returns>
	public override string ToString()
	{
		// Title comes first, then Path with Content in parentheses; an empty Title still leaves
		// the leading ": ".
		return $"{Title}: {Path} ({Content})";
	}
}
