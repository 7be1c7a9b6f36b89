/*
 * Keeps an in-memory index of script objects for each server and database, filled on a background
 * worker either from a gzip-compressed text file in the cache folder or by running a query on the
 * server, which it can also save to such a file. Selecting a window frame or adding a connection
 * builds a ConnectionRequest. StartCaching then checks the request against the filters, registers
 * an empty database entry and starts a progress dialog whose worker calls RunWorker and
 * LoadRequest. The object rows become a tree of owner, child and detail ScriptObjects, and
 * reference rows become QualifiedName children. One static lock, SyncRoot, guards the shared
 * dictionaries across the UI thread and the worker.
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
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

public partial class MetadataCache
{
  /// <summary>
  /// Holds one ServerEntry per server name. Names are compared without regard to case, but each
  /// entry keeps the spelling it was first added with.
  /// </summary>
  public class ServerCollection
  {
    /// <summary>
    /// Keys are always lowercased before use, so "SRV1" and "srv1" share one entry.
    /// </summary>
    private readonly Dictionary<string, ServerEntry> _servers = new Dictionary<string, ServerEntry>();

    public int Count
    {
      get
      {
        return _servers.Count;
      }
    }

    /// <summary>
    /// Lists only servers with at least one database entry, for example a server added only by a
    /// HasDatabase lookup.
    /// </summary>
    public IEnumerable<ServerEntry> NonEmptyEntries
    {
      get
      {
        return
          _servers.Values
            .Where(entry => entry.Databases.Count() > 0)
            .AsEnumerable();
      }
    }

    public ServerEntry GetOrAddServer(string key)
    {
      // The loading worker looks its entry up while the UI thread adds and removes entries, so
      // every change and lookup takes the cache's lock.
      lock (SyncRoot)
      {
        // Lowercasing here and in RemoveServer keeps add, lookup and remove on the same key
        // whatever casing the caller passes.
        var connectionKey = key.ToLower();
        if (_servers.ContainsKey(connectionKey))
          return _servers[connectionKey];

        // The back-reference lets an entry reach the collection that owns it.
        var entry = new ServerEntry(key) { owner = this };
        _servers[connectionKey] = entry;
        return entry;
      }
    }

    public void RemoveServer(string key)
    {
      lock (SyncRoot)
      {
        _servers.Remove(key.ToLower());
      }
    }

    public void Clear()
    {
      lock (SyncRoot)
      {
        _servers.Clear();
      }
    }
  }

  /// <summary>
  /// Holds the database entries of one server, keyed by lowercased database name, and gives each
  /// entry a link back to this server.
  /// </summary>
  public class ServerEntry
  {
    internal ServerCollection owner;
    public readonly string Name;
    private readonly Dictionary<string, DatabaseEntry> _databases = new Dictionary<string, DatabaseEntry>();

    internal ServerEntry(string name)
    {
      Name = name;
    }

    public int DatabaseCount
    {
      get
      {
        return _databases.Count;
      }
    }

    public IEnumerable<DatabaseEntry> Databases
    {
      get
      {
        return _databases.Values.AsEnumerable();
      }
    }

    public bool HasDatabase(string databaseName)
    {
      lock (SyncRoot)
      {
        // Case-insensitive check, matching the lowercased keys written by GetOrAddDatabase.
        return _databases.ContainsKey(databaseName.ToLower());
      }
    }

    public DatabaseEntry GetOrAddDatabase(string databaseName)
    {
      lock (SyncRoot)
      {
        var connectionKey = databaseName.ToLower();
        if (_databases.ContainsKey(connectionKey))
          return _databases[connectionKey];

        // DatabaseEntry uses this link to get the server name for cache file names and for filling
        // in qualified names.
        var entry = new DatabaseEntry(databaseName) { server = this };
        _databases[connectionKey] = entry;
        return entry;
      }
    }

    public void RemoveDatabase(string databaseName)
    {
      lock (SyncRoot)
      {
        _databases.Remove(databaseName.ToLower());
      }
    }
  }

  /// <summary>
  /// Holds the searchable object index of one database. The loaders fill it, and FindObjects
  /// queries it.
  /// </summary>
  public class DatabaseEntry
  {
    public readonly string Name;
    /// <summary>
    /// Keyed by lowercased object name. Reset swaps in a new empty index, so entries added by a
    /// cancelled or failed load are dropped.
    /// </summary>
    private NameIndex<ScriptObject> _objects;
    internal ServerEntry server;

    /// <summary>
    /// Only stored here. Whatever loads the database sets it.
    /// </summary>
    private bool isLoaded;
    private int _scriptCount;

    internal DatabaseEntry(string name)
    {
      Name = name;
      _objects = new NameIndex<ScriptObject>();
    }

    public bool IsLoaded
    {
      get
      {
        return isLoaded;
      }
      set
      {
        isLoaded = value;
      }
    }

    public int ScriptCount
    {
      get { return _scriptCount; }
      set { _scriptCount = value; }
    }

    internal void Reset()
    {
      _objects = new NameIndex<ScriptObject>();
    }

    /// <summary>
    /// Lowercases the name so that lookups in FindObjects are case-insensitive.
    /// </summary>
    internal void AddObject(string name, ScriptObject scriptObject)
    {
      lock (SyncRoot)
        _objects.Add(name.ToLower(), scriptObject);
    }

    /// <summary>
    /// Looks up matches by name, then narrows them by each parent name in turn. It stops at the
    /// first parent name that would leave nothing and keeps the last non-empty set. Example: 3
    /// matches, the first parent leaves 1 and the second leaves 0, so the 1 match is returned.
    /// </summary>
    internal IEnumerable<ScriptObject> FindObjects(string name, bool isExact, params string[] parentNames)
    {
      IEnumerable<ScriptObject> result;
      lock (SyncRoot)
        result = _objects.Find(name.ToLower(), isExact).ToList();
      if (!result.Any())
        return result;

      foreach (string parentName in parentNames)
      {
        IEnumerable<ScriptObject> filtered = result.Where(scriptObject => scriptObject.Parent != null
          && scriptObject.Parent.Name.ToLower() == parentName.ToLower());
        if (!filtered.Any())
          break;
        result = filtered;
      }

      return result;
    }
  }

  /// <summary>
  /// One object row: Id groups the rows of one object, Name is the owner, Schema and Data build the
  /// child, and ParentName, Hash and Size describe an optional detail node.
  /// </summary>
  private class ObjectRecord
  {
    public int Id;
    public string Name;
    public string Schema;
    public byte[] Data;
    public string ParentName;
    public byte[] Hash;
    public int Size;

    public ObjectRecord()
    {
    }

    public ObjectRecord(DbDataReader record)
    {
      Id = Convert.ToInt32(record[PayloadLoader.LookupPayload(31023)]);
      Name = record[PayloadLoader.LookupPayload(31092)].ToString();
      Schema = record[PayloadLoader.LookupPayload(31049)].ToString();
      Data = (byte[])record[PayloadLoader.LookupPayload(31064)];
      ParentName = record[PayloadLoader.LookupPayload(30876)].ToString();
      Hash = (byte[])record[PayloadLoader.LookupPayload(31103)];
      Size = Convert.ToInt32(record[PayloadLoader.LookupPayload(31087)]);
    }

    /// <summary>
    /// Reads a cache-file line in the field order written by ToString. Data and Hash are Base64, so
    /// binary bytes cannot contain the delimiter.
    /// </summary>
    public ObjectRecord(string linedelimitedString)
    {
      var split = linedelimitedString.Split(ServiceLocator.Delimiter);
      Id = Convert.ToInt32(split[0]);
      Name = split[1];
      Schema = split[2];
      Data = Convert.FromBase64String(split[3]);
      ParentName = split[4];
      Hash = Convert.FromBase64String(split[5]);
      Size = Convert.ToInt32(split[6]);
    }

    /// <summary>
    /// Writes the seven fields separated by the delimiter, the same order the line constructor
    /// reads.
    /// </summary>
    public override string ToString()
    {
      return string.Format(
        PayloadLoader.LookupPayload(30854),
        Id,
        ServiceLocator.Delimiter,
        Name,
        ServiceLocator.Delimiter,
        Schema,
        ServiceLocator.Delimiter,
        Convert.ToBase64String(Data),
        ServiceLocator.Delimiter,
        ParentName,
        ServiceLocator.Delimiter,
        Convert.ToBase64String(Hash),
        ServiceLocator.Delimiter,
        Size);
    }
  }

  /// <summary>
  /// One reference row, linking an owner name to another object named in ParentName. Its cache-file
  /// lines begin with Prefix, which is how LoadFromFile tells them from object lines.
  /// </summary>
  private class ReferenceRecord
  {
    public static string Prefix = PayloadLoader.LookupPayload(30771);

    public int Id;
    public string Name;
    public string Schema;
    public byte[] Data;
    public string ParentName;

    public ReferenceRecord()
    {
    }

    public ReferenceRecord(DbDataReader record)
    {
      Id = Convert.ToInt32(record[PayloadLoader.LookupPayload(30929)]);
      Name = record[PayloadLoader.LookupPayload(30921)].ToString();
      Schema = record[PayloadLoader.LookupPayload(30949)].ToString();
      Data = (byte[])record[PayloadLoader.LookupPayload(30964)];
      ParentName = record[PayloadLoader.LookupPayload(30938)].ToString();
    }

    public ReferenceRecord(string linedelimitedString)
    {
      var split = linedelimitedString.Split(ServiceLocator.Delimiter);
      // Field 0 holds the Prefix, so the values start at index 1.
      Id = Convert.ToInt32(split[1]);
      Name = split[2];
      Schema = split[3];
      Data = Convert.FromBase64String(split[4]);
      ParentName = split[5];
    }

    public override string ToString()
    {
      return string.Format(
        PayloadLoader.LookupPayload(30736),
        Prefix,
        ServiceLocator.Delimiter,
        Id,
        ServiceLocator.Delimiter,
        Name,
        ServiceLocator.Delimiter,
        Schema,
        ServiceLocator.Delimiter,
        Convert.ToBase64String(Data),
        ServiceLocator.Delimiter,
        ParentName);
    }
  }

  /// <summary>
  /// Has the same fields and line layout as ReferenceRecord, with its own Prefix.
  /// </summary>
  private class ExportRecord
  {
    public static string Prefix = PayloadLoader.LookupPayload(30810);

    public int Id;
    public string Name;
    public string Schema;
    public byte[] Data;
    public string ParentName;

    public ExportRecord()
    {
    }

    public override string ToString()
    {
      return string.Format(
        PayloadLoader.LookupPayload(30775),
        Prefix,
        ServiceLocator.Delimiter,
        Id,
        ServiceLocator.Delimiter,
        Name,
        ServiceLocator.Delimiter,
        Schema,
        ServiceLocator.Delimiter,
        Convert.ToBase64String(Data),
        ServiceLocator.Delimiter,
        ParentName);
    }
  }

  /// <summary>
  /// Describes one load. Database and DatabaseName hold a server name and a database name that
  /// replace the values taken from ConnectionInfo.
  /// </summary>
  private class ConnectionRequest
  {
    internal IVsTextView View;
    internal UIConnectionInfo ConnectionInfo;
    internal bool IsTrusted;
    internal string Database;
    internal string DatabaseName;

    /// <summary>
    /// True when a replacement server name was given. The getters below then return the stored
    /// names instead of reading ConnectionInfo.
    /// </summary>
    internal bool UsesDefaultDatabase()
    {
      return !string.IsNullOrEmpty(Database);
    }

    internal string GetServerName()
    {
      if (!UsesDefaultDatabase())
        return AppInfo.CleanServerName(ConnectionInfo.ServerNameNoDot);

      return Database;
    }

    internal string GetDatabaseName()
    {
      if (!UsesDefaultDatabase())
        return Microsoft.SqlServer.Management.UI.ConnectionDlg.UIConnectionInfoUtil.GetDatabaseName(ConnectionInfo);

      return DatabaseName;
    }

    /// <summary>
    /// Used both in the progress message and as a prefix of the server query.
    /// </summary>
    internal string BuildDescription()
    {
      return string.Concat(
        PayloadLoader.LookupPayload(30814),
        GetServerName(),
        PayloadLoader.LookupPayload(30784),
        GetDatabaseName(),
        PayloadLoader.LookupPayload(30788));
    }
  }

  /// <summary>
  /// Static, so every MetadataCache instance and all nested entries share one lock.
  /// </summary>
  private static readonly object SyncRoot = new object();

  private readonly ServerCollection servers;
  private readonly HostContext host;
  private bool isEnabled;
  private IList<CodeMap> filters;
  private IList<string> cachedNames;
  private string cacheFolder;
  private bool verbose;

  /// <summary>
  /// Registers OnFrameSelected, so selecting a query window can start caching its database.
  /// </summary>
  public MetadataCache(HostContext host)
  {
    this.host = host;
    filters = new List<CodeMap>();
    cachedNames = new List<string>();
    servers = new ServerCollection();
    cacheFolder = "";
    host.SelectionEvents.AddSelectionHandler(new SelectionEventListener.FrameSelectedHandler(OnFrameSelected));
  }

  public ServerCollection Servers => servers;

  /// <summary>
  /// Sanitizes a name by replacing spaces with underscores, converting it to lowercase and replacing invalid filename characters with underscores.
  /// Also appends ".txt" to the end of the filename.
  /// </summary>
  /// <param name="fileName"></param>
  /// <returns></returns>
  public string SanitizeFileName(string fileName)
  {
    // Convert to lowercase and replace invalid filename characters
    string sanitized = fileName.Replace(" ", "_").ToLower();
    // Example on Windows: "Sales DB:1" becomes "sales_db:1", then splitting on the invalid ':' and
    // joining with "_" gives "sales_db_1.txt".
    return $"{string.Join("_", sanitized.Split(Path.GetInvalidFileNameChars()))}.txt";
  }

  /// <summary>
  /// Lowercased names are compared with the lowercased "server, separator, database" name in
  /// LoadFromServer, which decides whether the results are written to a file in cacheFolderPath.
  /// </summary>
  public void SetExcludedNames(IList cacheDatabaseStrings, string cacheFolderPath)
  {
    this.cachedNames = cacheDatabaseStrings.OfType<string>().Select(name => name.ToLower()).ToList();
    this.cacheFolder = cacheFolderPath;
  }

  public void SetFilters(IList<CodeMap> filters)
  {
    this.filters = filters;
  }

  public void SetVerbose(bool verbose)
  {
    this.verbose = verbose;
  }

  /// <summary>
  /// When isChanged is true, every cached server is dropped, so later requests reload.
  /// </summary>
  public void SetState(bool isEnabled, bool isChanged)
  {
    this.isEnabled = isEnabled;
    if (isChanged)
    {
      servers.Clear();
    }
  }

  /// <summary>
  /// Returns nothing while the cache is disabled or the database has no entry. The HasDatabase
  /// check may add an empty server entry as it looks.
  /// </summary>
  public IEnumerable<ScriptObject> FindObjects(string serverKey, string databaseKey, string name, bool isExact, params string[] dependencyList)
  {
    if (!isEnabled || !HasDatabase(serverKey, databaseKey))
      return Enumerable.Empty<ScriptObject>();

    return servers.GetOrAddServer(serverKey).GetOrAddDatabase(databaseKey).FindObjects(name, isExact, dependencyList);
  }

  public bool TryAddConnection(UIConnectionInfo connectionInfo)
  {
    return TryAddConnectionToDatabase(connectionInfo, "", "");
  }

  /// <summary>
  /// Removes any existing entry first, so the StartCaching call below registers and loads the
  /// database again. Empty override strings mean the names come from connectionInfo.
  /// </summary>
  public bool TryAddConnectionToDatabase(UIConnectionInfo connectionInfo, string serverOride, string databaseOride)
  {
    if (connectionInfo == null)
      return false;

    AddConnection(connectionInfo, serverOride, databaseOride);

    var request = new ConnectionRequest
    {
      View = host.ConnectionMonitor.LastSentTextView,
      ConnectionInfo = connectionInfo,
      IsTrusted = true,
      Database = serverOride,
      DatabaseName = databaseOride
    };

    return StartCaching(request);
  }

  /// <summary>
  /// Works out the server and database names the same way ConnectionRequest does, and returns false
  /// only when one of them is null.
  /// </summary>
  public bool AddConnection(UIConnectionInfo connectionInfo, string serverOride, string databaseOride)
  {
    string serverName;
    if (serverOride == "")
    {
      serverName = AppInfo.CleanServerName(connectionInfo.ServerNameNoDot);
    }
    else
    {
      serverName = serverOride;
    }

    string database;
    if (databaseOride == "")
    {
      database = Microsoft.SqlServer.Management.UI.ConnectionDlg.UIConnectionInfoUtil.GetDatabaseName(connectionInfo);
    }
    else
    {
      database = databaseOride;
    }

    if (serverName == null || database == null)
      return false;

    // Removing the entry makes HasDatabase false until StartCaching adds it again.
    servers.GetOrAddServer(serverName).RemoveDatabase(database);
    return true;
  }

  public bool ClearServers()
  {
    servers.Clear();
    return true;
  }

  public bool RemoveServer(string serverKey)
  {
    servers.RemoveServer(serverKey);
    return true;
  }

  /// <summary>
  /// Returns false for an empty list without touching any entry. Otherwise, once the last database
  /// is gone, the server entry is removed as well.
  /// </summary>
  public bool RemoveDatabases(string serverKey, IList<string> databaseKeys)
  {
    if (databaseKeys.Count == 0)
      return false;

    ServerEntry entry = servers.GetOrAddServer(serverKey);
    foreach (string databaseKey in databaseKeys)
    {
      entry.RemoveDatabase(databaseKey);
    }

    if (entry.DatabaseCount == 0)
      servers.RemoveServer(entry.Name);

    return true;
  }

  /// <summary>
  /// Starts a load only when caching is enabled and the frame has a supported connection with a
  /// named database that has no entry yet.
  /// </summary>
  private bool OnFrameSelected(IVsWindowFrame windowFrame)
  {
    if (!isEnabled)
      return false;

    var connectionInfo = host.ConnectionMonitor.GetConnectionInfo(windowFrame);
    lock (SyncRoot)
    {
      if (connectionInfo == null || !ConnectionFactory.IsSupported(connectionInfo.ServerType) || string.IsNullOrEmpty(Microsoft.SqlServer.Management.UI.ConnectionDlg.UIConnectionInfoUtil.GetDatabaseName(connectionInfo)) || HasDatabase(AppInfo.CleanServerName(connectionInfo.ServerNameNoDot), Microsoft.SqlServer.Management.UI.ConnectionDlg.UIConnectionInfoUtil.GetDatabaseName(connectionInfo)))
        return false;
    }

    // No overrides, so the request takes both names from the connection info. IsTrusted is false
    // here and true for explicit connections.
    var request = new ConnectionRequest { ConnectionInfo = connectionInfo, IsTrusted = false };
    return StartCaching(request);
  }

  /// <summary>
  /// Each filter can block the request. A regex filter blocks when the server pattern matches and
  /// the database pattern matches or is empty. A plain filter blocks when the server names are
  /// equal ignoring case and the database name is equal or empty. Example: the plain filter
  /// ("PROD", "") blocks every database on server "prod".
  /// </summary>
  private bool StartCaching(ConnectionRequest request)
  {
    foreach (CodeMap filter in filters)
    {
      if (filter.UseRegex)
      {
        if (!Regex.IsMatch(request.GetServerName(), filter.ServerName))
          continue;

        if (!Regex.IsMatch(request.GetDatabaseName(), filter.DatabaseName) && filter.DatabaseName != "")
          continue;

        return false;
      }

      if (filter.ServerName.ToLower() != request.GetServerName().ToLower())
        continue;

      if (filter.DatabaseName.ToLower() == request.GetDatabaseName().ToLower())
        return false;

      if (filter.DatabaseName != "")
        continue;

      return false;
    }

    // Registering the entry before the worker starts makes HasDatabase true during the load, so
    // selecting the frame again does not start a second load.
    servers.GetOrAddServer(request.GetServerName()).GetOrAddDatabase(request.GetDatabaseName());

    var dialog = new ProgressDialog(new ProgressDialog.WorkFilter(RunWorker), PayloadLoader.LookupPayload(17600), true)
    {
      Message = PayloadLoader.LookupPayload(17656) + request.BuildDescription()
    };
    dialog.SetWorkerData(request);
    dialog.EnableMarquee();
    dialog.BeginWork(verbose);

    return true;
  }

  /// <summary>
  /// Gets the request back from the worker's Tag, then loads it on the worker thread.
  /// </summary>
  private bool RunWorker(SqlCommandWorker worker)
  {
    var request = worker.Tag as ConnectionRequest;
    return LoadRequest(request, worker);
  }

  /// <summary>
  /// GetOrAddServer creates an empty server entry if none exists, so this check can add servers.
  /// </summary>
  private bool HasDatabase(string serverKey, string databaseKey)
  {
    return servers.GetOrAddServer(serverKey).HasDatabase(databaseKey);
  }

  private bool LoadRequest(ConnectionRequest request, SqlCommandWorker worker)
  {
    DatabaseEntry database = servers.GetOrAddServer(request.GetServerName()).GetOrAddDatabase(request.GetDatabaseName());
    return LoadDatabase(request, database, worker);
  }

  /// <summary>
  /// Returns false when no cache file exists or the load is cancelled. Lines that fail to parse are
  /// logged and skipped. A failure outside a single line resets the entry and rethrows.
  /// </summary>
  private bool LoadFromFile(DatabaseEntry database, SqlCommandWorker worker)
  {
    // The name is "server, separator, database", passed through SanitizeFileName.
    string fileName = SanitizeFileName(string.Concat(database.server.Name, PayloadLoader.LookupPayload(17646), database.Name));
    string filePath = Path.Combine(cacheFolder, fileName);
    if (!File.Exists(filePath))
      return false;

    int total = 0;
    var previous = new ObjectRecord();
    var objectsByName = new Dictionary<string, ScriptObject>();
    var objectsById = new Dictionary<int, ScriptObject>();
    int count = 1;

    try
    {
      using (var originalFileStream = File.OpenRead(filePath))
      using (var gZipStream = new GZipStream(originalFileStream, CompressionMode.Decompress))
      using (var reader = new StreamReader(gZipStream))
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
            var entry = reader.ReadLine();
            // Lines starting with the reference Prefix and the delimiter are references, and all
            // other lines are object rows.
            if (entry.StartsWith(string.Format(PayloadLoader.LookupPayload(17425), ReferenceRecord.Prefix, ServiceLocator.Delimiter)))
            {
              var reference = new ReferenceRecord(entry);
              total += AddReferenceRecord(reference, database, objectsByName);
            }
            else
            {
              var record = new ObjectRecord(entry);
              total += AddObjectRecord(record, previous, database, objectsByName, objectsById);
              // Only object rows move previous forward, so reference lines between rows do not
              // break Id grouping.
              previous = record;
            }
            if (count++ % 200 == 0)
            {
              worker.Label = PayloadLoader.LookupPayload(17432) + total.ToString();
              worker.ReportProgress(worker.ProgressPercent);
            }
          }
          catch (Exception ex)
          {
            TraceLogger.LogException(PayloadLoader.LookupPayload(17464), ex.Message, ex);
          }
        }
      }

      database.ScriptCount = total;
    }
    catch
    {
      database.Reset();
      throw;
    }

    return true;
  }

  /// <summary>
  /// The first result set holds object rows and the optional second one holds references. When a
  /// database name list entry matches, each record is also written to a compressed cache file that
  /// is deleted unless the load finishes.
  /// </summary>
  private bool LoadFromServer(ConnectionRequest request, DatabaseEntry database, SqlCommandWorker worker)
  {
    string commandText = PayloadLoader.LookupPayload(17469);
    string prefix = "";
    // The description prefix is formatted into the query only when replacement names were given.
    if (request.UsesDefaultDatabase())
    {
      prefix = request.BuildDescription() + PayloadLoader.LookupPayload(30977);
    }
    commandText = string.Format(commandText, prefix);

    var previous = new ObjectRecord();
    int total = 0;
    string cacheName = string.Concat(database.server.Name, PayloadLoader.LookupPayload(30979), database.Name).ToLower();
    StreamWriter writer = null;
    string cacheFilePath = null;
    bool completed = false;
    if (cachedNames.Contains(cacheName))
    {
      string fileName = SanitizeFileName(cacheName);
      cacheFilePath = Path.Combine(cacheFolder, fileName);
      // The file is created before the query runs. The finally block removes it if the load is
      // cancelled or fails.
      writer = new StreamWriter(new GZipStream(File.Create(cacheFilePath), CompressionMode.Compress));
    }

    var objectsByName = new Dictionary<string, ScriptObject>();
    var objectsById = new Dictionary<int, ScriptObject>();

    try
    {
      using (var conn = ConnectionFactory.CreateConnection(request.ConnectionInfo))
      using (var cmd = ConnectionFactory.CreateCommand(commandText, conn))
      {
        worker.SetCommand(cmd);
        // The timeout is set in seconds, so the query gets up to ten minutes.
        cmd.CommandTimeout = 600;
        conn.Open();
        int count = 1;
        // CloseConnection closes the connection when the reader closes.
        var reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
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
          var record = new ObjectRecord(reader);
          total += AddObjectRecord(record, previous, database, objectsByName, objectsById);
          writer?.WriteLine(record.ToString());
          previous = record;
          if (count++ % 200 == 0)
          {
            worker.Label = PayloadLoader.LookupPayload(30982) + total.ToString();
            worker.ReportProgress(worker.ProgressPercent);
          }
        }
        // Reference rows are not counted toward the 200-row progress updates.
        if (reader.NextResult())
          while (reader.Read())
          {
            if (worker.CancellationPending)
            {
              database.Reset();
              return false;
            }
            var reference = new ReferenceRecord(reader);
            total += AddReferenceRecord(reference, database, objectsByName);
            writer?.WriteLine(reference.ToString());
          }
      }
      database.ScriptCount = total;
      completed = true;
    }
    catch (Exception ex)
    {
      // Drops any partial index before the exception is logged and rethrown to the worker.
      database.Reset();
      TraceLogger.LogException(PayloadLoader.LookupPayload(31036), ex.Message, ex);
      throw;
    }
    finally
    {
      writer?.Dispose();
      // completed is set only after both result sets finish, so cancelled runs also delete their
      // partial cache file here.
      if (!completed && writer != null && File.Exists(cacheFilePath))
        File.Delete(cacheFilePath);
      // Clears the command given to the worker on every exit path.
      worker.SetCommand(null);
    }

    return true;
  }

  /// <summary>
  /// Returns how many nodes it added, from 0 to 3. Example: rows (Id 5, Name "a", ParentName "x")
  /// then (Id 5, "a", "y") add owner, child and detail first, then only the detail "y".
  /// </summary>
  private int AddObjectRecord(ObjectRecord record, ObjectRecord previous, DatabaseEntry database, Dictionary<string, ScriptObject> objectsByName, Dictionary<int, ScriptObject> objectsById)
  {
    int added = 0;
    // Object rows arrive grouped by Id, so a row whose Id matches the previous row only adds
    // another child to the object already built. The first row always builds one, even with Id 0,
    // the blank starting record's Id.
    if (record.Id != previous.Id || !objectsById.ContainsKey(record.Id))
    {
      // One owner node per Name, with the one-byte data { 1 }. Later Ids with the same Name add
      // more children under it.
      if (!objectsByName.ContainsKey(record.Name))
      {
        var owner = new ScriptObject(record.Name, new byte[] { 1 });
        objectsByName.Add(record.Name, owner);
        database.AddObject(owner.Name, owner);
        added++;
      }

      var scriptObject = new ScriptObject(record.Schema, record.Data);
      objectsByName[record.Name].AddChild(scriptObject);
      objectsById[record.Id] = scriptObject;
      database.AddObject(scriptObject.Name, scriptObject);
      added++;
    }

    // The detail node hangs under the object for this Id, which the block above has built by now.
    if (record.ParentName != "")
    {
      var child = new ScriptObject(record.ParentName, record.Hash, record.Size);
      objectsById[record.Id].AddChild(child);
      database.AddObject(child.Name, child);
      added++;
    }

    return added;
  }

  /// <summary>
  /// Adds one QualifiedName under the owner for record.Name and returns 1, or returns 0 when
  /// ParentName does not parse as a schema object name. An owner created here is not counted.
  /// </summary>
  private int AddReferenceRecord(ReferenceRecord record, DatabaseEntry database, Dictionary<string, ScriptObject> objectsByName)
  {
    TSqlParser parser = AppInfo.CreateParser(false);
    SchemaObjectName objectName = null;
    using (var reader = new StringReader(record.ParentName))
    {
      IList<ParseError> errors;
      objectName = parser.ParseSchemaObjectName(reader, out errors);
      if (objectName == null)
        return 0;
    }

    // Reference rows can name an owner that no object row created, so the owner is made here if
    // needed.
    if (!objectsByName.ContainsKey(record.Name))
    {
      var owner = new ScriptObject(record.Name, new byte[] { 1 });
      objectsByName.Add(record.Name, owner);
      database.AddObject(owner.Name, owner);
    }

    // Parts missing from the parsed name take the current server and database, or an empty string
    // for schema and base. Example: "dbo.Orders" gets this entry's server and database, schema
    // "dbo" and base "Orders".
    var reference = new QualifiedName(
      record.Schema,
      record.Data,
      -1,
      objectName.ServerIdentifier == null ? database.server.Name : objectName.ServerIdentifier.Value,
      objectName.DatabaseIdentifier == null ? database.Name : objectName.DatabaseIdentifier.Value,
      objectName.SchemaIdentifier == null ? "" : objectName.SchemaIdentifier.Value,
      objectName.BaseIdentifier == null ? "" : objectName.BaseIdentifier.Value);

    objectsByName[record.Name].AddChild(reference);
    database.AddObject(reference.Name, reference);
    return 1;
  }
}
