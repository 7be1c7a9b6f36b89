/*
 * Keeps an in-memory catalogue of SQL servers, their databases and a per-database word index of
 * named objects, and has loaders that fill an index on a background worker from either a gzip
 * cache file or the rows of a query. A text view change or an explicit connect builds a
 * LoadRequest. StartRefresh drops the request when a rule matches the server and database;
 * otherwise it creates the database node and hands the request to a progress form whose worker
 * calls RunRefresh. The loaders turn each row or cached line into a ScriptRecord or
 * DependencyRecord. AddScriptRecord and AddDependencyRecord build ResourceNode trees from these
 * and add each node to the database's index. Map and index access goes through one static lock
 * shared by every catalogue instance, and names are keyed in lower case.
 */
using EnvDTE;
using EnvDTE80;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Microsoft.VisualStudio.TextManager.Interop;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;

public partial class ServerCatalog
{
	/// <summary>
	/// Maps lower-cased server names to nodes, so lookups ignore case while each node keeps the
	/// name as it was first given.
	/// </summary>
	public class ServerMap
	{
		private Dictionary<string, ServerCatalog.ServerNode> servers = new System.Collections.Generic.Dictionary<string, ServerCatalog.ServerNode>();

		public int Count
		{
			get
			{
				return servers.Count;
			}
		}

		/// <summary>
		/// Servers with at least one database, filtered when enumerated; server nodes left empty by
		/// lookups or removals are skipped here.
		/// </summary>
		public System.Collections.Generic.IEnumerable<ServerCatalog.ServerNode> NonEmptyServers
		{
			get
			{
				return servers.Values.Where((ServerCatalog.ServerNode server)=>server.Databases.Count() > 0).AsEnumerable<ServerCatalog.ServerNode>();
			}
		}

		/// <summary>
		/// Returns the existing node for the name in any casing, or creates one linked back to this
		/// map. Example: GetOrAddServer("SRV1") after GetOrAddServer("srv1") returns the first
		/// node, whose Name stays "srv1".
		/// </summary>
		public ServerCatalog.ServerNode GetOrAddServer(string name)
		{
			string key = name.ToLower();
			// The load's worker looks its node up while the UI thread adds and removes nodes, so
			// every change and lookup takes the catalogue's lock.
			lock (ServerCatalog.syncRoot)
			{
				if (!this.servers.ContainsKey(key))
				{
					ServerCatalog.ServerNode result = new ServerCatalog.ServerNode(name);
					result.owner = this;
					this.servers[key] = result;
					return result;
				}
				return this.servers[key];
			}
		}

		public void RemoveServer(string name)
		{
			lock (ServerCatalog.syncRoot)
			{
				this.servers.Remove(name.ToLower());
			}
		}

		public void Clear()
		{
			lock (ServerCatalog.syncRoot)
			{
				this.servers.Clear();
			}
		}
	}

	/// <summary>
	/// Holds one server's databases keyed by lower-cased name; owner links back to the map that
	/// created it.
	/// </summary>
	public class ServerNode
	{
		internal ServerCatalog.ServerMap owner;

		public readonly string Name;

		private Dictionary<string, ServerCatalog.DatabaseNode> databases = new System.Collections.Generic.Dictionary<string, ServerCatalog.DatabaseNode>();

		public int DatabaseCount
		{
			get
			{
				return this.databases.Count;
			}
		}

		public System.Collections.Generic.IEnumerable<ServerCatalog.DatabaseNode> Databases
		{
			get
			{
				return this.databases.Values.AsEnumerable<ServerCatalog.DatabaseNode>();
			}
		}

		internal ServerNode(string name)
		{
			this.Name = name;
		}

		/// <summary>
		/// Tests only that a node exists, not that it is loaded; StartRefresh adds the node before
		/// its worker runs, so a database counts as present while its first load is still running.
		/// </summary>
		public bool ContainsDatabase(string name)
		{
			lock (ServerCatalog.syncRoot)
			{
				return this.databases.ContainsKey(name.ToLower());
			}
		}

		/// <summary>
		/// Same pattern as GetOrAddServer: case-insensitive key, original-case Name, and a
		/// back-link to this server.
		/// </summary>
		public ServerCatalog.DatabaseNode GetOrAddDatabase(string name)
		{
			string key = name.ToLower();
			lock (ServerCatalog.syncRoot)
			{
				if (!this.databases.ContainsKey(key))
				{
					ServerCatalog.DatabaseNode result = new ServerCatalog.DatabaseNode(name);
					result.server = this;
					this.databases[key] = result;
					return result;
				}
				return this.databases[key];
			}
		}

