using System;

/// <summary>Describes a detected file format.</summary>
public class EntryDescriptor
{
    private string ext;
    private string type;
    private string ct;

    /// <summary>Gets or sets the title.</summary>
    public string Title
    {
        get { return ext; }
        set { ext = value; }
    }

    /// <summary>Gets or sets the category.</summary>
    public string Category
    {
        get { return type; }
        set { type = value; }
    }

    /// <summary>Gets or sets the location.</summary>
    public string Location
    {
        get { return ct; }
        set { ct = value; }
    }

    /// <summary>Initializes a new instance of the EntryDescriptor class.</summary>
    public EntryDescriptor(string title, string category, string location)
    {
        Title = title;
        Category = category;
        Location = location;
    }

    /// <summary>Returns a string representation of the descriptor.</summary>
    public override string ToString()
    {
        return Location + " (" + Title + ") ==> " + Category + StringTable.fe(38405);
    }
}

/// <summary>Represents a byte signature rule for file format detection.</summary>
public class SignatureRule
{
    private byte[] sig;
    private int off;
    private string ct;
    private string ext;
    private string type;
    private Func<byte[], bool> sc;

    /// <summary>Gets or sets the byte signature.</summary>
    public byte[] Signature
    {
        get { return sig; }
        set { sig = value; }
    }

    /// <summary>Gets or sets the byte offset.</summary>
    public int Offset
    {
        get { return off; }
        set { off = value; }
    }

    /// <summary>Gets or sets the extension.</summary>
    public string Extension
    {
        get { return ct; }
        set { ct = value; }
    }

    /// <summary>Gets or sets the MIME type.</summary>
    public string MimeType
    {
        get { return ext; }
        set { ext = value; }
    }

    /// <summary>Gets or sets the description.</summary>
    public string Description
    {
        get { return type; }
        set { type = value; }
    }

    /// <summary>Gets or sets the secondary check function.</summary>
    public Func<byte[], bool> Matcher
    {
        get { return sc; }
        set { sc = value; }
    }

    /// <summary>Initializes a new instance of the SignatureRule class.</summary>
    public SignatureRule(byte[] signature, int offset, string extension, string mimeType, string description, Func<byte[], bool> matcher = null)
    {
        Signature = signature;
        Offset = offset;
        Extension = extension;
        MimeType = mimeType;
        Description = description;
        Matcher = matcher;
    }
}

/// <summary>Detects the format of file data from its content.</summary>
public partial class FormatDetector
{
    private readonly System.Collections.Generic.List<SignatureRule> lx;

    /// <summary>Initializes a new instance of the FormatDetector class.</summary>
    public FormatDetector()
    {
        lx = CreateRules();
    }

    /// <summary>Detects the format of the given file data.</summary>
    public EntryDescriptor Detect(byte[] fileData)
    {
        if (fileData == null)
            throw new ArgumentNullException("fileData");

        return DetectCore(fileData);
    }

    /// <summary>Processes file data against the known rules.</summary>
    private EntryDescriptor DetectCore(byte[] a)
    {
        // Empty input skips every rule and gets the same generic fallback as unmatched data;
        // Detect has already rejected null, so only the length test matters on that path.
        if (a == null || a.Length == 0)
            return new EntryDescriptor(".txt", "Unknown file type", "application/octet-stream");

        // Rules are tried in list order and the first one whose signature and matcher both pass
        // wins, so more specific rules must come before broader ones sharing the same leading
        // bytes.
        foreach (var sig in lx)
        {
            if (!IsSignaturePresent(a, sig))
                continue;

            // A rule without a matcher is decided by its signature alone; with one, both must pass
            // before the rule is accepted.
            if (sig.Matcher != null)
            {
                if (!sig.Matcher(a))
                    continue;
            }

            // The rule's extension goes into Title, its description into Category and its MIME
            // type into Location, as in the fallback result below.
            return new EntryDescriptor(sig.Extension, sig.Description, sig.MimeType);
        }

        return new EntryDescriptor(".txt", "Unknown file type", "application/octet-stream");
    }

    /// <summary>Checks if a signature is present at the specified offset in file data.</summary>
    private bool IsSignaturePresent(byte[] fileData, SignatureRule sig)
    {
        // Rejects rules whose signature would run past the end of the data, so the byte loop below
        // never indexes out of range; an empty signature at offset 0 matches any non-empty input.
        if (fileData.Length < sig.Offset + sig.Signature.Length)
            return false;

        for (int i = 0; i < sig.Signature.Length; i++)
        {
            if (fileData[sig.Offset + i] != sig.Signature[i])
                return false;
        }

        return true;
    }

