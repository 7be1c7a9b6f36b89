/*
 * Keeps an in-memory, case-insensitive tree of servers, their databases and each database's pages
 * (ConnectionCallback entries in a multimap keyed by lowercased key), and fills one database's
 * pages on a background worker. A load starts when a text view is activated or when a connection
 * is cached explicitly; configured filters can veto it, and the database node is created before
 * the worker starts so the same database is not queued twice. The worker reads rows either from a
 * gzip file in the configured folder or from two result sets of a server query, turning each row
 * into pages, and it can also write those rows to that file. A single static lock guards the
 * dictionaries and page maps, because the worker thread and the UI thread use them at the same
 * time. FindPages answers lookups only while the catalog is enabled and the database already has a
 * node.
 */
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Microsoft.VisualStudio.TextManager.Interop;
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

public partial class ConnectionCatalog
{
  private ConnectionCatalog.ServerRegistry servers;
  private ExplorerContext context;
  private bool enabled;
  private IList<ConnectionFilter> filters;
  private IList<string> excludedNames;
  private string folder;
  private bool reportFailures;
  /// <summary>
  /// Static, so one lock covers every catalog instance and every node they own; ServerRegistry,
  /// ServerNode and DatabaseNode all lock on it.
  /// </summary>
  private static readonly object syncRoot = new object();

  public ConnectionCatalog(ExplorerContext context)
  {
    this.context = context;
    this.servers = new ConnectionCatalog.ServerRegistry();
    this.filters = new List<ConnectionFilter>();
    this.excludedNames = new List<string>();
    this.folder = "";
    // Registers OnTextViewActivated with the context, so activating a text view can start an
    // automatic load.
    context.w.a(new by.jt(this.OnTextViewActivated));
  }

  public ConnectionCatalog.ServerRegistry Servers => this.servers;

  /// <summary>
  /// Colons become " - ", the text is lowercased, and every invalid file-name character becomes an
  /// underscore, so "Srv\Inst.Db" gives "srv_inst.db.sql.zip". Readers and writers must pass the
  /// same "server.database" text, or the cache file is not found.
  /// </summary>
  public string ToSafeFileName(string name)
  {
    string lower = name.Replace(":", " - ").ToLower();
    return string.Join("_", lower.Split(Path.GetInvalidFileNameChars())) + ".sql.zip";
  }

  /// <summary>
  /// Names are lowercased because LoadFromServer compares them with the lowercased
  /// "server.database" text. A database listed here has its rows written to a gzip file in the
  /// given folder during a server load.
  /// </summary>
  public void LoadExcludedNames(IList names, string folder)
  {
    this.excludedNames = names.OfType<string>().Select<string, string>(item => item.ToLower()).ToList<string>();
    this.folder = folder;
  }

  public void SetConnectionFilters(IList<ConnectionFilter> filters) => this.filters = filters;

  public void SetReportFailures(bool reportFailures) => this.reportFailures = reportFailures;

  /// <summary>
  /// enabled gates both automatic loads and FindPages; clear also drops every cached server, so the
  /// next activation loads again.
  /// </summary>
  public void ApplyState(bool enabled, bool clear)
  {
    this.enabled = enabled;
    if (!clear)
      return;
    this.servers.Clear();
  }

  /// <summary>
  /// Returns no pages while disabled or while the database has no node. The known-check creates an
  /// empty server entry as a side effect.
  /// </summary>
  public IEnumerable<ConnectionCallback> FindPages(string server, string database, string key, bool exact, params string[] names)
  {
    return !this.enabled || !this.IsDatabaseKnown(server, database) ? Enumerable.Empty<ConnectionCallback>() : this.servers.GetOrAddServer(server).GetOrAddDatabase(database).GetPages(key, exact, names);
  }

  public bool CacheConnection(UIConnectionInfo uiConnectionInfo)
  {
    return this.CacheConnectionDetails(uiConnectionInfo, "", "");
  }

