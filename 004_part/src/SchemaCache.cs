/*
 * Keeps an in-memory tree of server, database and schema-object entries, keyed case-insensitively,
 * and fills a database's entry with a background load when the editor's active connection, or an
 * explicit import, names a database not yet held. View changes and imports build a
 * ConnectionRequest. TryLoad checks the request against the filter rules, registers the database
 * entry and starts a ProgressForm whose worker hands the request to LoadDatabase. LoadFromServer
 * reads object rows from a live query, and LoadFromFile reads them from a gzip-compressed file of
 * delimited text lines; for configured databases, LoadFromServer also writes its rows to that
 * file. AddScriptRecord and AddReferenceRecord turn rows into ConnectCallback items grouped under
 * per-name owner items, all guarded by one static lock shared with the UI thread's queries and
 * removals.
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

public partial class SchemaCache
{
    /// <summary>
    /// Maps lowercased server names to entries, so "SQL01" and "sql01" share one entry, and the
    /// spelling added first stays as its Name.
    /// </summary>
    public class ServerCollection
    {
        private Dictionary<string, ServerEntry> entries = new Dictionary<string, ServerEntry>();

        public int Count
        {
            get
            {
                return entries.Count;
            }
        }

        /// <summary>
        /// Leaves out server entries that hold no database, such as those that IsDatabaseCached
        /// creates merely by looking a server up.
        /// </summary>
        public IEnumerable<ServerEntry> NonEmptyServers
        {
            get
            {
                return entries.Values.Where(x => x.Databases.Count() > 0).AsEnumerable();
            }
        }

        public ServerEntry GetOrAddServer(string serverName)
        {
            // The loading worker looks its entry up while the UI thread adds and removes entries, so
            // every change and lookup takes the cache's lock.
            lock (syncRoot)
            {
                var key = serverName.ToLower();

                if (entries.ContainsKey(key))
                {
                    return entries[key];
                }

                var newServerEntry = new ServerEntry(serverName);
                entries[key] = newServerEntry;
                newServerEntry.owner = this;
                return newServerEntry;
            }
        }

        public void RemoveServer(string serverName)
        {
            lock (syncRoot)
            {
                entries.Remove(serverName.ToLower());
            }
        }

        public void Clear()
        {
            lock (syncRoot)
            {
                entries.Clear();
            }
        }
    }

    /// <summary>
    /// Holds one server's databases, keyed by lowercased name, just as ServerCollection keys
    /// servers.
    /// </summary>
    public class ServerEntry
    {
        internal ServerCollection owner;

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
                return databases.Count;
            }
        }

        public IEnumerable<DatabaseEntry> Databases
        {
            get
            {
                return databases.Values.AsEnumerable();
            }
        }

        /// <summary>
        /// Reports only that an entry exists, not that it has finished loading; TryLoad adds the
        /// entry before its load starts.
        /// </summary>
        public bool HasDatabase(string name)
        {
            lock (syncRoot)
            {
                return databases.ContainsKey(name.ToLower());
            }
        }

        public DatabaseEntry GetOrAddDatabase(string name)
        {
            lock (syncRoot)
            {
                var innerKey = name.ToLower();

                if (databases.ContainsKey(innerKey))
                {
                    return databases[innerKey];
                }

                var newDatabase = new DatabaseEntry(name);
                newDatabase.parent = this;
                databases[innerKey] = newDatabase;
                return newDatabase;
            }
        }

        public void RemoveDatabase(string name)
        {
            lock (syncRoot)
            {
                databases.Remove(name.ToLower());
            }
        }
    }

    /// <summary>
    /// Holds the objects loaded for one database, stored by lowercased name in a DatedList, plus
    /// the count that the last load recorded.
    /// </summary>
    public class DatabaseEntry
    {
        public readonly string Name;

        private DatedList<ConnectCallback> objects;

        internal ServerEntry parent;

        private bool isLoaded;
        private int size;

        internal DatabaseEntry(string name)
        {
            Name = name;
            objects = new DatedList<ConnectCallback>();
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
            }
        }

        /// <summary>
        /// The loaders set this to the number of objects they added; Reset leaves it unchanged.
        /// </summary>
        public int Size
        {
            get
            {
                return this.size;
            }
            set
            {
                this.size = value;
            }
        }

        /// <summary>
        /// Swaps in an empty list, dropping everything a cancelled or failed load had added; Name,
        /// Size and IsLoaded keep their values.
        /// </summary>
        internal void Reset()
        {
            objects = new DatedList<ConnectCallback>();
        }

        /// <summary>
        /// Stores the object under its lowercased name, so FindObjects matches it whatever case the
        /// caller uses.
        /// </summary>
        internal void AddObject(string name, ConnectCallback item)
        {
            lock (syncRoot)
            {
                objects.Add(name.ToLower(), item);
            }
        }

        /// <summary>
        /// Narrows the name matches by each parent name in turn, comparing case-insensitively. For
        /// example, matches {a.x, b.x} with parents ("b", "z") give {b.x} after "b"; "z" would
        /// leave nothing, so the loop stops and {b.x} is returned. A step that empties the set is
        /// thus ignored, along with every step after it.
        /// </summary>
        internal IEnumerable<ConnectCallback> FindObjects(string name, bool includeAll, params string[] parentNames)
        {
            IEnumerable<ConnectCallback> found;
            // The worker thread adds to the objects while a load runs, so they are read under the
            // same lock.
            lock (syncRoot)
            {
                // ToList copies the matches while the lock is held, so the filtering below runs on
                // that copy outside the lock.
                found = objects.Find(name.ToLower(), includeAll).ToList();
            }

            if (false == found.Any())
            {
                return found;
            }

            foreach (var parentName in parentNames)
            {
                var targetName = parentName;
                // The filter is deferred, so it captures its own copy of the parent name for each
                // pass.
                var filtered = found.Where(x => x.Parent != null && x.Parent.Name.ToLower() == targetName.ToLower());

                if (false == filtered.Any())
                {
                    break;
                }

                found = filtered;
            }

            return found;
        }
    }

    /// <summary>
    /// One object row, taken either from the first result set of the server query or from one line
    /// of a cache file.
    /// </summary>
    private class ScriptRecord
    {
        public int Id;
        public string Name;
        public string Owner;
        public byte[] Content;
        public string Kind;
        public byte[] Signature;
        public int Version;

        public ScriptRecord()
        {
        }

        /// <summary>
        /// Column names come from resource strings. Content and Signature are cast straight to
        /// byte[], so a DBNull in either column throws InvalidCastException.
        /// </summary>
        public ScriptRecord(DbDataReader reader)
        {
            this.Id = Convert.ToInt32(reader[ResourceStringLoader.GetString(22320)]);
            this.Name = reader[ResourceStringLoader.GetString(22505)].ToString();
            this.Owner = reader[ResourceStringLoader.GetString(22404)].ToString();
            this.Content = (byte[])reader[ResourceStringLoader.GetString(22494)];
            this.Kind = reader[ResourceStringLoader.GetString(22498)].ToString();
            this.Signature = (byte[])reader[ResourceStringLoader.GetString(22516)];
            this.Version = Convert.ToInt32(reader[ResourceStringLoader.GetString(22475)]);
        }

        /// <summary>
        /// Expects seven delimiter-separated fields in the order Id, Name, Owner, Base64 Content,
        /// Kind, Base64 Signature, Version; a line with fewer fields throws
        /// IndexOutOfRangeException, which LoadFromFile logs.
        /// </summary>
        public ScriptRecord(string line)
        {
            var parts = line.Split(new char[] { Delimiters.Field });

            this.Id = Convert.ToInt32(parts[0]);
            this.Name = parts[1];
            this.Owner = parts[2];
            this.Content = Convert.FromBase64String(parts[3]);
            this.Kind = parts[4];
            this.Signature = Convert.FromBase64String(parts[5]);
            this.Version = Convert.ToInt32(parts[6]);
        }

        /// <summary>
        /// Passes the fields in the same order the line constructor reads them, so cache files
        /// written here read back unchanged; the byte arrays are Base64-encoded so they fit on one
        /// text line.
        /// </summary>
        public override string ToString()
        {
            return string.Format(ResourceStringLoader.GetString(22425),
                this.Id, Delimiters.Field,
                this.Name, Delimiters.Field,
                this.Owner, Delimiters.Field,
                Convert.ToBase64String(this.Content), Delimiters.Field,
                this.Kind, Delimiters.Field,
                Convert.ToBase64String(this.Signature), Delimiters.Field,
                this.Version);
        }
    }

    /// <summary>
    /// One referenced-object row. Its cache line starts with Prefix, which is how LoadFromFile
    /// tells it apart from a ScriptRecord line.
    /// </summary>
    private class ReferenceRecord
    {
        public static string Prefix = ResourceStringLoader.GetString(22060);

        public int Id;
        public string Name;
        public string Owner;
        public byte[] Content;
        public string Kind;

        public ReferenceRecord()
        {
        }

        public ReferenceRecord(DbDataReader reader)
        {
            this.Id = Convert.ToInt32(reader[ResourceStringLoader.GetString(22450)]);
            this.Name = reader[ResourceStringLoader.GetString(22085)].ToString();
            this.Owner = reader[ResourceStringLoader.GetString(22110)].ToString();
            this.Content = (byte[])reader[ResourceStringLoader.GetString(22099)];
            this.Kind = reader[ResourceStringLoader.GetString(22114)].ToString();
        }

        /// <summary>
        /// Field 0 holds the Prefix, so every value sits one position later than in a ScriptRecord
        /// line.
        /// </summary>
        public ReferenceRecord(string line)
        {
            var parts = line.Split(new char[] { Delimiters.Field });

            this.Id = Convert.ToInt32(parts[1]);
            this.Name = parts[2];
            this.Owner = parts[3];
            this.Content = Convert.FromBase64String(parts[4]);
            this.Kind = parts[5];
        }

        public override string ToString()
        {
            return string.Format(ResourceStringLoader.GetString(22131),
                Prefix, Delimiters.Field,
                this.Id, Delimiters.Field,
                this.Name, Delimiters.Field,
                this.Owner, Delimiters.Field,
                Convert.ToBase64String(this.Content), Delimiters.Field,
                this.Kind);
        }
    }

    /// <summary>
    /// Writes the same line layout as ReferenceRecord, but with its own Prefix.
    /// </summary>
    private class SummaryRecord
    {
        public static string Prefix = ResourceStringLoader.GetString(22213);

        public int Id;
        public string Name;
        public string Owner;
        public byte[] Content;
        public string Kind;

        public SummaryRecord()
        {
        }

        public override string ToString()
        {
            return string.Format(ResourceStringLoader.GetString(22056),
                Prefix, Delimiters.Field,
                this.Id, Delimiters.Field,
                this.Name, Delimiters.Field,
                this.Owner, Delimiters.Field,
                Convert.ToBase64String(this.Content), Delimiters.Field,
                this.Kind);
        }
    }

    /// <summary>
    /// Describes one load. When databaseName is empty, the server and database come from the
    /// connection; otherwise databaseName is taken as the server name and fallbackDatabase as the
    /// database name.
    /// </summary>
    private class ConnectionRequest
    {
        internal IVsTextView view;
        internal UIConnectionInfo connection;
        internal bool isDefaultTarget;
        internal string databaseName;
        internal string fallbackDatabase;

        /// <summary>
        /// Returns true exactly when databaseName is non-empty, which makes both getters below use
        /// the request's own names instead of the connection's.
        /// </summary>
        internal bool HasNoDatabase()
        {
            return false == string.IsNullOrEmpty(databaseName);
        }

        internal string GetServerName()
        {
            if (false == this.HasNoDatabase())
            {
                return ApplicationState.NormalizeServerName(connection.ServerNameNoDot);
            }

            return databaseName;
        }

        internal string GetDatabaseName()
        {
            if (false == this.HasNoDatabase())
            {
                return UIConnectionInfoUtil.GetDatabaseName(connection);
            }

            return this.fallbackDatabase;
        }

        /// <summary>
        /// Builds the request's display and query key from the escaped server and database names
        /// between resource-string separators; string.Concat treats a null name as empty.
        /// </summary>
        internal string ToKey()
        {
            return string.Concat(
                ResourceStringLoader.GetString(22209),
                EscapeName(this.GetServerName()),
                ResourceStringLoader.GetString(22211),
                EscapeName(this.GetDatabaseName()),
                ResourceStringLoader.GetString(22239));
        }

        /// <summary>
        /// Doubles each ']' as bracket-delimited T-SQL identifiers require; for example, a]b
        /// becomes a]]b.
        /// </summary>
        private static string EscapeName(string name)
        {
            return name == null ? null : name.Replace("]", "]]");
        }
    }


    /// <summary>
    /// Subscribes to editor view changes at once. Until Configure sets a folder, the empty
    /// cacheFolder makes Path.Combine return bare file names, which resolve against the current
    /// directory.
    /// </summary>
    public SchemaCache(AddInHost inHost)
    {
        this.host = inHost;
        this.cacheFolder = "";
        this.cachedDatabases = new List<string>();
        this.filterRules = new List<FilterRule>();
        this.servers = new ServerCollection();
        inHost.ViewEvents.Add(this.OnViewChanged);
    }

    public ServerCollection Servers
    {
        get
        {
            return servers;
        }
    }

    /// <summary>
    /// Static, so one lock serialises every SchemaCache instance and every nested collection and
    /// object list.
    /// </summary>
    private static readonly object syncRoot = new object();

    private ServerCollection servers;
    private AddInHost host;
    private bool isEnabled;
    private IList<FilterRule> filterRules;
    private IList<string> cachedDatabases;
    private string cacheFolder;
    private bool isVerbose;


    /// <summary>
    /// Lowercases the path, replaces each ':\' with '&amp;#92;', then splits on the characters that
    /// Windows rejects in file names and joins the pieces with '+'. For example, "SRV\SQL01|Db"
    /// becomes "srv+sql01+db.xml".
    /// </summary>
    public string ToSafeFileName(string filePath)
    {
        var stripBadChars = filePath.Replace(@":\", @"&#92;").ToLower();

        return string.Join(@"+", stripBadChars.Split(System.IO.Path.GetInvalidFileNameChars())) + @".xml";
    }

    public void Configure(IList paths, string inFilePath)
    {
        // The names are lowercased so that LoadFromServer can compare them with its lowercased
        // server-and-database key.
        cachedDatabases = paths.OfType<string>().Select(x => x.ToLower()).ToList();
        cacheFolder = inFilePath;
    }

    public void SetFilterRules(IList<FilterRule> filters)
    {
        filterRules = filters;
    }

    public void SetVerbose(bool verbose)
    {
        isVerbose = verbose;
    }

    /// <summary>
    /// Disabling without clearCache keeps loaded entries; they come back into use when the cache is
    /// enabled again.
    /// </summary>
    public void SetEnabled(bool enabled, bool clearCache)
    {
        this.isEnabled = enabled;
        if (clearCache)
        {
            this.servers.Clear();
        }
    }

    /// <summary>
    /// Returns nothing while the cache is disabled or before TryLoad has registered the database.
    /// After that, a load that is still running can return a partial set.
    /// </summary>
    public IEnumerable<ConnectCallback> GetObjects(string serverName, string databaseName, string name, bool includeAll, params string[] parentNames)
    {
        if (!this.isEnabled || !this.IsDatabaseCached(serverName, databaseName))
        {
            return Enumerable.Empty<ConnectCallback>();
        }

        return servers.GetOrAddServer(serverName).GetOrAddDatabase(databaseName).FindObjects(name, includeAll, parentNames);
    }

    public bool ImportConnection(UIConnectionInfo connectionInfo)
    {
        return ImportConnectionWithTarget(connectionInfo, "", "");
    }

    /// <summary>
    /// An empty inServer makes both names come from the connection. A non-empty one becomes the
    /// request's server, with inDatabase as its database.
    /// </summary>
    public bool ImportConnectionWithTarget(UIConnectionInfo connectionInfo, string inServer, string inDatabase)
    {
        if (null == connectionInfo)
        {
            return false;
        }

        // Drops any existing entry so the load below starts fresh. The result is ignored, so a
        // null name does not stop the load.
        this.ImportDatabase(connectionInfo, inServer, inDatabase);

        var request = new ConnectionRequest()
        {
            view = host.Editor.ActiveView,
            connection = connectionInfo,
            isDefaultTarget = true,
            databaseName = inServer,
            fallbackDatabase = inDatabase
        };

        return this.TryLoad(request);
    }

    /// <summary>
    /// Falls back to the connection's names for any empty argument and returns false only when
    /// either resolved name is null.
    /// </summary>
    public bool ImportDatabase(UIConnectionInfo connectionInfo, string inServer, string inDatabase)
    {
        var server = inServer != "" ? inServer : ApplicationState.NormalizeServerName(connectionInfo.ServerNameNoDot);
        var db = inDatabase != "" ? inDatabase : UIConnectionInfoUtil.GetDatabaseName(connectionInfo);

        if (server == null || db == null)
        {
            return false;
        }

        // GetOrAddServer creates an empty server entry if none exists yet.
        servers.GetOrAddServer(server).RemoveDatabase(db);
        return true;
    }

    public bool ClearCache()
    {
        servers.Clear();
        return true;
    }

    public bool RemoveServer(string server)
    {
        servers.RemoveServer(server);
        return true;
    }

    /// <summary>
    /// Returns false for an empty list without touching the cache. An unknown server is created
    /// first, and then removed again because it holds no database.
    /// </summary>
    public bool RemoveDatabases(string server, IList<string> databases)
    {
        if (databases.Count == 0)
        {
            return false;
        }

        var entry = servers.GetOrAddServer(server);
        foreach (var item in databases)
        {
            entry.RemoveDatabase(item);
        }

        if (entry.DatabaseCount == 0)
        {
            servers.RemoveServer(entry.Name);
        }

        return true;
    }

    /// <summary>
    /// Starts a load only when the cache is enabled and the active connection is of a known server
    /// type, names a database, and that database has no entry yet.
    /// </summary>
    private bool OnViewChanged(IVsTextView view)
    {
        if (!this.isEnabled)
        {
            return false;
        }

        var connectionInfo = host.Editor.ActiveConnection;

        lock (syncRoot)
        {
            if (connectionInfo == null
                || !SqlHelper.IsKnownGuid(connectionInfo.ServerType)
                || string.IsNullOrEmpty(UIConnectionInfoUtil.GetDatabaseName(connectionInfo))
                || this.IsDatabaseCached(ApplicationState.NormalizeServerName(connectionInfo.ServerNameNoDot), UIConnectionInfoUtil.GetDatabaseName(connectionInfo)))
            {
                return false;
            }
        }

        var request = new ConnectionRequest()
        {
            connection = connectionInfo,
            isDefaultTarget = false
        };

        return this.TryLoad(request);
    }

    /// <summary>
    /// Skips the load when any rule matches both the server and the database, or matches the server
    /// with an empty database pattern. For example, a plain rule with server "prod" and database ""
    /// skips every database on "PROD"; a regex rule "^dev" / "tmp$" skips sales_tmp on dev1.
    /// </summary>
    private bool TryLoad(ConnectionRequest request)
    {
        foreach (var rule in filterRules)
        {
            if (rule.IsRegex)
            {
                if (false == Regex.IsMatch(request.GetServerName(), rule.ServerPattern))
                {
                    continue;
                }

                // Regex rules use Regex.IsMatch with default options, so they match
                // case-sensitively and anywhere in the name unless anchored.
                if (Regex.IsMatch(request.GetDatabaseName(), rule.DatabasePattern) || rule.DatabasePattern == "")
                {
                    return false;
                }
            }
            else
            {
                // Plain rules need the whole name to match, ignoring case.
                if (rule.ServerPattern.ToLower() != request.GetServerName().ToLower())
                {
                    continue;
                }

                if (rule.DatabasePattern.ToLower() == request.GetDatabaseName().ToLower() || rule.DatabasePattern == "")
                {
                    return false;
                }
            }
        }

        // Registers the database before the load runs. Later view changes then see it as cached
        // and start no second load, and queries can see objects as they arrive.
        servers.GetOrAddServer(request.GetServerName()).GetOrAddDatabase(request.GetDatabaseName());

        var form = new ProgressForm(new ProgressForm.WorkHandler(this.LoadInBackground), ResourceStringLoader.GetString(25155), true)
        {
            Detail = ResourceStringLoader.GetString(25195) + request.ToKey()
        };
        form.SetArgument(request);
        form.Start();
        form.Run(isVerbose);
        return true;
    }

    /// <summary>
    /// The as cast gives null if worker.Data is not a ConnectionRequest.
    /// </summary>
    private bool LoadInBackground(DatabaseWorker worker)
    {
        var request = worker.Data as ConnectionRequest;
        return this.LoadRequest(request, worker);
    }

    /// <summary>
    /// Looking a server up creates its entry when it is missing, which is why NonEmptyServers
    /// filters out empty servers.
    /// </summary>
    private bool IsDatabaseCached(string server, string database)
    {
        return servers.GetOrAddServer(server).HasDatabase(database);
    }

    private bool LoadRequest(ConnectionRequest request, DatabaseWorker worker)
    {
        var database = servers.GetOrAddServer(request.GetServerName()).GetOrAddDatabase(request.GetDatabaseName());
        return this.LoadDatabase(request, database, worker);
    }

    /// <summary>
    /// Returns false when no cache file exists for this server and database. The file name joins
    /// the two names with a resource-string separator before ToSafeFileName makes it file-safe.
    /// </summary>
    private bool LoadFromFile(DatabaseEntry database, DatabaseWorker worker)
    {
        var fileName = this.ToSafeFileName(database.parent.Name + ResourceStringLoader.GetString(25201) + database.Name);
        var filePath = Path.Combine(cacheFolder, fileName);

        if (false == File.Exists(filePath))
        {
            return false;
        }

        // These maps last for one load: owners links items to their owner item by Name, and byId
        // lets later rows with the same Id find their object.
        var count = 0;
        var owners = new Dictionary<string, ConnectCallback>();
        var byId = new Dictionary<int, ConnectCallback>();
        // A blank record with Id 0 stands before the first line, so the first line's Id is
        // compared with 0.
        var previous = new ScriptRecord();
        var lineNumber = 1;

        try
        {
            using (var fileStream = File.OpenRead(filePath))
            using (var zipStream = new GZipStream(fileStream, CompressionMode.Decompress))
            using (var reader = new StreamReader(zipStream))
            {
                while (reader.Peek() >= 0)
                {
                    if (worker.CancellationPending)
                    {
                        database.Reset();
                        return false;
                    }

                    try
                    {
                        var line = reader.ReadLine();

                        // Lines that begin with the ReferenceRecord prefix and field delimiter are
                        // reference rows; every other line is parsed as a script row.
                        if (line.StartsWith(string.Format(ResourceStringLoader.GetString(25202), ReferenceRecord.Prefix, Delimiters.Field)))
                        {
                            var reference = new ReferenceRecord(line);
                            count += this.AddReferenceRecord(reference, database, owners);
                        }
                        else
                        {
                            var record = new ScriptRecord(line);
                            count += this.AddScriptRecord(record, previous, database, owners, byId);
                            previous = record;
                        }

                        // Updates the progress message once every ConstantTable.Get(179) lines,
                        // rather than on every line.
                        if (lineNumber % ConstantTable.Get(179) == 0)
                        {
                            worker.Message = ResourceStringLoader.GetString(25099) + count.ToString();
                            worker.ReportProgress(worker.Progress);
                        }

                        lineNumber++;
                    }
                    catch (Exception ex)
                    {
                        // A bad line is logged and skipped. Because lineNumber++ and previous =
                        // record are skipped with it, the next line is compared with the last good
                        // script row.
                        TraceLogger.LogException(ResourceStringLoader.GetString(25131), ex.Message, ex);
                    }
                }
            }

            // Size holds the number of objects added, not the number of lines read.
            database.Size = count;
        }
        catch
        {
            // Failures outside the per-line handler, such as a missing gzip header, clear the
            // partly loaded objects and rethrow.
            database.Reset();
            throw;
        }

        return true;
    }

    /// <summary>
    /// Runs the object query against the request's connection. Script rows come from the first
    /// result set and reference rows from the second, and, for configured databases, each row is
    /// also written to the compressed cache file.
    /// </summary>
    private bool LoadFromServer(ConnectionRequest request, DatabaseEntry database, DatabaseWorker worker)
    {
        var query = ResourceStringLoader.GetString(25126);
        var prefix = "";

        // When the request carries its own target, the {0} placeholder in the query receives ToKey
        // plus a resource suffix; otherwise it receives an empty string.
        if (request.HasNoDatabase())
        {
            prefix = request.ToKey() + ResourceStringLoader.GetString(22274);
        }

        query = string.Format(query, prefix);

        var key = (database.parent.Name + ResourceStringLoader.GetString(22300) + database.Name).ToLower();
        var previous = new ScriptRecord();
        var count = 0;
        var completed = false;

        StreamWriter writer = null;
        // File.Create overwrites any earlier cache file for this database.
        if (cachedDatabases.Contains(key))
        {
            var fileName = this.ToSafeFileName(key);
            writer = new StreamWriter(new GZipStream(File.Create(Path.Combine(cacheFolder, fileName)), CompressionMode.Compress));
        }

        var owners = new Dictionary<string, ConnectCallback>();
        var byId = new Dictionary<int, ConnectCallback>();

        try
        {
            using (SqlConnection connection = SqlHelper.CreateConnectionFromInfo(request.connection))
            {
                using (SqlCommand command = SqlHelper.CreateCommand(query, connection))
                {
                    // The worker holds the running command until the finally block detaches it.
                    worker.AttachCommand(command);

                    command.CommandTimeout = ConstantTable.Get(180);
                    connection.Open();
                    SqlDataReader reader = command.ExecuteReader((CommandBehavior)ConstantTable.Get(62));
                    var lineNumber = 1;

                    // Checks once before the first row, so a cancellation made during
                    // ExecuteReader stops the load early.
                    if (worker.CancellationPending)
                    {
                        database.Reset();
                        return false;
                    }

                    while (reader.Read())
                    {
                        if (worker.CancellationPending)
                        {
                            database.Reset();
                            return false;
                        }

                        var record = new ScriptRecord(reader);
                        count += this.AddScriptRecord(record, previous, database, owners, byId);

                        if (writer != null)
                        {
                            writer.WriteLine(record.ToString());
                        }

                        previous = record;

                        if (lineNumber % ConstantTable.Get(179) == 0)
                        {
                            worker.Message = ResourceStringLoader.GetString(22297) + count.ToString();
                            worker.ReportProgress(worker.Progress);
                        }

                        lineNumber++;
                    }

                    // Reference rows are read only if the query returns a second result set.
                    if (reader.NextResult())
                    {
                        while (reader.Read())
                        {
                            if (worker.CancellationPending)
                            {
                                database.Reset();
                                return false;
                            }

                            var reference = new ReferenceRecord(reader);
                            count += this.AddReferenceRecord(reference, database, owners);

                            if (writer != null)
                            {
                                writer.WriteLine(reference.ToString());
                            }
                        }
                    }
                }
            }

            database.Size = count;
            // Only a load that reaches this point keeps its cache file; returning on cancellation
            // or throwing leaves completed false.
            completed = true;
        }
        catch (Exception ex)
        {
            // Clears partial objects, logs, and rethrows; the finally block still closes and
            // deletes the cache file.
            database.Reset();
            TraceLogger.LogException(ResourceStringLoader.GetString(22311), ex.Message, ex);
            throw;
        }
        finally
        {
            if (writer != null)
            {
                writer.Dispose();
                // A cancelled or failed load deletes its partial cache file.
                if (!completed)
                {
                    File.Delete(Path.Combine(cacheFolder, this.ToSafeFileName(key)));
                }
            }

            worker.AttachCommand(null);
        }

        return true;
    }

    /// <summary>
    /// For rows (5, dbo, T, c1), (5, dbo, T, c2) and (6, dbo, U, ""), taken as Id, Name, Owner,
    /// Kind, with no earlier rows: the first adds owner dbo, object T and child c1 (returns 3). The
    /// second adds only c2 (1). The third adds object U under dbo and no child (1), for a total of
    /// 5.
    /// </summary>
    private int AddScriptRecord(ScriptRecord record, ScriptRecord previous, DatabaseEntry database, Dictionary<string, ConnectCallback> owners, Dictionary<int, ConnectCallback> byId)
    {
        var count = 0;

        // Rows are expected grouped by Id. Only the first row of an Id creates the named owner
        // (once per Name) and the object itself; later rows with the same Id add only their Kind
        // child. The check compares against the previous row only, so rows of one Id must be
        // adjacent. The first row always creates its object, even with Id 0, the blank starting
        // record's Id.
        if (record.Id != previous.Id || false == byId.ContainsKey(record.Id))
        {
            if (false == owners.ContainsKey(record.Name))
            {
                // The owner item is created on first sight of a Name and counts toward the total.
                var owner = new ConnectCallback(record.Name, new byte[] { 1 });
                database.AddObject(owner.Name, owner);
                owners.Add(record.Name, owner);
                count += 1;
            }

            var item = new ConnectCallback(record.Owner, record.Content);
            owners[record.Name].AddChild(item);
            byId[record.Id] = item;
            database.AddObject(item.Name, item);
            count += 1;
        }

        // An empty Kind adds no child. When a row skips the block above, byId already holds its Id
        // from an earlier row of the same group.
        if (record.Kind != "")
        {
            var child = new ConnectCallback(record.Kind, record.Signature, record.Version);
            byId[record.Id].AddChild(child);
            database.AddObject(child.Name, child);
            count += 1;
        }

        return count;
    }

    /// <summary>
    /// Parses Kind as a multi-part T-SQL object name and adds one object for it under the owner
    /// item for Name. Returns 1, or 0 when no name can be parsed.
    /// </summary>
    private int AddReferenceRecord(ReferenceRecord reference, DatabaseEntry database, Dictionary<string, ConnectCallback> owners)
    {
        TSqlParser parser = ApplicationState.CreateParser(false);
        IList<ParseError> errors = null;
        SchemaObjectName objectName = null;

        using (var reader = new StringReader(reference.Kind))
        {
            // Parse errors are not checked; only a null result makes the row add nothing.
            objectName = parser.ParseSchemaObjectName(reader, out errors);
            if (objectName == null)
            {
                return 0;
            }
        }

        // An owner item created here is not counted, so the method returns 1 for the reference
        // object alone.
        if (false == owners.ContainsKey(reference.Name))
        {
            var owner = new ConnectCallback(reference.Name, new byte[] { 1 });
            owners.Add(reference.Name, owner);
            database.AddObject(owner.Name, owner);
        }

        // Missing server and database parts default to this entry's server and database, and
        // missing schema and base parts default to "". For example, Kind "dbo.Orders" gives this
        // server, this database, schema dbo and base Orders.
        var parsed = new ParsedObject(
            reference.Owner,
            reference.Content,
            -1,
            objectName.ServerIdentifier == null ? database.parent.Name : objectName.ServerIdentifier.Value,
            objectName.DatabaseIdentifier == null ? database.Name : objectName.DatabaseIdentifier.Value,
            objectName.SchemaIdentifier == null ? "" : objectName.SchemaIdentifier.Value,
            objectName.BaseIdentifier == null ? "" : objectName.BaseIdentifier.Value);

        database.AddObject(parsed.Name, parsed);
        owners[reference.Name].AddChild(parsed);
        return 1;
    }
}
