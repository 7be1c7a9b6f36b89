using System;
using System.Collections.Generic;

using System.IO;
using System.IO.Packaging;

/// <summary>
/// Detects file types by matching byte signatures and optional content checks.
/// </summary>
public partial class FileTypeDetector
{
    private readonly List<FileSignature> signatures;

    /// <summary>
    /// Initializes a new instance of the <see cref="FileTypeDetector"/> class.
    /// </summary>
    public FileTypeDetector()
    {
        // Signature order matters: the first signature whose pattern and validator both pass wins,
        // so more specific entries must come before broader ones sharing a prefix.
        this.signatures = InitializeSignatures();
    }

    /// <summary>
    /// Detects the type of a given byte array.
    /// </summary>
    /// <param name="fileBytes">The file bytes to analyze.</param>
    /// <returns>The detection result; an unknown result if no signature matches.</returns>
    public DetectionResult Detect( byte[] fileBytes )
    {
        if (fileBytes == null)
        {
            throw new ArgumentNullException( ResourceStringLoader.GetString( 29094 ) );
        }

        // Null is rejected here, while an empty array reaches the analyzer and yields the unknown
        // result rather than an exception.
        return AnalyzeFileBytes( fileBytes );
    }

    private DetectionResult AnalyzeFileBytes( byte[] fileBytes )
    {
        if (fileBytes == null || fileBytes.Length == 0)
        {
            // Same three unknown strings as the no-match result below, so empty input and
            // unrecognised input look identical to callers.
            return new DetectionResult( ResourceStringLoader.GetString( 29117 ), ResourceStringLoader.GetString( 28740 ), ResourceStringLoader.GetString( 28736 ) );
        }

        foreach (var signature in this.signatures)
        {
            if (!MatchesSignature( fileBytes, signature ))
                continue;

            // Skip this signature if custom validation fails
            if (signature.Validator != null && !signature.Validator( fileBytes ))
                continue;

            // A signature with a null validator matches on its pattern alone.
            return new DetectionResult( signature.MimeType, signature.Extension, signature.Description );
        }

        return new DetectionResult( ResourceStringLoader.GetString( 29117 ), ResourceStringLoader.GetString( 28740 ), ResourceStringLoader.GetString( 28736 ) );
    }

