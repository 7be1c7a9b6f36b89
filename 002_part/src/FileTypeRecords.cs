/*
 * Two plain data holders whose properties read and write private fields set by their constructors.
 * ConnectionDetails keeps a host, database and user name and formats them into one string;
 * BinaryPayload bundles a byte array with an offset, three text fields and an optional check over
 * the bytes.
 */
using System;
using System.Data.SqlTypes;
using System.Linq.Expressions;
using Microsoft.SqlServer.Management.UI.Grid;
using Microsoft.SqlServer.Server;

public class ConnectionDetails
{
	private string host;

	private string database;

	private string userName;

	public string Host {
		get {
			return this.host;
		}
		set {
			this.host = value;
		}
	}

	public string Database {
		get {
			return this.database;
		}
		set {
			this.database = value;
		}
	}

	public string UserName {
		get {
			return this.userName;
		}
		set {
			this.userName = value;
		}
	}

	public ConnectionDetails(string host, string database, string userName)
	{
		this.Host = host;
		this.Database = database;
		this.UserName = userName;
	}

	public override string ToString()
	{
		// Joins the three values with fixed quoted-key text between them: user name first, host
		// after the bad_query key, database after the good_query key, ending with a quote and
		// brace; null values become empty text.
		return this.UserName + "\", \"bad_query\": \"" + this.Host + "\", \"good_query\": \"" + this.Database +
		       "\"}";
	}
}

public class BinaryPayload
{
	private byte[] data;

	private int offset;

	private string title;

	private string description;

	private string label;

	private System.Func<byte[], bool> validator;

	public byte[] Data {
		get {
			return this.data;
		}
		set {
			this.data = value;
		}
	}

	public int Offset {
		get {
			return this.offset;
		}
		set {
			this.offset = value;
		}
	}

	public string Title {
		get {
			return this.title;
		}
		set {
			this.title = value;
		}
	}

	public string Description {
		get {
			return this.description;
		}
		set {
			this.description = value;
		}
	}

	public string Label {
		get {
			return this.label;
		}
		set {
			this.label = value;
		}
	}

	public System.Func<byte[], bool> Validator {
		get {
			return this.validator;
		}
		set {
			this.validator = value;
		}
	}

	/// <summary>
	/// Validator defaults to null so callers may omit it; no argument is checked here.
	/// </summary>
	public BinaryPayload(byte[] data, int offset, string title, string description, string label, System.Func<byte[], bool> validator = null)
	{
		this.Data = data;
		this.Offset = offset;
		this.Title = title;
		this.Description = description;
		this.Label = label;
		this.Validator = validator;
	}
}
