/// <summary>
/// Resource node that also carries a label, owner, source and category; all are set once in the
/// constructor.
/// </summary>
public class ExtendedResourceNode : ResourceNode
{
    public ExtendedResourceNode(string name, byte[] data, int index, string label, string owner, string source, string category)
        : base(name, data, index)
    {
        this.Label = label;
        this.Owner = owner;
        this.Source = source;
        this.Category = category;
    }

    private string label;

    public string Label
    {
        get { return label; }
        private set { label = value; }
    }

    private string owner;

    public string Owner
    {
        get { return owner; }
        private set { owner = value; }
    }

    public string Source
    {
        get { return source; }
        private set { source = value; }
    }

    public string Category
    {
        get { return category; }
        private set { category = value; }
    }

    private string source;
    private string category;
}