    /// <summary>Checks if the data is a package holding a part whose path starts with the given prefix.</summary>
    private bool ContainsPackagePart(byte[] a, string p)
    {
        try
        {
            using (var ms = new System.IO.MemoryStream(a, false))
            using (var package = System.IO.Packaging.Package.Open(ms, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                foreach (var part in package.GetParts())
                {
                    string uri = part.Uri.OriginalString;
                    // Part URIs are rooted with a leading slash, which is stripped so prefixes can
                    // be given as relative paths; the match ignores case.
                    if (uri.StartsWith("/", System.StringComparison.Ordinal))
                        uri = uri.Substring(1);

                    if (uri.StartsWith(p, System.StringComparison.OrdinalIgnoreCase))
                        return true;
                }
            }
        }
        catch { }
        return false;
    }

    /// <summary>Checks if data contains BPMN pattern.</summary>
    private bool IsBpmnXml(byte[] a)
    {
        return IsPatternPresent(a, "BPMN/bpd") || IsPatternPresent(a, "bpmn:definitions") || IsPatternPresent(a, StringTable.fe(37458));
    }

    /// <summary>Checks if data contains Flownic.net pattern.</summary>
    private bool IsFlownicXml(byte[] a)
    {
        return IsPatternPresent(a, "Flownic.net") || IsPatternPresent(a, StringTable.fe(37442));
    }

    /// <summary>Checks if data contains Raptorxmlcontainer pattern.</summary>
    private bool IsADFXml(byte[] a)
    {
        return IsPatternPresent(a, "Raptorxmlcontainer.xsd") || IsPatternPresent(a, StringTable.fe(37549));
    }

    /// <summary>Checks if the UTF-16 form of a string occurs within byte data.</summary>
    private bool IsPatternPresent(byte[] a, string p)
    {
        // Markers are searched as UTF-16 little-endian text, so a file holding the same marker in
        // UTF-8 or ASCII does not match. For example, "ab" becomes the bytes 61 00 62 00.
        byte[] patternBytes = System.Text.Encoding.Unicode.GetBytes(p);
        return FindPattern(a, patternBytes) >= 0;
    }

    /// <summary>Gets the index of a byte pattern within data.</summary>
    private int FindPattern(byte[] a, byte[] p)
    {
        // An empty pattern returns "not found" rather than index 0, so an empty marker never
        // matches.
        if (p.Length == 0 || a.Length < p.Length)
            return -1;

        // Plain forward scan costing up to data length times pattern length; returns the first
        // occurrence.
        for (int i = 0; i <= a.Length - p.Length; i++)
        {
            bool found = true;
            for (int j = 0; j < p.Length; j++)
            {
                if (a[i + j] != p[j])
                {
                    found = false;
                    break;
                }
            }
            if (found)
                return i;
        }
        return -1;
    }

    /// <summary>Checks if the data carries a portable executable header.</summary>
    private bool IsPortableExecutable(byte[] a)
    {
        if (a.Length < ConstantTable.fi(41))
            return false;

        // Reads a little-endian 32-bit header offset from the fixed position; the length check
        // above keeps this read inside the data.
        int headerOffset = System.BitConverter.ToInt32(a, ConstantTable.fi(42));

        // The offset comes from file content and can be negative or point past the end, so both
        // cases are rejected before any indexing.
        if (headerOffset < 0)
            return false;

        if (headerOffset > a.Length - ConstantTable.fi(22))
            return false;

        // Requires two specific bytes followed by two zero bytes at the header offset.
        return a[headerOffset] == ConstantTable.fi(43)
            && a[headerOffset + 1] == ConstantTable.fi(44)
            && a[headerOffset + 2] == 0
            && a[headerOffset + 3] == 0;
    }

    /// <summary>Checks if the executable header has the characteristics flag set.</summary>
    private bool HasCharacteristicsFlag(byte[] a)
    {
        if (a.Length < ConstantTable.fi(41))
            return false;

        int headerOffset = System.BitConverter.ToInt32(a, ConstantTable.fi(42));

        if (headerOffset < 0)
            return false;

        // The flags field sits 4 bytes past the header offset, after the header signature, plus a
        // further fixed offset; the next check makes sure both bytes of the 16-bit read are
        // present.
        int flagsOffset = headerOffset + 4 + ConstantTable.fi(45);
        if (flagsOffset + 2 > a.Length)
            return false;

        // Any bit of the mask being set counts as flagged.
        return (System.BitConverter.ToUInt16(a, flagsOffset) & ConstantTable.fi(46)) != 0;
    }

    /// <summary>Checks if the data is a package of the first kind.</summary>
    private bool IsFirstPackageKind(byte[] a)
    {
        return ContainsPackagePart(a, StringTable.fe(37532));
    }

    /// <summary>Checks if the data is a package of the second kind.</summary>
    private bool IsSecondPackageKind(byte[] a)
    {
        return ContainsPackagePart(a, StringTable.fe(37522));
    }

    /// <summary>Checks if the data is a package of the third kind.</summary>
    private bool IsThirdPackageKind(byte[] a)
    {
        return ContainsPackagePart(a, StringTable.fe(37526));
    }

    /// <summary>Checks if data matches the BPMN markers.</summary>
    private bool MatchesBpmn(byte[] a)
    {
        return IsBpmnXml(a);
    }

    /// <summary>Checks if data matches the Flownic markers.</summary>
    private bool MatchesFlownic(byte[] a)
    {
        return IsFlownicXml(a);
    }

    /// <summary>Checks if data matches the ADF markers.</summary>
    private bool MatchesAdf(byte[] a)
    {
        return IsADFXml(a);
    }

    /// <summary>Checks if data is an executable with the characteristics flag set.</summary>
    private bool IsFlaggedExecutable(byte[] a)
    {
        // The flag is tested only once the header signature has been confirmed, so the flagged and
        // unflagged checks never both accept the same data.
        if (IsPortableExecutable(a))
            return HasCharacteristicsFlag(a);

        return false;
    }

    /// <summary>Checks if data is an executable without the characteristics flag.</summary>
    private bool IsUnflaggedExecutable(byte[] a)
    {
        if (IsPortableExecutable(a))
            return !HasCharacteristicsFlag(a);

        return false;
    }
}
