/*
 * Keeps an in-memory tree of database objects, keyed by server and then by database, and fills it
 * on a background worker either from a gzip cache file or by querying the server. Indexing starts
 * when a text view is activated for a connection whose database is not yet cached, or when Search
 * or SearchWithFilter forces a fresh pass. StartIndexing checks the filter list, registers the
 * database entry and hands a LookupRequest to a ProgressForm job. That job ends in IndexDatabase,
 * which calls RefreshDatabase. Row records are grouped into ResourceNode trees by AddScriptRecord
 * and AddObjectRecord. Every registry, server and database entry shares the static SyncRoot lock,
 * because the worker and the UI thread touch the same tree.
 */
using Microsoft.Data.SqlClient;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Microsoft.VisualStudio.TextManager.Interop;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>
/// Cache of database objects per server and database.
///
/// Structure is:
/// <Server>\<Database>\<Object>
/// </summary>
public partial class ObjectCache
{
    /// <summary>
    /// One lock for the whole tree. The nested entry classes use it too, so a lookup on the worker
    /// thread never sees a dictionary while another thread is changing it.
    /// </summary>
    private static readonly object SyncRoot = new object();

    /// <summary>
    /// Root of the server, database and object tree. It is never replaced, only cleared, so
    /// references held by callers through Servers stay valid.
    /// </summary>
    private ServerRegistry _struc;

    private DteConnector _connector;

    private bool _enabled;

    /// <summary>
    /// Server and database pairs that must not be indexed. StartIndexing refuses any request that
    /// matches an entry.
    /// </summary>
    private IList<TextOptions> _regexes;

    /// <summary>
    /// Lowercased server and database keys whose query results are also written to a gzip file
    /// under _storagePath. QueryDatabase builds its key the same way and looks it up here.
    /// </summary>
    private IList<string> _storedNamesLower;

    private string _storagePath;

    private bool _verbose;

    public ObjectCache(DteConnector connector)
    {
        _connector = connector;

        _storagePath = "";

        _storedNamesLower = new List<string>();

        _regexes = new List<TextOptions>();

        _struc = new ServerRegistry();

        // Each view activation reaches OnViewActivated, which may start indexing the database of
        // the current connection.
        connector.Selection.AddViewHandler(new SelectionWatcher.ViewHandler(OnViewActivated));
    }

    public ServerRegistry Servers
    {
        get => _struc;
    }

    /// <summary>
    /// Generate a safe file name for storing a database cache
    /// </summary>
    public string ToSafeFileName(string fileName)
    {
        // "<local>" is rewritten before the split, so its angle brackets are not treated as
        // invalid file name characters. Lowercasing makes different casings of the same name map
        // to one file.
        string filename2 = fileName.Replace("<local>", "()").ToLower();

        // Splitting on the invalid characters and joining the pieces puts the joining string in
        // place of each invalid character; the suffix is then appended.
        return string.Join(StringTable.fe(14921), filename2.Split(Path.GetInvalidFileNameChars())) + StringTable.fe(14923);
    }

    public void SetExcludedNames(IList tables, string rootPath)
    {
        // Names are lowercased once here, so the Contains check in QueryDatabase is
        // case-insensitive as long as its key is lowercased too.
        _storedNamesLower = tables.OfType<string>().Select(x => x.ToLower()).ToList();

        _storagePath = rootPath;
    }

    public void SetFilters(IList<TextOptions> regexes)
    {
        _regexes = regexes;
    }

    public void SetVerbose(bool verbose)
    {
        _verbose = verbose;
    }

    public void SetOptions(bool enabled, bool clearCache)
    {
        _enabled = enabled;

        // Clearing drops every server entry, so the next view activation indexes its database
        // again.
        if (clearCache)
        {
            _struc.Clear();
        }
    }