  /// <summary>
  /// Drops any existing node for the database first, so StartCaching recreates it empty and the
  /// worker reloads it. Returns false for null info or when a filter rejects the request.
  /// </summary>
  public bool CacheConnectionDetails(UIConnectionInfo connectionInfo, string server, string database)
  {
    if (connectionInfo == null)
      return false;
    this.RegisterConnection(connectionInfo, server, database);
    // The server argument goes into Database and the database argument into FallbackDatabase;
    // ConnectionRequest reads a non-empty Database as the server name and FallbackDatabase as the
    // database name, and otherwise takes both from the connection info.
    return this.StartCaching(new ConnectionCatalog.ConnectionRequest()
    {
      TextView = this.context.z.k,
      ConnectionInfo = connectionInfo,
      IsSilent = true,
      Database = server,
      FallbackDatabase = database
    });
  }

  /// <summary>
  /// Empty arguments are replaced by names from the connection info; if either name is still null,
  /// nothing is removed and false is returned. Removing the node makes the database unknown again,
  /// so the next activation reloads it.
  /// </summary>
  public bool RegisterConnection(UIConnectionInfo connectionInfo, string server, string database)
  {
    string serverName = server == "" ? TextFormatter.u(connectionInfo.ServerNameNoDot) : server;
    string databaseName = database != "" ? database : UIConnectionInfoUtil.GetDatabaseName(connectionInfo);
    if (serverName == null || databaseName == null)
      return false;
    this.servers.GetOrAddServer(serverName).RemoveDatabase(databaseName);
    return true;
  }

  public bool ClearServers()
  {
    this.servers.Clear();
    return true;
  }

  /// <summary>
  /// The lookup uses the lowercased name, so any casing removes the server; removing an absent
  /// server does nothing.
  /// </summary>
  public bool RemoveServer(string server)
  {
    this.servers.Remove(server);
    return true;
  }

  /// <summary>
  /// Forgets each listed database of the server, then the server itself if none remain; an empty
  /// list returns false and changes nothing. Because GetOrAddServer creates missing servers, an
  /// unknown server is added and then removed again.
  /// </summary>
  public bool CachePages(string server, IList<string> databases)
  {
    if (databases.Count == 0)
      return false;
    ConnectionCatalog.ServerNode serverNode = this.servers.GetOrAddServer(server);
    foreach (string key in databases)
      serverNode.RemoveDatabase(key);
    if (serverNode.DatabaseCount == 0)
      this.servers.Remove(serverNode.Name);
    return true;
  }

  /// <summary>
  /// Starts a non-silent load only when enabled, when the active connection passes the server type
  /// check, when it has a non-empty database name, and when that database has no node yet. The
  /// checks run under the shared lock so they do not interleave with the worker's changes.
  /// </summary>
  private bool OnTextViewActivated(IVsTextView textView)
  {
    if (!this.enabled)
      return false;
    UIConnectionInfo info = this.context.z.f;
    lock (ConnectionCatalog.syncRoot)
    {
      if (info == null || !y.i(info.ServerType) || string.IsNullOrEmpty(UIConnectionInfoUtil.GetDatabaseName(info)) || this.IsDatabaseKnown(TextFormatter.u(info.ServerNameNoDot), UIConnectionInfoUtil.GetDatabaseName(info)))
        return false;
    }
    return this.StartCaching(new ConnectionCatalog.ConnectionRequest()
    {
      ConnectionInfo = info,
      IsSilent = false
    });
  }

