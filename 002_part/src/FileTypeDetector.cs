/*
 * Identifies the format of a byte array by testing an ordered list of signatures, each a byte
 * pattern at a fixed offset plus an optional validator that sees the whole buffer. The list is
 * built once in the constructor and walked in order on each call, and the first signature whose
 * bytes match and whose validator accepts supplies the result. The remaining private methods are
 * predicates over the whole buffer: opening it as a package and looking for a part name prefix,
 * searching for UTF-16 marker text, and following a header offset stored inside the data. Empty or
 * unmatched input gets one fixed fallback result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Text;

public partial class FileTypeDetector
{
    /// <summary>
    /// Order matters: the first accepted entry wins, so an entry listed earlier hides any later
    /// entry that matches the same bytes.
    /// </summary>
    private readonly List<BinaryPayload> signatures;

    public FileTypeDetector()
    {
        signatures = CreateSignatures();
    }

    /// <summary>
    /// Null input throws, but an empty array is allowed and gets the fallback result from
    /// DetectCore.
    /// </summary>
    public ConnectionDetails Detect(byte[] data)
    {
        if (data == null)
        {
            throw new ArgumentNullException(StringConstants.fd(17025));
        }
        return DetectCore(data);
    }

    private ConnectionDetails DetectCore(byte[] data)
    {
        // An empty buffer returns the same fallback as "no signature matched", without walking the
        // list.
        if (data == null || data.Length == 0)
        {
            return new ConnectionDetails(StringConstants.fd(17036), StringConstants.fd(17059), StringConstants.fd(17071));
        }

        foreach (BinaryPayload signature in signatures)
        {
            if (!MatchesSignature(data, signature))
            {
                continue;
            }
            // A byte match alone is not enough when a validator is set. If the validator rejects,
            // the loop goes on, so several entries can share the same magic bytes and be told
            // apart by their validators.
            if (signature.Validator == null || signature.Validator(data))
            {
                return new ConnectionDetails(signature.Title, signature.Description, signature.Label);
            }
        }

        return new ConnectionDetails(StringConstants.fd(17036), StringConstants.fd(17059), StringConstants.fd(17071));
    }

    private bool MatchesSignature(byte[] data, BinaryPayload signature)
    {
        // Checks that the pattern fits before indexing. For example, Offset 4 with a 3-byte
        // pattern needs at least 7 bytes, so a 6-byte buffer returns false instead of throwing.
        if (data.Length < signature.Offset + signature.Data.Length)
        {
            return false;
        }
        for (int index = 0; index < signature.Data.Length; index++)
        {
            if (data[signature.Offset + index] != signature.Data[index])
            {
                return false;
            }
        }
        return true;
    }

    private bool ContainsPackagePart(byte[] data, string partPrefix)
    {
        try
        {
            // The stream is read-only over the caller's array. Any failure to open or enumerate
            // the buffer as a package is swallowed below and reported as false.
            using (MemoryStream stream = new MemoryStream(data, false))
            using (Package package = Package.Open(stream, (FileMode)IntConstants.fh(4), FileAccess.Read))
            {
                foreach (PackagePart part in package.GetParts())
                {
                    string partName = part.Uri.OriginalString;
                    // Drops the first character when the name starts with that constant, so the
                    // prefix test below sees the name without it.
                    if (partName.StartsWith(StringConstants.fd(17072), (StringComparison)IntConstants.fh(8)))
                    {
                        partName = partName.Substring(1);
                    }
                    if (partName.StartsWith(partPrefix, (StringComparison)IntConstants.fh(9)))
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

    private bool ContainsFirstMarkerSet(byte[] data)
    {
        // Any one of the three markers is enough. The checks short-circuit, and each is a full
        // scan of the buffer.
        if (ContainsUnicodeText(data, StringConstants.fd(17086)) || ContainsUnicodeText(data, StringConstants.fd(17089)))
        {
            return true;
        }
        return ContainsUnicodeText(data, StringConstants.fd(17098));
    }

    private bool ContainsSecondMarkerSet(byte[] data)
    {
        if (ContainsUnicodeText(data, StringConstants.fd(17107)))
        {
            return true;
        }
        return ContainsUnicodeText(data, StringConstants.fd(17114));
    }

    private bool ContainsThirdMarkerSet(byte[] data)
    {
        if (ContainsUnicodeText(data, StringConstants.fd(17125)))
        {
            return true;
        }
        return ContainsUnicodeText(data, StringConstants.fd(17137));
    }

    /// <summary>
    /// Encoding.Unicode is UTF-16 little-endian, so "AB" becomes 41 00 42 00, and only text stored
    /// in that encoding is found.
    /// </summary>
    private bool ContainsUnicodeText(byte[] data, string text)
    {
        byte[] pattern = Encoding.Unicode.GetBytes(text);
        return IndexOf(data, pattern) >= 0;
    }

    /// <summary>
    /// Returns the first start index of pattern in data. An empty pattern returns -1 rather than 0.
    /// </summary>
    private int IndexOf(byte[] data, byte[] pattern)
    {
        if (pattern.Length == 0 || data.Length < pattern.Length)
        {
            return -1;
        }
        // With 5 data bytes and a 2-byte pattern, the starts tried are 0 through 3.
        for (int start = 0; start <= data.Length - pattern.Length; start++)
        {
            bool found = true;
            for (int index = 0; index < pattern.Length; index++)
            {
                if (data[start + index] != pattern[index])
                {
                    found = false;
                    break;
                }
            }
            if (found)
            {
                return start;
            }
        }
        return -1;
    }

    /// <summary>
    /// Reads a 32-bit header offset from a fixed position. It then requires two bytes there to
    /// equal set values and two later bytes to be zero.
    /// </summary>
    private bool IsPortableExecutable(byte[] data)
    {
        if (data.Length < IntConstants.fh(27))
        {
            return false;
        }
        int headerOffset = BitConverter.ToInt32(data, IntConstants.fh(28));
        // A stored value with its high bit set reads as negative and would index before the array.
        if (headerOffset < 0)
        {
            return false;
        }
        // Rejects offsets that leave fewer than a set count of bytes after them.
        if (headerOffset > data.Length - IntConstants.fh(10))
        {
            return false;
        }
        if (data[headerOffset] != IntConstants.fh(29) || data[headerOffset + 1] != IntConstants.fh(30))
        {
            return false;
        }
        if (data[headerOffset + IntConstants.fh(5)] != 0)
        {
            return false;
        }
        return data[headerOffset + IntConstants.fh(4)] == 0;
    }

    private bool HasCharacteristicFlag(byte[] data)
    {
        if (data.Length < IntConstants.fh(27))
        {
            return false;
        }
        int headerOffset = BitConverter.ToInt32(data, IntConstants.fh(28));
        if (headerOffset < 0)
        {
            return false;
        }
        // The 16-bit flags field sits a fixed distance past the header offset.
        int flagsOffset = headerOffset + IntConstants.fh(8) + IntConstants.fh(31);
        // Ensures both bytes of the 16-bit read lie inside the buffer.
        if (flagsOffset + IntConstants.fh(5) > data.Length)
        {
            return false;
        }
        return (BitConverter.ToUInt16(data, flagsOffset) & IntConstants.fh(32)) != 0;
    }

    private bool HasFirstPackagePart(byte[] data)
    {
        return ContainsPackagePart(data, StringConstants.fd(19712));
    }

    private bool HasSecondPackagePart(byte[] data)
    {
        return ContainsPackagePart(data, StringConstants.fd(19722));
    }

    private bool HasThirdPackagePart(byte[] data)
    {
        return ContainsPackagePart(data, StringConstants.fd(19734));
    }

    private bool MatchesFirstMarkerSet(byte[] data)
    {
        return ContainsFirstMarkerSet(data);
    }

    private bool MatchesSecondMarkerSet(byte[] data)
    {
        return ContainsSecondMarkerSet(data);
    }

    private bool MatchesThirdMarkerSet(byte[] data)
    {
        return ContainsThirdMarkerSet(data);
    }

    /// <summary>
    /// This and IsPortableExecutableWithoutFlag split header-valid buffers by the flag bit. A
    /// buffer that fails IsPortableExecutable fails both.
    /// </summary>
    private bool IsPortableExecutableWithFlag(byte[] data)
    {
        if (IsPortableExecutable(data))
        {
            return HasCharacteristicFlag(data);
        }
        return false;
    }

    private bool IsPortableExecutableWithoutFlag(byte[] data)
    {
        if (IsPortableExecutable(data))
        {
            return !HasCharacteristicFlag(data);
        }
        return false;
    }

    [Serializable]
    private sealed class SignatureProbe
    {
        /// <summary>
        /// A static delegate field, shared by all instances.
        /// </summary>
        public static Func<byte[], bool> Matcher;
        public static readonly SignatureProbe Instance = new SignatureProbe();

        public SignatureProbe()
        {
        }

        /// <summary>
        /// Checks single bytes at four fixed positions after a minimum-length test, and returns
        /// false at the first byte that differs.
        /// </summary>
        internal bool Matches(byte[] data)
        {
            if (data.Length < IntConstants.fh(33))
            {
                return false;
            }
            if (data[IntConstants.fh(21)] != IntConstants.fh(34))
            {
                return false;
            }
            if (data[IntConstants.fh(11)] != IntConstants.fh(24))
            {
                return false;
            }
            if (data[IntConstants.fh(35)] != IntConstants.fh(30))
            {
                return false;
            }
            return data[IntConstants.fh(20)] == IntConstants.fh(29);
        }
    }
}