    /// <summary>
    /// Get matching objects from a cached database
    /// </summary>
    public IEnumerable<ResourceNode> FindObjects(string serverName, string dbName, string searchPattern, bool searchInDefs, params string[] searchWords)
    {
        // ContainsDatabase goes through GetOrAddServer, so looking up an unknown server leaves an
        // empty server entry behind. NonEmptyServers filters such entries out.
        if (!_enabled || !ContainsDatabase(serverName, dbName))
        {
            return Enumerable.Empty<ResourceNode>();
        }

        return _struc.GetOrAddServer(serverName).
               GetOrAddDatabase(dbName).
               FindObjects(searchPattern, searchInDefs, searchWords);
    }

    /// <summary>
    /// Index database on demand
    /// </summary>
    public bool Search(UIConnectionInfo connectionInfo)
    {
        // Passing null names makes both AddConnection and LookupRequest take the server and
        // database from the connection info.
        return SearchWithFilter(connectionInfo, null, null);
    }

    /// <summary>
    /// Index database on demand
    /// </summary>
    public bool SearchWithFilter(UIConnectionInfo connectionInfo, string serverName, string dbName)
    {
        if (connectionInfo == null)
        {
            return false;
        }

        // Removing the existing entry first means StartIndexing creates it again and indexes it,
        // even if the database was already cached.
        AddConnection(connectionInfo, serverName, dbName);

        // The explicit names travel in databaseName and schemaName. When they are set,
        // LookupRequest.ServerName and DatabaseName return them instead of reading the connection.
        var p = new LookupRequest
        {
            view = _connector.Buttons.k,
            connectionInfo = connectionInfo,
            useDefaultDatabase = true,
            databaseName = serverName,
            schemaName = dbName
        };

        return StartIndexing(p);
    }

    public bool AddConnection(UIConnectionInfo connectionInfo, string serverName, string dbName)
    {
        // Explicit names win. Otherwise the names come from the connection, and if either is null
        // nothing is removed.
        string serverName2 = string.IsNullOrEmpty(serverName) ? GarveBexUtil.ReplaceMachineName(connectionInfo.ServerNameNoDot) : serverName;

        string dbName2 = string.IsNullOrEmpty(dbName) ? UIConnectionInfoUtil.GetDatabaseName(connectionInfo) : dbName;

        if (null == serverName2 || null == dbName2)
        {
            return false;
        }

        // GetOrAddServer creates the server entry if it is missing, so a server that was never
        // cached ends up registered with no databases.
        _struc.GetOrAddServer(serverName2).RemoveDatabase(dbName2);

        return true;
    }

    /// <summary>
    /// Delete cache
    /// </summary>
    public bool ClearCache()
    {
        _struc.Clear();

        return true;
    }

    public bool RemoveServer(string serverName)
    {
        _struc.RemoveServer(serverName);

        return true;
    }

    public bool RemoveObjects(string serverName, IList<string> databases)
    {
        // An empty list changes nothing and reports false.
        if (databases.Count == 0)
        {
            return false;
        }

        ServerEntry server = _struc.GetOrAddServer(serverName);

        foreach (string database in databases)
        {
            server.RemoveDatabase(database);
        }

        // A server left with no databases is dropped. This includes one that GetOrAddServer just
        // created because it was not cached before.
        if (server.Count == 0)
        {
            _struc.RemoveServer(server.Name);
        }

        return true;
    }

    private bool OnViewActivated(IVsTextView view)
    {
        if (!_enabled)
        {
            return false;
        }

        UIConnectionInfo connectionInfo = _connector.Buttons.f;

        lock (SyncRoot)
        {
            // Indexing is skipped when there is no connection, the server type is not recognized,
            // no database is selected, or the database is already in the tree. The checks run
            // under the lock so that no other thread's change to the tree shows up halfway through
            // them.
            if (connectionInfo == null
                || !SqlHelper.IsKnownGuid(connectionInfo.ServerType)
                || string.IsNullOrEmpty(UIConnectionInfoUtil.GetDatabaseName(connectionInfo))
                || ContainsDatabase(GarveBexUtil.ReplaceMachineName(connectionInfo.ServerNameNoDot), UIConnectionInfoUtil.GetDatabaseName(connectionInfo)))
            {
                return false;
            }
        }

        var p = new LookupRequest
        {
            connectionInfo = connectionInfo,
            useDefaultDatabase = false
        };

        return StartIndexing(p);
    }

