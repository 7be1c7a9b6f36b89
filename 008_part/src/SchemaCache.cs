/*
 * Keeps an in-memory index of SQL object tree nodes, grouped by server and then by database, and
 * answers name lookups from it. An explicit refresh, or a change of the active text view to a
 * database with no entry, goes through StartLoading: it checks the filters, creates the database
 * entry, and runs RunLoad on a progress dialog worker. Rows from the server, or lines from a
 * gzip-compressed cache file, become nodes through AddRecord and AddDependency, which share a
 * per-load dictionary of parent nodes. The store, server and database dictionaries all lock one
 * static SyncRoot, because the worker adds objects while the UI thread looks them up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.SqlClient;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;

public partial class SchemaCache
{
    /// <summary>
    /// Root of the cache. Lookups through IsCached and FindObjects create empty server entries in
    /// it as a side effect.
    /// </summary>
    private ServerStore store;

    private AddInConnector connector;
    /// <summary>
    /// While false, FindObjects returns nothing and OnViewChanged never starts a load; explicit
    /// refreshes still run.
    /// </summary>
    private bool cachingEnabled;
    /// <summary>
    /// Each filter names a server and an optional database that StartLoading refuses to load.
    /// </summary>
    private IList<ItemInfo> filters;
    /// <summary>
    /// Lower-cased "server/database" keys whose loads are also written to a cache file;
    /// LoadFromServer compares its lower-cased key against this list.
    /// </summary>
    private IList<string> cachedNames;
    private string cacheFolder;
    private bool verbose;

    /// <summary>
    /// Static, so every SchemaCache instance and all nested entries serialize on the same lock.
    /// </summary>
    private static readonly object SyncRoot = new object();

    /// <summary>
    /// Registers OnViewChanged with the selection watcher so that switching editor views can
    /// trigger an automatic load.
    /// </summary>
    public SchemaCache(AddInConnector connector) {
        this.connector = connector;
        this.store = new ServerStore();
        this.filters = new List<ItemInfo>();
        this.cachedNames = new List<string>();
        this.cacheFolder = "";
        connector.SelectionWatcher2.AddHandler(new SelectionWatcher.ViewNotifier(this.OnViewChanged));
    }

    public ServerStore Store {
        get {
            return this.store;
        }
    }

    /// <summary>
    /// Lower-cases the name, then splits it on every character that Path.GetInvalidFileNameChars
    /// reports and rejoins the pieces with a fixed string. The result can be used as a file name
    /// inside cacheFolder. A suffix is appended at the end.
    /// </summary>
    public string ToCacheFileName(string name) {
        string fileName = name.Replace(StringVault.LookupString(8991), StringVault.LookupString(8962)).ToLower();
        return string.Join(StringVault.LookupString(8960), fileName.Split(Path.GetInvalidFileNameChars())) + StringVault.LookupString(8966);
    }

    public void SetFileNames(IList names, string folder) {
        // OfType drops any non-string items. Lower-casing lets the Contains check in
        // LoadFromServer ignore case.
        this.cachedNames = Enumerable.ToList(Enumerable.Select(Enumerable.OfType<string>(names), (string s) => s.ToLower()));
        this.cacheFolder = folder;
    }

    public void SetFilters(IList<ItemInfo> filters) {
        this.filters = filters;
    }

    public void SetVerbose(bool verbose) {
        this.verbose = verbose;
    }

    /// <summary>
    /// The clear flag empties the whole store, so every database must be loaded again.
    /// </summary>
    public void UpdateCaching(bool enabled, bool clear) {
        this.cachingEnabled = enabled;
        if (clear)
            this.store.Clear();
    }
    
    /// <summary>
    /// Returns an empty sequence instead of loading when caching is off or the database has no
    /// entry. The parts narrow the matches by parent name, as DatabaseEntry.FindObjects explains.
    /// </summary>
    public IEnumerable<TreeNode2> FindObjects(string server, string database, string filter, bool includeAll, params string[] parts) {
        if (!this.cachingEnabled || !this.IsCached(server, database))
            return Enumerable.Empty<TreeNode2>();
        return this.store.GetOrAddServer(server).GetOrAddDatabase(database).FindObjects(filter, includeAll, parts);
    }

    public bool RefreshServer(UIConnectionInfo connectionInfo) {
        // With empty server and database names, AddDatabase and ConnectionRequest both take the
        // names from the connection info.
        return this.RefreshDatabase(connectionInfo, "", "");
    }

    /// <summary>
    /// First drops any existing entry, so the database is rebuilt from scratch instead of being
    /// skipped as already cached.
    /// </summary>
    public bool RefreshDatabase(UIConnectionInfo connectionInfo, string server, string database)
    {
        if (connectionInfo == null)
            return false;
        this.AddDatabase(connectionInfo, server, database);
        // DatabaseName carries the server override and FallbackDatabase carries the database. When
        // DatabaseName is non-empty, GetServerName and GetDatabaseName return these two instead of
        // values from the connection info.
        var request = new ConnectionRequest()
        {
            TextView = this.connector.OptionsPage2.ActiveView,
            ConnectionInfo = connectionInfo,
            UseDatabase = true,
            DatabaseName = server,
            FallbackDatabase = database
        };
        return this.StartLoading(request);
    }
    
    public bool AddDatabase(UIConnectionInfo connectionInfo, string server, string database)
    {
        // An empty argument means the name comes from the connection. The server name is
        // normalized the same way as in OnViewChanged, so both paths reach the same entry.
        var serverName = server == "" ? ArgumentFormatter.NormalizeServerName(connectionInfo.ServerNameNoDot) : server;
        var databaseName = database == "" ? UIConnectionInfoUtil.GetDatabaseName(connectionInfo) : database;

        if (serverName == null || databaseName == null)
            return false;
        
        // Removing the entry makes IsCached false until StartLoading creates the entry again. The
        // server entry itself is kept, even if it ends up with no databases.
        store.GetOrAddServer(serverName).RemoveDatabase(databaseName);

        return true;
    }

    public bool ClearStore() {
        this.store.Clear();
        return true;
    }

    public bool RemoveServer(string server) {
        this.store.RemoveServer(server);
        return true;
    }

    /// <summary>
    /// An empty list returns false without touching the store. Once the last database is removed,
    /// the server entry is dropped too.
    /// </summary>
    public bool RemoveObjects(string server, IList<string> databases) {
        if (databases.Count == 0)
            return false;
        // GetOrAddServer may create the entry here; the count check below removes it again if it
        // stays empty.
        var serverEntry = this.store.GetOrAddServer(server);
        foreach (string name in databases)
            serverEntry.RemoveDatabase(name);
        if (serverEntry.DatabaseCount == 0)
            this.store.RemoveServer(serverEntry.Name);
        return true;
    }
    
    /// <summary>
    /// Runs on every view change. It starts a background load only for a known server type with a
    /// named database that has no entry yet, and returns whether a load started.
    /// </summary>
    private bool OnViewChanged(IVsTextView textView) {
        if (!this.cachingEnabled)
            return false;
        var connectionInfo = this.connector.OptionsPage2.ActiveConnection;
        // The check runs under the lock so it sees a consistent store while a worker may be adding
        // entries.
        lock (SchemaCache.SyncRoot) {
            if (connectionInfo == null
                || !SqlConnectionHelper.IsKnownGuid(connectionInfo.ServerType)
                || string.IsNullOrEmpty(UIConnectionInfoUtil.GetDatabaseName(connectionInfo))
                || this.IsCached(ArgumentFormatter.NormalizeServerName(connectionInfo.ServerNameNoDot), UIConnectionInfoUtil.GetDatabaseName(connectionInfo)))
                return false;
        }
        // UseDatabase is false here, and DatabaseName is left null, so the server and database
        // names come from the active connection.
        var request = new ConnectionRequest() {
            ConnectionInfo = connectionInfo,
            UseDatabase = false
        };
        return this.StartLoading(request);
    }

    /// <summary>
    /// Returns false without loading when any filter matches the target. Otherwise it creates the
    /// entry and runs the load under a progress dialog.
    /// </summary>
    private bool StartLoading(ConnectionRequest request) {
        foreach (ItemInfo filter in this.filters) {
            if (filter.IsActive) {
                // Active filters are regular expressions, and IsMatch is unanchored: a Title of
                // "prod" matches server "prod01". An empty Description lets the filter match every
                // database on the server.
                if (Regex.IsMatch(request.GetServerName(), filter.Title) && (Regex.IsMatch(request.GetDatabaseName(), filter.Description) || filter.Description == ""))
                    return false;
            }
            else if (filter.Title.ToLower() == request.GetServerName().ToLower() && (filter.Description.ToLower() == request.GetDatabaseName().ToLower() || filter.Description == ""))
                return false;
        }
        // The entry is created before the worker starts, so IsCached is already true and
        // OnViewChanged won't start a second load of the same database meanwhile.
        this.store.GetOrAddServer(request.GetServerName()).GetOrAddDatabase(request.GetDatabaseName());
        var dialog = new ProgressDialog(new ProgressDialog.WorkPredicate(this.RunLoad), StringVault.LookupString(8971), true)
        {
            Message = string.Concat(StringVault.LookupString(8995), request.BuildKey())
        };
        dialog.SetWorkArgument(request);
        dialog.StartMarquee();
        dialog.RunWork(this.verbose);
        return true;
    }

    private bool RunLoad(CancellableWorker worker) {
        // The "as" cast yields null if the worker's state isn't a ConnectionRequest.
        var request = worker.UserState as ConnectionRequest;
        return this.LoadDatabase(request, worker);
    }

    /// <summary>
    /// Uses GetOrAddServer, so asking about an unknown server leaves an empty server entry behind;
    /// the Servers property hides such entries.
    /// </summary>
    private bool IsCached(string server, string database) {
        return this.store.GetOrAddServer(server).HasDatabase(database);
    }

    private bool LoadDatabase(ConnectionRequest request, CancellableWorker worker) {
        var database = this.store.GetOrAddServer(request.GetServerName()).GetOrAddDatabase(request.GetDatabaseName());
        return this.PopulateDatabase(request, database, worker);
    }

    /// <summary>
    /// Rebuilds a database from its cache file, one record per line. Returns false when the file
    /// doesn't exist or the load is cancelled; on cancel the object index is discarded, but the
    /// entry stays registered.
    /// </summary>
    private bool LoadFromFile(DatabaseEntry database, CancellableWorker worker) {
        string fileName = this.ToCacheFileName(string.Concat(database.server.Name, StringVault.LookupString(9045), database.Name));
        string path = Path.Combine(this.cacheFolder, fileName);
        if (!File.Exists(path))
            return false;
        // count adds up the nodes reported by AddRecord and AddDependency and ends up in
        // ObjectCount. line paces the progress reports.
        int count = 0;
        var nodesById = new Dictionary<int, TreeNode2>();
        var parents = new Dictionary<string, TreeNode2>();
        // The first "previous" record has Id 0 and no fields. AddRecord still creates a node for a
        // first row with Id 0, because nodesById starts empty.
        var previous = new SqlObjectRecord();
        int line = 1;
        try {
            using (FileStream file = File.OpenRead(path))
            using (var gzip = new GZipStream(file, CompressionMode.Decompress))
            using (var reader = new StreamReader(gzip)) {
                // Cancellation is checked before each line, so a cancel takes effect within one
                // record.
                while (reader.Peek() >= 0) {
                    if (worker.CancellationPending) {
                        database.Reset();
                        return false;
                    }
                    // A bad line is logged and skipped, and reading goes on. line is not advanced
                    // for a line that fails.
                    try {
                        string text = reader.ReadLine();
                        // Dependency lines begin with the record prefix followed by the separator;
                        // every other line is parsed as an object record.
                        if (text.StartsWith(string.Format(StringVault.LookupString(9048), DependencyRecord.RecordPrefix, VsServices.SeparatorChar))) {
                            var dependency = new DependencyRecord(text);
                            count += this.AddDependency(dependency, database, parents);
                        }
                        else {
                            var record = new SqlObjectRecord(text);
                            count += this.AddRecord(record, previous, database, parents, nodesById);
                            previous = record;
                        }
                        // Progress is reported once every fixed number of lines, not on each one.
                        if (line % IntDecoder.Decode(179) == 0) {
                            worker.Label = string.Concat(StringVault.LookupString(9027), count.ToString());
                            worker.ReportProgress(worker.ProgressPercent);
                        }
                        line += 1;
                    }
                    catch (Exception ex) {
                        ErrorLogger.LogError(StringVault.LookupString(9059), ex.Message, ex);
                    }
                }
            }
            database.ObjectCount = count;
        }
        catch {
            database.Reset();
            throw;
        }
        return true;
    }

    /// <summary>
    /// Queries the server for object rows and then dependency rows, and adds them to the entry.
    /// When the database key is listed in cachedNames, each row is also written to a gzip cache
    /// file that LoadFromFile can read back.
    /// </summary>
    private bool LoadFromServer(ConnectionRequest request, DatabaseEntry database, CancellableWorker worker) {
        string query = StringVault.LookupString(9060);
        string filter = "";
        // An explicit server and database (DatabaseName non-empty) narrows the query with the
        // request's key; otherwise the placeholder is formatted with an empty string.
        if (request.HasNoDatabase())
            filter = string.Concat(request.BuildKey(), StringVault.LookupString(5192));
        query = string.Format(query, filter);

        string key = string.Concat(database.server.Name, StringVault.LookupString(5198), database.Name).ToLower();
        var previous = new SqlObjectRecord();
        int count = 0;
        StreamWriter writer = null;
        string cachePath = null;
        // Stays false unless every row was read. The finally block deletes a half-written cache
        // file when the load fails or is cancelled.
        bool completed = false;
        if (this.cachedNames.Contains(key)) {
            string fileName = this.ToCacheFileName(key);
            cachePath = Path.Combine(this.cacheFolder, fileName);
            // File.Create replaces any earlier cache file for this database.
            writer = new StreamWriter(new GZipStream(File.Create(cachePath), CompressionMode.Compress));
        }
        var parents = new Dictionary<string, TreeNode2>();
        var nodesById = new Dictionary<int, TreeNode2>();
        try {
            using (SqlConnection connection = SqlConnectionHelper.CreateConnectionFromInfo(request.ConnectionInfo)) {
                using (SqlCommand command = SqlConnectionHelper.CreateCommand(query, connection)) {
                    // Hands the running command to the worker; the finally block clears it again.
                    worker.SetCommand(command);
                    command.CommandTimeout = IntDecoder.Decode(180);
                    connection.Open();
                    SqlDataReader reader = command.ExecuteReader((CommandBehavior)IntDecoder.Decode(46));
                    int line = 1;
                    // A cancel that arrived while the query was starting drops the index before
                    // any row is read.
                    if (worker.CancellationPending) {
                        database.Reset();
                        return false;
                    }
                    while (reader.Read()) {
                        if (worker.CancellationPending) {
                            database.Reset();
                            return false;
                        }
                        var record = new SqlObjectRecord(reader);
                        count += this.AddRecord(record, previous, database, parents, nodesById);
                        // The written lines use the same layout that the string constructors
                        // parse.
                        if (writer != null)
                            writer.WriteLine(record.ToString());
                        previous = record;
                        if (line % IntDecoder.Decode(179) == 0) {
                            worker.Label = string.Concat(StringVault.LookupString(5197), count.ToString());
                            worker.ReportProgress(worker.ProgressPercent);
                        }
                        line += 1;
                    }
                    // The second result set, if present, holds dependency rows. These rows don't
                    // trigger progress reports.
                    if (reader.NextResult()) {
                        while (reader.Read()) {
                            if (worker.CancellationPending) {
                                database.Reset();
                                return false;
                            }
                            var dependency = new DependencyRecord(reader);
                            count += this.AddDependency(dependency, database, parents);
                            if (writer != null)
                                writer.WriteLine(dependency.ToString());
                        }
                    }
                }
            }
            database.ObjectCount = count;
            completed = true;
        }
        catch (Exception ex) {
            database.Reset();
            ErrorLogger.LogError(StringVault.LookupString(5223), ex.Message, ex);
            throw;
        }
        finally {
            if (writer != null) {
                writer.Dispose();
                if (!completed)
                    File.Delete(cachePath);
            }
            worker.SetCommand(null);
        }
        return true;
    }

    /// <summary>
    /// Rows for one object arrive together; only the first row for an Id creates nodes. Example:
    /// rows (5, "A", "x", "k1") and (5, "A", "x", "k2") give parent A, node x and child k1 (3
    /// added), then only k2 (1 added), 4 in total.
    /// </summary>
    private int AddRecord(SqlObjectRecord record, SqlObjectRecord previous, DatabaseEntry database, Dictionary<string, TreeNode2> parents, Dictionary<int, TreeNode2> nodesById) {
        int added = 0;
        // The same Id showing up again after other Ids creates a new node, and nodesById then
        // points to that newer node.
        if (record.Id != previous.Id || !nodesById.ContainsKey(record.Id)) {
            if (!parents.ContainsKey(record.Name)) {
                // Parents are keyed by the record's Name, and the key is shared with
                // AddDependency. They get the same one-byte array that AddDependency uses for its
                // parents.
                var parent = new TreeNode2(record.Name, new byte[] { 1 });
                parents.Add(record.Name, parent);
                database.AddObject(parent.Name, parent);
                added += 1;
            }
            var node = new TreeNode2(record.Parent, record.Checksum);
            parents[record.Name].AddChild(node);
            nodesById[record.Id] = node;
            database.AddObject(node.Name, node);
            added += 1;
        }
        // Kind is empty when the column is null, because DBNull converts to an empty string. Such
        // a row adds no child.
        if (record.Kind != "") {
            var child = new TreeNode2(record.Kind, record.Body, record.Size);
            nodesById[record.Id].AddChild(child);
            database.AddObject(child.Name, child);
            added += 1;
        }
        return added;
    }

    /// <summary>
    /// Parses the dependency's Schema text as a multi-part T-SQL name; text that doesn't parse adds
    /// nothing and returns 0. Missing server or database parts default to this entry's names, and
    /// missing schema or object parts become empty.
    /// </summary>
    private int AddDependency(DependencyRecord dependency, DatabaseEntry database, Dictionary<string, TreeNode2> parents) {
        TSqlParser parser = ArgumentFormatter.CreateParser(false);
        SchemaObjectName name = null;
        IList<ParseError> errors = null;
        using (var reader = new StringReader(dependency.Schema)) {
            name = parser.ParseSchemaObjectName(reader, out errors);
            if (name == null)
                return 0;
        }
        // Can reuse a parent created by AddRecord for the same name. A parent created here is not
        // counted in the return value.
        if (!parents.ContainsKey(dependency.Referenced)) {
            var parent = new TreeNode2(dependency.Referenced, new byte[] { 1 });
            parents.Add(dependency.Referenced, parent);
            database.AddObject(parent.Name, parent);
        }
        var node = new ItemNode(
            dependency.Owner,
            dependency.Checksum,
            -1,
            name.ServerIdentifier == null ? database.server.Name : name.ServerIdentifier.Value,
            name.DatabaseIdentifier == null ? database.Name : name.DatabaseIdentifier.Value,
            name.SchemaIdentifier == null ? "" : name.SchemaIdentifier.Value,
            name.BaseIdentifier == null ? "" : name.BaseIdentifier.Value);
        parents[dependency.Referenced].AddChild(node);
        database.AddObject(node.Name, node);
        return 1;
    }

    /// <summary>
    /// Maps lower-cased server names to entries, so lookups ignore case while each entry keeps its
    /// name as first given.
    /// </summary>
    public class ServerStore {
        private Dictionary<string, ServerEntry> servers = new Dictionary<string, ServerEntry>();

        #region Properties
        public int Count { get { return servers.Count; } }

        public IEnumerable<ServerEntry> Servers {
            get {
                // Servers without databases are hidden, since lookups create empty entries. The
                // filter is lazy and is evaluated again on each enumeration.
                var enumerable = Enumerable.Where(servers.Values, v => Enumerable.Count(v.Databases) > 0);
                return Enumerable.AsEnumerable(enumerable);
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// The first caller's spelling becomes the entry's Name; later calls with other casing
        /// return that same entry.
        /// </summary>
        public ServerEntry GetOrAddServer(string name) {
            // The loading worker looks its entry up while the UI thread adds and removes entries, so
            // every change and lookup takes the cache's lock.
            lock (SchemaCache.SyncRoot) {
                var key = name.ToLower();

                if (servers.ContainsKey(key))
                    return servers[key];

                var serverEntry = new ServerEntry(name);
                // The back-reference lets an entry reach its store.
                serverEntry.store = (this);
                servers[key] = serverEntry;
                return serverEntry;
            }
        }

        public void RemoveServer(string name) {
            lock (SchemaCache.SyncRoot) {
                servers.Remove(name.ToLower());
            }
        }
        
        public void Clear() {
            lock (SchemaCache.SyncRoot) {
                servers.Clear();
            }
        }
        #endregion
    }

    /// <summary>
    /// Holds the databases of one server, keyed by lower-cased name, under the shared lock.
    /// </summary>
    public class ServerEntry {
        internal ServerStore store;
        public readonly string Name;
        private Dictionary<string, DatabaseEntry> databases = new Dictionary<string, DatabaseEntry>();
        
        internal ServerEntry(string serverName) {
          this.Name = serverName;
        }

        #region Properties
        public int DatabaseCount => databases.Count;

      public IEnumerable<DatabaseEntry> Databases => Enumerable.AsEnumerable(databases.Values);
      #endregion

      #region Public Methods
      public bool HasDatabase(string name) {
            lock (SchemaCache.SyncRoot) {
                return databases.ContainsKey(name.ToLower());
            }
        }

        public DatabaseEntry GetOrAddDatabase(string name) {
            lock (SchemaCache.SyncRoot) {
                string key = name.ToLower();
                if (databases.ContainsKey(key))
                    return databases[key];
                var databaseEntry = new DatabaseEntry(name);
                // AddDependency reads database.server.Name through this back-reference to fill in
                // the server name.
                databaseEntry.server = (this);
                databases[key] = databaseEntry;
                return databaseEntry;
            }
        }

        public void RemoveDatabase(string name) {
            lock (SchemaCache.SyncRoot) {
                databases.Remove(name.ToLower());
            }
        }
        #endregion
    }

    /// <summary>
    /// Holds the searchable node index of one database. Reset swaps in an empty index but leaves
    /// the entry registered in its server.
    /// </summary>
    public class DatabaseEntry {
        public readonly string Name;
        private ItemIndex<TreeNode2> objects;
        internal ServerEntry server;
        private bool isLoaded;
        private int objectCount;

        public bool IsLoaded { get { return this.isLoaded; } set { this.isLoaded = value; } }

        /// <summary>
        /// Set only after a complete load, to the number of nodes added.
        /// </summary>
        public int ObjectCount { get { return this.objectCount; } set { this.objectCount = value; } }

        internal DatabaseEntry(string databaseName) {
            Name = databaseName;
            objects = new ItemIndex<TreeNode2>();
        }

        internal void Reset() {
            objects = new ItemIndex<TreeNode2>();
        }

        internal void AddObject(string name, TreeNode2 node) {
            lock (SchemaCache.SyncRoot)
                objects.Add(name.ToLower(), node);
        }

        /// <summary>
        /// Copies the matches into a list under the lock, then narrows them outside the lock.
        /// </summary>
        internal IEnumerable<TreeNode2> FindObjects(string filterText, bool includeAll, params string[] parts) {
            IEnumerable<TreeNode2> result;
            lock (SchemaCache.SyncRoot)
                result = Enumerable.ToList(objects.Find(filterText.ToLower(), includeAll));
            if (!Enumerable.Any(result))
                return result;
            // Each part keeps only the nodes whose immediate parent has that name, ignoring case.
            // If a part matches nothing, the loop stops and returns the last non-empty result. For
            // parts {"sales", "x"}, the nodes under "sales" come back when no node's parent is
            // named "x".
            for (int index = 0; index < parts.Length; index++) {
                string part = parts[index];
                // part is declared inside the loop, so each lazy filter captures its own value.
                var filtered = Enumerable.Where(result, node => node.Parent != null && node.Parent.Name.ToLower() == part.ToLower());
                if (!Enumerable.Any(filtered))
                    break;
                result = filtered;
            }
            return result;
        }
    }

    /// <summary>
    /// One object row. The default constructor serves only as the "previous" record before the
    /// first row.
    /// </summary>
    private class SqlObjectRecord {
        public int Id;
        public string Name;
        public string Parent;
        public byte[] Checksum;
        public string Kind;
        public byte[] Body;
        public int Size;

        public SqlObjectRecord() {}

        public SqlObjectRecord(DbDataReader reader) {
            this.Id = Convert.ToInt32(reader[StringVault.LookupString(5274)]);
            this.Name = reader[StringVault.LookupString(5307)].ToString();
            this.Parent = reader[StringVault.LookupString(5251)].ToString();
            // Checksum and Body must be binary columns; a null value raises InvalidCastException.
            this.Checksum = (byte[]) reader[StringVault.LookupString(5286)];
            this.Kind = reader[StringVault.LookupString(5335)].ToString();
            this.Body = (byte[]) reader[StringVault.LookupString(5341)];
            this.Size = Convert.ToInt32(reader[StringVault.LookupString(5262)]);
        }

        /// <summary>
        /// Reads the seven fields from positions 0 to 6, in the order ToString writes them; the two
        /// binary fields are base64 text.
        /// </summary>
        public SqlObjectRecord(string input) {
            string[] strArray = input.Split(new char[] { VsServices.SeparatorChar });
            this.Id = Convert.ToInt32(strArray[0]);
            this.Name = strArray[1];
            this.Parent = strArray[2];
            this.Checksum = Convert.FromBase64String(strArray[3]);
            this.Kind = strArray[4];
            this.Body = Convert.FromBase64String(strArray[5]);
            this.Size = Convert.ToInt32(strArray[6]);
        }

        /// <summary>
        /// Passes the seven fields, with separators between them, into the format string,
        /// base64-encoding the binary fields so they fit on one text line.
        /// </summary>
        public override string ToString() {
            var str = StringVault.LookupString(5325);

            var objArray = new object[13];
            objArray[0] = this.Id;
            objArray[1] = VsServices.SeparatorChar;
            objArray[2] = this.Name;
            objArray[3] = VsServices.SeparatorChar;
            objArray[4] = this.Parent;
            objArray[5] = VsServices.SeparatorChar;
            objArray[6] = Convert.ToBase64String(this.Checksum);
            objArray[7] = VsServices.SeparatorChar;
            objArray[8] = this.Kind;
            objArray[9] = VsServices.SeparatorChar;
            objArray[10] = Convert.ToBase64String(this.Body);
            objArray[11] = VsServices.SeparatorChar;
            objArray[12] = this.Size;
            return string.Format(str, objArray);
        }
    }

    /// <summary>
    /// One dependency row. In its text form, RecordPrefix comes first, which is how LoadFromFile
    /// tells it apart from object rows.
    /// </summary>
    private class DependencyRecord {
        public int Id;
        public string Referenced;
        public string Owner;
        public byte[] Checksum;
        public string Schema;

        public DependencyRecord() {}

        public DependencyRecord(DbDataReader reader) {
            this.Id = Convert.ToInt32(reader[StringVault.LookupString(5912)]);
            this.Referenced = reader[StringVault.LookupString(5932)].ToString();
            this.Owner = reader[StringVault.LookupString(5889)].ToString();
            this.Checksum = (byte[]) reader[StringVault.LookupString(5900)];
            this.Schema = reader[StringVault.LookupString(5949)].ToString();
        }

        /// <summary>
        /// Fields start at position 1, because position 0 holds RecordPrefix.
        /// </summary>
        public DependencyRecord(string input) {
            string[] strArray = input.Split(new char[] { VsServices.SeparatorChar });
            this.Id = Convert.ToInt32(strArray[1]);
            this.Referenced = strArray[2];
            this.Owner = strArray[3];
            this.Checksum = Convert.FromBase64String(strArray[4]);
            this.Schema = strArray[5];
        }

        public override string ToString() {
            var str = StringVault.LookupString(5979);

            var objArray = new object[11];
            objArray[0] = RecordPrefix;
            objArray[1] = VsServices.SeparatorChar;
            objArray[2] = this.Id;
            objArray[3] = VsServices.SeparatorChar;
            objArray[4] = this.Referenced;
            objArray[5] = VsServices.SeparatorChar;
            objArray[6] = this.Owner;
            objArray[7] = VsServices.SeparatorChar;
            objArray[8] = Convert.ToBase64String(this.Checksum);
            objArray[9] = VsServices.SeparatorChar;
            objArray[10] = this.Schema;
            return string.Format(str, objArray);
        }

        public static string RecordPrefix = StringVault.LookupString(6014);
    }

    /// <summary>
    /// Same text layout as DependencyRecord, with Name and Type in the second and third fields and
    /// its own prefix.
    /// </summary>
    private class ExportRecord {
        public int Id;
        public string Name;
        public string Type;
        public byte[] Checksum;
        public string Schema;

        public ExportRecord() {}

        public override string ToString() {
            var str = StringVault.LookupString(5986);

            var objArray = new object[11];
            objArray[0] = RecordPrefix;
            objArray[1] = VsServices.SeparatorChar;
            objArray[2] = this.Id;
            objArray[3] = VsServices.SeparatorChar;
            objArray[4] = this.Name;
            objArray[5] = VsServices.SeparatorChar;
            objArray[6] = this.Type;
            objArray[7] = VsServices.SeparatorChar;
            objArray[8] = Convert.ToBase64String(this.Checksum);
            objArray[9] = VsServices.SeparatorChar;
            objArray[10] = this.Schema;
            return string.Format(str, objArray);
        }

        public static string RecordPrefix = StringVault.LookupString(6017);
    }

    /// <summary>
    /// Describes what to load. The server and database names come either from the connection info
    /// or from the explicit DatabaseName and FallbackDatabase values.
    /// </summary>
    private class ConnectionRequest {
        internal IVsTextView TextView;
        internal UIConnectionInfo ConnectionInfo;
        internal bool UseDatabase;
        internal string DatabaseName;
        internal string FallbackDatabase;

        /// <summary>
        /// Returns true when DatabaseName is non-empty, which is the case that uses the explicit
        /// names.
        /// </summary>
        internal bool HasNoDatabase() {
            return !string.IsNullOrEmpty(DatabaseName);
        }

        internal string GetServerName() {
            if (!this.HasNoDatabase())
                return ArgumentFormatter.NormalizeServerName(ConnectionInfo.ServerNameNoDot);
            else
                return DatabaseName;
        }

        internal string GetDatabaseName() {
            if (!this.HasNoDatabase())
                return UIConnectionInfoUtil.GetDatabaseName(ConnectionInfo);
            else
                return this.FallbackDatabase;
        }

        /// <summary>
        /// Frames the server and database names with fixed strings. The key shows in the progress
        /// message and narrows the server query.
        /// </summary>
        internal string BuildKey() {
            return string.Concat(StringVault.LookupString(6021), this.GetServerName(), StringVault.LookupString(6027), this.GetDatabaseName(), StringVault.LookupString(6031));
        }
    }
}
