/*
 * Keeps an in-memory cache of script objects per server and database and answers name lookups from
 * it. The cache is filled from gzip-compressed cache files or from a query against the server.
 * Loads start from QueueConnection, QueueDatabase or window-frame events. Enqueue applies the
 * configured filters, creates the empty database entry and hands a ConnectionRequest to a
 * ProgressForm worker, which comes back through RunWorker and LoadDatabase. The file reader and
 * the query both turn rows into ScriptRecord and ObjectRecord values, and AddScriptRecord and
 * AddObjectRecord build owner, object and child nodes from them in the database's prefix tree.
 * Every collection shares one static lock, and keys are lowercased so lookups ignore case.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.SqlClient;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;

public partial class ScriptCacheManager
{
    /// <summary>
    /// Starts with an empty cache, no filters and no cache folder. Cache files are therefore
    /// resolved relative to the working directory until SetScriptNames supplies a folder.
    /// Registering OnWindowFrame here means every window frame the shell reports can trigger a
    /// load.
    /// </summary>
    public ScriptCacheManager(PackageHost host)
    {
        this.host = host;
        this.servers = new ServerCollection();
        this.filters = new List<ScriptOptions>();
        this.scriptNames = new List<string>();
        this.cacheFolder = string.Empty;
        host.ShellEvents.AddWindowFrameHandler(new ShellEventHub.WindowFrameHandler(this.OnWindowFrame));
        return;

    }

    public ServerCollection Servers
    {
        get
        {
            return this.servers;
        }
    }

    /// <summary>
    /// Builds the cache file name used by both the file reader and the query writer. For example
    /// "Srv\Inst-Sales" becomes "srv-inst-sales.xml": the backslash is an invalid file name
    /// character, so the split-and-join turns it into a dash.
    /// </summary>
    public string ToSafeFileName(string name)
    {
        string lowerName = name.Replace(": ", "-").ToLower();
        // Each invalid character becomes a split point, so each one is replaced by a single dash.
        string safeName = string.Join("-", lowerName.Split(Path.GetInvalidFileNameChars()));
        return safeName + ".xml";
    }

    /// <summary>
    /// Sets which server-database pairs get their query results written to a cache file, and where
    /// those files go.
    /// </summary>
    public void SetScriptNames(System.Collections.IList names, string folder)
    {
        // Entries are lowercased to match the lowercased "server-database" key that QueryObjects
        // checks. Entries that are not strings are dropped by OfType.
        this.scriptNames = names.OfType<string>().Select(delegate(string scriptName)
        {
            return scriptName.ToLower();
        }).ToList<string>();
        this.cacheFolder = folder;
    }

    public void SetFilters(IList<ScriptOptions> filters)
    {
        this.filters = filters;
    }

    public void SetStopOnError(bool stopOnError)
    {
        this.stopOnError = stopOnError;
    }

    /// <summary>
    /// Disabling the cache makes GetScripts return nothing and makes OnWindowFrame ignore frames.
    /// Clearing drops every server, so each database must be loaded again.
    /// </summary>
    public void ConfigureCache(bool enabled, bool clear)
    {
        this.cacheEnabled = enabled;
        if (clear)
        {
            this.servers.Clear();
        }
    }

    /// <summary>
    /// Returns matches only for a database whose entry exists, and that entry exists as soon as a
    /// load is queued. A load still in progress can therefore return a partial set.
    /// </summary>
    public IEnumerable<ResourceNode> GetScripts(string serverName, string databaseName, string prefix, bool matchPrefix, params string[] objectNames)
    {
        if (this.cacheEnabled)
        {
            // IsDatabaseCached adds an empty server entry when the server is unknown, so even a
            // failed lookup leaves that entry behind.
            if (this.IsDatabaseCached(serverName, databaseName))
            {
                return this.servers.GetOrAddServer(serverName).GetOrAddDatabase(databaseName).GetObjects(prefix, matchPrefix, objectNames);
            }
        }
        return Enumerable.Empty<ResourceNode>();
    }

    /// <summary>
    /// Empty names make RegisterConnection and the request take the server and database from the
    /// connection info itself.
    /// </summary>
    public bool QueueConnection(Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo connectionInfo)
    {
        return this.QueueDatabase(connectionInfo, string.Empty, string.Empty);
    }

    /// <summary>
    /// Drops any cached copy of the database first, then queues a fresh load for it. Returns false
    /// for a null connection or when a filter excludes the target.
    /// </summary>
    public bool QueueDatabase(Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo connectionInfo, string serverName, string databaseName)
    {
        if (connectionInfo != null)
        {
            this.RegisterConnection(connectionInfo, serverName, databaseName);
            // With non-empty names, the request uses them instead of the connection info. The
            // active text view is captured at queue time.
            ConnectionRequest request = new ConnectionRequest{TextView = this.host.QueryWindows.ActiveTextView, ConnectionInfo = connectionInfo, IsNewConnection = true, ServerName = serverName, DatabaseName = databaseName};
            return this.Enqueue(request);
        }
        return false;
    }

    /// <summary>
    /// Explicit names win over the connection info only when they are not the empty string. If
    /// either name still resolves to null, nothing changes and the result is false.
    /// </summary>
    public bool RegisterConnection(Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo connectionInfo, string serverName, string databaseName)
    {
        string server;
        if (serverName != "")
        {
            server = serverName;
        }
        else
        {
            server = AppInfo.NormalizeServerName(connectionInfo.ServerNameNoDot);
        }
        string database;
        if (databaseName != "")
        {
            database = databaseName;
        }
        else
        {
            database = UIConnectionInfoUtil.GetDatabaseName(connectionInfo);
        }
        if (server == null || database == null)
        {
            return false;
        }
        // Removing the database first makes the queued load rebuild it from scratch.
        this.servers.GetOrAddServer(server).RemoveDatabase(database);
        return true;
    }

    /// <summary>
    /// Always reports success, because clearing an empty cache is not an error.
    /// </summary>
    public bool ClearCache()
    {
        this.servers.Clear();
        return true;
    }

    /// <summary>
    /// The name is lowercased inside ServerCollection, so the case of the argument does not matter.
    /// </summary>
    public bool RemoveServer(string serverName)
    {
        this.servers.Remove(serverName);
        return true;
    }

    /// <summary>
    /// Forgets each listed database so that the next request reloads it. An empty list changes
    /// nothing and returns false.
    /// </summary>
    public bool RegisterDatabases(string serverName, IList<string> databaseNames)
    {
        if (databaseNames.Count == 0)
        {
            return false;
        }
        // GetOrAddServer may create the server entry here, which is why the empty-server check
        // below follows.
        ServerNode server = this.servers.GetOrAddServer(serverName);
        foreach (string databaseName in databaseNames)
        {
            server.RemoveDatabase(databaseName);
        }
        // Removing the server once its last database is gone keeps servers without databases out
        // of the collection.
        if (server.DatabaseCount == 0)
        {
            this.servers.Remove(server.Name);
        }
        return true;
    }

    /// <summary>
    /// Queues a background load when a query window with a usable connection is reported and its
    /// database is not cached yet. Returns whether a load was started.
    /// </summary>
    private bool OnWindowFrame(Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame frame)
    {
        if (!this.cacheEnabled)
        {
            return false;
        }
        Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo connectionInfo = this.host.QueryWindows.GetConnectionInfo(frame);
        ConnectionRequest request;
        lock (syncRoot)
        {
            // Skips frames with no connection, a server type SqlConnectionHelper does not
            // recognise, no database, or a database that already has an entry. The entry is
            // created when a load is queued, so a second frame for the same database during a load
            // is also skipped.
            if (connectionInfo == null ||
                !SqlConnectionHelper.IsKnownGuid(connectionInfo.ServerType) ||
                string.IsNullOrEmpty(UIConnectionInfoUtil.GetDatabaseName(connectionInfo)) ||
                this.IsDatabaseCached(AppInfo.NormalizeServerName(connectionInfo.ServerNameNoDot), UIConnectionInfoUtil.GetDatabaseName(connectionInfo)))
            {
                return false;
            }
        }

        // ServerName stays empty, so the request reads its names from ConnectionInfo each time it
        // is asked.
        request = new ConnectionRequest{ConnectionInfo = connectionInfo, IsNewConnection = false};
        return this.Enqueue(request);
    }

    /// <summary>
    /// Checks the filters in order and returns false at the first one that excludes the target.
    /// Otherwise it creates the empty cache entry and starts the load on a ProgressForm worker,
    /// returning true.
    /// </summary>
    private bool Enqueue(ConnectionRequest request)
    {
        foreach (ScriptOptions filter in this.filters)
        {
            // An enabled filter is matched by regular expression: Name against the server and Path
            // against the database. An empty Path matches every database. For example, Name
            // "^prod" with an empty Path excludes every server whose name starts with "prod".
            if (filter.IsEnabled)
            {
                if (!Regex.IsMatch(request.GetServerName(), filter.Name))
                {
                    continue;
                }
                if (!Regex.IsMatch(request.GetDatabaseName(), filter.Path) && filter.Path != string.Empty)
                {
                    continue;
                }
                return false;
            }
            // A disabled filter still applies, as a case-insensitive exact match on the server
            // name. An empty Path again means all databases on that server.
            if (filter.Name.ToLower() != request.GetServerName().ToLower())
            {
                continue;
            }
            if (filter.Path.ToLower() == request.GetDatabaseName().ToLower() || filter.Path == string.Empty)
            {
                return false;
            }
        }
        // The entry is created before the worker starts, so IsDatabaseCached reports it as present
        // from this point on.
        this.servers.GetOrAddServer(request.GetServerName()).GetOrAddDatabase(request.GetDatabaseName());
        // The worker calls RunWorker and receives the request through SetWorkArgument. stopOnError
        // is passed on when the worker starts.
        ProgressForm progressForm = new ProgressForm(new ProgressForm.ItemFilter(this.RunWorker), "Scripting", true){MessageText = " for " + request.GetDisplayName()};
        progressForm.SetWorkArgument(request);
        progressForm.StartMarquee();
        progressForm.StartWorker(this.stopOnError);
        return true;
    }

    /// <summary>
    /// Worker callback. The request travels on the worker's Tag, and the result of LoadDatabase
    /// becomes the worker's result.
    /// </summary>
    private bool RunWorker(QueryWorker worker)
    {
        ConnectionRequest request = worker.Tag as ConnectionRequest;
        return this.LoadDatabase(request, worker);
    }

    /// <summary>
    /// Has a side effect: it creates an empty server entry when the server is unknown.
    /// </summary>
    private bool IsDatabaseCached(string serverName, string databaseName)
    {
        return this.servers.GetOrAddServer(serverName).HasDatabase(databaseName);
    }

    /// <summary>
    /// Gets or creates the server and database entries for the request, then fills the database
    /// through LoadObjects.
    /// </summary>
    private bool LoadDatabase(ConnectionRequest request, QueryWorker worker)
    {
        ServerNode server = this.servers.GetOrAddServer(request.GetServerName());
        DatabaseNode database = server.GetOrAddDatabase(request.GetDatabaseName());
        return this.LoadObjects(request, database, worker);
    }

    /// <summary>
    /// Rebuilds a database's nodes from its gzip cache file, one record per line. Returns false
    /// when the file is missing or the worker is cancelled. Cancellation, or a failure outside
    /// single-line parsing, leaves the database with an empty tree.
    /// </summary>
    private bool ReadCacheFile(DatabaseNode database, QueryWorker worker)
    {
        // An empty record with Id 0 that AddScriptRecord compares against the first line. The
        // first line still gets an object node because objectNodes is empty at that point.
        ScriptRecord previousRecord = new ScriptRecord();
        Dictionary<string, ResourceNode> ownerNodes = new Dictionary<string, ResourceNode>();
        Dictionary<int, ResourceNode> objectNodes = new Dictionary<int, ResourceNode>();
        // ToSafeFileName lowercases its input, so this name matches the file QueryObjects writes
        // for the same pair.
        string fileName = this.ToSafeFileName(database.server.Name + "-" + database.Name);
        string filePath = Path.Combine(this.cacheFolder, fileName);
        if (!File.Exists(filePath))
        {
            return false;
        }
        int itemCount = 0;
        int lineNumber = 1;
        try
        {
            using (FileStream fileStream = File.OpenRead(filePath))
            {
                using (GZipStream zipStream = new GZipStream(fileStream, CompressionMode.Decompress))
                {
                    using (StreamReader reader = new StreamReader(zipStream))
                    {
                        while (reader.Peek() >= 0)
                        {
                            if (worker.CancellationPending)
                            {
                                database.ClearObjects();
                                return false;
                            }

                            try
                            {
                                string line = reader.ReadLine();
                                // Object lines start with the "O" header followed by the
                                // delimiter. Every other line is parsed as a script record.
                                if (line.StartsWith(ObjectRecord.Header + SharedServices.Delimiter))
                                {
                                    ObjectRecord objectRecord = new ObjectRecord(line);
                                    itemCount += this.AddObjectRecord(objectRecord, database, ownerNodes);
                                }
                                else
                                {
                                    ScriptRecord scriptRecord = new ScriptRecord(line);
                                    itemCount += this.AddScriptRecord(scriptRecord, previousRecord, database, ownerNodes, objectNodes);
                                    // Only script lines update previousRecord, so object lines
                                    // between two script lines do not break the grouping by Id.
                                    previousRecord = scriptRecord;
                                }
                                // Reports progress every 100 successfully parsed lines. A line
                                // that throws does not advance lineNumber.
                                if (lineNumber % 100 == 0)
                                {
                                    worker.StatusText = "Reading " + itemCount.ToString();
                                    worker.ReportProgress(worker.Progress);
                                }
                                lineNumber++;
                            }
                            catch (Exception ex)
                            {
                                TraceLogger.LogException("Reading cache file failed", ex.Message, ex);
                            }
                        }
                    }
                }
            }
            // Set only when the whole file was read, so a cancelled read keeps its previous count.
            database.ItemCount = itemCount;
        }
        catch
        {
            // Errors outside single-line parsing, such as opening the file, empty the tree before
            // they are rethrown.
            database.ClearObjects();
            throw;
        }
        return true;
    }

    /// <summary>
    /// Fills a database from a query and, when the pair is listed in scriptNames, writes each
    /// record to a new cache file as it goes. The first result set holds script rows and the
    /// optional second set holds object rows. Cancellation returns false with an empty tree, and
    /// errors are logged and rethrown.
    /// </summary>
    private bool QueryObjects(ConnectionRequest request, DatabaseNode database, QueryWorker worker)
    {
        string sql = "sp_help @objname";
        string displayName = string.Empty;
        // Only requests with explicit names pass a non-empty parameter, for example "'srv' on 'db'
        // " with a trailing space. All other requests pass the empty string.
        if (request.UsesConnectionInfo())
        {
            displayName = request.GetDisplayName() + " ";
        }
        ScriptRecord previousRecord = new ScriptRecord();
        // Same "server-database" form that SetScriptNames lowercases, so Contains compares like
        // with like.
        string cacheName = (database.server.Name + "-" + database.Name).ToLower();
        int itemCount = 0;
        StreamWriter writer = null;
        bool completed = false;
        if (this.scriptNames.Contains(cacheName))
        {
            string fileName = this.ToSafeFileName(cacheName);
            // File.Create truncates any existing cache file. A cancelled or failed query deletes
            // the partial file in finally.
            writer = new StreamWriter(new GZipStream(File.Create(Path.Combine(this.cacheFolder, fileName)), CompressionMode.Compress));
        }
        Dictionary<string, ResourceNode> ownerNodes = new Dictionary<string, ResourceNode>();
        Dictionary<int, ResourceNode> objectNodes = new Dictionary<int, ResourceNode>();
        try
        {
            using (SqlConnection connection = SqlConnectionHelper.CreateDefaultConnection(request.ConnectionInfo))
            {
                using (SqlCommand command = SqlConnectionHelper.CreateCommand(sql, connection))
                {
                    command.Parameters.AddWithValue("@objname", displayName);
                    // The command is registered with the worker for the duration of the query and
                    // cleared in finally.
                    worker.SetCommand(command);
                    int rowNumber = 1;
                    connection.Open();
                    // The timeout is set before ExecuteReader, so it applies to this query: 30
                    // seconds.
                    command.CommandTimeout = 30;
                    using (SqlDataReader reader = command.ExecuteReader(CommandBehavior.Default))
                    {
                        if (worker.CancellationPending)
                        {
                            database.ClearObjects();
                            return false;
                        }
                        while (reader.Read())
                        {
                            if (worker.CancellationPending)
                            {
                                database.ClearObjects();
                                return false;
                            }
                            // Each row goes into the tree and, when a writer exists, into the
                            // file. ToString produces the layout that ReadCacheFile parses back.
                            ScriptRecord scriptRecord = new ScriptRecord(reader);
                            itemCount += this.AddScriptRecord(scriptRecord, previousRecord, database, ownerNodes, objectNodes);
                            if (writer != null)
                            {
                                writer.WriteLine(scriptRecord.ToString());
                            }
                            previousRecord = scriptRecord;
                            if (rowNumber % 100 == 0)
                            {
                                worker.StatusText = "Reading " + itemCount.ToString();
                                worker.ReportProgress(worker.Progress);
                            }
                            rowNumber++;
                        }

                        // Object rows are read only if the server returns a second result set.
                        // They do not update previousRecord.
                        if (reader.NextResult())
                        {
                            while (reader.Read())
                            {
                                if (worker.CancellationPending)
                                {
                                    database.ClearObjects();
                                    return false;
                                }
                                ObjectRecord objectRecord = new ObjectRecord(reader);
                                itemCount += this.AddObjectRecord(objectRecord, database, ownerNodes);
                                if (writer != null)
                                {
                                    writer.WriteLine(objectRecord.ToString());
                                }
                            }
                        }
                    }
                }
            }
            // completed is set only after both result sets were read. Cancellation returns before
            // this point, so finally removes the partial file.
            database.ItemCount = itemCount;
            completed = true;
        }
        catch (Exception ex)
        {
            database.ClearObjects();
            TraceLogger.LogException("Error code = 1", ex.Message, ex);
            throw;
        }
        finally
        {
            if (writer != null)
            {
                writer.Dispose();
                if (!completed)
                {
                    File.Delete(Path.Combine(this.cacheFolder, this.ToSafeFileName(cacheName)));
                }
            }
            // Runs on success, cancellation and error alike.
            worker.SetCommand(null);
        }
        return true;
    }

    /// <summary>
    /// Adds one script row to the tree and returns how many nodes it created (0 to 3). Rows are
    /// grouped by Id. When the Id differs from the previous row's, or has not been seen yet, the
    /// row gets an object node named by Schema, attached under an owner node for Name; the owner
    /// node is created once per Name. A non-empty Type also adds a child node under the object. For
    /// example, rows with Ids 5, 5, 7, all with a Type, add 3, 1 and 2 nodes.
    /// </summary>
    private int AddScriptRecord(ScriptRecord record, ScriptRecord previousRecord, DatabaseNode database, Dictionary<string, ResourceNode> ownerNodes, Dictionary<int, ResourceNode> objectNodes)
    {
        int addedCount = 0;
        int currentId = record.Id;
        int previousId = previousRecord.Id;
        if (currentId != previousId || !objectNodes.ContainsKey(currentId))
        {
            if (!ownerNodes.ContainsKey(record.Name))
            {
                // Owner nodes carry a one-byte marker in place of a real checksum.
                ResourceNode ownerNode = new ResourceNode(record.Name, new byte[1]{1});
                ownerNodes.Add(record.Name, ownerNode);
                database.AddObject(ownerNode.Name, ownerNode);
                ++addedCount;
            }
            ResourceNode objectNode = new ResourceNode(record.Schema, record.Checksum);
            // The indexer replaces an earlier node when an Id comes back after a different Id.
            // Later children then attach to the new node.
            objectNodes[record.Id] = objectNode;
            database.AddObject(objectNode.Name, objectNode);
            ownerNodes[record.Name].AddChild(objectNode);
            ++addedCount;
        }
        if (record.Type != string.Empty)
        {
            ResourceNode childNode = new ResourceNode(record.Type, record.Content, record.Size);
            // Relies on the branch above (or an earlier row) having put this Id into objectNodes.
            objectNodes[record.Id].AddChild(childNode);
            database.AddObject(childNode.Name, childNode);
            ++addedCount;
        }
        return addedCount;
    }

    /// <summary>
    /// Adds one object row as a named node under its owner and returns 1, or returns 0 when Type
    /// does not parse as a schema object name. The owner node it may create is not included in the
    /// returned count.
    /// </summary>
    private int AddObjectRecord(ObjectRecord record, DatabaseNode database, Dictionary<string, ResourceNode> ownerNodes)
    {
        // Type holds a possibly qualified object name in T-SQL syntax, so a parser is used to
        // split it into its parts.
        Microsoft.SqlServer.TransactSql.ScriptDom.TSqlParser parser = AppInfo.CreateParser(false);
        Microsoft.SqlServer.TransactSql.ScriptDom.SchemaObjectName objectName = null;
        using (StringReader reader = new StringReader(record.Type))
        {
            IList<Microsoft.SqlServer.TransactSql.ScriptDom.ParseError> errors;
            objectName = parser.ParseSchemaObjectName(reader, out errors);
            // Parse errors are not inspected. Only a null result skips the record.
            if (objectName == null)
            {
                return 0;
            }
        }
        
        ResourceNode ownerNode;
        if (!ownerNodes.ContainsKey(record.Name))
        {
            ownerNode = new ResourceNode(record.Name, new byte[1]{1});
            ownerNodes.Add(record.Name, ownerNode);
            database.AddObject(ownerNode.Name, ownerNode);
        }
        string title = record.Schema;
        byte[] checksum = record.Checksum;
        int kind = -1;
        // Missing server and database parts default to this cache entry's own names. For example,
        // "dbo.Orders" gets the cached server and database, with schema "dbo" and base name
        // "Orders".
        string serverName = (objectName.ServerIdentifier == null) ? database.server.Name : objectName.ServerIdentifier.Value;
        string databaseName = (objectName.DatabaseIdentifier == null) ? database.Name : objectName.DatabaseIdentifier.Value;
        string schemaName = (objectName.SchemaIdentifier == null) ? string.Empty : objectName.SchemaIdentifier.Value;
        string baseName = (objectName.BaseIdentifier == null) ? string.Empty : objectName.BaseIdentifier.Value;
        // The kind is always -1 for nodes built here.
        NamedResourceNode namedNode = new NamedResourceNode(title, checksum, kind, serverName, databaseName, schemaName, baseName);
        ownerNodes[record.Name].AddChild(namedNode);
        database.AddObject(namedNode.Name, namedNode);
        return 1;
    }

    /// <summary>
    /// Gives access to the shell events and the query windows.
    /// </summary>
    private readonly PackageHost host;
    private readonly ServerCollection servers;
    /// <summary>
    /// Static, so every manager instance and every nested collection locks on the same object.
    /// </summary>
    private static readonly object syncRoot = new object();
    private bool cacheEnabled;
    /// <summary>
    /// Checked in order by Enqueue. The first matching filter excludes the target.
    /// </summary>
    private IList<ScriptOptions> filters;
    /// <summary>
    /// Lowercased "server-database" names whose query results are also written to cache files.
    /// </summary>
    private IList<string> scriptNames;
    private string cacheFolder;
    private bool stopOnError;

    /// <summary>
    /// Server entries keyed by lowercased name, so "SRV" and "srv" share one entry.
    /// </summary>
    public class ServerCollection
    {
        public ServerCollection()
        {
            this.servers = new Dictionary<string, ServerNode>();
            return;

        }

        public int Count
        {
            get
            {
                return this.servers.Count;
            }
        }

        /// <summary>
        /// Lists only servers that currently hold at least one database entry.
        /// </summary>
        public IEnumerable<ServerNode> ServersWithDatabases
        {
            get
            {
                return (from server in this.servers.Values
                where server.Databases.Count() > 0
                select server).AsEnumerable();
            }
        }

        public ServerNode GetOrAddServer(string name)
        {
            // The loading worker looks its entry up while the UI thread adds and removes entries, so
            // every change and lookup takes the cache's lock.
            lock (syncRoot)
            {
                string key = name.ToLower();
                if (this.servers.ContainsKey(key))
                {
                    return this.servers[key];
                }
                // The key is lowercased, but the node keeps the name exactly as it was first
                // passed. Cache file names and object defaults use that stored Name.
                ServerNode server = new ServerNode(name){owner = this};
                this.servers[key] = server;
                return server;
            }
        }

        public void Remove(string name)
        {
            lock (syncRoot)
            {
                this.servers.Remove(name.ToLower());
            }
        }

        public void Clear()
        {
            lock (syncRoot)
            {
                this.servers.Clear();
            }
        }

        private readonly Dictionary<string, ServerNode> servers;
    }

    /// <summary>
    /// Databases of one server, keyed by lowercased name under the shared lock.
    /// </summary>
    public class ServerNode
    {
        /// <summary>
        /// Set by ServerCollection.GetOrAddServer to the collection that created this node.
        /// </summary>
        internal ServerCollection owner;
        public readonly string Name;
        internal ServerNode(string name)
        {
            this.databases = new Dictionary<string, DatabaseNode>();
            this.Name = name;
        }

        public int DatabaseCount
        {
            get
            {
                return this.databases.Count;
            }
        }

        public IEnumerable<DatabaseNode> Databases
        {
            get
            {
                return this.databases.Values.AsEnumerable();
            }
        }

        /// <summary>
        /// Compares case-insensitively, like every other lookup on this node.
        /// </summary>
        public bool HasDatabase(string name)
        {
            lock (syncRoot)
            {
                return this.databases.ContainsKey(name.ToLower());
            }
        }

        /// <summary>
        /// As with servers, the first spelling of the name is the one stored on the node.
        /// </summary>
        public DatabaseNode GetOrAddDatabase(string name)
        {
            lock (syncRoot)
            {
                string key = name.ToLower();
                if (this.databases.ContainsKey(key))
                {
                    return this.databases[key];
                }
                DatabaseNode database = new DatabaseNode(name){server = this};
                this.databases[key] = database;
                return database;
            }
        }

        /// <summary>
        /// Removing a name that is not present does nothing.
        /// </summary>
        public void RemoveDatabase(string name)
        {
            lock (syncRoot)
            {
                this.databases.Remove(name.ToLower());
            }
        }

        private readonly Dictionary<string, DatabaseNode> databases;
    }

    /// <summary>
    /// Holds one database's searchable nodes in a prefix tree keyed by lowercased node name, plus
    /// load status and count.
    /// </summary>
    public class DatabaseNode
    {
        public readonly string Name;
        /// <summary>
        /// Replaced as a whole by ClearObjects rather than emptied in place.
        /// </summary>
        private PrefixTree<ResourceNode> tree;
        internal ServerNode server;
        private bool isLoaded;
        private int itemCount;
        internal DatabaseNode(string name)
        {
            this.Name = name;
            this.tree = new PrefixTree<ResourceNode>();
            return;
        }

        public bool IsLoaded
        {
            get
            {
                return this.isLoaded;
            }
            set
            {
                this.isLoaded = value;
                return;

            }
        }

        public int ItemCount
        {
            get
            {
                return this.itemCount;
            }
            set
            {
                this.itemCount = value;
                return;

            }
        }

        /// <summary>
        /// Replaces the tree with an empty one without taking the lock. A reader that already
        /// copied its results under the lock keeps them.
        /// </summary>
        internal void ClearObjects()
        {
            this.tree = new PrefixTree<ResourceNode>();
        }

        /// <summary>
        /// Lowercases the name so that lookups through GetObjects ignore case.
        /// </summary>
        internal void AddObject(string name, ResourceNode node)
        {
            lock (syncRoot)
            {
                this.tree.Add(name.ToLower(), node);
            }
            return;
        }

        /// <summary>
        /// Finds nodes whose names start with (or, depending on matchPrefix, equal) the prefix.
        /// Each entry of objectNames then narrows the set to nodes whose parent has that name.
        /// Narrowing stops at the first name that would leave nothing, and the last non-empty set
        /// is returned.
        /// </summary>
        internal IEnumerable<ResourceNode> GetObjects(string prefix, bool matchPrefix, params string[] objectNames)
        {
            IEnumerable<ResourceNode> results;
            // The worker thread adds to the tree while a load runs, so it is read under the same lock.
            lock (syncRoot)
            {
                // ToList copies the matches while the lock is held, so the filtering below works
                // on a stable list.
                results = this.tree.FindWords(prefix.ToLower(), matchPrefix).ToList<ResourceNode>();
            }
            if (results.Any())
            {
                string[] names = objectNames;
                for (int index = 0; index < names.Length; index++)
                {
                    string objectName = names[index];
                    // For example, results A (parent "dbo") and B (parent "sales") with names
                    // "sales" then "x": "sales" keeps only B, "x" matches nothing, and B is
                    // returned.
                    IEnumerable<ResourceNode> filtered = results.Where(node => node.Parent != null && node.Parent.Name.ToLower() == objectName.ToLower());
                    if (!filtered.Any())
                    {
                        break;
                    }
                    results = filtered;
                }
                return results;
            }
            return results;
        }
    }

    /// <summary>
    /// One script row. In a cache file it is seven delimiter-separated fields, with Checksum and
    /// Content in Base64.
    /// </summary>
    private class ScriptRecord
    {
        public int Id;
        public string Name;
        public string Schema;
        public byte[] Checksum;
        public string Type;
        public byte[] Content;
        public int Size;
        public ScriptRecord()
        {
            return;
        }

        /// <summary>
        /// Reads the script result set columns of QueryObjects. Checksum and Content must be binary
        /// columns because of the casts.
        /// </summary>
        public ScriptRecord(DbDataReader reader)
        {
            this.Id = Convert.ToInt32(reader["ident"]);
            this.Name = reader["owner"].ToString();
            this.Schema = reader["name"].ToString();
            this.Checksum = (byte[]) reader["indid"];
            this.Type = reader["indname"].ToString();
            this.Content = (byte[]) reader["segment"];
            this.Size = Convert.ToInt32(reader["keys"]);
            return;

        }

        /// <summary>
        /// Parses the seven fields in the order ToString writes them. A short or malformed line
        /// throws, which ReadCacheFile logs and skips.
        /// </summary>
        public ScriptRecord(string line)
        {
            string[] parts = line.Split(new char[]{SharedServices.Delimiter});
            this.Id = Convert.ToInt32(parts[0]);
            this.Name = parts[1];
            this.Schema = parts[2];
            this.Checksum = Convert.FromBase64String(parts[3]);
            this.Type = parts[4];
            this.Content = Convert.FromBase64String(parts[5]);
            this.Size = Convert.ToInt32(parts[6]);
            return;

        }

        /// <summary>
        /// Writes Id, Name, Schema, Checksum, Type, Content and Size, separated by the shared
        /// delimiter.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.AppendFormat("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}{11}{12}", this.Id, SharedServices.Delimiter, this.Name, SharedServices.Delimiter, this.Schema, SharedServices.Delimiter, Convert.ToBase64String(this.Checksum), SharedServices.Delimiter, this.Type, SharedServices.Delimiter, Convert.ToBase64String(this.Content), SharedServices.Delimiter, this.Size);
            return builder.ToString();
        }
    }

    /// <summary>
    /// One object row. Its line form starts with the "O" header, so every field sits one position
    /// later than in a script line.
    /// </summary>
    private class ObjectRecord
    {
        /// <summary>
        /// ReadCacheFile checks for this header followed by the delimiter to tell object lines from
        /// script lines.
        /// </summary>
        public static string Header = "O";
        public int Id;
        public string Name;
        public string Schema;
        public byte[] Checksum;
        public string Type;
        public ObjectRecord()
        {
            return;
        }

        public ObjectRecord(DbDataReader reader)
        {
            this.Id = Convert.ToInt32(reader["tableid"]);
            this.Name = reader["name"].ToString();
            this.Schema = reader["owner"].ToString();
            this.Checksum = (byte[]) reader["columns"];
            this.Type = reader["expression"].ToString();
            return;

        }

        /// <summary>
        /// Field 0 is the header, so parsing starts at index 1.
        /// </summary>
        public ObjectRecord(string line)
        {
            string[] parts = line.Split(new char[]{SharedServices.Delimiter});
            this.Id = Convert.ToInt32(parts[1]);
            this.Name = parts[2];
            this.Schema = parts[3];
            this.Checksum = Convert.FromBase64String(parts[4]);
            this.Type = parts[5];
            return;

        }

        /// <summary>
        /// Writes the header, Id, Name, Schema, Base64 Checksum and Type, in the order the line
        /// constructor reads them.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.AppendFormat("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}", ObjectRecord.Header, SharedServices.Delimiter, this.Id, SharedServices.Delimiter, this.Name, SharedServices.Delimiter, this.Schema, SharedServices.Delimiter, Convert.ToBase64String(this.Checksum), SharedServices.Delimiter, this.Type);
            return builder.ToString();
        }
    }

    /// <summary>
    /// Uses the same line layout as ObjectRecord, but with the "S" header and with output only.
    /// </summary>
    private class SummaryRecord
    {
        public static string Header = "S";
        public int Id;
        public string Name;
        public string Schema;
        public byte[] Checksum;
        public string Type;
        public SummaryRecord()
        {
            return;
        }

        public override string ToString()
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.AppendFormat("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}", SummaryRecord.Header, SharedServices.Delimiter, this.Id, SharedServices.Delimiter, this.Name, SharedServices.Delimiter, this.Schema, SharedServices.Delimiter, Convert.ToBase64String(this.Checksum), SharedServices.Delimiter, this.Type);
            return builder.ToString();
        }
    }

    /// <summary>
    /// Describes one queued load: either explicit server and database names, or a connection whose
    /// names are read from it when needed.
    /// </summary>
    private class ConnectionRequest
    {
        internal Microsoft.VisualStudio.TextManager.Interop.IVsTextView TextView;
        internal Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo ConnectionInfo;
        internal bool IsNewConnection;
        internal string ServerName;
        internal string DatabaseName;
        /// <summary>
        /// True only when ServerName is non-empty. In that case GetServerName and GetDatabaseName
        /// return the stored names and ignore ConnectionInfo.
        /// </summary>
        internal bool UsesConnectionInfo()
        {
            return !string.IsNullOrEmpty(this.ServerName);
        }

        /// <summary>
        /// Without explicit names, the server name goes through the same normalization used by
        /// RegisterConnection and OnWindowFrame, so the cache keys agree.
        /// </summary>
        internal string GetServerName()
        {
            if (!this.UsesConnectionInfo())
            {
                return AppInfo.NormalizeServerName(this.ConnectionInfo.ServerNameNoDot);
            }
            return this.ServerName;
        }

        internal string GetDatabaseName()
        {
            if (!this.UsesConnectionInfo())
            {
                return UIConnectionInfoUtil.GetDatabaseName(this.ConnectionInfo);
            }
            return this.DatabaseName;
        }

        /// <summary>
        /// Used for the progress message and the query parameter; for example, server "srv" and
        /// database "db" give "'srv' on 'db'".
        /// </summary>
        internal string GetDisplayName()
        {
            return "'" + this.GetServerName() + "' on " + "'" + this.GetDatabaseName() + "'";
        }
    }
}