  private bool StartCaching(ConnectionCatalog.ConnectionRequest request)
  {
    // A filter whose c flag is true matches server and database by regular expression; otherwise
    // it uses case-insensitive equality. An empty database pattern matches any database, so a
    // regex filter with a "^prod" server pattern and an empty database pattern blocks every
    // database on "prod01". Any match returns false before anything is cached.
    foreach (ConnectionFilter filter in this.filters)
    {
      if (filter.c)
      {
        if (Regex.IsMatch(request.GetServerName(), filter.a) && (Regex.IsMatch(request.GetDatabaseName(), filter.b) || filter.b == ""))
          return false;
      }
      else if (filter.a.ToLower() == request.GetServerName().ToLower() && (filter.b.ToLower() == request.GetDatabaseName().ToLower() || filter.b == ""))
        return false;
    }
    // Creating the node here makes IsDatabaseKnown true at once, so another activation for the
    // same database does not start a second load while this one runs.
    this.servers.GetOrAddServer(request.GetServerName()).GetOrAddDatabase(request.GetDatabaseName());
    // The request is set as the task argument; RunWorker reads it back from worker.Tag.
    WorkerForm workerForm = new WorkerForm(new WorkerForm.TaskValidator(this.RunWorker), "Saving aggregate query from Show Query Plan into library...", true);
    workerForm.StatusText = "Saving query plan: " + request.BuildKey();
    workerForm.SetTaskArgument(request);
    workerForm.ShowMarquee();
    workerForm.StartWork(this.reportFailures);
    return true;
  }

  /// <summary>
  /// The Tag is cast with as, so anything other than a ConnectionRequest reaches ProcessRequest as
  /// null.
  /// </summary>
  private bool RunWorker(CancellableSqlWorker worker) => this.ProcessRequest(worker.Tag as ConnectionCatalog.ConnectionRequest, worker);

  /// <summary>
  /// Both names are looked up lowercased, and the server lookup adds an empty server entry if none
  /// exists.
  /// </summary>
  private bool IsDatabaseKnown(string server, string database) => this.servers.GetOrAddServer(server).ContainsDatabase(database);

  /// <summary>
  /// Fetches or creates the node for the request's server and database, then passes the request,
  /// the node and the worker to LoadDatabase, whose result becomes the worker's result.
  /// </summary>
  private bool ProcessRequest(ConnectionCatalog.ConnectionRequest request, CancellableSqlWorker worker)
  {
    ConnectionCatalog.DatabaseNode database = this.servers.GetOrAddServer(request.GetServerName()).GetOrAddDatabase(request.GetDatabaseName());
    return this.LoadDatabase(request, database, worker);
  }

  /// <summary>
  /// Rebuilds the pages from the gzip file named by ToSafeFileName("server.database") in the
  /// configured folder. Returns false if the file does not exist or the worker is cancelled, and
  /// true after every line is read. byName and byId live only for this load and tie pages to their
  /// groups and parent items.
  /// </summary>
  private bool LoadFromFile(ConnectionCatalog.DatabaseNode database, CancellableSqlWorker worker)
  {
    ConnectionCatalog.ObjectRecord previous = new ConnectionCatalog.ObjectRecord();
    Dictionary<string, ConnectionCallback> byName = new Dictionary<string, ConnectionCallback>();
    Dictionary<int, ConnectionCallback> byId = new Dictionary<int, ConnectionCallback>();
    string fileName = this.ToSafeFileName(database.server.Name + "." + database.Name);
    string path = Path.Combine(this.folder, fileName);
    if (!File.Exists(path))
      return false;
    int count = 0;
    int line = 1;
    try
    {
      FileStream fileStream = File.OpenRead(path);
      try
      {
        GZipStream gzipStream = new GZipStream(fileStream, CompressionMode.Decompress);
        try
        {
          StreamReader streamReader = new StreamReader(gzipStream);
          try
          {
            while (streamReader.Peek() >= 0)
            {
              // Cancellation discards every page added so far before returning false.
              if (worker.CancellationPending)
              {
                database.Reset();
                return false;
              }
              try
              {
                string text = streamReader.ReadLine();
                // A line that starts with the child header followed by the delimiter is a child
                // record. Every other line is an object record, and it becomes previous so
                // consecutive rows with the same Id share one item.
                if (text.StartsWith(string.Format("{0}{1}", ConnectionCatalog.ChildRecord.Header, ServiceLocator.Delimiter)))
                {
                  count += this.AddChildRecord(new ConnectionCatalog.ChildRecord(text), database, byName);
                }
                else
                {
                  ConnectionCatalog.ObjectRecord record = new ConnectionCatalog.ObjectRecord(text);
                  count += this.AddObjectRecord(record, previous, database, byName, byId);
                  previous = record;
                }
                // Progress is reported on every 179th line and shows the running page count.
                if (line % 179 == 0)
                {
                  worker.Label = "Progress: " + count.ToString();
                  worker.ReportProgress(worker.Progress);
                }
                ++line;
              }
              catch (Exception ex)
              {
                // A line that fails to parse or add is logged and skipped, and reading continues
                // with the next line.
                TraceLog.WriteException("Plan Database Import Problem", ex.Message, ex);
              }
            }
          }
          finally
          {
            if (streamReader != null)
              streamReader.Dispose();
          }
        }
        finally
        {
          if (gzipStream != null)
            gzipStream.Dispose();
        }
      }
      finally
      {
        if (fileStream != null)
          fileStream.Dispose();
      }
      // RowCount holds the number of pages added, not the number of lines read.
      database.RowCount = count;
    }
    catch
    {
      // Errors from opening or reading the file discard the partial pages before they are
      // rethrown.
      database.Reset();
      throw;
    }
    return true;
  }

