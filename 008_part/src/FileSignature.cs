using System;

/// <summary>
/// Represents binary content signature configuration for content detection.
/// </summary>
public class FileSignature
{
	/// <summary>
	/// Backing field for Signature.
	/// </summary>
	private byte[] _Signature;
	/// <summary>
	/// Backing field for Offset.
	/// </summary>
	private int _Offset;
	/// <summary>
	/// Backing field for Kind.
	/// </summary>
	private string _Kind;
	/// <summary>
	/// Backing field for Label.
	/// </summary>
	private string _Label;
	/// <summary>
	/// Backing field for Group.
	/// </summary>
	private string _Group;
	/// <summary>
	/// Optional validation function to check if the signature is valid.
	/// </summary>
	private Func<byte[], bool> _Matcher;
	/// <summary>
	/// Gets or sets the byte signature to search for.
	/// </summary>
	public byte[] Signature { get => _Signature; set => _Signature = value; }
	/// <summary>
	/// Gets or sets the offset where the signature should be found.
	/// </summary>
	public int Offset { get => _Offset; set => _Offset = value; }
	/// <summary>
	/// Gets or sets the primary category.
	/// </summary>
	public string Kind { get => _Kind; set => _Kind = value; }
	/// <summary>
	/// Gets or sets the description.
	/// </summary>
	public string Label { get => _Label; set => _Label = value; }
	/// <summary>
	/// Gets or sets the details.
	/// </summary>
	public string Group { get => _Group; set => _Group = value; }
	/// <summary>
	/// Gets or sets the validation function
	/// </summary>
	public Func<byte[], bool> Matcher { get => _Matcher; set => _Matcher = value; }
	/// <summary>
	/// Initializes a new instance of the FileSignature class.
	/// Creates a signature configuration with optional validation function.
	/// </summary>
	/// <param name="signature">The byte signature to match.</param>
	/// <param name="offset">The offset where the signature should be found.</param>
	/// <param name="kind">The primary category.</param>
	/// <param name="label">The description.</param>
	/// <param name="group">The details.</param>
	/// <param name="matcher">Optional validation function to check if the signature is valid.</param>
	public FileSignature(byte[] signature, int offset, string kind, string label, string group, Func<byte[], bool> matcher = null)
	{
		// The array is kept by reference, so changing it afterwards changes what later matches
		// compare against.
		Signature = signature;
		// Offset is the index in the buffer where the first signature byte must appear, not a
		// distance from the end.
		Offset = offset;
		Kind = kind;
		Label = label;
		Group = group;
		// When a matcher is given it runs only after the bytes at Offset already match, and it
		// receives the whole buffer.
		Matcher = matcher;
	}

}