    private bool StartIndexing(LookupRequest p)
    {
        // When a filter's flag is set, title and description are regular expressions matched
        // against the server and database names. When it is clear, they are compared literally,
        // ignoring case. In both forms an empty description matches any database on that server.
        foreach (TextOptions rpx in _regexes)
        {
            if (rpx.enabled)
            {
                if (Regex.IsMatch(p.ServerName(), rpx.title)
                    && (Regex.IsMatch(p.DatabaseName(), rpx.description) || rpx.description == ""))
                {
                    return false;
                }
            }
            else if (rpx.title.ToLower() == p.ServerName().ToLower()
                     && (rpx.description.ToLower() == p.DatabaseName().ToLower() || rpx.description == ""))
            {
                return false;
            }
        }

        // The entry is registered before the job starts. A second activation for the same database
        // then finds it through ContainsDatabase and does not start another job.
        _struc.GetOrAddServer(p.ServerName()).GetOrAddDatabase(p.DatabaseName());

        // The form runs IndexInBackground on a worker, with the request attached as job data.
        // RunWork takes the verbose flag.
        var form = new ProgressForm(new ProgressForm.JobFilter(IndexInBackground), StringTable.fe(14918), true)
        {
            Detail = StringTable.fe(14958) + p.Describe()
        };
        form.SetJobData(p);
        form.StartMarquee();
        form.RunWork(_verbose);

        return true;
    }

    /// <summary>
    /// On background thread - index selected database
    /// </summary>
    private bool IndexInBackground(CancellableWorker e)
    {
        // The request comes back as the worker's Tag, because SetJobData stored it on the form.
        var p = e.Tag as LookupRequest;

        return IndexDatabase(p, e);
    }

    private bool ContainsDatabase(string serverName, string dbName)
    {
        // Lookups are case-insensitive, because ServerEntry lowercases its keys.
        return _struc.GetOrAddServer(serverName).Contains(dbName);
    }

    private bool IndexDatabase(LookupRequest p, CancellableWorker worker)
    {
        // GetOrAddDatabase returns the entry StartIndexing registered, unless it was removed in
        // the meantime, in which case a new one is made.
        DatabaseEntry database = _struc.GetOrAddServer(p.ServerName()).GetOrAddDatabase(p.DatabaseName());

        return RefreshDatabase(p, database, worker);
    }