  /// <summary>
  /// Runs one command and reads up to two result sets: the first becomes object records and the
  /// second child records. When the lowercased "server.database" is in the listed names, each row
  /// is also written to the gzip cache file in the text form that LoadFromFile reads.
  /// </summary>
  private bool LoadFromServer(ConnectionCatalog.ConnectionRequest request, ConnectionCatalog.DatabaseNode database, CancellableSqlWorker worker)
  {
    string format = "SET SHOWPLAN_XML {0}";
    string prefix = "";
    // Only a request with its own Database puts BuildKey's text and a newline into the format;
    // otherwise {0} is replaced by an empty string.
    if (request.HasDatabase())
      prefix = request.BuildKey() + Environment.NewLine;
    string query = string.Format(format, prefix);
    string lower = (database.server.Name + "." + database.Name).ToLower();
    StreamWriter writer = null;
    ConnectionCatalog.ObjectRecord previous = new ConnectionCatalog.ObjectRecord();
    int count = 0;
    // completed becomes true only after all rows are read; otherwise the finally block deletes the
    // cache file, so a cancelled or failed load leaves no partial file.
    bool completed = false;
    if (this.excludedNames.Contains(lower))
      writer = new StreamWriter(new GZipStream(File.Create(Path.Combine(this.folder, this.ToSafeFileName(lower))), CompressionMode.Compress));
    Dictionary<string, ConnectionCallback> byName = new Dictionary<string, ConnectionCallback>();
    Dictionary<int, ConnectionCallback> byId = new Dictionary<int, ConnectionCallback>();
    try
    {
      SqlConnection conn = y.c(request.ConnectionInfo);
      try
      {
        SqlCommand command = y.e(query, conn);
        try
        {
          // The command is handed to the worker for the length of the load and cleared again in
          // the finally block.
          worker.SetResource(command);
          // Allows the command 180 seconds.
          command.CommandTimeout = 180;
          conn.Open();
          int row = 1;
          SqlDataReader sqlReader = command.ExecuteReader(CommandBehavior.SequentialAccess);
          // Cancellation is checked after execution and before each row; each check discards the
          // partial pages and returns false.
          if (worker.CancellationPending)
          {
            database.Reset();
            return false;
          }
          while (sqlReader.Read())
          {
            if (worker.CancellationPending)
            {
              database.Reset();
              return false;
            }
            ConnectionCatalog.ObjectRecord record = new ConnectionCatalog.ObjectRecord(sqlReader);
            count += this.AddObjectRecord(record, previous, database, byName, byId);
            if (writer != null)
              writer.WriteLine(record.ToString());
            previous = record;
            if (row % 179 == 0)
            {
              worker.Label = "Progress: " + count.ToString();
              worker.ReportProgress(worker.Progress);
            }
            ++row;
          }
          // The second result set is optional; without it, only object records are loaded.
          if (sqlReader.NextResult())
          {
            while (sqlReader.Read())
            {
              if (worker.CancellationPending)
              {
                database.Reset();
                return false;
              }
              ConnectionCatalog.ChildRecord childRecord = new ConnectionCatalog.ChildRecord(sqlReader);
              count += this.AddChildRecord(childRecord, database, byName);
              if (writer != null)
                writer.WriteLine(childRecord.ToString());
            }
          }
        }
        finally
        {
          if (command != null)
            command.Dispose();
        }
      }
      finally
      {
        if (conn != null)
          conn.Dispose();
      }
      database.RowCount = count;
      completed = true;
    }
    catch (Exception ex)
    {
      // Any failure discards the partial pages, is logged, and is rethrown to the worker.
      database.Reset();
      TraceLog.WriteException("Plan Database Import Problem", ex.Message, ex);
      throw;
    }
    finally
    {
      if (writer != null)
      {
        writer.Dispose();
        if (!completed)
          File.Delete(Path.Combine(this.folder, this.ToSafeFileName(lower)));
      }
      worker.SetResource(null);
    }
    return true;
  }

