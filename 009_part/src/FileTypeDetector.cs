/*
 * Identifies a file's type from its raw bytes by walking an ordered list of signatures. It returns
 * the first one whose byte pattern sits at its offset and whose optional validator accepts the
 * file. Validators look deeper into the content: ZIP entry names for Office documents, UTF-16 text
 * markers, and PE headers that separate DLLs from executables. A file that is empty or matches
 * nothing yields "Unknown" for MIME type and extension and an empty description.
 */
using System;

public partial class FileTypeDetector
{
    /// <summary>
    /// Order matters because the first matching entry wins, so a specific signature must come
    /// before a broader one that shares its prefix.
    /// </summary>
    private readonly System.Collections.Generic.List<FileSignature> _signatures;

    public FileTypeDetector()
    {
        _signatures = GetDefaultSignatures();
    }

    public FileTypeResult Detect(byte[] fileBytes)
    {
        // Null is rejected here, while an empty array is reported as Unknown by the internal
        // check.
        if (fileBytes == null)
        {
            throw new ArgumentNullException(nameof(fileBytes));
        }

        return CheckFileTypeInternal(fileBytes);
    }

    private FileTypeResult CheckFileTypeInternal(byte[] fileBytes)
    {
        if (fileBytes == null || fileBytes.Length == 0)
        {
            return new FileTypeResult("Unknown", "Unknown", string.Empty);
        }

        foreach (var signature in _signatures)
        {
            if (Matches(fileBytes, signature) && (signature.Validator == null || signature.Validator(fileBytes)))
            {
                return new FileTypeResult(signature.MimeType, signature.Extension, signature.Description);
            }
        }

        return new FileTypeResult("Unknown", "Unknown", string.Empty);
    }