		public void RemoveDatabase(string name)
		{
			lock (ServerCatalog.syncRoot)
			{
				this.databases.Remove(name.ToLower());
			}
		}
	}

	/// <summary>
	/// Holds one database's searchable index of object nodes and the load state; ItemCount is the
	/// node total the loaders set after a completed load.
	/// </summary>
	public class DatabaseNode
	{
		public readonly string Name;

		/// <summary>
		/// Word trie of nodes keyed by lower-cased names, filled by AddObject and read by
		/// FindObjects; Reset swaps in an empty one.
		/// </summary>
		private WordTrie<ResourceNode> index;

		internal ServerCatalog.ServerNode server;

		private bool isLoaded;

		private int itemCount;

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

		public int ItemCount
		{
			get
			{
				return this.itemCount;
			}
			set
			{
				this.itemCount = value;
			}
		}

		internal DatabaseNode(string name)
		{
			this.Name = name;
			this.index = new WordTrie<ResourceNode>();
		}

		/// <summary>
		/// Drops every indexed node by replacing the trie; the loaders call it on cancellation or
		/// failure so a half-filled index is not searched.
		/// </summary>
		internal void Reset()
		{
			this.index = new WordTrie<ResourceNode>();
		}

		internal void AddObject(string name, ResourceNode node)
		{
			lock (ServerCatalog.syncRoot)
			{
				this.index.Add(name.ToLower(), node);
			}
		}

		/// <summary>
		/// Searches the index for the lower-cased name, then narrows by the parent names in order.
		/// Each parent name is compared, ignoring case, with the same immediate Parent of each hit;
		/// a name that leaves nothing stops the narrowing, and the set from the step before is
		/// returned. Example: hits under "dbo.T" and "dbo.U" with parents ("DBO.T") give only the
		/// first; with parents ("x") both are returned.
		/// </summary>
		internal IEnumerable<ResourceNode> FindObjects(string name, bool exact, params string[] parents)
		{
			IEnumerable<ResourceNode> enumerable;
			// The worker thread adds to the index while a load runs, so it is read under the same lock.
			lock (ServerCatalog.syncRoot)
			{
				// ToList copies the hits while the lock is held, so the filtering below works on a
				// snapshot.
				enumerable = this.index.Search(name.ToLower(), exact).ToList<ResourceNode>();
			}
			// No hits means nothing to filter, and the empty list is returned as is.
			if (!enumerable.Any<ResourceNode>())
			{
				return enumerable;
			}
			string[] array = parents;
			for (int i = 0; i < array.Length; i++)
			{
				string targetName = array[i];
				// targetName is declared inside the loop, so each step's lambda keeps its own name
				// even though the filter runs lazily.
				IEnumerable<ResourceNode> filtered = enumerable.Where((ResourceNode node)=>node.Parent != null && node.Parent.Name.ToLower() == targetName.ToLower());
				if (!filtered.Any<ResourceNode>())
				{
					break;
				}
				enumerable = filtered;
			}
			return enumerable;
		}
	}

	/// <summary>
	/// One object row: Id groups rows of the same object, Name names the owning object, SchemaName
	/// and Content make the object's node, and Kind, Hash and Position make an optional child. It
	/// comes from a query row or from a cache line written by ToString.
	/// </summary>
	private class ScriptRecord
	{
		public int Id;

		public string Name;

		public string SchemaName;

		public byte[] Content;

		public string Kind;

		public byte[] Hash;

		public int Position;

		public ScriptRecord()
		{
		}

		/// <summary>
		/// Under SequentialAccess these columns must arrive in the first result set in exactly the
		/// order read here: objectTypeId, objectId, fullName, name, statementStart, type, columnId.
		/// </summary>
		public ScriptRecord(System.Data.Common.DbDataReader reader)
		{
			this.Id = Convert.ToInt32(reader["objectTypeId"]);
			this.Content = (byte[])reader["objectId"];
			this.Name = reader["fullName"].ToString();
			this.Kind = reader["name"].ToString();
			this.Position = Convert.ToInt32(reader["statementStart"]);
			this.SchemaName = reader["type"].ToString();
			this.Hash = (byte[])reader["columnId"];
		}