    /// <summary>
    /// Load database cache from file
    /// </summary>
    private bool LoadFromFile(DatabaseEntry database, CancellableWorker worker)
    {
        // The file name is built from the entry's stored names, then passed through
        // ToSafeFileName, and the file is looked up under the storage path.
        string fileName = ToSafeFileName(database.server.Name + StringTable.fe(14964) + database.Name);
        string filePath = Path.Combine(_storagePath, fileName);

        if (!File.Exists(filePath))
        {
            return false;
        }

        int count = 0;
        var previous = new ScriptRecord();
        var byName = new Dictionary<string, ResourceNode>();
        var byId = new Dictionary<int, ResourceNode>();
        int line = 1;

        try
        {
            using (FileStream file = File.OpenRead(filePath))
            using (var gzip = new GZipStream(file, CompressionMode.Decompress))
            using (var reader = new StreamReader(gzip))
            {
                // Peek returns -1 at the end of the decompressed stream, which ends the loop.
                while (reader.Peek() >= 0)
                {
                    // A cancelled load empties the entry, so a partly read cache is never left
                    // behind for searches.
                    if (worker.CancellationPending)
                    {
                        database.ClearObjects();
                        return false;
                    }

                    try
                    {
                        string text = reader.ReadLine();

                        // Object lines start with the object label followed by the delimiter.
                        // Every other line is parsed as a script record.
                        if (text.StartsWith(string.Format(StringTable.fe(14961), ObjectRecord.Label, ServiceLocator.Delimiter)))
                        {
                            var objectRecord = new ObjectRecord(text);
                            count += AddObjectRecord(objectRecord, database, byName);
                        }
                        else
                        {
                            var scriptRecord = new ScriptRecord(text);
                            count += AddScriptRecord(scriptRecord, previous, database, byName, byId);
                            // Only script records update previous, so object lines between them do
                            // not break the grouping by ObjectId in AddScriptRecord.
                            previous = scriptRecord;
                        }

                        // Every n-th line refreshes the status text with the running node count.
                        // The current progress value is reported again so the new message is
                        // shown.
                        if (line % ConstantTable.fi(179) == 0)
                        {
                            worker.StatusMessage = StringTable.fe(14862) + count.ToString();
                            worker.ReportProgress(worker.CurrentProgress);
                        }

                        // The counter advances only after a line parses, so a line that fails is
                        // not counted.
                        line += 1;
                    }
                    catch (Exception ex)
                    {
                        // A bad line is logged and skipped, and loading goes on with the next
                        // line.
                        TraceLog.LogException(StringTable.fe(14894), ex.Message, ex);
                    }
                }
            }

            database.ObjectCount = count;
        }
        catch
        {
            // Failures outside a single line, such as opening or decompressing the file, empty the
            // entry and are rethrown to the worker.
            database.ClearObjects();
            throw;
        }

        return true;
    }

    /// <summary>
    /// Read database objects from the server and optionally store them to file
    /// </summary>
    private bool QueryDatabase(LookupRequest p, DatabaseEntry database, CancellableWorker worker)
    {
        string query = StringTable.fe(14885);
        string prefix = "";

        // Despite its name, IsDatabaseEmpty is true when explicit names were given. Only then is
        // the described request put in front of the query text.
        if (p.IsDatabaseEmpty())
        {
            prefix = p.Describe() + StringTable.fe(3329);
        }

        query = string.Format(query, prefix);

        // This key must match the lowercased entries set by SetExcludedNames, or no cache file is
        // written.
        string key = (database.server.Name + StringTable.fe(3331) + database.Name).ToLower();
        var previous = new ScriptRecord();
        int count = 0;

        StreamWriter writer = null;
        string cachePath = null;
        bool completed = false;

        // Only listed databases are written to disk, and the file is recreated on each query.
        if (_storedNamesLower.Contains(key))
        {
            string fileName = ToSafeFileName(key);
            cachePath = Path.Combine(_storagePath, fileName);
            writer = new StreamWriter(new GZipStream(File.Create(cachePath), CompressionMode.Compress));
        }

        var byName = new Dictionary<string, ResourceNode>();
        var byId = new Dictionary<int, ResourceNode>();

        try
        {
            using (SqlConnection connection = SqlHelper.CreateConnection(p.connectionInfo))
            using (SqlCommand cmd = SqlHelper.CreateCommand(query, connection))
            {
                // The command is attached to the worker for as long as the query runs and detached
                // in finally.
                worker.SetCommand(cmd);

                cmd.CommandTimeout = ConstantTable.fi(180);
                connection.Open();
                SqlDataReader reader = cmd.ExecuteReader((CommandBehavior)ConstantTable.fi(46));
                int row = 1;

                // Cancellation is checked once after the query returns and then before every row.
                if (worker.CancellationPending)
                {
                    database.ClearObjects();
                    return false;
                }

                // The first result set holds script rows. Each row is added to the tree and, when
                // a file is open, written in the same text form that LoadFromFile reads back.
                while (reader.Read())
                {
                    if (worker.CancellationPending)
                    {
                        database.ClearObjects();
                        return false;
                    }

                    var scriptRecord = new ScriptRecord(reader);
                    count += AddScriptRecord(scriptRecord, previous, database, byName, byId);

                    if (writer != null)
                    {
                        writer.WriteLine(scriptRecord.ToString());
                    }

                    previous = scriptRecord;

                    if (row % ConstantTable.fi(179) == 0)
                    {
                        worker.StatusMessage = StringTable.fe(3356) + count.ToString();
                        worker.ReportProgress(worker.CurrentProgress);
                    }

                    row += 1;
                }

                // A second result set, if present, holds object rows. They are written after all
                // script rows.
                if (reader.NextResult())
                {
                    while (reader.Read())
                    {
                        if (worker.CancellationPending)
                        {
                            database.ClearObjects();
                            return false;
                        }

                        var objectRecord = new ObjectRecord(reader);
                        count += AddObjectRecord(objectRecord, database, byName);

                        if (writer != null)
                        {
                            writer.WriteLine(objectRecord.ToString());
                        }
                    }
                }
            }

            database.ObjectCount = count;
            // completed is set only here, so a cancel return or an exception leaves it false.
            completed = true;
        }
        catch (Exception ex)
        {
            database.ClearObjects();
            TraceLog.LogException(StringTable.fe(3370), ex.Message, ex);
            throw;
        }
        finally
        {
            if (writer != null)
            {
                writer.Dispose();

                // An unfinished query deletes its partial file, so LoadFromFile never reads a
                // truncated cache.
                if (!completed)
                {
                    File.Delete(cachePath);
                }
            }

            worker.SetCommand(null);
        }

        return true;
    }