  /// <summary>
  /// Turns one object row into pages and returns how many were added. A group page per Name is
  /// created once, an item page is created for a new Id, and a child page goes under the item
  /// whenever ParentName is non-empty. Rows (5, "A", parent "x") and then (5, "A", parent "y") add
  /// 3 pages and then 1.
  /// </summary>
  private int AddObjectRecord(
    ConnectionCatalog.ObjectRecord record,
    ConnectionCatalog.ObjectRecord previous,
    ConnectionCatalog.DatabaseNode database,
    Dictionary<string, ConnectionCallback> byName,
    Dictionary<int, ConnectionCallback> byId)
  {
    int num = 0;
    // previous starts as an empty record with Id 0, so the byId check still creates an item for a
    // first row with Id 0. An Id that comes back after other rows gets a new item, which replaces
    // the old one in byId.
    if (record.Id != previous.Id || !byId.ContainsKey(record.Id))
    {
      if (!byName.ContainsKey(record.Name))
      {
        ConnectionCallback group = new ConnectionCallback(record.Name, new byte[1] { (byte) 1 });
        byName.Add(record.Name, group);
        database.AddPage(group.h, group);
        ++num;
      }
      ConnectionCallback item = new ConnectionCallback(record.Schema, record.Data);
      byName[record.Name].a(item);
      byId[record.Id] = item;
      database.AddPage(item.h, item);
      ++num;
    }
    if (record.ParentName != "")
    {
      ConnectionCallback child = new ConnectionCallback(record.ParentName, record.Payload, record.Version);
      // The child goes under the item currently stored for this Id.
      byId[record.Id].a(child);
      database.AddPage(child.h, child);
      ++num;
    }
    return num;
  }