		/// <summary>
		/// Parses a line written by ToString: seven delimiter-separated fields, with Content and
		/// Hash in base64. The field indices only line up when no field holds the delimiter itself.
		/// </summary>
		public ScriptRecord(string line)
		{
			string[] fields = line.Split(new char[] { ServiceLocator.Delimiter });
			this.Id = Convert.ToInt32(fields[0]);
			this.Name = fields[1];
			this.SchemaName = fields[2];
			this.Content = Convert.FromBase64String(fields[3]);
			this.Kind = fields[4];
			this.Hash = Convert.FromBase64String(fields[5]);
			this.Position = Convert.ToInt32(fields[6]);
		}

		/// <summary>
		/// Writes the fields in the order the line constructor reads them back. The line begins
		/// with the integer Id, which keeps it apart from tagged dependency lines in LoadFromCache.
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}{11}{12}", new object[]
			{
				this.Id,
				ServiceLocator.Delimiter,
				this.Name,
				ServiceLocator.Delimiter,
				this.SchemaName,
				ServiceLocator.Delimiter,
				Convert.ToBase64String(this.Content),
				ServiceLocator.Delimiter,
				this.Kind,
				ServiceLocator.Delimiter,
				Convert.ToBase64String(this.Hash),
				ServiceLocator.Delimiter,
				this.Position
			});
		}
	}

	/// <summary>
	/// One dependency row: the owning object's Name, a Kind text parsed as a multi-part object
	/// name, and Owner and Content, which become the dependency node's type and data.
	/// </summary>
	private class DependencyRecord
	{
		/// <summary>
		/// Leading field of every serialized dependency line; LoadFromCache tells dependency lines
		/// from script lines by this tag followed by the delimiter.
		/// </summary>
		public static string DependencyTag = "references";

		public int Id;

		public string Name;

		public string Owner;

		public byte[] Content;

		public string Kind;

		public DependencyRecord()
		{
		}

		/// <summary>
		/// Column order required under SequentialAccess for the second result set: objectTypeId,
		/// fullName, name, objectId, type.
		/// </summary>
		public DependencyRecord(System.Data.Common.DbDataReader reader)
		{
			this.Id = Convert.ToInt32(reader["objectTypeId"]);
			this.Name = reader["fullName"].ToString();
			this.Kind = reader["name"].ToString();
			this.Content = (byte[])reader["objectId"];
			this.Owner = reader["type"].ToString();
		}

		/// <summary>
		/// Field 0 is the tag, so the data fields start at index 1, matching ToString.
		/// </summary>
		public DependencyRecord(string line)
		{
			string[] fields = line.Split(new char[] { ServiceLocator.Delimiter });
			this.Id = Convert.ToInt32(fields[1]);
			this.Name = fields[2];
			this.Owner = fields[3];
			this.Content = Convert.FromBase64String(fields[4]);
			this.Kind = fields[5];
		}

		public override string ToString()
		{
			return string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}", new object[]
			{
				ServerCatalog.DependencyRecord.DependencyTag,
				ServiceLocator.Delimiter,
				this.Id,
				ServiceLocator.Delimiter,
				this.Name,
				ServiceLocator.Delimiter,
				this.Owner,
				ServiceLocator.Delimiter,
				Convert.ToBase64String(this.Content),
				ServiceLocator.Delimiter,
				this.Kind
			});
		}
	}

	/// <summary>
	/// Serializes the same fields, in the same order, as DependencyRecord but under its own leading
	/// tag.
	/// </summary>
	private class ExportRecord
	{
		public static string ExportTag = "class";

		public int Id;

		public string Name;

		public string Owner;

		public byte[] Content;

		public string Kind;

		public ExportRecord()
		{
		}

		public override string ToString()
		{
			return string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}", new object[]
			{
				ServerCatalog.ExportRecord.ExportTag,
				ServiceLocator.Delimiter,
				this.Id,
				ServiceLocator.Delimiter,
				this.Name,
				ServiceLocator.Delimiter,
				this.Owner,
				ServiceLocator.Delimiter,
				Convert.ToBase64String(this.Content),
				ServiceLocator.Delimiter,
				this.Kind
			});
		}
	}

	/// <summary>
	/// Carries one load from StartRefresh to the worker. When Database is empty, both names come
	/// from the connection; otherwise Database serves as the server name and DefaultDatabase as the
	/// database name, as TryConnectDatabase sets them.
	/// </summary>
	private class LoadRequest
	{
		internal IVsTextView View;

		internal UIConnectionInfo ConnectionInfo;

		internal bool ForceRefresh;

		internal string Database;

		internal string DefaultDatabase;

		/// <summary>
		/// True when Database is non-empty, that is when names given to TryConnectDatabase override
		/// the connection's.
		/// </summary>
		internal bool IsDatabaseMissing()
		{
			return !string.IsNullOrEmpty(this.Database);
		}

		internal string GetServerName()
		{
			if (!this.IsDatabaseMissing())
			{
				return ArgumentPacker.ReplaceMachineName(this.ConnectionInfo.ServerNameNoDot);
			}
			return this.Database;
		}

		internal string GetDatabaseName()
		{
			if (!this.IsDatabaseMissing())
			{
				return UIConnectionInfoUtil.GetDatabaseName(this.ConnectionInfo);
			}
			return this.DefaultDatabase;
		}

		/// <summary>
		/// Used as the progress message and, for overridden names, as the query filter. Example:
		/// server S and database D give "databaseName=SdatabaseLocation=DrequireUniqueObject=".
		/// </summary>
		internal string BuildKey()
		{
			return "databaseName=" + this.GetServerName() + "databaseLocation=" + this.GetDatabaseName() + "requireUniqueObject=";
		}
	}

	private ServerCatalog.ServerMap servers;

	private AddInConnector connector;

	/// <summary>
	/// When off, view changes start no loads and lookups return nothing.
	/// </summary>
	private bool enabled;

	/// <summary>
	/// Skip rules that StartRefresh checks before any load.
	/// </summary>
	private System.Collections.Generic.IList<ItemInfo> rules;

	/// <summary>
	/// Lower-cased "server.database" keys whose database loads are also written to a cache file in
	/// cacheFolder.
	/// </summary>
	private System.Collections.Generic.IList<string> pinnedKeys;

	/// <summary>
	/// Empty until SetPinnedKeys sets it; Path.Combine with an empty folder leaves a bare file
	/// name, relative to the working directory.
	/// </summary>
	private string cacheFolder;

	/// <summary>
	/// Passed to the progress form's StartWorker.
	/// </summary>
	private bool notifyOnError;

	/// <summary>
	/// Static, so one lock guards the maps and indexes of every catalogue instance; the nested
	/// classes take it as well.
	/// </summary>
	private static readonly object syncRoot = new object();

	public ServerCatalog.ServerMap Store
	{
		get
		{
			return this.servers;
		}
	}

	/// <summary>
	/// Subscribes to text view changes at construction; they start loads once SetEnabled turns the
	/// catalogue on.
	/// </summary>
	public ServerCatalog(AddInConnector connector)
	{
		this.connector = connector;
		this.servers = new ServerCatalog.ServerMap();
		this.cacheFolder = "";
		this.pinnedKeys = new System.Collections.Generic.List<string>();
		this.rules = new System.Collections.Generic.List<ItemInfo>();
		connector.SelectionEvents.AddHandler(new SelectionWatcher.TextViewHandler(this.OnTextViewChanged));
	}

	/// <summary>
	/// Lower-cases the name, turns each '$' into '_', then replaces each character invalid in file
	/// names with '$'. A '$' in the result therefore only marks a replaced character. Example:
	/// "SRV\INST.Sales" gives "srv$inst.sales.gz".
	/// </summary>
	public string SanitizeFileName(string name)
	{
		return string.Join('$'.ToString(), name.Replace("$", "_")
			.ToLower()
			.Split(Path.GetInvalidFileNameChars())) + ".gz";
	}

	/// <summary>
	/// Keys are lower-cased to match the key LoadFromDatabase builds; null and non-string entries
	/// are dropped.
	/// </summary>
	public void SetPinnedKeys(System.Collections.IList keys, string folder)
	{
		this.pinnedKeys = keys.OfType<string>().Select(key=>key.ToLower()).ToList<string>();
		this.cacheFolder = folder;
	}

	public void SetRules(System.Collections.Generic.IList<ItemInfo> rules)
	{
		this.rules = rules;
	}

	public void SetNotifyOnError(bool notify)
	{
		this.notifyOnError = notify;
	}

	/// <summary>
	/// With keepCache false the whole map is emptied, so later view changes load every database
	/// again.
	/// </summary>
	public void SetEnabled(bool enabled, bool keepCache)
	{
		this.enabled = enabled;
		if (!keepCache)
		{
			this.servers.Clear();
		}
	}

	/// <summary>
	/// Returns nothing when disabled or when the database has no node. ContainsDatabase goes
	/// through GetOrAddServer, so a lookup for an unknown server leaves an empty server node, which
	/// NonEmptyServers skips.
	/// </summary>
	public System.Collections.Generic.IEnumerable<ResourceNode> LookupEntries(string server, string database, string name, bool exact, params string[] parents)
	{
		if (!this.enabled || !this.ContainsDatabase(server, database))
		{
			return Enumerable.Empty<ResourceNode>();
		}
		return this.servers.GetOrAddServer(server).GetOrAddDatabase(database).FindObjects(name, exact, parents);
	}

	/// <summary>
	/// Empty server and database names make both names come from the connection.
	/// </summary>
	public bool TryConnect(UIConnectionInfo connectionInfo)
	{
		return this.TryConnectDatabase(connectionInfo, "", "");
	}

	/// <summary>
	/// Drops the database node first so the load rebuilds it from an empty index, then records the
	/// active text view and sets ForceRefresh. Returns false for a null connection or when a rule
	/// blocks the load.
	/// </summary>
	public bool TryConnectDatabase(UIConnectionInfo connectionInfo, string server, string database)
	{
		if (connectionInfo == null)
		{
			return false;
		}
		this.RegisterConnection(connectionInfo, server, database);
		ServerCatalog.LoadRequest request = new ServerCatalog.LoadRequest
		{
			View = this.connector.ScriptWindows.ActiveTextView,
			ConnectionInfo = connectionInfo,
			ForceRefresh = true,
			Database = server,
			DefaultDatabase = database
		};
		return this.StartRefresh(request);
	}

	/// <summary>
	/// An empty argument falls back to the connection's name. When either name resolves to null it
	/// returns false and removes nothing; otherwise the server node is created if absent and its
	/// database is dropped.
	/// </summary>
	public bool RegisterConnection(UIConnectionInfo connectionInfo, string server, string database)
	{
		string serverName = (server == "") ? ArgumentPacker.ReplaceMachineName(connectionInfo.ServerNameNoDot) : server;
		string databaseName = (database == "") ? UIConnectionInfoUtil.GetDatabaseName(connectionInfo) : database;
		if (serverName == null || databaseName == null)
		{
			return false;
		}
		this.servers.GetOrAddServer(serverName).RemoveDatabase(databaseName);
		return true;
	}

	public bool ClearCache()
	{
		this.servers.Clear();
		return true;
	}

	public bool RemoveServer(string server)
	{
		this.servers.RemoveServer(server);
		return true;
	}

	/// <summary>
	/// An empty list returns false and touches nothing. A server left with no databases is removed
	/// as well, so an unknown server is created by GetOrAddServer and then removed again.
	/// </summary>
	public bool RemoveDatabases(string server, System.Collections.Generic.IList<string> databases)
	{
		if (databases.Count == 0)
		{
			return false;
		}
		ServerCatalog.ServerNode node = this.servers.GetOrAddServer(server);
		foreach (string database in databases)
		{
			node.RemoveDatabase(database);
		}
		if (node.DatabaseCount == 0)
		{
			this.servers.RemoveServer(node.Name);
		}
		return true;
	}

	/// <summary>
	/// View-change handler; the result reports whether a load was started.
	/// </summary>
	private bool OnTextViewChanged(IVsTextView view)
	{
		if (!this.enabled)
		{
			return false;
		}
		UIConnectionInfo uIConnectionInfo = this.connector.ScriptWindows.CurrentConnectionInfo;
		// GetOrAddServer and ContainsDatabase take this lock again inside; the monitor allows that
		// on the same thread.
		lock (ServerCatalog.syncRoot)
		{
			// Skipped when there is no connection, its server type is not recognised, no database
			// is selected, or the database already has a node, whether loaded or still loading.
			if (uIConnectionInfo == null || !SqlConnectionHelper.IsKnownServerType(uIConnectionInfo.ServerType) || string.IsNullOrEmpty(UIConnectionInfoUtil.GetDatabaseName(uIConnectionInfo)) || this.ContainsDatabase(ArgumentPacker.ReplaceMachineName(uIConnectionInfo.ServerNameNoDot), UIConnectionInfoUtil.GetDatabaseName(uIConnectionInfo)))
			{
				return false;
			}
		}
		// Database stays empty, so both names come from the connection.
		ServerCatalog.LoadRequest request = new ServerCatalog.LoadRequest
		{
			ConnectionInfo = uIConnectionInfo,
			ForceRefresh = false
		};
		return this.StartRefresh(request);
	}

	/// <summary>
	/// Rules come first. An enabled rule matches Title and Description as regular expressions
	/// against the server and database names; a disabled one compares them as plain text, ignoring
	/// case. An empty Description matches any database. Any match returns false, and no load
	/// starts. Example: Title "prod" matches server "prod01" when enabled, since the pattern is not
	/// anchored, but not when disabled.
	/// </summary>
	private bool StartRefresh(ServerCatalog.LoadRequest request)
	{
		foreach (ItemInfo rule in this.rules)
		{
			if (rule.Enabled)
			{
				if (Regex.IsMatch(request.GetServerName(), rule.Title) && (Regex.IsMatch(request.GetDatabaseName(), rule.Description) || rule.Description == ""))
				{
					return false;
				}
			}
			else if (rule.Title.ToLower() == request.GetServerName().ToLower() && (rule.Description.ToLower() == request.GetDatabaseName().ToLower() || rule.Description == ""))
			{
				return false;
			}
		}
		// The node exists before the worker starts, so ContainsDatabase already sees it and a
		// repeated view change does not start a second load.
		this.servers.GetOrAddServer(request.GetServerName()).GetOrAddDatabase(request.GetDatabaseName());
		// The progress form runs RunRefresh on its worker, with the request attached as payload.
		ProgressForm progressForm = new ProgressForm(new ProgressForm.ItemPredicate(this.RunRefresh), "Refreshing SolroFen Database \"", true)
		{
			Message = "Index" + request.BuildKey()
		};
		progressForm.SetPayload(request);
		progressForm.ConfigureMarquee();
		progressForm.StartWorker(this.notifyOnError);
		return true;
	}

	/// <summary>
	/// Reads the request back from worker.Tag; the as-cast yields null for any other Tag value.
	/// </summary>
	private bool RunRefresh(DatabaseWorker worker)
	{
		ServerCatalog.LoadRequest request = worker.Tag as ServerCatalog.LoadRequest;
		return this.RefreshDatabase(request, worker);
	}

	/// <summary>
	/// Creates the server node if absent, as a side effect of the lookup.
	/// </summary>
	private bool ContainsDatabase(string server, string database)
	{
		return this.servers.GetOrAddServer(server).ContainsDatabase(database);
	}

	/// <summary>
	/// Uses GetOrAddDatabase, so a node removed after StartRefresh is recreated before LoadDatabase
	/// fills it.
	/// </summary>
	private bool RefreshDatabase(ServerCatalog.LoadRequest request, DatabaseWorker worker)
	{
		ServerCatalog.DatabaseNode database = this.servers.GetOrAddServer(request.GetServerName()).GetOrAddDatabase(request.GetDatabaseName());
		return this.LoadDatabase(request, database, worker);
	}

	/// <summary>
	/// Rebuilds the index from the gzip file that SanitizeFileName names from "server.database",
	/// the same name LoadFromDatabase writes. Returns false when the file is missing, or after
	/// Reset on cancellation. A bad line is logged and skipped. Errors opening or decompressing the
	/// file reset the index and are rethrown.
	/// </summary>
	private bool LoadFromCache(ServerCatalog.DatabaseNode database, DatabaseWorker worker)
	{
		string fileName = this.SanitizeFileName(database.server.Name + "." + database.Name);
		string path = Path.Combine(this.cacheFolder, fileName);
		if (!File.Exists(path))
		{
			return false;
		}
		int result = 0;
		// Starts with a previous record of Id 0 and maps local to this load, so owner nodes are
		// not shared with earlier loads.
		ServerCatalog.ScriptRecord previous = new ServerCatalog.ScriptRecord();
		Dictionary<int, ResourceNode> byId = new Dictionary<int, ResourceNode>();
		Dictionary<string, ResourceNode> objects = new Dictionary<string, ResourceNode>();
		int lineNumber = 1;
		try
		{
			using (FileStream fileStream = File.OpenRead(path))
			{
				using (GZipStream gZipStream = new GZipStream(fileStream, CompressionMode.Decompress))
				{
					using (StreamReader streamReader = new StreamReader(gZipStream))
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
								string line = streamReader.ReadLine();
								// Tagged lines are dependencies; every other line is a script
								// record. Dependencies leave previous unchanged, so grouping by Id
								// carries across them.
								if (line.StartsWith(string.Format("{0}{1}", ServerCatalog.DependencyRecord.DependencyTag, ServiceLocator.Delimiter)))
								{
									ServerCatalog.DependencyRecord dependency = new ServerCatalog.DependencyRecord(line);
									result += this.AddDependencyRecord(dependency, database, objects);
								}
								else
								{
									ServerCatalog.ScriptRecord record = new ServerCatalog.ScriptRecord(line);
									result += this.AddScriptRecord(record, previous, database, objects, byId);
									previous = record;
								}
								// Reports progress every 179 lines; lineNumber only advances for
								// lines that parsed, so skipped lines delay the report.
								if (lineNumber % 179 == 0)
								{
									worker.Status = "Analyzed " + result.ToString();
									worker.ReportProgress(worker.Progress);
								}
								lineNumber++;
							}
							catch (Exception ex)
							{
								ErrorLogger.LogException("Error in SolroFen databasemanager parserow ", ex.Message, ex);
							}
						}
					}
				}
			}
			// Set only after the whole file is read; cancellation returns before this line.
			database.ItemCount = result;
		}
		catch
		{
			database.Reset();
			throw;
		}
		return true;
	}

	/// <summary>
	/// Runs the query on the request's connection, feeding the first result set to AddScriptRecord
	/// and an optional second set to AddDependencyRecord. For pinned keys it also writes each
	/// record to the cache file in the same order, so LoadFromCache replays them the same way.
	/// </summary>
	private bool LoadFromDatabase(ServerCatalog.LoadRequest request, ServerCatalog.DatabaseNode database, DatabaseWorker worker)
	{
		string query = "";
		string filter = "";
		// Overridden names add the BuildKey text to the filter formatted into the query.
		if (request.IsDatabaseMissing())
		{
			filter = request.BuildKey() + "File ";
		}
		query = string.Format(query, filter);
		string key = (database.server.Name + "." + database.Name).ToLower();
		int result = 0;
		ServerCatalog.ScriptRecord previous = new ServerCatalog.ScriptRecord();
		StreamWriter streamWriter = null;
		bool completed = false;
		// key uses the same lower-cased form as pinnedKeys; through SanitizeFileName it also gives
		// the file name LoadFromCache reads.
		if (this.pinnedKeys.Contains(key))
		{
			string path = this.SanitizeFileName(key);
			// File.Create truncates any earlier cache file; a cancelled or failed read deletes the
			// partial file in the finally block.
			streamWriter = new StreamWriter(new GZipStream(File.Create(Path.Combine(this.cacheFolder, path)), CompressionMode.Compress));
		}
		Dictionary<string, ResourceNode> objects = new Dictionary<string, ResourceNode>();
		Dictionary<int, ResourceNode> byId = new Dictionary<int, ResourceNode>();
		try
		{
			using (SqlConnection sqlConnection = SqlConnectionHelper.CreateConnectionFromInfo(request.ConnectionInfo))
			{
				using (SqlCommand sqlCommand = SqlConnectionHelper.CreateCommand(query, sqlConnection))
				{
					// The worker holds the command while the read runs; finally clears it again.
					worker.SetResource(sqlCommand);
					// In seconds.
					sqlCommand.CommandTimeout = 180;
					sqlConnection.Open();
					int rowNumber = 1;
					// SequentialAccess streams each row, which is why the record constructors must
					// read columns in result order.
					SqlDataReader sqlDataReader = sqlCommand.ExecuteReader(CommandBehavior.SequentialAccess);
					// Returning inside the using and try blocks still runs finally, which deletes
					// the partial cache file because completed is still false.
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
						ServerCatalog.ScriptRecord record = new ServerCatalog.ScriptRecord(sqlDataReader);
						result += this.AddScriptRecord(record, previous, database, objects, byId);
						if (streamWriter != null)
						{
							streamWriter.WriteLine(record.ToString());
						}
						previous = record;
						if (rowNumber % 179 == 0)
						{
							worker.Status = "Analyzed " + result.ToString();
							worker.ReportProgress(worker.Progress);
						}
						rowNumber++;
					}
					// The dependency result set is optional; without it only script records are
					// loaded, and no progress is reported for its rows.
					if (sqlDataReader.NextResult())
					{
						while (sqlDataReader.Read())
						{
							if (worker.CancellationPending)
							{
								database.Reset();
								return false;
							}
							ServerCatalog.DependencyRecord dependency = new ServerCatalog.DependencyRecord(sqlDataReader);
							result += this.AddDependencyRecord(dependency, database, objects);
							if (streamWriter != null)
							{
								streamWriter.WriteLine(dependency.ToString());
							}
						}
					}
				}
			}
			// Total of the Add methods' counts: owner, object and child nodes plus one per parsed
			// dependency.
			database.ItemCount = result;
			completed = true;
		}
		catch (Exception ex)
		{
			database.Reset();
			ErrorLogger.LogException("Error in SolroFen databasemanager createindexdependency  ", ex.Message, ex);
			throw;
		}
		finally
		{
			if (streamWriter != null)
			{
				// Disposing the writer closes the gzip stream and the file, which completes the
				// archive.
				streamWriter.Dispose();
				if (!completed)
				{
					File.Delete(Path.Combine(this.cacheFolder, this.SanitizeFileName(key)));
				}
			}
			worker.SetResource(null);
		}
		return true;
	}

	/// <summary>
	/// Adds up to three nodes for a record and returns how many: the owning object (once per Name
	/// in this load), the object node for a new Id, and a child when Kind is non-empty. Example:
	/// (Id 5, Name "dbo.T", Kind "a") then (Id 5, Kind "b") add 3, then 1. An Id seen again after a
	/// different one gets a new object node, which replaces its byId entry.
	/// </summary>
	private int AddScriptRecord(ServerCatalog.ScriptRecord record, ServerCatalog.ScriptRecord previous, ServerCatalog.DatabaseNode database, Dictionary<string, ResourceNode> objects, Dictionary<int, ResourceNode> byId)
	{
		int count = 0;
		// A new Id starts a new object: consecutive records with the same Id only add further
		// children, so rows must arrive grouped by Id. The first record always starts one, even
		// with the starting previous record's Id 0.
		if (record.Id != previous.Id || !byId.ContainsKey(record.Id))
		{
			// Owner nodes carry a one-byte data array holding 1 and are indexed under Name.
			if (!objects.ContainsKey(record.Name))
			{
				string name = record.Name;
				byte[] data = new byte[]
				{
					1
				};
				ResourceNode owner = new ResourceNode(name, data);
				objects.Add(record.Name, owner);
				database.AddObject(owner.Name, owner);
				count++;
			}
			ResourceNode node = new ResourceNode(record.SchemaName, record.Content);
			objects[record.Name].AddChild(node);
			byId[record.Id] = node;
			database.AddObject(node.Name, node);
			count++;
		}
		// The child attaches to the node for this Id, made just above or by an earlier record in
		// the same run.
		if (record.Kind != "")
		{
			ResourceNode child = new ResourceNode(record.Kind, record.Hash, record.Position);
			byId[record.Id].AddChild(child);
			database.AddObject(child.Name, child);
			count++;
		}
		return count;
	}

	/// <summary>
	/// Parses Kind as a one- to four-part object name; when the parser returns null, the record
	/// adds nothing and 0 is returned. Parse errors that still yield a name are ignored.
	/// </summary>
	private int AddDependencyRecord(ServerCatalog.DependencyRecord record, ServerCatalog.DatabaseNode database, Dictionary<string, ResourceNode> objects)
	{
		TSqlParser tSqlParser = ArgumentPacker.CreateTSqlParser(false);
		SchemaObjectName schemaObjectName;
		System.Collections.Generic.IList<ParseError> list;
		using (StringReader stringReader = new StringReader(record.Kind))
		{
			schemaObjectName = tSqlParser.ParseSchemaObjectName(stringReader, out list);
			if (schemaObjectName == null)
			{
				return 0;
			}
		}
		// An owner created here is not counted; the result counts only the dependency node.
		if (!objects.ContainsKey(record.Name))
		{
			string name = record.Name;
			byte[] data = new byte[]
			{
				1
			};
			ResourceNode owner = new ResourceNode(name, data);
			objects.Add(record.Name, owner);
			database.AddObject(owner.Name, owner);
		}
		string type = record.Owner;
		byte[] binary = record.Content;
		// Every dependency node gets key type -1.
		int myKeyType = -1;
		string serverName;
		// Missing name parts fall back: server and database to this node's own, schema and object
		// to empty. Example: "otherdb.dbo.Orders" gives this server, "otherdb", "dbo" and
		// "Orders".
		if (schemaObjectName.ServerIdentifier == null)
		{
			serverName = database.server.Name;
		}
		else
		{
			serverName = schemaObjectName.ServerIdentifier.Value;
		}
		string dbName;
		if (schemaObjectName.DatabaseIdentifier == null)
		{
			dbName = database.Name;
		}
		else
		{
			dbName = schemaObjectName.DatabaseIdentifier.Value;
		}
		string schemaName;
		if (schemaObjectName.SchemaIdentifier == null)
		{
			schemaName = "";
		}
		else
		{
			schemaName = schemaObjectName.SchemaIdentifier.Value;
		}
		string objectName;
		if (schemaObjectName.BaseIdentifier == null)
		{
			objectName = "";
		}
		else
		{
			objectName = schemaObjectName.BaseIdentifier.Value;
		}
		ExtendedResourceNode node = new ExtendedResourceNode(type, binary, myKeyType, serverName, dbName, schemaName, objectName);
		objects[record.Name].AddChild(node);
		database.AddObject(node.Name, node);
		return 1;
	}
}