    /// <summary>
    /// Checks whether the signature bytes appear at the signature's offset.
    /// </summary>
    private bool MatchesSignature( byte[] fileBytes, FileSignature signature )
    {
        // Bounds check before indexing; e.g. offset 4 with a 4-byte pattern needs at least 8
        // bytes. An empty pattern always matches once the length check passes.
        if (fileBytes.Length < signature.Offset + signature.Pattern.Length)
        {
            return false;
        }

        for (int i = 0; i < signature.Pattern.Length; i++)
        {
            if (fileBytes[ signature.Offset + i ] != signature.Pattern[ i ])
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Checks whether the bytes form a package holding a part whose name starts with the given prefix.
    /// </summary>
    private bool ContainsPackagePart( byte[] fileBytes, string partPrefix )
    {
        try
        {
            // Wrapped read-only so the package cannot write back into the caller's array.
            using (var stream = new MemoryStream( fileBytes, false ))
            using (Package package = Package.Open( stream, FileMode.Open, FileAccess.Read ))
            {
                foreach (PackagePart part in package.GetParts())
                {
                    string partName = part.Uri.OriginalString;
                    // Part names are compared without their leading character when it matches that
                    // resource string, so prefixes can be written without it.
                    if (partName.StartsWith( ResourceStringLoader.GetString( 28753 ), StringComparison.Ordinal ))
                    {
                        partName = partName.Substring( 1 );
                    }

                    // Case-insensitive prefix, so one prefix covers every part under a folder.
                    if (partName.StartsWith( partPrefix, StringComparison.OrdinalIgnoreCase ))
                    {
                        return true;
                    }
                }
            }
        }
        catch
        {
            // Not a readable package
        }

        // Any failure to open or enumerate the package counts as "no such part" instead of
        // propagating.
        return false;
    }

    private bool HasFirstTextMarker( byte[] fileBytes )
    {
        return ContainsSignature( fileBytes, ResourceStringLoader.GetString( 28755 ) ) ||
               ContainsSignature( fileBytes, ResourceStringLoader.GetString( 28774 ) ) ||
               ContainsSignature( fileBytes, ResourceStringLoader.GetString( 28799 ) );
    }

    private bool HasSecondTextMarker( byte[] fileBytes )
    {
        return ContainsSignature( fileBytes, ResourceStringLoader.GetString( 28788 ) ) ||
               ContainsSignature( fileBytes, ResourceStringLoader.GetString( 28687 ) );
    }

    private bool HasThirdTextMarker( byte[] fileBytes )
    {
        return ContainsSignature( fileBytes, ResourceStringLoader.GetString( 28682 ) ) ||
               ContainsSignature( fileBytes, ResourceStringLoader.GetString( 28694 ) );
    }

    /// <summary>
    /// Helper method to check if byte array contains a string signature.
    /// </summary>
    /// <param name="fileBytes">The file bytes to search in.</param>
    /// <param name="searchString">The string to search for.</param>
    /// <returns>True if the signature is found, false otherwise.</returns>
    private bool ContainsSignature( byte[] fileBytes, string searchString )
    {
        // Markers are searched as UTF-16 little-endian bytes, so the same text stored as
        // single-byte characters is not found.
        var searchBytes = System.Text.Encoding.Unicode.GetBytes( searchString );
        return FindSignatureOffset( fileBytes, searchBytes ) >= 0;
    }

    /// <summary>
    /// Finds the offset of a byte signature in the file bytes.
    /// </summary>
    /// <param name="fileBytes">The file bytes to search in.</param>
    /// <param name="signature">The signature bytes to find.</param>
    /// <returns>The offset of the signature in the file, or -1 if not found.</returns>
    private int FindSignatureOffset( byte[] fileBytes, byte[] signature )
    {
        // An empty search string counts as not found, unlike the fixed-offset match.
        if (signature.Length == 0)
        {
            return -1;
        }

        if (fileBytes.Length < signature.Length)
        {
            return -1;
        }

        // Naive scan, worst case file length times signature length; the upper bound keeps i + j
        // inside the array.
        for (int i = 0; i <= fileBytes.Length - signature.Length; i++)
        {
            bool found = true;
            for (int j = 0; j < signature.Length; j++)
            {
                if (fileBytes[ i + j ] != signature[ j ])
                {
                    found = false;
                    break;
                }
            }
            if (found)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Checks for an MZ image with a valid PE header.
    /// </summary>
    private bool IsPortableExecutable( byte[] fileBytes )
    {
        // 0x40 bytes are needed so the 4-byte value at 0x3C can be read.
        if (fileBytes.Length < 0x40)
        {
            return false;
        }

        // The 32-bit little-endian value at 0x3C gives the PE header position; it can point
        // anywhere, so it is range-checked next.
        int peOffset = BitConverter.ToInt32( fileBytes, 0x3C );
        // Six bytes are required although only four are compared.
        if (peOffset < 0 || peOffset > fileBytes.Length - 6)
        {
            return false;
        }

        return fileBytes[ peOffset ] == 0x50 &&
               fileBytes[ peOffset + 1 ] == 0x45 &&
               fileBytes[ peOffset + 2 ] == 0x00 &&
               fileBytes[ peOffset + 3 ] == 0x00; // PE header
    }

    /// <summary>
    /// Checks the DLL flag in the PE file header characteristics.
    /// </summary>
    private bool IsDynamicLibrary( byte[] fileBytes )
    {
        if (fileBytes.Length < 0x40)
        {
            return false;
        }

        int peOffset = BitConverter.ToInt32( fileBytes, 0x3C );
        if (peOffset < 0)
        {
            return false;
        }

        // Signature (4 bytes) plus 18 bytes into the file header reaches the 16-bit
        // characteristics field; e.g. peOffset 0x80 gives 0x96.
        int characteristicsOffset = peOffset + 4 + 18;
        if (characteristicsOffset + 2 > fileBytes.Length)
        {
            return false;
        }

        // Bit 0x2000 marks the image as a library; this method does not check the PE signature
        // itself.
        return (BitConverter.ToUInt16( fileBytes, characteristicsOffset ) & 0x2000) != 0;
    }

    private bool HasFirstPackagePart( byte[] fileBytes )
    {
        return ContainsPackagePart( fileBytes, ResourceStringLoader.GetString( 28705 ) );
    }

    private bool HasSecondPackagePart( byte[] fileBytes )
    {
        return ContainsPackagePart( fileBytes, ResourceStringLoader.GetString( 28735 ) );
    }

    private bool HasThirdPackagePart( byte[] fileBytes )
    {
        return ContainsPackagePart( fileBytes, ResourceStringLoader.GetString( 28731 ) );
    }

    private bool ValidateFirstTextMarker( byte[] fileBytes )
    {
        return HasFirstTextMarker( fileBytes );
    }

    private bool ValidateSecondTextMarker( byte[] fileBytes )
    {
        return HasSecondTextMarker( fileBytes );
    }

    private bool ValidateThirdTextMarker( byte[] fileBytes )
    {
        return HasThirdTextMarker( fileBytes );
    }

    private bool IsLibraryImage( byte[] fileBytes )
    {
        // The PE signature is confirmed first because the library check alone would accept any
        // bytes with that bit set.
        if (IsPortableExecutable( fileBytes ))
        {
            return IsDynamicLibrary( fileBytes );
        }

        return false;
    }

    private bool IsExecutableImage( byte[] fileBytes )
    {
        if (IsPortableExecutable( fileBytes ))
        {
            // Any valid PE image without the library bit counts as an executable.
            return !IsDynamicLibrary( fileBytes );
        }

        return false;
    }
}
