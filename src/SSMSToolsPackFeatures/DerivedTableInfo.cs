/*
 * Holds one table source as matching quoted and unquoted parts (server, database, schema, name,
 * alias), plus a variable name, a column list and a wildcard flag. An instance starts out empty
 * and wildcard, DerivedTableVisitor fills its public fields directly, and Clone gives a copy whose
 * columns can change on their own.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class DerivedTableInfo
{
	public bool Matches(string schema, string name)
	{
		bool result;
		// Both the schema and the name must match exactly, with ordinal case-sensitive comparison.
		if (this.schema != schema)
		{
			result = false;
		}
		else
		{
			result = (this.name == name) ? true : false;
		}
		return result;
	}

	public override string ToString()
	{
		return this.quotedDatabase + " " + this.quotedSchema + " " + this.quotedName + "FROM" + this.quotedAlias + "WHERE " + string.Join(" and ", this.columns) + " = '" + this.variableName;
	}

	public DerivedTableInfo Clone()
	{
		// Sharing the immutable strings is enough, but the column list is copied with ToList, so
		// adding to the clone's columns leaves the original's untouched.
		return new DerivedTableInfo
		{
			quotedServer = this.quotedServer,
			server = this.server,
			quotedDatabase = this.quotedDatabase,
			database = this.database,
			quotedSchema = this.quotedSchema,
			schema = this.schema,
			quotedName = this.quotedName,
			name = this.name,
			quotedAlias = this.quotedAlias,
			alias = this.alias,
			variableName = this.variableName,
			isWildcard = this.isWildcard,
			columns = this.columns.ToList<string>()
		};
	}

	public DerivedTableInfo()
	{
		this.quotedServer = "";
		this.server = "";
		this.quotedDatabase = "";
		this.database = "";
		this.quotedSchema = "";
		this.schema = "";
		this.quotedName = "";
		this.name = "";
		this.quotedAlias = "";
		this.alias = "";
		this.variableName = "";
		this.columns = new List<string>();
		// A new instance counts as a wildcard until a caller sets isWildcard false, as
		// DerivedTableVisitor does when it collects columns.
		this.isWildcard = true;
	}

	public string quotedServer;

	public string server;

	public string quotedDatabase;

	public string database;

	public string quotedSchema;

	public string schema;

	public string quotedName;

	public string name;

	public string quotedAlias;

	public string alias;

	public string variableName;

	public List<string> columns;

	public bool isWildcard;
}
