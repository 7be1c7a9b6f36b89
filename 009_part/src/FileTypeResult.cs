/// <summary>
/// Holds the MIME type, extension and description that FileTypeDetector returns; ToString joins
/// them into one line with the description first.
/// </summary>
public class FileTypeResult
{
    public string Description { get; set; }
    public string Extension { get; set; }
    public string MimeType { get; set; }

    public FileTypeResult(string mimeType, string extension, string description)
    {
        MimeType = mimeType;
        Extension = extension;
        Description = description;
    }

    public override string ToString()
    {
        return $"{Description}: {MimeType} version {Extension}";
    }
}
