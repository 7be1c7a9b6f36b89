/*
 * Holds a byte array together with a size, three descriptive strings and an optional check
 * delegate, all set by the constructor and writable afterwards.
 */
using System;

public class DataBlock {
	private byte[] data;
	private int size;
	private string label;
	private string name;
	private string kind;
	private Func<byte[], bool> validator;
	public byte[] Data {
		get {
			return this.data;
		}
		set {
			data = value;
		}
	}
	public int Size {
		get {
			return this.size;
		}
		set {
			size = value;
		}
	}
	public string Label {
		get {
			return this.label;
		}
		set {
			label = value;
		}
	}
	public string Name {
		get {
			return this.name;
		}
		set {
			name = value;
		}
	}
	public string Kind {
		get {
			return this.kind;
		}
		set {
			kind = value;
		}
	}
	public Func<byte[], bool> Validator {
		get {
			return this.validator;
		}
		set {
			this.validator = value;
		}
	}
	/// <summary>
	/// Size is stored as given and is never compared with Data's length. Validator defaults to null
	/// and is only stored, so callers must test it for null before invoking it.
	/// </summary>
	public DataBlock(byte[] data, int size, string label, string name, string kind, Func<byte[], bool> validator = null)
	{
		Data = data;
		Label = label;
		Size = size;
		Name = name;
		Kind = kind;
		Validator = validator;
	}
}