    /// <summary>
    /// Builds a three-level tree: a group node per name, one node per ObjectId under its group, and
    /// one child per non-empty Schema under that object node. It returns how many nodes it added,
    /// which the callers sum into ObjectCount.
    /// </summary>
    private int AddScriptRecord(ScriptRecord record, ScriptRecord previous, DatabaseEntry database,
                                Dictionary<string, ResourceNode> byName, Dictionary<int, ResourceNode> byId)
    {
        int added = 0;

        // Example: two rows with ObjectId 7, name "a" and schemas "x" and "y". The first row adds
        // group "a", the object node and child "x", so 3. The second row matches previous and is
        // already in byId, so it adds only child "y", so 1. The ContainsKey test covers a first
        // row with ObjectId 0, which would otherwise match the empty previous record.
        if (record.ObjectId != previous.ObjectId || !byId.ContainsKey(record.ObjectId))
        {
            if (!byName.ContainsKey(record.Name))
            {
                var group = new ResourceNode(record.Name, new byte[] { 1 });
                database.AddObject(group.Name, group);
                byName.Add(record.Name, group);
                added += 1;
            }

            var node = new ResourceNode(record.Kind, record.Content);
            byId[record.ObjectId] = node;
            byName[record.Name].Add(node);
            database.AddObject(node.Name, node);
            added += 1;
        }

        if (record.Schema != "")
        {
            var child = new ResourceNode(record.Schema, record.Checksum, record.Version);
            database.AddObject(child.Name, child);
            // The block above always leaves record.ObjectId in byId, so this lookup cannot fail.
            byId[record.ObjectId].Add(child);
            added += 1;
        }

        return added;
    }