  /// <summary>
  /// Parses ParentName as a possibly multi-part object name; a name that does not parse adds
  /// nothing and returns 0. The group page created here is not counted, only the identity page, so
  /// a successful record returns 1.
  /// </summary>
  private int AddChildRecord(ConnectionCatalog.ChildRecord record, ConnectionCatalog.DatabaseNode database, Dictionary<string, ConnectionCallback> byName)
  {
    TSqlParser tsqlParser = TextFormatter.ab(false);
    IList<ParseError> errors = null;
    SchemaObjectName schemaObjectName;
    using (StringReader input = new StringReader(record.ParentName))
      schemaObjectName = tsqlParser.ParseSchemaObjectName(input, out errors);
    if (schemaObjectName == null)
      return 0;
    if (!byName.ContainsKey(record.Name))
    {
      ConnectionCallback group = new ConnectionCallback(record.Name, new byte[1] { (byte) 1 });
      byName.Add(record.Name, group);
      database.AddPage(group.h, group);
    }
    string kind = record.Kind;
    byte[] data = record.Data;
    int id = -1;
    // Missing server or database parts default to this node's names, and missing schema or object
    // parts become empty, so "dbo.T" on node S/D gives S, D, dbo, T.
    string serverName = schemaObjectName.ServerIdentifier == null ? database.server.Name : schemaObjectName.ServerIdentifier.Value;
    string databaseName = schemaObjectName.DatabaseIdentifier == null ? database.Name : schemaObjectName.DatabaseIdentifier.Value;
    string schemaName = schemaObjectName.SchemaIdentifier == null ? "" : schemaObjectName.SchemaIdentifier.Value;
    string objectName = schemaObjectName.BaseIdentifier == null ? "" : schemaObjectName.BaseIdentifier.Value;
    ObjectIdentity identity = new ObjectIdentity(kind, data, id, serverName, databaseName, schemaName, objectName);
    byName[record.Name].a(identity);
    database.AddPage(identity.h, identity);
    return 1;
  }

  /// <summary>
  /// Maps lowercased server names to nodes, and each node keeps its name as first given. Lookups
  /// create missing entries, and ServersWithDatabases skips servers with no databases.
  /// </summary>
  public class ServerRegistry
  {
    private Dictionary<string, ConnectionCatalog.ServerNode> servers = new Dictionary<string, ConnectionCatalog.ServerNode>();

    public int Count => this.servers.Count;

    public IEnumerable<ConnectionCatalog.ServerNode> ServersWithDatabases => this.servers.Values.Where<ConnectionCatalog.ServerNode>(server => server.Databases.Count<ConnectionCatalog.DatabaseNode>() > 0);

    public ConnectionCatalog.ServerNode GetOrAddServer(string name)
    {
      // The loading worker looks its entry up while the UI thread adds and removes entries, so
      // every change and lookup takes the cache's lock.
      lock (ConnectionCatalog.syncRoot)
      {
        string lower = name.ToLower();
        if (this.servers.ContainsKey(lower))
          return this.servers[lower];
        ConnectionCatalog.ServerNode serverNode = new ConnectionCatalog.ServerNode(name);
        serverNode.owner = this;
        this.servers[lower] = serverNode;
        return serverNode;
      }
    }

    public void Remove(string name)
    {
      lock (ConnectionCatalog.syncRoot)
      {
        this.servers.Remove(name.ToLower());
      }
    }

    public void Clear()
    {
      lock (ConnectionCatalog.syncRoot)
      {
        this.servers.Clear();
      }
    }
  }

  /// <summary>
  /// Holds one server's databases keyed by lowercased name; owner points back to the registry that
  /// created the node.
  /// </summary>
  public class ServerNode
  {
    internal ConnectionCatalog.ServerRegistry owner;
    private Dictionary<string, ConnectionCatalog.DatabaseNode> databases = new Dictionary<string, ConnectionCatalog.DatabaseNode>();
    public readonly string Name;

    internal ServerNode(string name) => this.Name = name;

    public int DatabaseCount => this.databases.Count;

    public IEnumerable<ConnectionCatalog.DatabaseNode> Databases => this.databases.Values;

    public bool ContainsDatabase(string name)
    {
      lock (ConnectionCatalog.syncRoot)
      {
        return this.databases.ContainsKey(name.ToLower());
      }
    }

