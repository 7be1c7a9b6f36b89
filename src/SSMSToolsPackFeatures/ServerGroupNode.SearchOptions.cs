using System.Collections.Generic;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;

internal sealed partial class ServerGroupNode
{
    /// <summary>The search's options.</summary>
    public SearchOptions Options;

    /// <summary>The server's connection string.</summary>
    public string ConnectionString;
}

/// <summary>
/// What the data search looks for (declared in no part; its members are named as part 013's copy
/// of the exporter reads them: SearchText, ReplaceText, ScriptReplace, DataTypes, UseFilters,
/// IncludeAll).
/// </summary>
internal sealed class SearchOptions
{
    /// <summary>The text searched for.</summary>
    public string SearchText;

    /// <summary>The text that the scripted replace statements put in its place.</summary>
    public string ReplaceText;

    /// <summary>Whether replace statements are scripted too.</summary>
    public bool ScriptReplace;

    /// <summary>The column type codes searched (SchemaExporter.GetTypeCode), as flags.</summary>
    public int DataTypes;

    /// <summary>Whether the loaded objects and columns are filtered.</summary>
    public bool UseFilters;

    /// <summary>Whether everything is loaded, views too.</summary>
    public bool IncludeAll;
}