    private int AddObjectRecord(ObjectRecord record, DatabaseEntry database, Dictionary<string, ResourceNode> byName)
    {
        // The Schema text is parsed as a possibly qualified object name. If nothing parses, the
        // record is skipped and counts as 0.
        TSqlParser parser = GarveBexUtil.CreateTSqlParser(false);
        IList<ParseError> errors = null;
        SchemaObjectName objectName = null;

        using (var reader = new StringReader(record.Schema))
        {
            objectName = parser.ParseSchemaObjectName(reader, out errors);

            if (objectName == null)
            {
                return 0;
            }
        }

        // Group nodes are shared with script records through byName, so objects and scripts with
        // the same name end up under one group.
        if (!byName.ContainsKey(record.Name))
        {
            var group = new ResourceNode(record.Name, new byte[] { 1 });
            byName.Add(record.Name, group);
            database.AddObject(group.Name, group);
        }

        // Parts missing from the parsed name fall back to the cached server and database names, or
        // to "" for the schema and base name.
        var node = new CategorizedResourceNode(record.Kind, record.Content, -1,
            objectName.ServerIdentifier == null ? database.server.Name : objectName.ServerIdentifier.Value,
            objectName.DatabaseIdentifier == null ? database.Name : objectName.DatabaseIdentifier.Value,
            objectName.SchemaIdentifier == null ? "" : objectName.SchemaIdentifier.Value,
            objectName.BaseIdentifier == null ? "" : objectName.BaseIdentifier.Value);

        byName[record.Name].Add(node);
        database.AddObject(node.Name, node);

        return 1;
    }

    /// <summary>
    /// Server entries are keyed by lowercased name. Every change and lookup of the dictionary is
    /// made under SyncRoot.
    /// </summary>
    public class ServerRegistry
    {
        private Dictionary<string, ServerEntry> servers = new Dictionary<string, ServerEntry>();

        public int Count
        {
            get => servers.Count;
        }

        public IEnumerable<ServerEntry> NonEmptyServers
        {
            // Skips the servers that lookups created without ever adding a database.
            get => servers.Values.Where(server => server.Databases.Count() > 0).AsEnumerable();
        }

        public ServerEntry GetOrAddServer(string name)
        {
            // The key is lowercased, but the new entry keeps the casing it was first created with.
            // That casing is later used for file names and the query key.
            string key = name.ToLower();

            // The indexing worker looks its entry up while the UI thread adds and removes entries,
            // so every change and lookup takes the cache's lock.
            lock (SyncRoot)
            {
                if (servers.ContainsKey(key))
                {
                    return servers[key];
                }

                var server = new ServerEntry(name);
                servers[key] = server;
                server.registry = this;

                return server;
            }
        }

        public void RemoveServer(string name)
        {
            lock (SyncRoot)
            {
                servers.Remove(name.ToLower());
            }
        }

        public void Clear()
        {
            lock (SyncRoot)
            {
                servers.Clear();
            }
        }
    }

    /// <summary>
    /// Holds one server's databases, keyed by lowercased name. It is created only through
    /// ServerRegistry.GetOrAddServer, which also sets the back reference.
    /// </summary>
    public class ServerEntry
    {
        internal ServerRegistry registry;

        public readonly string Name;

        private Dictionary<string, DatabaseEntry> databases = new Dictionary<string, DatabaseEntry>();

        internal ServerEntry(string name)
        {
            Name = name;
        }

        public int Count
        {
            get => databases.Count;
        }

        public IEnumerable<DatabaseEntry> Databases
        {
            get => databases.Values.AsEnumerable();
        }

        public bool Contains(string name)
        {
            lock (SyncRoot)
            {
                return databases.ContainsKey(name.ToLower());
            }
        }

        /// <summary>
        /// Repeated calls with any casing return the same entry. The first call also sets the
        /// entry's server back reference, which file and query key building rely on.
        /// </summary>
        public DatabaseEntry GetOrAddDatabase(string name)
        {
            string key = name.ToLower();

            lock (SyncRoot)
            {
                if (databases.ContainsKey(key))
                {
                    return databases[key];
                }

                var database = new DatabaseEntry(name);
                databases[key] = database;
                database.server = this;

                return database;
            }
        }

        public void RemoveDatabase(string name)
        {
            lock (SyncRoot)
            {
                databases.Remove(name.ToLower());
            }
        }
    }

    /// <summary>
    /// Cached objects of one database, kept in a multimap keyed by lowercased node name. Several
    /// nodes may share a key.
    /// </summary>
    public class DatabaseEntry
    {
        public readonly string Name;

        private MultiMap<ResourceNode> objects;

