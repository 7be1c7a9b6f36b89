using System.Data.SqlClient;

public partial class ExcelExportForm
{
    /// <summary>
    /// The export lists the database's tables to pick from (tables mode), or takes the one table it
    /// was opened on, with a SELECT of the user's own (<see cref="SettingsHolder.Source"/> is set first).
    /// </summary>
    public ExcelExportForm(bool tablesMode)
    {
        this.tablesMode = tablesMode;
        this.InitializeComponent();
        this.LoadItems();
    }
}

/// <summary>The Object Explorer's object that the table export is opened on.</summary>
internal static class SettingsHolder
{
    internal static ExportSource Source;
}

/// <summary>
/// A database's connection, and the schema and table names of the table node the export was opened
/// on (empty on a database node).
/// </summary>
internal sealed class ExportSource
{
    private readonly string connectionString;
    private readonly string schemaName;
    private readonly string tableName;

    public ExportSource(string connectionString, string schemaName, string tableName)
    {
        this.connectionString = connectionString;
        this.schemaName = schemaName;
        this.tableName = tableName;
    }

    public string GetSchemaName()
    {
        return this.schemaName;
    }

    public string GetTableName()
    {
        return this.tableName;
    }

    public SqlConnection CreateConnection()
    {
        return new SqlConnection(this.connectionString);
    }
}
