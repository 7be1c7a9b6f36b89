/*
 * Holds one target's server and database names, each wrapped between the same two table strings,
 * and builds that target's copy of a script. BuildScript puts an optional block naming the wrapped
 * database and an optional progress block before the given SQL, then adds fixed trailing strings.
 * The user name is kept as the raw database name.
 */
using System;
using SSMSToolsPackFeatures.RunScriptOnMultipleTargets;

internal sealed class ScriptBuilder
{
    private string serverName;
    private string databaseName;
    private string userName;

    public ScriptBuilder(string server, string database)
    {
        this.SetServerName(string.Concat(StringTable.fh(49046), server, StringTable.fh(49040)));
        this.SetDatabaseName(string.Concat(StringTable.fh(49046), database, StringTable.fh(49040)));
        // The user name takes the database argument unwrapped, unlike the two names set above.
        this.SetUserName(database);
    }

    public string GetServerName()
    {
        return this.serverName;
    }

    private void SetServerName(string value)
    {
        this.serverName = value;
    }

    public string GetDatabaseName()
    {
        return this.databaseName;
    }

    private void SetDatabaseName(string value)
    {
        this.databaseName = value;
    }

    public string GetUserName()
    {
        return this.userName;
    }

    private void SetUserName(string value)
    {
        this.userName = value;
    }

    public string BuildScript(string cmdSQL, bool addProgressTracking, bool newWindowPerDatabase)
    {
        string useStatement = "";
        // The database block is added whenever all targets share one window; with a window per
        // database it is added only if the user-scoped AddUseDbName setting is true.
        if (!newWindowPerDatabase || RunScriptOnMultipleTargetsSettings.GetDefault().AddUseDbName)
        {
            useStatement = string.Concat(StringTable.fh(49042), this.GetDatabaseName(), Environment.NewLine, StringTable.fh(49049), Environment.NewLine);
        }
        // When tracking is off this stays empty, so the SQL follows the database block directly.
        string progressInfo = addProgressTracking
            ? string.Concat(StringTable.fh(49050), Environment.NewLine, StringTable.fh(49093), this.GetDatabaseName(), StringTable.fh(47148), Environment.NewLine)
            : "";
        return string.Concat(new string[]
        {
            useStatement,
            progressInfo,
            cmdSQL,
            Environment.NewLine,
            StringTable.fh(49049),
            Environment.NewLine,
            StringTable.fh(47130),
            Environment.NewLine,
            Environment.NewLine
        });
    }

    public override string ToString()
    {
        return this.GetDatabaseName();
    }
}
