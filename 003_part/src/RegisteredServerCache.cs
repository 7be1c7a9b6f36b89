/*
 * Keeps an in-memory cache of database object definitions, grouped by server and then by database,
 * and fills it in the background when a SQL editor view is activated or a connection is added.
 * Each request first passes the user's connection filters, then gets a database entry right away,
 * which marks it as cached so it is not loaded twice. A ProgressForm worker then loads it through
 * LoadDatabase. Rows from the server and lines from a gzip cache file both go through
 * AddObjectRecord and AddDependency. Every dictionary change and lookup takes the one static
 * SyncRoot lock, because the worker thread and the UI thread share the collections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;

using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Microsoft.VisualStudio.TextManager.Interop;

/// <summary>
/// Caches database object definitions per server and database.
/// </summary>
public partial class RegisteredServerCache
{
    /// <summary>
    /// Static, so one lock covers every instance and every nested ServerCollection, ServerEntry and
    /// DatabaseEntry.
    /// </summary>
    private static readonly object SyncRoot = new object();

    /// <summary>
    /// Server entries keyed by lower-cased server name; each entry holds its databases, also keyed
    /// by lower-cased name.
    /// </summary>
    private ServerCollection servers;
    private AddInHost host;
    private bool enabled;
    private IList<ConnectionFilter> filters;
    /// <summary>
    /// Lower-cased "server + separator + database" keys whose rows LoadFromServer also writes to a
    /// gzip file in cacheFolder.
    /// </summary>
    private IList<string> persistedDatabaseNames;
    private string cacheFolder;
    private bool verbose;

    /// <summary>
    /// Starts disabled with empty filters and no persisted keys; nothing loads until
    /// SetEnabledAndReset(true, ...) is called.
    /// </summary>
    public RegisteredServerCache(AddInHost host)
    {
        this.host = host;
        this.cacheFolder = "";
        this.servers = new ServerCollection();
        this.persistedDatabaseNames = new List<string>();
        this.filters = new List<ConnectionFilter>();

        // Passes OnViewActivated to the object browser as a ViewHandler, so view activations can
        // start loads.
        host.ObjectBrowser.a(new Handlers.ViewHandler(this.OnViewActivated));
    }

    public ServerCollection Servers
    {
        get
        {
            return this.servers;
        }
    }

    /// <summary>
    /// Replaces one string with another and lower-cases the result. Each invalid file-name
    /// character becomes one join string, so a name with two such characters gets two. A fixed
    /// suffix is then appended. LoadFromFile and LoadFromServer both build cache file names this
    /// way.
    /// </summary>
    public string ToSafeFileName(string name)
    {
        string lowered = name.Replace(StringTable.fe(33138), StringTable.fe(33143)).ToLower();
        return string.Join(StringTable.fe(33129), lowered.Split(Path.GetInvalidFileNameChars())) + StringTable.fe(33131);
    }

    /// <summary>
    /// Items that are not strings are dropped; the rest are lower-cased to match the lower-cased
    /// key that LoadFromServer builds.
    /// </summary>
    public void SetSkipNames(IList names, string folder)
    {
        this.persistedDatabaseNames = names.OfType<string>().Select(name => name.ToLower()).ToList();
        this.cacheFolder = folder;
    }

    public void SetFilters(IList<ConnectionFilter> filters)
    {
        this.filters = filters;
    }

    public void SetVerbose(bool verbose)
    {
        this.verbose = verbose;
    }

    /// <summary>
    /// Disabling alone keeps what is loaded; only reset empties the server collection.
    /// </summary>
    public void SetEnabledAndReset(bool enabled, bool reset)
    {
        this.enabled = enabled;

        if (reset)
            this.servers.Clear();
    }

    /// <summary>
    /// Returns nothing when disabled or when the database has no entry. The lookup creates an empty
    /// server entry as a side effect, even when the database is missing.
    /// </summary>
    public IEnumerable<CachedObject> GetConnections(string serverName, string databaseName, string objectName, bool exactMatch, params string[] values)
    {
        if (!this.enabled || !this.IsDatabaseCached(serverName, databaseName))
            return Enumerable.Empty<CachedObject>();

        return this.servers.GetOrAddServer(serverName).GetOrAddDatabase(databaseName).FindObjects(objectName, exactMatch, values);
    }

    public bool AddConnection(UIConnectionInfo connectionInfo)
    {
        return this.AddConnectionEntry(connectionInfo, "", "");
    }

    /// <summary>
    /// Empty serverName or databaseName means the names are taken from connectionInfo. Returns
    /// false for a null connection or when a filter rejects the request.
    /// </summary>
    public bool AddConnectionEntry(UIConnectionInfo connectionInfo, string serverName, string databaseName)
    {
        if (connectionInfo == null)
            return false;

        // Drops any existing entry for this database first. Without that, ProcessRequest's
        // GetOrAddDatabase would keep the old entry.
        this.CacheConnection(connectionInfo, serverName, databaseName);

        // DatabaseName carries the server name and FallbackDatabase the database name;
        // ConnectionRequest's getters read them back in that order.
        ConnectionRequest request = new ConnectionRequest
        {
            TextView = this.host.SqlEditor.k,
            ConnectionInfo = connectionInfo,
            IsReady = true,
            DatabaseName = serverName,
            FallbackDatabase = databaseName
        };

        return this.ProcessRequest(request);
    }

    /// <summary>
    /// Returns false when the server or database name resolves to null. Otherwise it removes that
    /// database's entry so the next request rebuilds it.
    /// </summary>
    public bool CacheConnection(UIConnectionInfo connectionInfo, string serverName, string databaseName)
    {
        string server = serverName == "" ? AppResources.u(connectionInfo.ServerNameNoDot) : serverName;
        string database = databaseName == "" ? UIConnectionInfoUtil.GetDatabaseName(connectionInfo) : databaseName;

        if (server == null || database == null)
            return false;

        this.servers.GetOrAddServer(server).RemoveDatabase(database);
        return true;
    }

    public bool ClearServers()
    {
        this.servers.Clear();
        return true;
    }

    public bool RemoveServer(string serverName)
    {
        this.servers.RemoveServer(serverName);
        return true;
    }

    /// <summary>
    /// An empty list returns false. For an unknown server with a non-empty list, the entry is
    /// created, finds nothing to remove, and is dropped again because it has zero databases.
    /// </summary>
    public bool RemoveDatabases(string serverName, IList<string> databaseNames)
    {
        if (databaseNames.Count == 0)
            return false;

        ServerEntry server = this.servers.GetOrAddServer(serverName);

        foreach (string databaseName in databaseNames)
            server.RemoveDatabase(databaseName);

        if (server.DatabaseCount == 0)
            this.servers.RemoveServer(server.Name);

        return true;
    }

    /// <summary>
    /// Returns true only when a background load was started for the active editor's connection.
    /// </summary>
    private bool OnViewActivated(IVsTextView textView)
    {
        if (!this.enabled)
            return false;

        UIConnectionInfo connectionInfo = this.host.SqlEditor.f;

        // The type check, name lookup and cache check are made together under the lock, so a
        // worker adding entries cannot interleave.
        lock (SyncRoot)
        {
            if (connectionInfo == null || !SqlConnectionFactory.IsKnownGuid(connectionInfo.ServerType))
                return false;

            string databaseName = UIConnectionInfoUtil.GetDatabaseName(connectionInfo);

            // A database that already has an entry, even one still loading, is skipped.
            if (string.IsNullOrEmpty(databaseName) ||
                this.IsDatabaseCached(AppResources.u(connectionInfo.ServerNameNoDot), databaseName))
                return false;
        }

        ConnectionRequest request = new ConnectionRequest { ConnectionInfo = connectionInfo, IsReady = false };

        return this.ProcessRequest(request);
    }

    /// <summary>
    /// Every filter is checked in order, and the first one that matches both names rejects the
    /// request. With a set c flag, a and b are regular expressions; otherwise they are compared
    /// case-insensitively. An empty b matches every database on the matched server.
    /// </summary>
    private bool ProcessRequest(ConnectionRequest request)
    {
        foreach (ConnectionFilter filter in this.filters)
        {
            if (filter.c)
            {
                if (!Regex.IsMatch(request.GetServerName(), filter.a))
                    continue;

                if (Regex.IsMatch(request.GetDatabaseName(), filter.b) || filter.b == "")
                    return false;
            }
            else
            {
                if (filter.a.ToLower() != request.GetServerName().ToLower())
                    continue;

                if (filter.b.ToLower() == request.GetDatabaseName().ToLower() || filter.b == "")
                    return false;
            }
        }

        // Creating the entry before the worker runs makes IsDatabaseCached true at once, so a
        // second activation does not start a duplicate load.
        this.servers.GetOrAddServer(request.GetServerName()).GetOrAddDatabase(request.GetDatabaseName());

        ProgressForm progress = new ProgressForm(new ProgressForm.WorkPredicate(this.OnDoWork), StringTable.fe(33134), true)
        {
            MessageText = StringTable.fe(33110) + request.BuildKey()
        };

        progress.SetWorkerArgument(request);
        progress.StartMarquee();
        // Returns once the worker is started; true means a load was requested, not that it
        // succeeded.
        progress.RunWorker(this.verbose);

        return true;
    }

    /// <summary>
    /// The request set through SetWorkerArgument comes back as the worker's Payload.
    /// </summary>
    private bool OnDoWork(DatabaseWorker worker)
    {
        ConnectionRequest request = worker.Payload as ConnectionRequest;
        return this.LoadRequest(request, worker);
    }

    /// <summary>
    /// Case-insensitive on both names, and it adds an empty server entry when the server is
    /// unknown.
    /// </summary>
    private bool IsDatabaseCached(string serverName, string databaseName)
    {
        return this.servers.GetOrAddServer(serverName).ContainsDatabase(databaseName);
    }

    private bool LoadRequest(ConnectionRequest request, DatabaseWorker worker)
    {
        DatabaseEntry database = this.servers.GetOrAddServer(request.GetServerName()).GetOrAddDatabase(request.GetDatabaseName());
        return this.LoadDatabase(request, database, worker);
    }

    /// <summary>
    /// Returns false when no cache file exists or the load is cancelled; either way nothing has
    /// been added. A line that fails to parse is logged and skipped. A failure to open or
    /// decompress the file clears the objects and rethrows.
    /// </summary>
    private bool LoadFromFile(DatabaseEntry database, DatabaseWorker worker)
    {
        string fileName = this.ToSafeFileName(database.Server.Name + StringTable.fe(33212) + database.Name);
        string path = Path.Combine(this.cacheFolder, fileName);

        if (!File.Exists(path))
            return false;

        int count = 0;
        // A blank record with Id 0 stands for "no previous row"; AddObjectRecord also checks byId,
        // so a first row with Id 0 still gets its item.
        ObjectRecord previous = new ObjectRecord();
        Dictionary<string, CachedObject> byName = new Dictionary<string, CachedObject>();
        Dictionary<int, CachedObject> byId = new Dictionary<int, CachedObject>();
        int lineNumber = 1;

        try
        {
            using (FileStream file = File.OpenRead(path))
            using (GZipStream gzip = new GZipStream(file, CompressionMode.Decompress))
            using (StreamReader reader = new StreamReader(gzip))
            {
                // Cancellation is checked before each line, and the partial store is discarded.
                while (reader.Peek() >= 0)
                {
                    if (worker.CancellationPending)
                    {
                        database.ResetObjects();
                        return false;
                    }

                    try
                    {
                        string line = reader.ReadLine();

                        // Dependency lines begin with RecordKind and the separator; any other line
                        // is parsed as the seven-field ObjectRecord layout.
                        if (line.StartsWith(string.Format(StringTable.fe(33201), DependencyRecord.RecordKind, VsServices.Separator)))
                        {
                            DependencyRecord dependency = new DependencyRecord(line);
                            count += this.AddDependency(dependency, database, byName);
                        }
                        else
                        {
                            ObjectRecord record = new ObjectRecord(line);
                            count += this.AddObjectRecord(record, previous, database, byName, byId);
                            previous = record;
                        }

                        // Progress is reported every fixed number of lines. A line that throws
                        // skips this step and does not advance lineNumber.
                        if (lineNumber % ConstantTable.fi(156) == 0)
                        {
                            worker.Label = StringTable.fe(33206) + count.ToString();
                            worker.ReportProgress(worker.Percent);
                        }

                        lineNumber++;
                    }
                    catch (Exception ex)
                    {
                        Logger.e(StringTable.fe(33174), ex.Message, ex);
                    }
                }
            }

            // Set only after the whole file is read, so it counts the objects added, not the
            // lines.
            database.RecordCount = count;
        }
        catch
        {
            database.ResetObjects();
            throw;
        }

        return true;
    }

    /// <summary>
    /// Reads two result sets: object rows, then dependency rows. Persisted keys are also written to
    /// a gzip file in that order, and LoadFromFile reads it back. Returns false on cancellation;
    /// errors clear the objects, are logged and rethrown.
    /// </summary>
    private bool LoadFromServer(ConnectionRequest request, DatabaseEntry database, DatabaseWorker worker)
    {
        string query = StringTable.fe(33165);
        string prefix = "";

        // Only requests with an explicit server name get BuildKey's prefix inserted into the
        // query.
        if (request.HasDatabaseName())
            prefix = request.BuildKey() + StringTable.fe(35489);

        query = string.Format(query, prefix);

        int count = 0;
        ObjectRecord previous = new ObjectRecord();
        // Lower-cased so it matches the keys SetSkipNames stores.
        string databaseKey = (database.Server.Name + StringTable.fe(35491) + database.Name).ToLower();

        StreamWriter writer = null;
        bool completed = false;

        if (this.persistedDatabaseNames.Contains(databaseKey))
        {
            string fileName = this.ToSafeFileName(databaseKey);
            writer = new StreamWriter(new GZipStream(File.Create(Path.Combine(this.cacheFolder, fileName)), CompressionMode.Compress));
        }

        Dictionary<string, CachedObject> byName = new Dictionary<string, CachedObject>();
        Dictionary<int, CachedObject> byId = new Dictionary<int, CachedObject>();

        try
        {
            using (SqlConnection connection = SqlConnectionFactory.CreateDefaultConnection(request.ConnectionInfo))
            using (SqlCommand command = SqlConnectionFactory.CreateCommand(query, connection))
            {
                // The worker holds the running command until the finally block clears it.
                worker.SetResource(command);

                command.CommandTimeout = ConstantTable.fi(157);
                connection.Open();

                int rowNumber = 1;
                SqlDataReader reader = command.ExecuteReader((CommandBehavior)ConstantTable.fi(62));

                // Cancellation during the query is checked before any row is read. Returning here
                // leaves completed false, so the finally block deletes a partial file.
                if (worker.CancellationPending)
                {
                    database.ResetObjects();
                    return false;
                }

                // Each row is added to the cache and then, when persisting, written out with the
                // same ToString layout the file loader parses.
                while (reader.Read())
                {
                    if (worker.CancellationPending)
                    {
                        database.ResetObjects();
                        return false;
                    }

                    ObjectRecord record = new ObjectRecord(reader);
                    count += this.AddObjectRecord(record, previous, database, byName, byId);

                    if (writer != null)
                        writer.WriteLine(record.ToString());

                    previous = record;

                    if (rowNumber % ConstantTable.fi(156) == 0)
                    {
                        worker.Label = StringTable.fe(35492) + count.ToString();
                        worker.ReportProgress(worker.Percent);
                    }

                    rowNumber++;
                }

                // The second result set exists only if the query returns one; without it, no
                // dependencies are added.
                if (reader.NextResult())
                {
                    while (reader.Read())
                    {
                        if (worker.CancellationPending)
                        {
                            database.ResetObjects();
                            return false;
                        }

                        DependencyRecord dependency = new DependencyRecord(reader);
                        count += this.AddDependency(dependency, database, byName);

                        if (writer != null)
                            writer.WriteLine(dependency.ToString());
                    }
                }
            }

            database.RecordCount = count;
            // Marks the file as whole, so the finally block keeps it.
            completed = true;
        }
        catch (Exception ex)
        {
            // The partial store is discarded before rethrowing, so readers never see a half-loaded
            // database.
            database.ResetObjects();
            Logger.e(StringTable.fe(35466), ex.Message, ex);
            throw;
        }
        finally
        {
            // The cache file is closed in every case, including cancellation and errors. A file
            // left incomplete by cancellation or an error is deleted.
            if (writer != null)
            {
                writer.Dispose();

                if (!completed)
                    File.Delete(Path.Combine(this.cacheFolder, this.ToSafeFileName(databaseKey)));
            }

            worker.SetResource(null);
        }

        return true;
    }

    /// <summary>
    /// Consecutive rows with the same Id share one item, and each row with a non-empty Parent adds
    /// a child to it. The first row of a new Name with a Parent returns 3: owner, item and child.
    /// The next row with the same Id returns 1. An Id that returns after other Ids gets a new item,
    /// which replaces its byId entry.
    /// </summary>
    private int AddObjectRecord(ObjectRecord record, ObjectRecord previous, DatabaseEntry database, Dictionary<string, CachedObject> byName, Dictionary<int, CachedObject> byId)
    {
        int count = 0;

        if (record.Id != previous.Id || !byId.ContainsKey(record.Id))
        {
            if (!byName.ContainsKey(record.Name))
            {
                // One owner object per distinct Name, made with a one-byte body, collects every
                // item of that name.
                CachedObject owner = new CachedObject(record.Name, new byte[] { 1 });
                byName.Add(record.Name, owner);
                database.AddObject(owner.h, owner);
                count++;
            }

            CachedObject item = new CachedObject(record.Schema, record.Body);
            byName[record.Name].a(item);
            byId[record.Id] = item;
            database.AddObject(item.h, item);
            count++;
        }

        // The child is attached to byId's item for this Id, which is the one just created or the
        // earlier one for the same Id.
        if (record.Parent != "")
        {
            CachedObject child = new CachedObject(record.Parent, record.Signature, record.Version);
            byId[record.Id].a(child);
            database.AddObject(child.h, child);
            count++;
        }

        return count;
    }

    /// <summary>
    /// Returns 0 without adding anything when record.Parent does not parse as a schema object name;
    /// otherwise it adds one identity and returns 1. An owner created here is not counted.
    /// </summary>
    private int AddDependency(DependencyRecord record, DatabaseEntry database, Dictionary<string, CachedObject> byName)
    {
        TSqlParser parser = AppResources.ab(false);

        IList<ParseError> errors = null;
        SchemaObjectName objectName = null;

        using (StringReader reader = new StringReader(record.Parent))
        {
            objectName = parser.ParseSchemaObjectName(reader, out errors);

            if (objectName == null)
                return 0;
        }

        // A dependency can arrive before any object row with its Name, so the owner is created
        // when missing.
        if (!byName.ContainsKey(record.Name))
        {
            CachedObject owner = new CachedObject(record.Name, new byte[] { 1 });
            byName.Add(record.Name, owner);
            database.AddObject(owner.h, owner);
        }

        // Missing name parts take defaults: "dbo.Orders" parses with no server or database
        // identifier, so the current entry's server and database are used with schema "dbo" and
        // base "Orders". A missing schema or base becomes "".
        ObjectIdentity identity = new ObjectIdentity(
            record.Schema,
            record.Body,
            -1,
            objectName.ServerIdentifier == null ? database.Server.Name : objectName.ServerIdentifier.Value,
            objectName.DatabaseIdentifier == null ? database.Name : objectName.DatabaseIdentifier.Value,
            objectName.SchemaIdentifier == null ? "" : objectName.SchemaIdentifier.Value,
            objectName.BaseIdentifier == null ? "" : objectName.BaseIdentifier.Value);

        byName[record.Name].a(identity);
        database.AddObject(identity.h, identity);

        return 1;
    }

    /// <summary>
    /// Server entries created by lookups are never removed automatically, so empty entries can
    /// accumulate.
    /// </summary>
    public class ServerCollection
    {
        private Dictionary<string, ServerEntry> entries = new Dictionary<string, ServerEntry>();

        public ServerCollection()
        {
        }

        public int Count
        {
            get
            {
                return this.entries.Count;
            }
        }

        /// <summary>
        /// Skips server entries that exist only because of a lookup and hold no databases.
        /// </summary>
        public IEnumerable<ServerEntry> NonEmptyServers
        {
            get
            {
                return this.entries.Values.Where(server => server.Databases.Count() > 0).AsEnumerable();
            }
        }

        public ServerEntry GetOrAddServer(string name)
        {
            // The loading worker looks its entry up while the UI thread adds and removes entries, so
            // every change and lookup takes the cache's lock.
            lock (SyncRoot)
            {
                // The key is lower-cased, but the entry keeps the casing of the first name used to
                // create it.
                string key = name.ToLower();

                if (this.entries.ContainsKey(key))
                    return this.entries[key];

                ServerEntry server = new ServerEntry(name);
                server.Owner = this;
                this.entries[key] = server;

                return server;
            }
        }

        public void RemoveServer(string name)
        {
            lock (SyncRoot)
            {
                this.entries.Remove(name.ToLower());
            }
        }

        public void Clear()
        {
            lock (SyncRoot)
            {
                this.entries.Clear();
            }
        }
    }

    /// <summary>
    /// Databases and DatabaseCount read the dictionary without taking the lock; ContainsDatabase
    /// and the add and remove methods take it.
    /// </summary>
    public class ServerEntry
    {
        internal ServerCollection Owner;

        public readonly string Name;

        private Dictionary<string, DatabaseEntry> databases = new Dictionary<string, DatabaseEntry>();

        internal ServerEntry(string name)
        {
            this.Name = name;
        }

        public int DatabaseCount
        {
            get
            {
                return this.databases.Count;
            }
        }

        public IEnumerable<DatabaseEntry> Databases
        {
            get
            {
                return this.databases.Values.AsEnumerable();
            }
        }

        public bool ContainsDatabase(string name)
        {
            lock (SyncRoot)
            {
                return this.databases.ContainsKey(name.ToLower());
            }
        }

        /// <summary>
        /// As with servers, the entry keeps the first casing given, while lookups ignore case.
        /// </summary>
        public DatabaseEntry GetOrAddDatabase(string name)
        {
            lock (SyncRoot)
            {
                string key = name.ToLower();

                if (this.databases.ContainsKey(key))
                    return this.databases[key];

                DatabaseEntry database = new DatabaseEntry(name);
                database.Server = this;
                this.databases[key] = database;

                return database;
            }
        }

        public void RemoveDatabase(string name)
        {
            lock (SyncRoot)
            {
                this.databases.Remove(name.ToLower());
            }
        }
    }

    /// <summary>
    /// Holds one database's objects, stored under lower-cased names. ResetObjects swaps in an empty
    /// store instead of clearing the current one.
    /// </summary>
    public class DatabaseEntry
    {
        public readonly string Name;

        private ObjectStore<CachedObject> objects;

        internal ServerEntry Server;

        private bool isLoaded;
        private int recordCount;

        internal DatabaseEntry(string name)
        {
            this.Name = name;
            this.objects = new ObjectStore<CachedObject>();
        }

        public bool IsLoaded
        {
            get { return this.isLoaded; }
            set { this.isLoaded = value; }
        }

        public int RecordCount
        {
            get { return this.recordCount; }
            set { this.recordCount = value; }
        }

        internal void ResetObjects()
        {
            this.objects = new ObjectStore<CachedObject>();
        }

        internal void AddObject(string name, CachedObject item)
        {
            lock (SyncRoot)
                this.objects.f(name.ToLower(), item);
        }

        /// <summary>
        /// The store's matches are copied under the lock and then filtered outside it. Each value
        /// keeps only items whose k.h equals it, ignoring case. A value that would leave nothing
        /// stops the narrowing: with 5 matches and values "a", "b", if "a" leaves 2 and "b" would
        /// leave 0, those 2 are returned.
        /// </summary>
        internal IEnumerable<CachedObject> FindObjects(string name, bool exactMatch, params string[] values)
        {
            IEnumerable<CachedObject> matches;
            lock (SyncRoot)
                matches = this.objects.a(name.ToLower(), exactMatch).ToList();

            if (!matches.Any())
                return matches;

            foreach (string value in values)
            {
                IEnumerable<CachedObject> intersection = matches.Where(item => item.k != null && item.k.h.ToLower() == value.ToLower());

                if (!intersection.Any())
                    break;

                matches = intersection;
            }

            return matches;
        }
    }

    /// <summary>
    /// Holds one object row. Body and Signature are Base64 text in the file, and the line
    /// constructor reads the fields in the order ToString writes them: Id, Name, Schema, Body,
    /// Parent, Signature, Version.
    /// </summary>
    private class ObjectRecord
    {
        public int Id;
        public string Name;
        public string Schema;
        public byte[] Body;
        public string Parent;
        public byte[] Signature;
        public int Version;

        /// <summary>
        /// Used as the blank "previous" row, with Id 0 and null strings.
        /// </summary>
        public ObjectRecord()
        { }

        public ObjectRecord(DbDataReader reader)
        {
            this.Id = Convert.ToInt32(reader[StringTable.fe(35583)]);
            this.Body = (byte[])reader[StringTable.fe(35574)];
            this.Name = reader[StringTable.fe(35545)].ToString();
            this.Schema = reader[StringTable.fe(35538)].ToString();
            this.Parent = reader[StringTable.fe(35535)].ToString();
            this.Version = Convert.ToInt32(reader[StringTable.fe(46393)]);
            this.Signature = (byte[])reader[StringTable.fe(46388)];
        }

        /// <summary>
        /// Expects at least seven separated fields; fewer throw, and LoadFromFile then logs and
        /// skips the line.
        /// </summary>
        public ObjectRecord(string line)
        {
            string[] parts = line.Split(new[] { VsServices.Separator });

            this.Id = Convert.ToInt32(parts[0]);
            this.Name = parts[1];
            this.Schema = parts[2];
            this.Body = Convert.FromBase64String(parts[3]);
            this.Parent = parts[4];
            this.Signature = Convert.FromBase64String(parts[5]);
            this.Version = Convert.ToInt32(parts[6]);
        }

        public override string ToString()
        {
            return string.Format(StringTable.fe(46372),
                this.Id, VsServices.Separator,
                this.Name, VsServices.Separator,
                this.Schema, VsServices.Separator,
                Convert.ToBase64String(this.Body), VsServices.Separator,
                this.Parent, VsServices.Separator,
                Convert.ToBase64String(this.Signature), VsServices.Separator,
                this.Version);
        }
    }

    /// <summary>
    /// Holds one dependency row. Parent holds a possibly multi-part object name that AddDependency
    /// parses.
    /// </summary>
    private class DependencyRecord
    {
        public static string RecordKind = StringTable.fe(46483);

        public int Id;
        public string Name;
        public string Schema;
        public byte[] Body;
        public string Parent;

        public DependencyRecord()
        { }

        public DependencyRecord(DbDataReader reader)
        {
            this.Id = Convert.ToInt32(reader[StringTable.fe(46449)]);
            this.Name = reader[StringTable.fe(46440)].ToString();
            this.Body = (byte[])reader[StringTable.fe(46437)];
            this.Schema = reader[StringTable.fe(46420)].ToString();
            this.Parent = reader[StringTable.fe(46401)].ToString();
        }

        /// <summary>
        /// Field 0 is RecordKind, so the data starts at field 1.
        /// </summary>
        public DependencyRecord(string line)
        {
            string[] parts = line.Split(new[] { VsServices.Separator });

            this.Id = Convert.ToInt32(parts[1]);
            this.Name = parts[2];
            this.Schema = parts[3];
            this.Body = Convert.FromBase64String(parts[4]);
            this.Parent = parts[5];
        }

        public override string ToString()
        {
            return string.Format(StringTable.fe(46526),
                RecordKind, VsServices.Separator,
                this.Id, VsServices.Separator,
                this.Name, VsServices.Separator,
                this.Schema, VsServices.Separator,
                Convert.ToBase64String(this.Body), VsServices.Separator,
                this.Parent);
        }
    }

    /// <summary>
    /// Has the same layout as DependencyRecord, led by its own RecordKind, but can only be written,
    /// not parsed.
    /// </summary>
    private class ArchiveRecord
    {
        public static string RecordKind = StringTable.fe(46568);

        public int Id;
        public string Name;
        public string Schema;
        public byte[] Body;
        public string Parent;

        public ArchiveRecord()
        { }

        public override string ToString()
        {
            return string.Format(StringTable.fe(46487),
                RecordKind, VsServices.Separator,
                this.Id, VsServices.Separator,
                this.Name, VsServices.Separator,
                this.Schema, VsServices.Separator,
                Convert.ToBase64String(this.Body), VsServices.Separator,
                this.Parent);
        }
    }

    /// <summary>
    /// When DatabaseName is empty, both names come from ConnectionInfo. Otherwise DatabaseName is
    /// used as the server name and FallbackDatabase as the database name.
    /// </summary>
    private class ConnectionRequest
    {
        internal IVsTextView TextView;
        internal UIConnectionInfo ConnectionInfo;
        internal bool IsReady;
        internal string DatabaseName;
        internal string FallbackDatabase;

        public ConnectionRequest()
        { }

        internal bool HasDatabaseName()
        {
            return !string.IsNullOrEmpty(this.DatabaseName);
        }

        internal string GetServerName()
        {
            if (!this.HasDatabaseName())
                return AppResources.u(this.ConnectionInfo.ServerNameNoDot);

            return this.DatabaseName;
        }

        /// <summary>
        /// With DatabaseName set and FallbackDatabase empty, this returns "", not the connection's
        /// database.
        /// </summary>
        internal string GetDatabaseName()
        {
            if (!this.HasDatabaseName())
                return UIConnectionInfoUtil.GetDatabaseName(this.ConnectionInfo);

            return this.FallbackDatabase;
        }

        /// <summary>
        /// Wraps the resolved server and database names in fixed strings; the result is used in the
        /// progress message and as the query prefix.
        /// </summary>
        internal string BuildKey()
        {
            return string.Concat(
                StringTable.fe(46572),
                this.GetServerName(),
                StringTable.fe(46574),
                this.GetDatabaseName(),
                StringTable.fe(46562));
        }
    }
}