    private bool Matches(byte[] fileBytes, FileSignature signature)
    {
        int length = fileBytes.Length;
        // This is the smallest file length that can hold the pattern. For example, Offset 4 with a
        // 3-byte pattern needs 7 bytes and compares bytes 4 to 6.
        var offset = signature.Offset + signature.Signature.Length;

        if (length < offset)
        {
            return false;
        }

        for (int i = 0; i < signature.Signature.Length; i++)
        {
            var fileByteValue = fileBytes[signature.Offset + i];

            var signatureValue = signature.Signature[i];

            if (fileByteValue != signatureValue)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Reports whether any ZIP entry path starts with contains, ignoring case; for example,
    /// "word/document.xml" matches "word/". Bytes that cannot be read as an archive throw inside
    /// the try, which yields false.
    /// </summary>
    private bool IsZipWithDocument(byte[] fileBytes, string contains)
    {
        try
        {
            using (var stream = new System.IO.MemoryStream(fileBytes))
            {
                using (var dotnetZip = new System.IO.Compression.ZipArchive(stream, System.IO.Compression.ZipArchiveMode.Read))
                {
                    foreach (var entry in dotnetZip.Entries)
                    {
                        if (entry.FullName.StartsWith(contains, StringComparison.OrdinalIgnoreCase))
                        {
                            return true;
                        }
                    }
                }
            }
        }
        // ReSharper disable once EmptyGeneralCatchClause
        catch
        {
            //do not error out if unreadable
        }

        return false;
    }

    private bool HasFirstTypeMarkers(byte[] fileBytes)
    {
        return IsTextFile(fileBytes, "first-marker-a") || IsTextFile(fileBytes, "first-marker-b") || IsTextFile(fileBytes, "first-marker-c");
    }

    private bool HasSecondTypeMarkers(byte[] fileBytes)
    {
        return IsTextFile(fileBytes, "second-marker-a") || IsTextFile(fileBytes, "second-marker-b");
    }

    private bool HasThirdTypeMarkers(byte[] fileBytes)
    {
        return IsTextFile(fileBytes, "third-marker-a") || IsTextFile(fileBytes, "third-marker-b");
    }

    private bool IsTextFile(byte[] fileBytes, string contains)
    {
        // Encoding.Unicode is UTF-16 little-endian, so each marker character becomes two bytes:
        // "ab" is searched as 61 00 62 00. A marker stored in a single-byte encoding is not found.
        var containsBytes = System.Text.Encoding.Unicode.GetBytes(contains);

        return ContainsBytes(fileBytes, containsBytes) >= 0;
    }

    /// <summary>
    /// A naive scan that returns the first index where containsBytes appears in fileBytes. It
    /// returns -1 when the pattern is empty, longer than the file, or absent.
    /// </summary>
    private int ContainsBytes(byte[] fileBytes, byte[] containsBytes)
    {
        var containsBytesLength = containsBytes.Length;

        if (containsBytesLength == 0)
        {
            return -1;
        }

        if (fileBytes.Length < containsBytesLength)
        {
            return -1;
        }

        for (var i = 0; i <= (fileBytes.Length - containsBytesLength); i++)
        {
            var isMatch = true;

            for (var j = 0; j < containsBytes.Length; j++)
            {
                if (fileBytes[i + j] != containsBytes[j])
                {
                    isMatch = false;
                    break;
                }
            }

            if (isMatch)
            {
                return i;
            }
        }

        return -1;
    }

    private bool IsPortableExecutable(byte[] fileBytes)
    {
        if (fileBytes.Length < 0x40)
        {
            return false;
        }

        // The 32-bit value at 0x3C in the DOS header gives the PE header's position. That header
        // must begin with the bytes "PE" followed by two zero bytes.
        var peOffset = BitConverter.ToInt32(fileBytes, 0x3c);

        if (peOffset < 0)
        {
            return false;
        }

        if (peOffset > (fileBytes.Length - 6))
        {
            return false;
        }

        return (fileBytes[peOffset] == 0x50) &&
               (fileBytes[peOffset + 1] == 0x45) &&
               (fileBytes[peOffset + 2] == 0x00) &&
               (fileBytes[peOffset + 3] == 0x00);
    }

    private bool IsDll(byte[] fileBytes)
    {
        if (fileBytes.Length < 0x40)
        {
            return false;
        }

        var peOffset = BitConverter.ToInt32(fileBytes, 0x3c);

        if (peOffset < 0)
        {
            return false;
        }

        // This is the Characteristics field of the COFF header: 4 bytes of PE signature plus 18
        // bytes into the file header. For example, peOffset 0x80 reads the two bytes at 0x96. Bit
        // 0x2000 marks a DLL.
        var characteristicsOffset = peOffset + 4 + 18;

        if ((characteristicsOffset + 2) > fileBytes.Length)
        {
            return false;
        }

        return (BitConverter.ToUInt16(fileBytes, characteristicsOffset) & 0x2000) != 0;
    }

    private bool IsDocx(byte[] fileBytes)
    {
        return IsZipWithDocument(fileBytes, "word/");
    }

    private bool IsXlsx(byte[] fileBytes)
    {
        return IsZipWithDocument(fileBytes, "xl/");
    }

    private bool IsPptx(byte[] fileBytes)
    {
        return IsZipWithDocument(fileBytes, "ppt/");
    }

    private bool IsFirstTextType(byte[] fileBytes)
    {
        return HasFirstTypeMarkers(fileBytes);
    }

    private bool IsSecondTextType(byte[] fileBytes)
    {
        return HasSecondTypeMarkers(fileBytes);
    }

    private bool IsThirdTextType(byte[] fileBytes)
    {
        return HasThirdTypeMarkers(fileBytes);
    }

    private bool IsDllFile(byte[] fileBytes)
    {
        if (IsPortableExecutable(fileBytes))
        {
            return IsDll(fileBytes);
        }

        return false;
    }

    /// <summary>
    /// An executable is any PE image without the DLL bit, so IsDllFile and IsExeFile never both
    /// return true for the same bytes.
    /// </summary>
    private bool IsExeFile(byte[] fileBytes)
    {
        if (IsPortableExecutable(fileBytes))
        {
            return !IsDll(fileBytes);
        }

        return false;
    }
}
