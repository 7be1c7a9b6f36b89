/*
 * Wraps a database name and a target between the same pair of resource strings. For one target it
 * builds text that puts an optional target block and an optional progress block before a caller's
 * script and fixed trailer lines after it. BuildScript consults the shared settings instance only
 * when asked to.
 */
using System;
using SSMSToolsPackFeatures.RunScriptOnMultipleTargets;

internal sealed class ScriptBuilder
{
    private string databaseName;
    private string scriptBody;
    private string connectionTag;

    /// <summary>
    /// scriptBody and connectionTag both come from target, scriptBody wrapped and connectionTag
    /// raw, while name only feeds databaseName.
    /// </summary>
    public ScriptBuilder(string name, string target){
        this.SetDatabaseName(ResourceStringLoader.GetString(46721) + name + ResourceStringLoader.GetString(46723));
        this.SetScriptBody(ResourceStringLoader.GetString(46721) + target + ResourceStringLoader.GetString(46723));
        this.SetConnectionTag(target);
    }

    public string GetDatabaseName()
    {
        return this.databaseName;
    }

    private void SetDatabaseName(string databaseName)
    {
        this.databaseName = databaseName;
    }

    public string GetScriptBody()
    {
        return this.scriptBody;
    }

    private void SetScriptBody(string scriptBody)
    {
        this.scriptBody = scriptBody;
    }

    public string GetConnectionTag()
    {
        return this.connectionTag;
    }

    private void SetConnectionTag(string connectionTag)
    {
        this.connectionTag = connectionTag;
    }

    public string BuildScript(string script, bool addProgress, bool checkUseDbSetting)
    {
        string useStatement = "";
        // When checkUseDbSetting is false the prefix is always added, and only when it is true
        // does the user's AddUseDbName setting decide.
        if (!checkUseDbSetting || RunScriptOnMultipleTargetsSettings.GetInstance().AddUseDbName)
        {
            useStatement = ResourceStringLoader.GetString(46733) + this.GetScriptBody() + Environment.NewLine
                + ResourceStringLoader.GetString(46728) + Environment.NewLine;
        }

        string progress = addProgress
            ? ResourceStringLoader.GetString(46741) + Environment.NewLine
                + ResourceStringLoader.GetString(45396) + this.GetScriptBody() + ResourceStringLoader.GetString(45439) + Environment.NewLine
            : "";

        // Resource string 46728 follows both the prefix and the script, and the result always ends
        // with two newlines, leaving a blank line after each block.
        return useStatement + progress + script + Environment.NewLine
            + ResourceStringLoader.GetString(46728) + Environment.NewLine
            + ResourceStringLoader.GetString(45333) + Environment.NewLine + Environment.NewLine;
    }

    public override string ToString() => this.GetScriptBody();
}