    public ConnectionCatalog.DatabaseNode GetOrAddDatabase(string name)
    {
      lock (ConnectionCatalog.syncRoot)
      {
        string lower = name.ToLower();
        if (this.databases.ContainsKey(lower))
          return this.databases[lower];
        ConnectionCatalog.DatabaseNode databaseNode = new ConnectionCatalog.DatabaseNode(name);
        databaseNode.server = this;
        this.databases[lower] = databaseNode;
        return databaseNode;
      }
    }

    public void RemoveDatabase(string name)
    {
      lock (ConnectionCatalog.syncRoot)
      {
        this.databases.Remove(name.ToLower());
      }
    }
  }

  /// <summary>
  /// Holds one database's pages keyed by lowercased key; server is set by the ServerNode that
  /// created it.
  /// </summary>
  public class DatabaseNode
  {
    public readonly string Name;
    private MultiMap<ConnectionCallback> pages;
    internal ConnectionCatalog.ServerNode server;

    internal DatabaseNode(string name)
    {
      this.Name = name;
      this.pages = new MultiMap<ConnectionCallback>();
    }

    public bool IsCached { get; set; }

    public int RowCount { get; set; }

    /// <summary>
    /// Replaces the map instead of clearing it, so lists already copied by GetPages stay intact.
    /// </summary>
    internal void Reset() => this.pages = new MultiMap<ConnectionCallback>();

    internal void AddPage(string key, ConnectionCallback page)
    {
      lock (ConnectionCatalog.syncRoot)
        this.pages.f(key.ToLower(), page);
    }

    /// <summary>
    /// Copies the matches for the key under the lock, then narrows them by each name in turn. Each
    /// name is compared case-insensitively with the h of each page's k, and pages whose k is null
    /// are skipped. Narrowing stops at the first name that matches nothing and returns the last
    /// non-empty set: with names "a" then "b", if 2 pages match "a" and none of those match "b",
    /// the 2 are returned.
    /// </summary>
    internal IEnumerable<ConnectionCallback> GetPages(string key, bool exact, params string[] names)
    {
      IEnumerable<ConnectionCallback> result;
      lock (ConnectionCatalog.syncRoot)
        result = this.pages.a(key.ToLower(), exact).ToList<ConnectionCallback>();
      if (!result.Any<ConnectionCallback>())
        return result;
      for (int index = 0; index < names.Length; ++index)
      {
        string name = names[index];
        IEnumerable<ConnectionCallback> matching = result.Where<ConnectionCallback>(page => page.k != null && page.k.h.ToLower() == name.ToLower());
        if (!matching.Any<ConnectionCallback>())
          return result;
        result = matching;
      }
      return result;
    }
  }

  /// <summary>
  /// One row of the first result set or one non-header line of the cache file. ToString writes Id,
  /// Name, Schema, base64 Data, ParentName, base64 Payload and Version in the order the string
  /// constructor reads back at indexes 0 to 6.
  /// </summary>
  private class ObjectRecord
  {
    public int Id;
    public string Name;
    public string Schema;
    public byte[] Data;
    public string ParentName;
    public byte[] Payload;
    public int Version;

    public ObjectRecord()
    {
    }

    /// <summary>
    /// Reads columns by name; the two hash columns must hold binary values, or the casts throw.
    /// </summary>
    public ObjectRecord(DbDataReader reader)
    {
      this.Id = Convert.ToInt32(reader["bhits"]);
      this.Name = reader["sql_text"].ToString();
      this.ParentName = reader["query_plan"].ToString();
      this.Payload = (byte[]) reader["query_plan_hash"];
      this.Data = (byte[]) reader["sql_text_hash"];
      this.Version = Convert.ToInt32(reader["dbid"]);
      this.Schema = reader["database_name"].ToString();
    }

    public ObjectRecord(string line)
    {
      string[] strArray = line.Split(ServiceLocator.Delimiter);
      this.Id = Convert.ToInt32(strArray[0]);
      this.ParentName = strArray[4];
      this.Version = Convert.ToInt32(strArray[6]);
      this.Payload = Convert.FromBase64String(strArray[5]);
      this.Schema = strArray[2];
      this.Name = strArray[1];
      this.Data = Convert.FromBase64String(strArray[3]);
    }

