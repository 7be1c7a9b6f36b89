/// <summary>
/// Adds four strings to ResourceNode: language, region, category and label. They are set once in
/// the constructor and are read-only from outside, since every setter is private. Name, key and
/// index pass straight to the base constructor.
/// </summary>
public class LocalizedNode : ResourceNode {

	private string language;

	private string region;

	private string category;

	private string label;

	public LocalizedNode(string name, byte[] key, int index, string language, string region, string category, string label)
		: base(name, key, index) {
		this.Language = language;
		this.Region = region;
		this.Category = category;
		this.Label = label;
	}

	public string Language {
		get { return this.language; }
		private set { this.language = value; }
	}

	public string Region {
		get { return this.region; }
		private set { this.region = value; }
	}

	public string Category {
		get { return this.category; }
		private set { this.category = value; }
	}

	public string Label {
		get { return this.label; }
		private set { this.label = value; }
	}
}