        internal ServerEntry server;

        private bool isLoaded;

        private int objectCount;

        internal DatabaseEntry(string name)
        {
            Name = name;
            objects = new MultiMap<ResourceNode>();
        }

        public bool IsLoaded
        {
            get => isLoaded;
            set => isLoaded = value;
        }

        public int ObjectCount
        {
            get => objectCount;
            set => objectCount = value;
        }

        internal void ClearObjects()
        {
            // Swapping in a new empty map drops every node at once. Any list already copied by
            // FindObjects stays as it was.
            objects = new MultiMap<ResourceNode>();
        }

        internal void AddObject(string key, ResourceNode node)
        {
            lock (SyncRoot)
            {
                // Keys are lowercased here, and FindObjects lowercases the search pattern, so
                // matching ignores case.
                objects.f(key.ToLower(), node);
            }
        }

        internal IEnumerable<ResourceNode> FindObjects(string searchPattern, bool searchInDefs, params string[] searchWords)
        {
            IEnumerable<ResourceNode> result;
            lock (SyncRoot)
            {
                // Results are copied into a list while the lock is held, so the filtering below
                // runs on a snapshot while indexing may go on adding nodes.
                result = objects.a(searchPattern.ToLower(), searchInDefs).ToList();
            }

            if (!result.Any())
            {
                return result;
            }

            // Each word narrows the result to nodes whose parent name equals the word, ignoring
            // case. A word that leaves nothing stops the narrowing. Example: words "dbo" and "x".
            // If "dbo" keeps 3 nodes and "x" keeps none, those 3 are returned.
            foreach (string word in searchWords)
            {
                IEnumerable<ResourceNode> filtered = result.Where(node => node.Parent != null && node.Parent.Name.ToLower() == word.ToLower());

                if (!filtered.Any())
                {
                    break;
                }

                result = filtered;
            }

            return result;
        }
    }

    /// <summary>
    /// One script row, either read from the query or parsed from a cache line. Content and Checksum
    /// are binary and are stored as Base64 text in the file.
    /// </summary>
    private class ScriptRecord
    {
        public int ObjectId;
        public string Name;
        public string Kind;
        public byte[] Content;
        public string Schema;
        public byte[] Checksum;
        public int Version;

        public ScriptRecord()
        {
        }

        public ScriptRecord(DbDataReader reader)
        {
            ObjectId = Convert.ToInt32(reader[StringTable.fe(3383)]);
            Name = reader[StringTable.fe(3553)].ToString();
            Kind = reader[StringTable.fe(3564)].ToString();
            Content = (byte[])reader[StringTable.fe(3534)];
            Schema = reader[StringTable.fe(3466)].ToString();
            Checksum = (byte[])reader[StringTable.fe(3578)];
            Version = Convert.ToInt32(reader[StringTable.fe(3545)]);
        }

        /// <summary>
        /// Fields are read by position, 0 to 6, after splitting on the delimiter, so a line with
        /// fewer fields throws. LoadFromFile logs that error and skips the line.
        /// </summary>
        public ScriptRecord(string line)
        {
            string[] parts = line.Split(new char[] { ServiceLocator.Delimiter });

            ObjectId = Convert.ToInt32(parts[0]);
            Name = parts[1];
            Kind = parts[2];
            Content = Convert.FromBase64String(parts[3]);
            Schema = parts[4];
            Checksum = Convert.FromBase64String(parts[5]);
            Version = Convert.ToInt32(parts[6]);
        }

        public override string ToString()
        {
            // Fields go in the same order the line constructor reads them back, with binary fields
            // as Base64.
            return string.Format(StringTable.fe(3484),
                ObjectId, ServiceLocator.Delimiter,
                Name, ServiceLocator.Delimiter,
                Kind, ServiceLocator.Delimiter,
                Convert.ToBase64String(Content), ServiceLocator.Delimiter,
                Schema, ServiceLocator.Delimiter,
                Convert.ToBase64String(Checksum), ServiceLocator.Delimiter,
                Version);
        }
    }

