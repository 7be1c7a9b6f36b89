using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

public class FileTypeInfo
{
    public string Mime { get; set; }
    public string Extension { get; set; }
    public string Description { get; set; }

    public FileTypeInfo(string mime, string extension, string description)
    {
        Mime = mime;
        Extension = extension;
        Description = description;
    }

    public override string ToString()
    {
        return $"{Description}|{Mime}-{Extension}{PayloadLoader.LookupPayload(22518)}";
    }
}
public class Signature
{
    public byte[] Pattern { get; set; }
    public int Offset { get; set; }
    public string Mime { get; set; }
    public string Extension { get; set; }
    public string Description { get; set; }
    public Func<byte[], bool> Matcher { get; set; }

    public Signature(byte[] pattern, int offset, string mime, string extension, string description, Func<byte[], bool> matcher = null)
    {
        Pattern = pattern;
        Offset = offset;
        Mime = mime;
        Extension = extension;
        Description = description;
        Matcher = matcher;
    }
}
public partial class FileTypeDetector
{
    private readonly List<Signature> _patterns;

    public FileTypeDetector()
    {
        _patterns = InitializePatterns();
    }

    /// <summary>
    /// Rejects null outright; an empty buffer is passed on and gets the default result rather than
    /// an exception.
    /// </summary>
    public FileTypeInfo Detect(byte[] fileBuffer)
    {
        if (fileBuffer == null)
            throw new ArgumentNullException(nameof(fileBuffer));

        return DoGetEncoding(fileBuffer);
    }

    private FileTypeInfo DoGetEncoding(byte[] fileBuffer)
    {
        if (fileBuffer == null || fileBuffer.Length == 0)
        {
            return new FileTypeInfo("None", "0", "UTF-8");
        }

        // Patterns are tried in list order and the first full match wins, so a more specific
        // signature must come before a broader one that shares its leading bytes.
        foreach (var pattern in _patterns)
        {
            if (SearchPattern(fileBuffer, pattern))
            {
                // The Matcher runs only after the fixed bytes already match, so costly checks such
                // as opening a zip archive run only on plausible candidates.
                if (pattern.Matcher == null || pattern.Matcher(fileBuffer))
                {
                    return new FileTypeInfo(pattern.Mime, pattern.Extension, pattern.Description);
                }
            }
        }

        // Unrecognised content gets the same result as an empty buffer.
        return new FileTypeInfo("None", "0", "UTF-8");
    }

    private bool SearchPattern(byte[] fileBuffer, Signature pattern)
    {
        var length = fileBuffer.Length;
        var end = pattern.Offset + pattern.Pattern.Length;

        // A buffer shorter than Offset plus pattern length can never match; this check also keeps
        // MatchPattern from indexing past the end.
        if (length >= end)
        {
            if (MatchPattern(fileBuffer, pattern))
            {
                return true;
            }
        }

        return false;
    }

