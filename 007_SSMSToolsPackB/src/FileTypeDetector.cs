/*
 * Identifies what a byte buffer holds by trying an ordered list of DataBlock entries, each giving
 * a byte signature at a fixed offset and an optional validator. It returns the label, name and
 * kind of the first entry whose signature and validator both pass. An empty buffer, or one that
 * matches nothing, yields one fixed default triple. The private predicates take the buffer and
 * test for UTF-16 text markers, for ZIP entries with a given path prefix, or for an
 * executable-style header reached through an offset stored in the data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

public partial class FileTypeDetector
{

	#region coll
	/// <summary>
	/// Order matters, because DetectCore returns on the first entry that passes.
	/// </summary>
	readonly List<DataBlock> blocks;
	#endregion


	#region constructors
	public FileTypeDetector ()
	{
		blocks = this.a ();
	}
	#endregion


	#region methods
	public CompositeName Detect (byte[] data)
	{
		// Only null is rejected here; an empty array falls through to the default result.
		if (data == null) {
			throw new ArgumentNullException (EmbeddedResourceLoader.GetDataValue (9342));
		}
		return this.DetectCore (data);
	}


	CompositeName DetectCore (byte[] data)
	{
		if (data == null || data.Length == 0) {
			return new CompositeName (EmbeddedResourceLoader.GetDataValue (9333), EmbeddedResourceLoader.GetDataValue (9308), EmbeddedResourceLoader.GetDataValue (9304));
		}
		foreach (DataBlock block in blocks) {
			if (!this.MatchesSignature (data, block)) {
				continue;
			}
			// A null validator lets the signature decide alone. A failing validator lets the loop
			// move on, so several entries can share one signature and be told apart by their
			// validators.
			if (block.Validator == null || block.Validator.Invoke (data)) {
				return new CompositeName (block.Label, block.Name, block.Kind);
			}
		}
		return new CompositeName (EmbeddedResourceLoader.GetDataValue (9333), EmbeddedResourceLoader.GetDataValue (9308), EmbeddedResourceLoader.GetDataValue (9304));
	}


	/// <summary>
	/// block.Size is the offset where block.Data must appear. For Size 2 and a 3-byte Data, the
	/// buffer needs at least 5 bytes, and bytes 2, 3 and 4 are compared.
	/// </summary>
	bool MatchesSignature (byte[] data, DataBlock block)
	{
		if (data.Length < block.Size + block.Data.Length) {
			return false;
		}
		for (int index = 0; index < block.Data.Length; index++) {
			if (data [block.Size + index] != block.Data [index]) {
				return false;
			}
		}
		return true;
	}


	/// <summary>
	/// Any exception while opening or reading the archive, such as for data that is not a ZIP file,
	/// yields false. The prefix test ignores case.
	/// </summary>
	bool ContainsZipEntry (byte[] data, string prefix)
	{
		try {
			using (MemoryStream stream = new MemoryStream (data)) {
				using (ZipArchive archive = new ZipArchive (stream, ZipArchiveMode.Read)) {
					foreach (ZipArchiveEntry entry in archive.Entries) {
						if (entry.FullName.StartsWith (prefix, StringComparison.OrdinalIgnoreCase)) {
							return true;
						}
					}
				}
			}
		} catch {
		}
		return false;
	}


	/// <summary>
	/// Any one of the three markers is enough, and checking stops at the first hit.
	/// </summary>
	bool HasPrimaryMarkers (byte[] data)
	{
		if (this.ContainsUnicodeText (data, EmbeddedResourceLoader.GetDataValue (9641))) {
			return true;
		}
		if (this.ContainsUnicodeText (data, EmbeddedResourceLoader.GetDataValue (9660))) {
			return true;
		}
		return this.ContainsUnicodeText (data, EmbeddedResourceLoader.GetDataValue (9653));
	}


	bool HasSecondaryMarkers (byte[] data)
	{
		if (!this.ContainsUnicodeText (data, EmbeddedResourceLoader.GetDataValue (9650))) {
			return this.ContainsUnicodeText (data, EmbeddedResourceLoader.GetDataValue (9605));
		}
		return true;
	}


	bool HasTertiaryMarkers (byte[] data)
	{
		if (!this.ContainsUnicodeText (data, EmbeddedResourceLoader.GetDataValue (9600))) {
			return this.ContainsUnicodeText (data, EmbeddedResourceLoader.GetDataValue (9708));
		}
		return true;
	}


	/// <summary>
	/// Encoding.Unicode is UTF-16 little-endian, so "AB" is searched as 41 00 42 00. The same text
	/// stored as single-byte characters does not match.
	/// </summary>
	bool ContainsUnicodeText (byte[] data, string text)
	{
		byte[] pattern = Encoding.Unicode.GetBytes (text);
		return this.IndexOf (data, pattern) >= 0;
	}


	/// <summary>
	/// Tries each start position in turn; for a 10-byte buffer and a 4-byte pattern, starts 0 to 6
	/// are tried. An empty pattern returns -1, so it never counts as found.
	/// </summary>
	int IndexOf (byte[] data, byte[] pattern)
	{
		if (pattern.Length == 0 || data.Length < pattern.Length) {
			return -1;
		}
		for (int start = 0; start <= data.Length - pattern.Length; start++) {
			bool found = true;
			for (int offset = 0; offset < pattern.Length; offset++) {
				if (data [start + offset] != pattern [offset]) {
					found = false;
					break;
				}
			}
			if (found) {
				return start;
			}
		}
		return -1;
	}


	/// <summary>
	/// After a minimum-length check, reads a 32-bit offset from a fixed position in machine byte
	/// order. It then requires two specific bytes followed by two zero bytes at that offset. The
	/// Length - 6 bound keeps offset through offset+3 inside the buffer.
	/// </summary>
	bool IsPeImage (byte[] data)
	{
		if (data.Length < IntConstants.fi (61)) {
			return false;
		}
		int headerOffset = BitConverter.ToInt32 (data, IntConstants.fi (170));
		if (headerOffset < 0) {
			return false;
		}
		if (headerOffset > data.Length - 6) {
			return false;
		}
		if (data [headerOffset] != IntConstants.fi (97) || data [headerOffset + 1] != IntConstants.fi (172)) {
			return false;
		}
		if (data [headerOffset + 2] != 0) {
			return false;
		}
		return data [headerOffset + 3] == 0;
	}


	bool HasImageFlag (byte[] data)
	{
		if (data.Length < IntConstants.fi (61)) {
			return false;
		}
		int headerOffset = BitConverter.ToInt32 (data, IntConstants.fi (170));
		if (headerOffset < 0) {
			return false;
		}
		// The flags field lies a fixed distance past the four bytes at headerOffset. Any set bit
		// under the mask yields true.
		int flagsOffset = headerOffset + 4 + IntConstants.fi (173);
		if (flagsOffset + 2 > data.Length) {
			return false;
		}
		return (BitConverter.ToUInt16 (data, flagsOffset) & IntConstants.fi (174)) != 0;
	}


	bool HasFirstZipEntry (byte[] data)
	{
		return this.ContainsZipEntry (data, EmbeddedResourceLoader.GetDataValue (9727));
	}


	bool HasSecondZipEntry (byte[] data)
	{
		return this.ContainsZipEntry (data, EmbeddedResourceLoader.GetDataValue (9717));
	}


	bool HasThirdZipEntry (byte[] data)
	{
		return this.ContainsZipEntry (data, EmbeddedResourceLoader.GetDataValue (9713));
	}


	bool IsPrimaryTextFormat (byte[] data)
	{
		return this.HasPrimaryMarkers (data);
	}


	bool IsSecondaryTextFormat (byte[] data)
	{
		return this.HasSecondaryMarkers (data);
	}


	bool IsTertiaryTextFormat (byte[] data)
	{
		return this.HasTertiaryMarkers (data);
	}


	/// <summary>
	/// Together with IsUnflaggedPeImage, this splits header-valid images by the flag bit. Data that
	/// fails IsPeImage is false for both.
	/// </summary>
	bool IsFlaggedPeImage (byte[] data)
	{
		if (this.IsPeImage (data)) {
			return this.HasImageFlag (data);
		}
		return false;
	}


	bool IsUnflaggedPeImage (byte[] data)
	{
		if (this.IsPeImage (data)) {
			return !this.HasImageFlag (data);
		}
		return false;
	}
	#endregion


	#region nested types
	[Serializable]
	sealed class SignatureMatchers
	{
		public static Func<byte[], bool> MatchFunc;
		public static readonly SignatureMatchers Instance = new SignatureMatchers ();


		/// <summary>
		/// Compares four fixed positions against fixed byte values after checking a minimum length.
		/// </summary>
		internal bool MatchesArchiveHeader (byte[] data)
		{
			if (data.Length < IntConstants.fi (83)) {
				return false;
			}
			return data [IntConstants.fi (126)] == IntConstants.fi (69)
				&& data [IntConstants.fi (63)] == IntConstants.fi (172)
				&& data [IntConstants.fi (47)] == IntConstants.fi (140)
				&& data [IntConstants.fi (32)] == IntConstants.fi (97);
		}
	}
	#endregion
}
