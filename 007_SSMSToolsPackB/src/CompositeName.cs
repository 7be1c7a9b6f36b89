/// <summary>
/// Holds three strings. ToString joins them with the third part first, then the first and second,
/// each followed by a fixed separator string.
/// </summary>
public class CompositeName {
	private string firstPart;
	private string secondPart;
	private string thirdPart;
	public string FirstPart {
		get {
			return this.firstPart;
		}
		set {
			this.firstPart = value;
		}
	}
	public string SecondPart {
		get {
			return this.secondPart;
		}
		set {
			this.secondPart = value;
		}
	}
	public string ThirdPart {
		get {
			return this.thirdPart;
		}
		set {
			this.thirdPart = value;
		}
	}
	public CompositeName(string first, string second, string third)
	{
		this.FirstPart = first;
		SecondPart = second;
		ThirdPart = third;
	}
	public override string ToString()
	{
		return ThirdPart + EmbeddedResourceLoader.GetDataValue(14414) + FirstPart + EmbeddedResourceLoader.GetDataValue(14411) + SecondPart + EmbeddedResourceLoader.GetDataValue(14406);
	}
}