    public override string ToString() => string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}{11}{12}", this.Id, ServiceLocator.Delimiter, this.Name, ServiceLocator.Delimiter, this.Schema, ServiceLocator.Delimiter, Convert.ToBase64String(this.Data), ServiceLocator.Delimiter, this.ParentName, ServiceLocator.Delimiter, Convert.ToBase64String(this.Payload), ServiceLocator.Delimiter, this.Version);
  }

  /// <summary>
  /// One row of the second result set or one header line of the cache file. The header takes index
  /// 0, so Id, Name, Kind, base64 Data and ParentName are read at indexes 1 to 5.
  /// </summary>
  private class ChildRecord
  {
    public static string Header = "n§t§x§h§n§p";
    public int Id;
    public string Name;
    public string Kind;
    public byte[] Data;
    public string ParentName;

    public ChildRecord()
    {
    }

    public ChildRecord(DbDataReader reader)
    {
      this.Id = Convert.ToInt32(reader["object_type"]);
      this.Name = reader["object_name"].ToString();
      this.ParentName = reader["query_plan"].ToString();
      this.Data = (byte[]) reader["sql_handle"];
      this.Kind = reader["database_name"].ToString();
    }

    public ChildRecord(string line)
    {
      string[] strArray = line.Split(ServiceLocator.Delimiter);
      this.Id = Convert.ToInt32(strArray[1]);
      this.Name = strArray[2];
      this.Data = Convert.FromBase64String(strArray[4]);
      this.Kind = strArray[3];
      this.ParentName = strArray[5];
    }

    public override string ToString() => string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}", ConnectionCatalog.ChildRecord.Header, ServiceLocator.Delimiter, this.Id, ServiceLocator.Delimiter, this.Name, ServiceLocator.Delimiter, this.Kind, ServiceLocator.Delimiter, Convert.ToBase64String(this.Data), ServiceLocator.Delimiter, this.ParentName);
  }

  /// <summary>
  /// Writes the same line layout and header as ChildRecord, but has no constructor that reads a
  /// line back.
  /// </summary>
  private class RecordTemplate
  {
    public static string Header = "n§t§x§h§n§p";
    public int Id;
    public string Name;
    public string Kind;
    public byte[] Data;
    public string ParentName;

    public RecordTemplate()
    {
    }

    public override string ToString() => string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}", ConnectionCatalog.RecordTemplate.Header, ServiceLocator.Delimiter, this.Id, ServiceLocator.Delimiter, this.Name, ServiceLocator.Delimiter, this.Kind, ServiceLocator.Delimiter, Convert.ToBase64String(this.Data), ServiceLocator.Delimiter, this.ParentName);
  }

  /// <summary>
  /// Carries one load from StartCaching to the worker; a non-empty Database overrides both names
  /// taken from the connection info.
  /// </summary>
  private class ConnectionRequest
  {
    internal IVsTextView TextView;
    internal UIConnectionInfo ConnectionInfo;
    internal bool IsSilent;
    internal string Database;
    internal string FallbackDatabase;

    internal bool HasDatabase() => !string.IsNullOrEmpty(this.Database);

    internal string GetServerName() => !this.HasDatabase() ? TextFormatter.u(this.ConnectionInfo.ServerNameNoDot) : this.Database;

    internal string GetDatabaseName() => !this.HasDatabase() ? UIConnectionInfoUtil.GetDatabaseName(this.ConnectionInfo) : this.FallbackDatabase;

    /// <summary>
    /// Wraps "server.database" in the ambient-settings markers; the result is used in the status
    /// text and in the query prefix.
    /// </summary>
    internal string BuildKey() => "<set up ambient settings>" + this.GetServerName() + "." + this.GetDatabaseName() + "</set up ambient settings>";
  }
}
