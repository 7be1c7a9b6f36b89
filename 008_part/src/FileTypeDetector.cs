using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

/// <summary>
/// Detects binary file signatures and serialized data structures.
/// </summary>
public partial class FileTypeDetector
{
	/// <summary>
	/// List containing the available signature configurations.
	/// </summary>
	private readonly List<FileSignature> _Signatures;

	/// <summary>
	/// Initializes a new instance of the FileTypeDetector class.
	/// Loads all available signature configurations.
	/// </summary>
	public FileTypeDetector()
	{
		// The list is built once per detector, and its order decides which signature wins when
		// several could match.
		_Signatures = GetSignatures();
	}

	/// <summary>
	/// Identifies the file signature of the given buffer and returns structured metadata.
	/// </summary>
	/// <param name="rawBytes">The raw byte content to analyze</param>
	/// <returns>A PageMatch containing the detected content type and summary information</returns>
	/// <exception cref="ArgumentNullException">Thrown when buffer is null</exception>
	public PageMatch Detect(byte[] rawBytes)
	{
		if (rawBytes == null)
		{
			// Only null is rejected here; an empty buffer gets past this check and comes back as
			// the unknown result.
			throw new ArgumentNullException(nameof(rawBytes));
		}

		return this.DetectFileType(rawBytes);
	}
	/// <summary>
	/// Tries each signature in sequence until a match is found.
	/// </summary>
	/// <param name="rawBytes">The raw file bytes to analyze</param>
	/// <returns>Result with detected file type information</returns>
	private PageMatch DetectFileType(byte[] rawBytes)
	{
		if (rawBytes == null || rawBytes.Length == 0)
		{
			// Empty input gives the same unknown result as a buffer that matches nothing, so
			// callers cannot tell the two apart.
			return new PageMatch("Unknown", "Unrecognized format, no meta", string.Empty);
		}

		// Try each signature in sequence
		foreach (var signature in _Signatures)
		{
			if (this.MatchesSignature(rawBytes, signature))
			{
				// If there's a validation function, check if it passes
				if (signature.Matcher != null)
				{
					// A byte match whose matcher fails does not end the search; later signatures
					// with the same bytes still get a chance.
					if (signature.Matcher(rawBytes))
					{
						return new PageMatch(signature.Kind, signature.Label, signature.Group);
					}
				}
				else
				{
					return new PageMatch(signature.Kind, signature.Label, signature.Group);
				}
			}
		}

		// No signature matched - return unknown
		return new PageMatch("Unknown", "Unrecognized format, no meta", string.Empty);
	}
	/// <summary>
	/// Checks if the buffer content matches a specific signature configuration.
	/// Compares buffer bytes at the specified offset with the signature bytes.
	/// </summary>
	/// <param name="rawBytes">The buffer to check</param>
	/// <param name="signature">The signature configuration to match against</param>
	/// <returns>True if the buffer matches the signature, false otherwise</returns>
	private bool MatchesSignature(byte[] rawBytes, FileSignature signature)
	{
		// Guards the loop from reading past the end, e.g. a 4-byte signature at offset 8 needs at
		// least 12 bytes.
		if (rawBytes.Length < signature.Offset + signature.Signature.Length)
		{
			return false;
		}

		for (int i = 0; i < signature.Signature.Length; ++i)
		{
			if (rawBytes[signature.Offset + i] != signature.Signature[i])
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Determines if a ZIP-based file contains an entry whose path starts with the given prefix.
	/// </summary>
	/// <param name="rawBytes">File buffer to analyze</param>
	/// <param name="entryPrefix">The entry path prefix to look for</param>
	/// <returns>True if the archive holds a matching entry, false otherwise</returns>
	private bool ContainsZipEntry(byte[] rawBytes, string entryPrefix)
	{
		try
		{
			// Any exception from opening or reading the archive is swallowed, so a damaged or
			// non-zip buffer gives false rather than an error.
			using (MemoryStream ms = new MemoryStream(rawBytes))
			using (ZipArchive archive = new ZipArchive(ms, ZipArchiveMode.Read))
			{
				foreach (ZipArchiveEntry entry in archive.Entries)
				{
					// Compares case-insensitively and by prefix, so a folder prefix matches every
					// entry beneath that folder.
					if (entry.FullName.StartsWith(entryPrefix, StringComparison.OrdinalIgnoreCase))
					{
						return true;
					}
				}
			}
		}
		catch
		{
			// Not a valid ZIP or corrupted
		}

		return false;
	}

	/// <summary>
	/// Checks the buffer for the first group of text markers.
	/// </summary>
	/// <param name="rawBytes">The buffer to search in</param>
	/// <returns>True if any of the markers is found</returns>
	private bool HasFirstTextMarker(byte[] rawBytes)
	{
		return this.SignatureHas(rawBytes, StringVault.LookupString(14915))
			|| this.SignatureHas(rawBytes, StringVault.LookupString(14924))
			|| this.SignatureHas(rawBytes, StringVault.LookupString(14967));
	}

	/// <summary>
	/// Checks the buffer for the second group of text markers.
	/// </summary>
	/// <param name="rawBytes">The buffer to search in</param>
	/// <returns>True if any of the markers is found</returns>
	private bool HasSecondTextMarker(byte[] rawBytes)
	{
		return this.SignatureHas(rawBytes, StringVault.LookupString(14974))
			|| this.SignatureHas(rawBytes, StringVault.LookupString(14951));
	}

	/// <summary>
	/// Checks the buffer for the third group of text markers.
	/// </summary>
	/// <param name="rawBytes">The buffer to search in</param>
	/// <returns>True if any of the markers is found</returns>
	private bool HasThirdTextMarker(byte[] rawBytes)
	{
		return this.SignatureHas(rawBytes, StringVault.LookupString(14952))
			|| this.SignatureHas(rawBytes, StringVault.LookupString(15004));
	}

	/// <summary>
	/// Checks if a buffer contains a specific string sequence.
	/// Uses case-sensitive Unicode comparison for accurate string matching in binary data.
	/// </summary>
	/// <param name="rawBytes">The buffer to search in</param>
	/// <param name="searchString">The string to search for</param>
	/// <returns>True if the string is found anywhere in the buffer, false otherwise</returns>
	private bool SignatureHas(byte[] rawBytes, string searchString)
	{
		// Markers are encoded as UTF-16 little-endian, so text stored as single-byte characters in
		// the buffer will not match.
		byte[] searchBytes = System.Text.Encoding.Unicode.GetBytes(searchString);
		return IndexOf(rawBytes, searchBytes) >= 0;
	}

	/// <summary>
	/// Search array for exact sequence in TargetSequence.
	/// </summary>
	/// <param name="rawBytes"> The byte array to search in</param>
	/// <param name="targetSequence">Target sequence</param>
	/// <returns>Returns index otherwise -1 if the sequence is not found</returns>
	private int IndexOf(byte[] rawBytes, byte[] targetSequence)
	{
		// An empty sequence is never found
		if (targetSequence.Length == 0)
		{
			// Without this check an empty target would match at index 0 in every buffer.
			return -1;
		}

		// Check if array is shorter than TargetSequence
		if (rawBytes.Length < targetSequence.Length)
		{
			return -1;
		}

		// Search for the sequence
		for (int i = 0; i <= rawBytes.Length - targetSequence.Length; i++)
		{
			bool match = true;
			for (int j = 0; j < targetSequence.Length; j++)
			{
				if (rawBytes[i + j] != targetSequence[j])
				{
					match = false;
					break;
				}
			}

			if (match)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Checks for a backup header referenced by the offset stored in the buffer.
	/// </summary>
	/// <param name="rawBytes">The byte array to analyze</param>
	/// <returns>True if the backup header is detected</returns>
	private bool HasBackupHeader(byte[] rawBytes)
	{
		// The minimum length is checked before reading the stored offset so ToInt32 cannot read
		// past the end.
		if (rawBytes.Length < IntDecoder.Decode(61))
		{
			return false;
		}

		int headerOffset = BitConverter.ToInt32(rawBytes, IntDecoder.Decode(169));
		// The stored value is read as a signed integer, so a negative value is treated as no
		// header rather than used as an index.
		if (headerOffset < 0)
		{
			return false;
		}

		// Six bytes are required although only four are compared below.
		if (headerOffset > rawBytes.Length - 6)
		{
			return false;
		}

		return rawBytes[headerOffset] == IntDecoder.Decode(97)
			&& rawBytes[headerOffset + 1] == IntDecoder.Decode(171)
			&& rawBytes[headerOffset + 2] == 0
			&& rawBytes[headerOffset + 3] == 0;
	}

	/// <summary>
	/// Checks the flags of the backup header for a database backup.
	/// </summary>
	/// <param name="rawBytes">The byte array containing the backup data</param>
	/// <returns>True if the database backup flag is set</returns>
	private bool HasDatabaseBackupFlag(byte[] rawBytes)
	{
		if (rawBytes.Length < IntDecoder.Decode(61))
		{
			return false;
		}

		// The header offset is read again here instead of being passed in, so this check does not
		// depend on HasBackupHeader.
		int headerOffset = BitConverter.ToInt32(rawBytes, IntDecoder.Decode(169));
		if (headerOffset < 0)
		{
			return false;
		}

		// The flags field lies a fixed distance past the four header bytes; adding to a large
		// stored offset can overflow to a negative number.
		int flagsOffset = headerOffset + 4 + IntDecoder.Decode(172);
		if (flagsOffset + 2 > rawBytes.Length)
		{
			return false;
		}

		// Reads the two flag bytes little-endian and tests the masked bits; any set bit counts as
		// a database backup.
		return (BitConverter.ToUInt16(rawBytes, flagsOffset) & IntDecoder.Decode(173)) != 0;
	}

	/// <summary>
	/// Checks for the first kind of ZIP-based file.
	/// </summary>
	private bool MatchesFirstZipFormat(byte[] rawBytes)
	{
		return this.ContainsZipEntry(rawBytes, StringVault.LookupString(14989));
	}

	/// <summary>
	/// Checks for the second kind of ZIP-based file.
	/// </summary>
	private bool MatchesSecondZipFormat(byte[] rawBytes)
	{
		return this.ContainsZipEntry(rawBytes, StringVault.LookupString(15031));
	}

	/// <summary>
	/// Checks for the third kind of ZIP-based file.
	/// </summary>
	private bool MatchesThirdZipFormat(byte[] rawBytes)
	{
		return this.ContainsZipEntry(rawBytes, StringVault.LookupString(15035));
	}

	/// <summary>
	/// Checks for the first kind of text-marked file.
	/// </summary>
	private bool MatchesFirstTextFormat(byte[] rawBytes)
	{
		return this.HasFirstTextMarker(rawBytes);
	}

	/// <summary>
	/// Checks for the second kind of text-marked file.
	/// </summary>
	private bool MatchesSecondTextFormat(byte[] rawBytes)
	{
		return this.HasSecondTextMarker(rawBytes);
	}

	/// <summary>
	/// Checks for the third kind of text-marked file.
	/// </summary>
	private bool MatchesThirdTextFormat(byte[] rawBytes)
	{
		return this.HasThirdTextMarker(rawBytes);
	}

	/// <summary>
	/// Determines whether the buffer holds a database backup.
	/// </summary>
	private bool IsDatabaseBackup(byte[] rawBytes)
	{
		if (this.HasBackupHeader(rawBytes))
		{
			// The header check comes first, so the flags are read only when the header bytes are
			// present.
			return this.HasDatabaseBackupFlag(rawBytes);
		}
		return false;
	}

	/// <summary>
	/// Determines whether the buffer holds a transaction log backup.
	/// </summary>
	private bool IsLogBackup(byte[] rawBytes)
	{
		if (this.HasBackupHeader(rawBytes))
		{
			// A valid header with the flag clear is taken as a log backup, so the two checks never
			// both return true.
			return !this.HasDatabaseBackupFlag(rawBytes);
		}
		return false;
	}
}