    /// <summary>
    /// One object row. Its text form starts with Label, which is how LoadFromFile tells it apart
    /// from script lines.
    /// </summary>
    private class ObjectRecord
    {
        public static string Label = StringTable.fe(3603);

        public int ObjectId;
        public string Name;
        public string Kind;
        public byte[] Content;
        public string Schema;

        public ObjectRecord()
        {
        }

        public ObjectRecord(DbDataReader reader)
        {
            ObjectId = Convert.ToInt32(reader[StringTable.fe(3505)]);
            Name = reader[StringTable.fe(3692)].ToString();
            Kind = reader[StringTable.fe(3675)].ToString();
            Content = (byte[])reader[StringTable.fe(3656)];
            Schema = reader[StringTable.fe(3681)].ToString();
        }

        public ObjectRecord(string line)
        {
            string[] parts = line.Split(new char[] { ServiceLocator.Delimiter });

            // Field 0 is the label, so the data starts at index 1.
            ObjectId = Convert.ToInt32(parts[1]);
            Name = parts[2];
            Kind = parts[3];
            Content = Convert.FromBase64String(parts[4]);
            Schema = parts[5];
        }

        public override string ToString()
        {
            return string.Format(StringTable.fe(3702),
                Label, ServiceLocator.Delimiter,
                ObjectId, ServiceLocator.Delimiter,
                Name, ServiceLocator.Delimiter,
                Kind, ServiceLocator.Delimiter,
                Convert.ToBase64String(Content), ServiceLocator.Delimiter,
                Schema);
        }
    }

    /// <summary>
    /// Same fields as ObjectRecord, written with its own prefix and format string.
    /// </summary>
    private class ExportRecord
    {
        public static string Prefix = StringTable.fe(3784);

        public int ObjectId;
        public string Name;
        public string Kind;
        public byte[] Content;
        public string Schema;

        public ExportRecord()
        {
        }

        public override string ToString()
        {
            return string.Format(StringTable.fe(3631),
                Prefix, ServiceLocator.Delimiter,
                ObjectId, ServiceLocator.Delimiter,
                Name, ServiceLocator.Delimiter,
                Kind, ServiceLocator.Delimiter,
                Convert.ToBase64String(Content), ServiceLocator.Delimiter,
                Schema);
        }
    }

    /// <summary>
    /// The parameters of one indexing job. Either explicit names are set, or the names are taken
    /// from the connection info.
    /// </summary>
    private class LookupRequest
    {
        internal IVsTextView view;
        internal UIConnectionInfo connectionInfo;
        internal bool useDefaultDatabase;
        internal string databaseName;
        internal string schemaName;

        /// <summary>
        /// Returns true when databaseName is set, and the callers below rely on that meaning.
        /// </summary>
        internal bool IsDatabaseEmpty()
        {
            return !string.IsNullOrEmpty(databaseName);
        }

        /// <summary>
        /// With explicit names, databaseName carries the server name. Otherwise the server name
        /// comes from the connection.
        /// </summary>
        internal string ServerName()
        {
            if (!IsDatabaseEmpty())
            {
                return GarveBexUtil.ReplaceMachineName(connectionInfo.ServerNameNoDot);
            }

            return databaseName;
        }

        /// <summary>
        /// With explicit names, schemaName carries the database name.
        /// </summary>
        internal string DatabaseName()
        {
            if (!IsDatabaseEmpty())
            {
                return UIConnectionInfoUtil.GetDatabaseName(connectionInfo);
            }

            return schemaName;
        }

        /// <summary>
        /// Builds the server and database text used in the progress detail and the query prefix.
        /// </summary>
        internal string Describe()
        {
            return string.Concat(new string[]
            {
                StringTable.fe(3780),
                ServerName(),
                StringTable.fe(3782),
                DatabaseName(),
                StringTable.fe(3778)
            });
        }
    }
}
