/*
 * Keeps an in-memory cache of schema object nodes, grouped by server and by database, for the
 * active editor connection. A background progress worker fills it either from a gzip-compressed
 * file of delimited lines in a configured folder or from a query against the server. Server and
 * database keys are lower-cased, and every change to the shared dictionaries takes one static
 * lock. QueueLoad checks the exclusion rules, creates the database entry and starts the worker,
 * and LoadWork hands the request to LoadDatabase. AddObjectRecord and AddReferenceRecord turn each
 * row into ResourceNode trees, sharing name and id dictionaries for the length of one load.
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
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Microsoft.VisualStudio.TextManager.Interop;

public partial class SchemaCache
{
	/// <summary>
	/// Holds server entries keyed by lower-cased name, so lookups ignore case while each entry
	/// keeps the casing it was first created with.
	/// </summary>
	public class ServerCollection
	{
		public int Count => entries.Count;

		/// <summary>
		/// Servers with no database entries are skipped; the query is lazy and runs without the
		/// lock whenever it is enumerated.
		/// </summary>
		public IEnumerable<ServerEntry> NonEmptyServers
		{
			get
			{
				return entries.Values.Where(a => a.Databases.Count() > 0).AsEnumerable();
			}
		}

		public ServerEntry GetOrCreate(string name)
		{
			// The loading worker looks its entry up while the UI thread adds and removes entries, so
			// every change and lookup takes the cache's lock.
			lock (syncRoot)
			{
				// "SRV1" and "srv1" map to one entry, and that entry keeps the Name passed on the
				// first call.
				var lower = name.ToLower();
				if (entries.ContainsKey(lower))
				{
					return entries[lower];
				}
				var entry = new ServerEntry(name) {owner = this};
				entries[lower] = entry;
				return entry;
			}
		}

		public void Remove(string name)
		{
			lock (syncRoot)
			{
				// Removing a name that is not present does nothing, because Dictionary.Remove
				// simply returns false.
				entries.Remove(name.ToLower());
			}
		}

		public void Clear()
		{
			lock (syncRoot)
			{
				entries.Clear();
			}
		}

		private Dictionary<string, ServerEntry> entries = new Dictionary<string, ServerEntry>();
	}

	/// <summary>
	/// Holds the databases of one server keyed by lower-cased name. IsDatabaseCached only tests for
	/// an entry here, so a database counts as cached from the moment its load is queued, not only
	/// once the load finishes.
	/// </summary>
	public class ServerEntry
	{
		internal ServerCollection owner;
		public readonly string Name;
		private Dictionary<string, DatabaseEntry> databases = new Dictionary<string, DatabaseEntry>();

		internal ServerEntry(string name)
		{
			Name = name;
		}

		public int DatabaseCount => databases.Count;

		/// <summary>
		/// Returns a live view of the dictionary values, enumerated outside the lock.
		/// </summary>
		public IEnumerable<DatabaseEntry> Databases => databases.Values.AsEnumerable();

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
				var lower = name.ToLower();
				if (databases.ContainsKey(lower))
				{
					return databases[lower];
				}
				// The back-reference lets the loaders build the "server_database" cache key, and
				// lets AddReferenceRecord fall back to this server's name.
				var database = new DatabaseEntry(name) {server = this};
				databases[lower] = database;
				return database;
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
	/// Indexes one database's object nodes by lower-cased name; the loading code sets IsLoaded and
	/// RecordCount from outside.
	/// </summary>
	public class DatabaseEntry
	{
		public readonly string Name;
		private MultiValueMap<ResourceNode> objects;
		internal ServerEntry server;
		private bool isLoaded;
		private int recordCount;

		internal DatabaseEntry(string name)
		{
			Name = name;
			objects = new MultiValueMap<ResourceNode>();
		}

		public bool IsLoaded
		{
			get { return isLoaded; }
			set { isLoaded = value; }
		}

		public int RecordCount
		{
			get { return recordCount; }
			set { recordCount = value; }
		}

		/// <summary>
		/// Swaps in a new empty map, dropping whatever a cancelled or failed load had already
		/// added; readers holding the old map are unaffected.
		/// </summary>
		internal void Reset()
		{
			objects = new MultiValueMap<ResourceNode>();
		}

		internal void AddObject(string name, ResourceNode node)
		{
			lock (syncRoot)
			{
				objects.f(name.ToLower(), node);
			}
		}

		/// <summary>
		/// Matches are copied to a list inside the lock, so the worker can keep adding while
		/// filtering runs outside it. Each parent name then narrows the set to nodes whose parent
		/// has that name, ignoring case. If a parent name would leave nothing, narrowing stops and
		/// the last non-empty set is returned. Example: with matches under dbo and sales, parents
		/// ("sales", "x") yields only the sales nodes.
		/// </summary>
		internal IEnumerable<ResourceNode> FindObjects(string name, bool matchPrefix, params string[] parentNames)
		{
			IEnumerable<ResourceNode> matches;
			lock (syncRoot)
			{
				matches = objects.a(name.ToLower(), matchPrefix).ToList();
			}
			if (!matches.Any())
			{
				return matches;
			}
			foreach (var parentName in parentNames)
			{
				var filtered = matches.Where(a => a.Parent != null && a.Parent.Name.ToLower() == parentName.ToLower());
				if (!filtered.Any())
				{
					break;
				}
				matches = filtered;
			}
			return matches;
		}
	}

	/// <summary>
	/// Describes one object row. Rows with the same Id belong to one object. ObjectName names the
	/// top-level owner node, and Schema with Data forms the object node. A non-empty Parent with
	/// Payload and Version adds one child under that node.
	/// </summary>
	private class ObjectRecord
	{
		public int Id;
		public string ObjectName;
		public string Schema;
		public byte[] Data;
		public string Parent;
		public byte[] Payload;
		public int Version;

		public ObjectRecord()
		{
		}

		/// <summary>
		/// Reads named columns from the current row. The binary columns are cast directly, so a
		/// DBNull in them throws InvalidCastException.
		/// </summary>
		public ObjectRecord(DbDataReader reader)
		{
			Id = Convert.ToInt32(reader["t_id"]);
			ObjectName = reader["t_server"].ToString();
			Schema = reader["t_database"].ToString();
			Data = (byte[]) reader["t_clustered_key"];
			Parent = reader["t_schema"].ToString();
			Payload = (byte[]) reader["t_non_clustered_key"];
			Version = Convert.ToInt32(reader["t_row_count"]);
		}

		/// <summary>
		/// Parses a line written by ToString, with fields by position: id, object name, schema,
		/// base64 data, parent, base64 payload and version. A line with fewer than seven parts
		/// throws, and LoadFromFile catches that per line.
		/// </summary>
		public ObjectRecord(string line)
		{
			var parts = line.Split(new char[] {VsServices.Delimiter});
			ObjectName = parts[1];
			Schema = parts[2];
			Id = Convert.ToInt32(parts[0]);
			Data = Convert.FromBase64String(parts[3]);
			Parent = parts[4];
			Payload = Convert.FromBase64String(parts[5]);
			Version = Convert.ToInt32(parts[6]);
		}

		/// <summary>
		/// Field order must stay in step with the line constructor, which reads them back by index.
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}{11}{12}",
				Id, VsServices.Delimiter, ObjectName, VsServices.Delimiter, Schema, VsServices.Delimiter,
				Convert.ToBase64String(Data), VsServices.Delimiter, Parent, VsServices.Delimiter,
				Convert.ToBase64String(Payload), VsServices.Delimiter, Version);
		}
	}

	/// <summary>
	/// Describes one reference row: Name is the owner node, Kind and Data form the child node, and
	/// Target is a multi-part name parsed in AddReferenceRecord.
	/// </summary>
	private class ReferenceRecord
	{
		/// <summary>
		/// LoadFromFile parses a line as a reference record only when it begins with this marker
		/// followed by the delimiter; it parses every other line as an object record.
		/// </summary>
		public static string Marker = "MCDC_SQLSERVER_ACCESS_devenv.exe_00000004.tmp";

		public int Id;
		public string Name;
		public string Kind;
		public byte[] Data;
		public string Target;

		public ReferenceRecord()
		{
		}

		public ReferenceRecord(DbDataReader reader)
		{
			Id = Convert.ToInt32(reader["t_id"]);
			Data = (byte[]) reader["t_key"];
			Kind = reader["t_object"].ToString();
			Target = reader["t_schema"].ToString();
			Name = reader["t_owner"].ToString();
		}

		/// <summary>
		/// Part 0 holds the marker, so the fields start at index 1, in the order ToString writes
		/// them.
		/// </summary>
		public ReferenceRecord(string line)
		{
			var parts = line.Split(new char[] {VsServices.Delimiter});
			Data = Convert.FromBase64String(parts[4]);
			Kind = parts[3];
			Id = Convert.ToInt32(parts[1]);
			Name = parts[2];
			Target = parts[5];
		}

		public override string ToString()
		{
			return string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}",
				Marker, VsServices.Delimiter, Id, VsServices.Delimiter, Name, VsServices.Delimiter,
				Kind, VsServices.Delimiter, Convert.ToBase64String(Data), VsServices.Delimiter, Target);
		}
	}

	/// <summary>
	/// Uses the same line layout as ReferenceRecord but with its own marker, and only has a way to
	/// write a line, not to parse one.
	/// </summary>
	private class ManifestRecord
	{
		public static string Marker = "MDC_INDEXES_And_Columns_devenv.exe_00004FC0.tmp";

		public int Id;
		public string Name;
		public string Kind;
		public byte[] Data;
		public string Target;

		public ManifestRecord()
		{
		}

		public override string ToString()
		{
			return string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}",
				Marker, VsServices.Delimiter, Id, VsServices.Delimiter, Name, VsServices.Delimiter,
				Kind, VsServices.Delimiter, Convert.ToBase64String(Data), VsServices.Delimiter, Target);
		}
	}

	/// <summary>
	/// Carries one load request to the worker. When DatabaseOverride is non-empty, the server and
	/// database names come from DatabaseOverride and DatabaseName instead of from the connection
	/// info.
	/// </summary>
	private class ConnectionRequest
	{
		internal IVsTextView TextView;
		internal UIConnectionInfo ConnectionInfo;
		internal bool IsDefaultDatabase;
		internal string DatabaseOverride;
		internal string DatabaseName;

		internal bool HasOverride()
		{
			// An empty string counts as no override, the same as null.
			return string.IsNullOrEmpty(DatabaseOverride) == false;
		}

		internal string GetServerName()
		{
			if (!HasOverride())
			{
				return global::q.u(ConnectionInfo.ServerNameNoDot);
			}
			return DatabaseOverride;
		}

		internal string GetDatabaseName()
		{
			if (!HasOverride())
			{
				return UIConnectionInfoUtil.GetDatabaseName(ConnectionInfo);
			}
			return DatabaseName;
		}

		/// <summary>
		/// For server "srv" and database "db" this yields "\r\nServer: srv\r\nDatabase: db\r\n".
		/// </summary>
		internal string BuildKey()
		{
			var parts = new string[5];
			parts[0] = "\r\nServer: ";
			parts[1] = GetServerName();
			parts[2] = "\r\nDatabase: ";
			parts[3] = GetDatabaseName();
			parts[4] = "\r\n";
			return string.Concat(parts);
		}
	}

	/// <summary>
	/// Static, so one lock is shared by every cache instance and all of its nested collections.
	/// </summary>
	private static readonly object syncRoot = new object();
	private ServerCollection servers;
	private VsAddIn2 addIn;
	private bool enabled;
	/// <summary>
	/// Exclusion rules that QueueLoad checks before starting any load.
	/// </summary>
	private IList<ExportOption> rules;
	/// <summary>
	/// Lower-cased "server_database" keys; LoadFromServer writes a cache file only for databases
	/// listed here.
	/// </summary>
	private IList<string> persistedDatabases;
	private string cacheFolder;
	private bool showProgress;

	public SchemaCache(VsAddIn2 addIn)
	{
		this.addIn = addIn;
		cacheFolder = "";
		servers = new ServerCollection();
		persistedDatabases = new List<string>();
		rules = new List<ExportOption>();
		// Registers OnActiveViewChanged with the selection watcher, so switching editors can start
		// a load.
		addIn.SelectionWatcher.a(new SelectionMonitor.ju(OnActiveViewChanged));
	}

	public ServerCollection Servers => servers;

	/// <summary>
	/// Dots become underscores and the name is lower-cased. Each invalid file-name character then
	/// splits the string, the pieces are rejoined with underscores, and ".mctmp" is appended. On
	/// Windows, "SRV\SQL.Db" becomes "srv_sql_db.mctmp".
	/// </summary>
	public string ToSafeFileName(string name)
	{
		return string.Join("_", name.Replace('.', '_').ToLower().Split(Path.GetInvalidFileNameChars())) + ".mctmp";
	}

	public void Configure(IList databases, string folder)
	{
		// Lower-cased so the Contains test in LoadFromServer matches its lower-cased cache key.
		persistedDatabases = databases.OfType<string>().Select(a => a.ToLower()).ToList();
		cacheFolder = folder;
	}

	public void SetRules(IList<ExportOption> options)
	{
		rules = options;
	}

	public void SetShowProgress(bool show)
	{
		showProgress = show;
	}

	/// <summary>
	/// Disabling with keepCache true keeps the entries, but GetObjects and OnActiveViewChanged do
	/// nothing while the cache is disabled.
	/// </summary>
	public void SetEnabled(bool isEnabled, bool keepCache)
	{
		enabled = isEnabled;
		if (keepCache == false)
		{
			servers.Clear();
		}
	}

	public IEnumerable<ResourceNode> GetObjects(string server, string database, string name, bool matchPrefix, params string[] parentNames)
	{
		// A database whose load is still running already has an entry, so it can return partial
		// results here.
		if (enabled == false || IsDatabaseCached(server, database) == false)
		{
			return Enumerable.Empty<ResourceNode>();
		}
		return servers.GetOrCreate(server).GetOrAddDatabase(database).FindObjects(name, matchPrefix, parentNames);
	}

	public bool ProcessConnection(UIConnectionInfo connectionInfo)
	{
		return ProcessConnectionDatabase(connectionInfo, null, null);
	}

	/// <summary>
	/// Null names mean the names come from the connection info. RegisterConnection first drops any
	/// existing entry, so QueueLoad recreates the entry and loads it again.
	/// </summary>
	public bool ProcessConnectionDatabase(UIConnectionInfo connectionInfo, string serverName, string databaseName)
	{
		if (connectionInfo == null)
		{
			return false;
		}
		// Nulls become "" because RegisterConnection tests for an empty string, not for null.
		RegisterConnection(connectionInfo, serverName ?? "", databaseName ?? "");
		var request = new ConnectionRequest();
		request.TextView = addIn.Settings.k;
		request.ConnectionInfo = connectionInfo;
		request.IsDefaultDatabase = true;
		request.DatabaseOverride = serverName;
		request.DatabaseName = databaseName;
		return QueueLoad(request);
	}

	public bool RegisterConnection(UIConnectionInfo connectionInfo, string serverName, string databaseName)
	{
		string server;
		if (serverName == "")
		{
			server = global::q.u(connectionInfo.ServerNameNoDot);
		}
		else
		{
			server = serverName;
		}
		string database;
		if (databaseName == "")
		{
			database = UIConnectionInfoUtil.GetDatabaseName(connectionInfo);
		}
		else
		{
			database = databaseName;
		}
		// When the connection yields no server or database name, nothing is removed and false is
		// returned.
		if (server == null || database == null)
		{
			return false;
		}
		servers.GetOrCreate(server).RemoveDatabase(database);
		return true;
	}

	public bool ClearCache()
	{
		servers.Clear();
		return true;
	}

	public bool RemoveServer(string server)
	{
		servers.Remove(server);
		return true;
	}

	/// <summary>
	/// An empty list returns false and changes nothing. Otherwise each named database is removed,
	/// and a server left with no databases is dropped as well. An unknown server is created by
	/// GetOrCreate and then removed again at once.
	/// </summary>
	public bool RemoveDatabases(string server, IList<string> databases)
	{
		if (databases.Count == 0)
		{
			return false;
		}
		var entry = servers.GetOrCreate(server);
		using (var enumerator = databases.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				var database = enumerator.Current;
				entry.RemoveDatabase(database);
			}
		}
		if (entry.DatabaseCount == 0)
		{
			// entry.Name keeps its original casing; Remove lower-cases it, so it still hits the
			// same key.
			servers.Remove(entry.Name);
		}
		return true;
	}

	/// <summary>
	/// The textView argument is not used; the connection is read from settings. Nothing is queued
	/// when there is no connection, the provider is unknown, there is no database name, or the
	/// database already has an entry.
	/// </summary>
	private bool OnActiveViewChanged(IVsTextView textView)
	{
		if (enabled == false)
		{
			return false;
		}
		var connectionInfo = addIn.Settings.f;
		lock (syncRoot)
		{
			if (connectionInfo == null || SqlHelper.IsKnownProvider(connectionInfo.ServerType) == false || string.IsNullOrEmpty(UIConnectionInfoUtil.GetDatabaseName(connectionInfo)) || IsDatabaseCached(global::q.u(connectionInfo.ServerNameNoDot), UIConnectionInfoUtil.GetDatabaseName(connectionInfo)))
			{
				return false;
			}
		}
		var request = new ConnectionRequest();
		request.ConnectionInfo = connectionInfo;
		request.IsDefaultDatabase = false;
		return QueueLoad(request);
	}

	/// <summary>
	/// Rules with IsDefault treat Title and Value as regular expressions matched against the server
	/// and database names. Other rules compare them exactly, ignoring case. An empty Value excludes
	/// every database on a matching server. Example: a plain rule with Title "SRV" and Value ""
	/// stops every load for "srv". A match returns false and queues nothing.
	/// </summary>
	private bool QueueLoad(ConnectionRequest request)
	{
		using (var enumerator = rules.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				var current = enumerator.Current;
				if (current.IsDefault)
				{
					if (Regex.IsMatch(request.GetServerName(), current.Title) && (Regex.IsMatch(request.GetDatabaseName(), current.Value) || current.Value == ""))
					{
						return false;
					}
				}
				else if (current.Title.ToLower() == request.GetServerName().ToLower() && (current.Value.ToLower() == request.GetDatabaseName().ToLower() || current.Value == ""))
				{
					return false;
				}
			}
		}

		// Creating the entry before the worker starts marks the database as cached, so later view
		// changes do not queue a second load.
		servers.GetOrCreate(request.GetServerName()).GetOrAddDatabase(request.GetDatabaseName());
		var form = new ProgressForm(new ProgressForm.WorkFilter(LoadWork), "Tables may be written to cache", true)
		{
			StatusText = string.Concat("Loading object cache", request.BuildKey())
		};
		form.SetWorkArgument(request);
		form.ShowMarquee();
		form.StartWork(showProgress);
		return true;
	}

	private bool LoadWork(ProgressWorker worker)
	{
		var request = worker.Payload as ConnectionRequest;
		return LoadDatabase(request, worker);
	}

	/// <summary>
	/// GetOrCreate means that probing an unknown server adds an empty server entry, which
	/// NonEmptyServers hides.
	/// </summary>
	private bool IsDatabaseCached(string server, string database)
	{
		return servers.GetOrCreate(server).HasDatabase(database);
	}

	private bool LoadDatabase(ConnectionRequest request, ProgressWorker worker)
	{
		var database = servers.GetOrCreate(request.GetServerName()).GetOrAddDatabase(request.GetDatabaseName());
		return r(request, database, worker);
	}

	/// <summary>
	/// Builds the file name from the server and database names the same way LoadFromServer does, so
	/// it finds the files that method writes. It returns false when no file exists. A line that
	/// fails to parse is logged and skipped. Cancellation resets the entry and returns false, and
	/// stream errors reset it and rethrow.
	/// </summary>
	private bool LoadFromFile(DatabaseEntry database, ProgressWorker worker)
	{
		var fileName = ToSafeFileName(string.Concat(database.server.Name, "_", database.Name));
		var path = Path.Combine(cacheFolder, fileName);
		if (!File.Exists(path))
		{
			return false;
		}
		var recordCount = 0;
		// The empty starting record has Id 0, but AddObjectRecord also checks objectsById, so a
		// first record with Id 0 still creates its node.
		var previous = new ObjectRecord();
		var objectsByName = new Dictionary<string, ResourceNode>();
		var objectsById = new Dictionary<int, ResourceNode>();
		var lineNumber = 1;
		try
		{
			using (var fileStream = File.OpenRead(path))
			{
				using (var gZipStream = new GZipStream(fileStream, CompressionMode.Decompress))
				{
					using (var streamReader = new StreamReader(gZipStream))
					{
						while (streamReader.Peek() >= 0)
						{
							if (worker.CancellationPending)
							{
								database.Reset();
								return false;
							}
							try
							{
								var text = streamReader.ReadLine();
								if (text.StartsWith(string.Format("{0}{1}", ReferenceRecord.Marker, VsServices.Delimiter)))
								{
									var reference = new ReferenceRecord(text);
									recordCount += AddReferenceRecord(reference, database, objectsByName);
								}
								else
								{
									var record = new ObjectRecord(text);
									recordCount += AddObjectRecord(record, previous, database, objectsByName, objectsById);
									// previous is updated only for object records, so reference
									// lines in between do not break a run of rows sharing an Id.
									previous = record;
								}
								// Every 179 lines the title shows the record count; the percent
								// passed is the worker's current value, so only the text changes.
								if (lineNumber % 179 == 0)
								{
									worker.Title = string.Concat("Records: ", recordCount.ToString());
									worker.ReportProgress(worker.ProgressPercent);
								}
								// A line that throws skips this increment, so lineNumber counts
								// only lines that parsed.
								lineNumber++;
							}
							catch (Exception ex)
							{
								TraceLog.LogException("Load SQL Error", ex.Message, ex);
							}
						}
					}
				}
			}
			database.RecordCount = recordCount;
		}
		catch
		{
			database.Reset();
			throw;
		}
		return true;
	}

	/// <summary>
	/// Reads the first result set as object rows and the second, if there is one, as reference
	/// rows, building nodes as it goes. For databases listed for persistence it also writes every
	/// record as a line to a gzip file. That file is deleted unless the whole read completes.
	/// Cancellation resets the entry and returns false; errors reset, log and rethrow.
	/// </summary>
	private bool LoadFromServer(ConnectionRequest request, DatabaseEntry database, ProgressWorker worker)
	{
		var query = "SELECT * FROM [{0}] with(nolock)";
		var prefix = "";
		if (request.HasOverride())
		{
			prefix = string.Concat(request.BuildKey(), ".");
		}
		query = string.Format(query, prefix);
		var recordCount = 0;
		var previous = new ObjectRecord();
		// Lower-cased so it matches the entries in persistedDatabases.
		var cacheKey = string.Concat(database.server.Name, "_", database.Name).ToLower();
		StreamWriter streamWriter = null;
		string cachePath = null;
		var completed = false;
		if (persistedDatabases.Contains(cacheKey))
		{
			var fileName = ToSafeFileName(cacheKey);
			cachePath = Path.Combine(cacheFolder, fileName);
			// File.Create overwrites any existing cache file for this database.
			streamWriter = new StreamWriter(new GZipStream(File.Create(cachePath), CompressionMode.Compress));
		}
		var objectsByName = new Dictionary<string, ResourceNode>();
		var objectsById = new Dictionary<int, ResourceNode>();
		try
		{
			using (var sqlConnection = SqlHelper.CreateConnectionFromInfo(request.ConnectionInfo))
			{
				using (var sqlCommand = SqlHelper.CreateCommand(query, sqlConnection))
				{
					// Attaching the command gives the worker access to it while the query runs;
					// the finally block detaches it.
					worker.AttachResource(sqlCommand);
					sqlCommand.CommandTimeout = 180;
					sqlConnection.Open();
					// With SequentialAccess, each row's columns must be read in ascending ordinal
					// order, so the read order in ObjectRecord and ReferenceRecord has to follow
					// the result's column order. CloseConnection closes the connection when the
					// reader closes.
					var sqlDataReader = sqlCommand.ExecuteReader(CommandBehavior.CloseConnection | CommandBehavior.SequentialAccess);
					var rowNumber = 1;
					if (worker.CancellationPending)
					{
						database.Reset();
						return false;
					}
					while (sqlDataReader.Read())
					{
						if (worker.CancellationPending)
						{
							database.Reset();
							return false;
						}
						var record = new ObjectRecord(sqlDataReader);
						recordCount += AddObjectRecord(record, previous, database, objectsByName, objectsById);
						if (streamWriter != null)
						{
							streamWriter.WriteLine(record.ToString());
						}
						previous = record;
						if (rowNumber % 179 == 0)
						{
							worker.Title = string.Concat("Table Rows: ", recordCount.ToString());
							worker.ReportProgress(worker.ProgressPercent);
						}
						rowNumber++;
					}
					if (sqlDataReader.NextResult())
					{
						while (sqlDataReader.Read())
						{
							if (worker.CancellationPending)
							{
								database.Reset();
								return false;
							}
							var reference = new ReferenceRecord(sqlDataReader);
							recordCount += AddReferenceRecord(reference, database, objectsByName);
							if (streamWriter != null)
							{
								streamWriter.WriteLine(reference.ToString());
							}
						}
					}
				}
			}
			database.RecordCount = recordCount;
			completed = true;
		}
		catch (Exception ex)
		{
			database.Reset();
			TraceLog.LogException("Cache SQL Error", ex.Message, ex);
			throw;
		}
		finally
		{
			if (streamWriter != null)
			{
				streamWriter.Dispose();
				// A cancel returns from inside the try before completed is set, so its partial
				// file is deleted, just as after an exception.
				if (!completed)
				{
					File.Delete(cachePath);
				}
			}
			worker.AttachResource(null);
		}
		return true;
	}

	/// <summary>
	/// Builds a new object node only when the Id differs from the previous row's or has not been
	/// seen in this load. Owner nodes are keyed by ObjectName and created once, with data {1}. The
	/// method returns the number of nodes created, from 0 to 3. Example: rows (5, "A", "s", parent
	/// "c1") then (5, "A", "s", parent "c2") create A, s and c1 (3), then only c2 (1).
	/// </summary>
	private int AddObjectRecord(ObjectRecord record, ObjectRecord previous, DatabaseEntry database, Dictionary<string, ResourceNode> objectsByName, Dictionary<int, ResourceNode> objectsById)
	{
		var count = 0;
		if (record.Id != previous.Id || !objectsById.ContainsKey(record.Id))
		{
			if (!objectsByName.ContainsKey(record.ObjectName))
			{
				var owner = new ResourceNode(record.ObjectName, new byte[]
				{
					1
				});
				database.AddObject(owner.Name, owner);
				objectsByName.Add(record.ObjectName, owner);
				count++;
			}
			var node = new ResourceNode(record.Schema, record.Data);
			objectsByName[record.ObjectName].AddChild(node);
			// A non-adjacent repeat of an Id creates a new node and replaces the old one here, so
			// later children attach to the new node.
			objectsById[record.Id] = node;
			database.AddObject(node.Name, node);
			count++;
		}
		if (record.Parent != "")
		{
			var child = new ResourceNode(record.Parent, record.Payload, record.Version);
			// The Id is always present at this point, because the branch above adds it whenever it
			// was missing.
			objectsById[record.Id].AddChild(child);
			database.AddObject(child.Name, child);
			count++;
		}
		return count;
	}

	/// <summary>
	/// Parses Target as a multi-part name and returns 0 without adding anything if it cannot be
	/// parsed. The method returns 1 even when it also created an owner node.
	/// </summary>
	private int AddReferenceRecord(ReferenceRecord record, DatabaseEntry database, Dictionary<string, ResourceNode> objectsByName)
	{
		var tsqlParser = global::q.ab(false);
		IList<ParseError> errors = null;
		SchemaObjectName objectName = null;
		using (var reader = new StringReader(record.Target))
		{
			// Parse errors are not inspected; only a null result stops the record.
			objectName = tsqlParser.ParseSchemaObjectName(reader, out errors);
			if (objectName == null)
			{
				return 0;
			}
		}
		if (!objectsByName.ContainsKey(record.Name))
		{
			var owner = new ResourceNode(record.Name, new byte[]
			{
				1
			});
			objectsByName.Add(record.Name, owner);
			database.AddObject(owner.Name, owner);
		}

		// Missing parts fall back to this server and database, and to "" for schema and base name.
		// Example: target "dbo.T" in database db on server srv gives srv, db, dbo and T.
		var node = new LocalizedNode(record.Kind, record.Data, -1,
			objectName.ServerIdentifier == null ? database.server.Name : objectName.ServerIdentifier.Value,
			objectName.DatabaseIdentifier == null ? database.Name : objectName.DatabaseIdentifier.Value,
			objectName.SchemaIdentifier == null ? "" : objectName.SchemaIdentifier.Value,
			objectName.BaseIdentifier == null ? "" : objectName.BaseIdentifier.Value);
		database.AddObject(node.Name, node);
		objectsByName[record.Name].AddChild(node);
		return 1;
	}
}