    private bool MatchPattern(byte[] fileBuffer, Signature pattern)
    {
        for (int i = 0; i < pattern.Pattern.Length; i++)
        {
            if (fileBuffer[pattern.Offset + i] != pattern.Pattern[i])
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Opens the whole buffer as a zip and reports whether any entry path starts with the prefix,
    /// ignoring case.
    /// </summary>
    private bool HasZipEntry(byte[] fileBuffer, string prefix)
    {
        try
        {
            using (var msi = new MemoryStream(fileBuffer))
            using (var archive = new ZipArchive(msi, ZipArchiveMode.Read))
            {
                foreach (var entry in archive.Entries)
                {
                    if (entry.FullName.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }
        }
        catch
        {
        }

        return false;
    }

    private bool IsUTF8(byte[] fileBuffer)
    {
        bool result = IsByteOrderMark3(fileBuffer, "\u00CD\u008B\u00E2");
        if (!result)
        {
            result = IsByteOrderMark3(fileBuffer, "\u00C3\u00AF\u00C2\u0095\u00C2\u009E");
        }
        if (!result)
        {
            result = IsByteOrderMark3(fileBuffer, "ï»¿");
        }

        return result;
    }

    private bool IsUTF16Little(byte[] fileBuffer)
    {
        return IsByteOrderMark3(fileBuffer, "\u00FF\u00FE") || IsByteOrderMark3(fileBuffer, PayloadLoader.LookupPayload(21299));
    }

    private bool IsUTF16BigEndian(byte[] fileBuffer)
    {
        return IsByteOrderMark3(fileBuffer, "\u00FE\u00FF") || IsByteOrderMark3(fileBuffer, PayloadLoader.LookupPayload(21292));
    }

    private bool IsByteOrderMark3(byte[] data, string sequence)
    {
        byte[] seq3 = Encoding.Unicode.GetBytes(sequence);
        return FindSequence(data, seq3) >= 0;
    }

    private int FindSequence(byte[] src, byte[] seq)
    {
        // An empty sequence never counts as found.
        if (seq.Length == 0)
        {
            return -1;
        }

        // The bound pos <= src.Length - seq.Length keeps the inner loop inside src; when seq is
        // longer than src the loop does not run and -1 is returned.
        for (int pos = 0; pos <= src.Length - seq.Length; pos++)
        {
            bool found = true;
            for (int i = 0; i < seq.Length; i++)
            {
                if (src[pos + i] != seq[i])
                {
                    found = false;
                    break;
                }
            }
            if (found)
            {
                return pos;
            }
        }
        return -1;
    }

    private bool IsSSMS18Unicode(byte[] fileBuffer)
    {
        if (fileBuffer.Length < 48)
        {
            return false;
        }

        // Reads a 32-bit offset stored at byte 156 and then checks four bytes at the position it
        // points to.
        int getValue = BitConverter.ToInt32(fileBuffer, 156);

        if (getValue < 0)
        {
            return false;
        }
        // The offset comes from the file itself, so it is range-checked before it is used as an
        // index.
        if (getValue > fileBuffer.Length - 6)
        {
            return false;
        }
        if (fileBuffer[getValue] != 0x54 || fileBuffer[getValue + 1] != 0x9E)
        {
            return false;
        }
        if (fileBuffer[getValue + 2] != 0x00)
        {
            return false;
        }

        return fileBuffer[getValue + 3] == 0x00;
    }

    private bool IsSSMS16Unicode(byte[] fileBuffer)
    {
        if (fileBuffer.Length < 48)
        {
            return false;
        }

        int offset = BitConverter.ToInt32(fileBuffer, 156);

        if (offset < 0)
        {
            return false;
        }
        // The flag word sits 163 bytes past the stored offset; a stored offset of 200 reads the
        // UInt16 at 363 and 364.
        int offset2 = offset + 4 + 159;
        if (offset2 + 2 > fileBuffer.Length)
        {
            return false;
        }
        // Only bit 0x20 of that word is tested.
        return (BitConverter.ToUInt16(fileBuffer, offset2) & 32) > 0;
    }

    private bool IsFirstZipPackage(byte[] data)
    {
        return HasZipEntry(data, PayloadLoader.LookupPayload(21341));
    }

    private bool IsSecondZipPackage(byte[] data)
    {
        return HasZipEntry(data, PayloadLoader.LookupPayload(21315));
    }

    private bool IsThirdZipPackage(byte[] data)
    {
        return HasZipEntry(data, PayloadLoader.LookupPayload(21319));
    }

    private bool IsUTF8Text(byte[] data)
    {
        return IsUTF8(data);
    }

    private bool IsUTF16LittleText(byte[] data)
    {
        return IsUTF16Little(data);
    }

    private bool IsUTF16BigEndianText(byte[] data)
    {
        return IsUTF16BigEndian(data);
    }

    /// <summary>
    /// Both package kinds share the marker checked by IsSSMS18Unicode and differ only in the 0x20
    /// flag, so for any buffer at most one of this method and IsSSMSXMLPack returns true.
    /// </summary>
    private bool IsSSMSPack(byte[] data)
    {
        return IsSSMS18Unicode(data) && IsSSMS16Unicode(data);
    }

    private bool IsSSMSXMLPack(byte[] data)
    {
        return IsSSMS18Unicode(data) && !IsSSMS16Unicode(data);
    }

    private static bool MatchesHeader(byte[] data)
    {
        if (data.Length < 70)
        {
            return false;
        }

        if (data[113] != 56)
        {
            return false;
        }

        return data[34] == 127 && data[50] == 0x9E && data[31] == 0x54;
    }
}
