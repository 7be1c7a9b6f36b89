/// <summary>
/// Resource node that also carries a server, database, schema and object name; all are set once in
/// the constructor.
/// </summary>
public class ExtendedResourceNode : ResourceNode
{
    /// <summary>
    /// Name, data and index go to ResourceNode. The four location values are stored as given, with
    /// no checks, so null is kept as null.
    /// </summary>
    public ExtendedResourceNode(string name, byte[] data, int index, string serverName, string databaseName, string schemaName, string objectName)
        : base(name, data, index)
    {
        this.ServerName = serverName;
        this.DatabaseName = databaseName;
        this.SchemaName = schemaName;
        this.ObjectName = objectName;
    }

    private string serverName;

    /// <summary>
    /// Every setter is private and is called only from the constructor, so the location can't
    /// change after a node is built.
    /// </summary>
    public string ServerName
    {
        get { return serverName; }
        private set { serverName = value; }
    }

    private string databaseName;

    public string DatabaseName
    {
        get { return databaseName; }
        private set { databaseName = value; }
    }

    /// <summary>
    /// The backing fields for this and ObjectName are declared at the end of the class.
    /// </summary>
    public string SchemaName
    {
        get { return schemaName; }
        private set { schemaName = value; }
    }

    public string ObjectName
    {
        get { return objectName; }
        private set { objectName = value; }
    }

    private string schemaName;
    private string objectName;
}
