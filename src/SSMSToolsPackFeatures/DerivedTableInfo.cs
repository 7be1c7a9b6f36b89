using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Holds one derived table's alias and returned columns. The constructor sets every string to
/// empty, so no field starts as null, and the parameterless constructor marks the entry as a
/// wildcard until the columns are known.
/// </summary>
internal sealed class DerivedTableInfo
{
	public bool Matches(string schema, string name)
	{
		bool result;
		// Both the name and the suffix must match exactly, with ordinal case-sensitive comparison.
		if (this.bindingName != schema)
		{
			result = false;
		}
		else
		{
			result = (this.bindingSuffix == name) ? true : false;
		}
		return result;
	}

	public override string ToString()
	{
		return this.firstPart + " " + this.thirdPart + " " + this.fourthPart + "FROM" + this.quotedAlias + "WHERE " + string.Join(" and ", this.columns) + " = '" + this.lastPart;
	}

	public DerivedTableInfo Clone()
	{
		return new DerivedTableInfo
		{
			rawSql = this.rawSql,
			rawAlias = this.rawAlias,
			firstPart = this.firstPart,
			secondPart = this.secondPart,
			thirdPart = this.thirdPart,
			bindingName = this.bindingName,
			fourthPart = this.fourthPart,
			bindingSuffix = this.bindingSuffix,
			quotedAlias = this.quotedAlias,
			alias = this.alias,
			lastPart = this.lastPart,
			isWildcard = this.isWildcard,
			columns = this.columns.ToList<string>()
		};
	}

	public DerivedTableInfo()
	{
		this.rawSql = "";
		this.rawAlias = "";
		this.firstPart = "";
		this.secondPart = "";
		this.thirdPart = "";
		this.bindingName = "";
		this.fourthPart = "";
		this.bindingSuffix = "";
		this.quotedAlias = "";
		this.alias = "";
		this.lastPart = "";
		this.columns = new List<string>();
		this.isWildcard = true;
	}

	public string rawSql;

	public string rawAlias;

	public string firstPart;

	public string secondPart;

	public string thirdPart;

	public string bindingName;

	public string fourthPart;

	public string bindingSuffix;

	public string quotedAlias;

	public string alias;

	public string lastPart;

	public List<string> columns;

	public bool isWildcard;
}
