/// <summary>
/// Represents the result of a file type detection.
/// </summary>
public class DetectionResult
{
    /// <summary>
    /// Gets or sets the detected name.
    /// </summary>
    public string Name { get; set; }
    /// <summary>
    /// Gets or sets the detected extension.
    /// </summary>
    public string Extension { get; set; }
    /// <summary>
    /// Gets or sets the detected content type.
    /// </summary>
    public string ContentType { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="DetectionResult"/> class.
    /// </summary>
    /// <param name="name">The detected name.</param>
    /// <param name="extension">The detected extension.</param>
    /// <param name="contentType">The detected content type.</param>
    public DetectionResult( string name, string extension, string contentType )
    {
        Name = name;
        Extension = extension;
        ContentType = contentType;
    }

    /// <summary>
    /// Returns a <see cref="System.String"/> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String"/> that represents this instance.
    /// </returns>
    public override string ToString()
    {
        // Each resource string is placed between two fields, so the text reads content type, name,
        // extension in that order, with resource text as the separators.
        return ContentType + ResourceStringLoader.GetString( 30134 ) + Name + ResourceStringLoader.GetString( 30131 ) + Extension + ResourceStringLoader.GetString( 29774 );
    }
}

/// <summary>
/// Represents signature information for a specific file type.
/// </summary>
public class FileSignature
{
    /// <summary>
    /// Plain backing fields with no checks; a null pattern or a negative offset is accepted here
    /// and only surfaces when the signature is matched.
    /// </summary>
    private byte[] _pattern;
    private int _offset;
    private string _mimeType;
    private string _extension;
    private string _description;
    /// <summary>
    /// Runs on the whole byte array after the fixed-offset pattern matches; returning false lets a
    /// later signature in the list claim the same bytes.
    /// </summary>
    private System.Func<byte[], bool> _validator;

    /// <summary>
    /// Gets or sets the signature bytes.
    /// </summary>
    public byte[] Pattern
    {
        get { return _pattern; }
        set { _pattern = value; }
    }

    /// <summary>
    /// Gets or sets the offset where the signature should be found.
    /// </summary>
    public int Offset
    {
        get { return _offset; }
        set { _offset = value; }
    }

    /// <summary>
    /// Gets or sets the MIME type reported for this signature.
    /// </summary>
    public string MimeType
    {
        get { return _mimeType; }
        set { _mimeType = value; }
    }

    /// <summary>
    /// Gets or sets the extension reported for this signature.
    /// </summary>
    public string Extension
    {
        get { return _extension; }
        set { _extension = value; }
    }

    /// <summary>
    /// Gets or sets the description reported for this signature.
    /// </summary>
    public string Description
    {
        get { return _description; }
        set { _description = value; }
    }

    /// <summary>
    /// Gets or sets the custom validation function.
    /// </summary>
    public System.Func<byte[], bool> Validator
    {
        get { return _validator; }
        set { _validator = value; }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="FileSignature"/> class.
    /// </summary>
    /// <param name="pattern">The signature bytes.</param>
    /// <param name="offset">The offset where signature should be found.</param>
    /// <param name="mimeType">The MIME type.</param>
    /// <param name="extension">The extension.</param>
    /// <param name="description">The description.</param>
    /// <param name="validator">Custom validation function (optional).</param>
    public FileSignature( byte[] pattern, int offset, string mimeType, string extension, string description, System.Func<byte[], bool> validator = null )
    {
        // Values are stored as given, so the pattern array is shared with the caller and later
        // edits to it change matching.
        Pattern = pattern;
        Offset = offset;
        MimeType = mimeType;
        Extension = extension;
        Description = description;
        Validator = validator;
    }
}
