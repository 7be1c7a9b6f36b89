/// <summary>
/// Represents a single node with a title, source, kind and owner
/// </summary>
public class NamedResourceNode : ResourceNode
{

    #region Constructors ////////////////////////////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// Extends the base node with four free-text fields set once at construction.
    /// </summary>
    public NamedResourceNode(string label, byte[] data, int bitPos, string title, string source, string kind, string owner)
        : base(label, data, bitPos)
    {
        Title = title;
        Source = source;
        Kind = kind;
        Owner = owner;
    }

    #endregion Constructors /////////////////////////////////////////////////////////////////////////////////////////////////

    #region Properties //////////////////////////////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// The title of the node
    /// </summary>
    public string Title { get; private set; }

    /// <summary>
    /// The source of the node
    /// </summary>
    public string Source { get; private set; }

    /// <summary>
    /// The kind of the node
    /// </summary>
    public string Kind { get; private set; }

    /// <summary>
    /// The owner of the node
    /// </summary>
    public string Owner { get; private set; }

    #endregion Properties ///////////////////////////////////////////////////////////////////////////////////////////////////
    
}
