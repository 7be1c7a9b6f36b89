/*
 * Holds one target database's raw name plus bracket-quoted server and database names, and wraps a
 * script fragment into a batch for that database: an optional USE line, an optional row-less
 * SELECT, then the fragment closed by GO.
 */
using System;
using SSMSToolsPackFeatures.RunScriptOnMultipleTargets;

internal sealed class DatabaseItem
{
	public string GetQuotedServerName()
	{
		return this.quotedServerName;
	}

	private void SetQuotedServerName(string value)
	{
		this.quotedServerName = value;
	}

	public string GetQuotedDatabaseName()
	{
		return this.quotedDatabaseName;
	}

	private void SetQuotedDatabaseName(string value)
	{
		this.quotedDatabaseName = value;
	}

	public string GetDatabaseName()
	{
		return this.databaseName;
	}

	private void SetDatabaseName(string value)
	{
		this.databaseName = value;
	}

	public DatabaseItem(string serverName, string databaseName)
	{
		// Doubling each ']' before bracketing keeps the name one identifier, e.g. a]b becomes
		// [a]]b]; a null name gives [] because concatenation treats null as empty.
		this.SetQuotedServerName("[" + DatabaseItem.EscapeIdentifier(serverName) + "]");
		this.SetQuotedDatabaseName("[" + DatabaseItem.EscapeIdentifier(databaseName) + "]");
		this.SetDatabaseName(databaseName);
	}

	private static string EscapeIdentifier(string name)
	{
		return name == null ? null : name.Replace("]", "]]");
	}

	public string BuildScriptPart(string sScriptPart, bool JoinToPreviousResult, bool IncludeOnlyStatements)
	{
		string value = "";
		// USE is always added for full scripts; for statements-only output the AddUseDbName
		// setting decides.
		if (!IncludeOnlyStatements || RunScriptOnMultipleTargetsSettings.GetInstance().AddUseDbName)
		{
			value = "USE " + this.GetQuotedDatabaseName() + Environment.NewLine + "GO" + Environment.NewLine;
		}
		// The SELECT uses WHERE 1 = 2, so it returns no rows.
		return value + (JoinToPreviousResult ? ("SELECT *" + Environment.NewLine + "FROM " + this.GetQuotedDatabaseName() + Environment.NewLine + "WHERE 1 = 2;" + Environment.NewLine) : "") + sScriptPart + Environment.NewLine + "GO" + Environment.NewLine + Environment.NewLine;
	}

	public override string ToString()
	{
		return this.GetQuotedDatabaseName();
	}

	private string quotedServerName;

	private string quotedDatabaseName;

	private string databaseName;
}
