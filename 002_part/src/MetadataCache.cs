using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;

/// <summary>
/// Holds one entry per server name, each keeping its databases and their objects; every access to
/// the server dictionary goes through _sync.
/// </summary>
public class MetadataCache
{
    private readonly Dictionary<string, ServerEntry> servers;
    private HostContext dteHelper;
    private readonly object _sync = new object();

    public MetadataCache(HostContext helper)
    {
        servers = new Dictionary<string, ServerEntry>();
        dteHelper = helper;
    }

    /// <summary>
    /// Checks to see if the object name exists within the supplied server and database
    /// </summary>
    /// <param name="server"></param>
    /// <param name="database"></param>
    /// <param name="objectName"></param>
    /// <returns></returns>
    public ObjectEntry FindObject(string server, string database, string objectName)
    {
        // An object named like the server or the database is returned as is
        if (objectName == server.ToLower())
            return new ObjectEntry(server, ObjectKind.None);
        // The object name is compared against lowercased server and database names, so callers are
        // expected to pass it already lowercased, matching the object keys stored by
        // BuildEventSet.
        if (objectName == database.ToLower())
            return new ObjectEntry(database, ObjectKind.None);

        lock (_sync)
        {
            // Server and database keys are matched exactly as stored, with no case folding, unlike
            // object names.
            if (!servers.ContainsKey(server)) return null;
            if (!servers[server].Databases.ContainsKey(database)) return null;
            return servers[server].Databases[database].Objects.ContainsKey(objectName) ? servers[server].Databases[database].Objects[objectName] : null;
        }
    }

    public bool HasServer(string server)
    {
        lock (_sync)
        {
            return servers.ContainsKey(server);
        }
    }

    /// <summary>
    ///     Populates the servers, databases and objects within a Dictionary
    /// </summary>
    /// <param name="connectedServer">Connection information about the server to query for objects within</param>
    /// <param name="dialog"></param>
    public void EnsureServer(UIConnectionInfo connectedServer, MainDialog dialog)
    {
        // The lock is held through the whole build, so two callers for the same server cannot both
        // start loading it; HasServer and BuildEventSet re-enter the same lock, which Monitor
        // allows on one thread.
        lock (_sync)
        {
            // If the repo already contains this, we'll skip it
            if (HasServer(connectedServer.ServerName))
                return;

            // Builds the list of servers/databases/objects
            BuildEventSet(connectedServer, dialog);
        }
    }

    /// <summary>
    ///     Populates the servers, databases and objects within a Dictionary
    /// </summary>
    /// <param name="connectedServer">Connection information about the server to query for objects within</param>
    /// <param name="dialog"></param>
    public void RefreshServer(UIConnectionInfo connectedServer, MainDialog dialog)
    {
        // Any cached entry is dropped first so the build starts from an empty server node.
        lock (_sync)
        {
            // If the repo already contains this, we will remove it and re-add it
            if (servers.ContainsKey(connectedServer.ServerName))
                servers.Remove(connectedServer.ServerName);

            // Builds the list of servers/databases/objects
            BuildEventSet(connectedServer, dialog);
        }
    }

    /// <summary>
    ///     Builds the underlying collection of server/database/object to search against
    /// </summary>
    /// <param name="connectedServer"></param>
    /// <param name="dialog"></param>
    private void BuildEventSet(UIConnectionInfo connectedServer, MainDialog dialog)
    {
        // Builds the cache for one server by listing its databases and then each database's
        // objects; on any failure the server node is removed and the exception is rethrown.
        try
        {
            var newServer = new ServerEntry(connectedServer.ServerName);

            // The server is added before its databases are filled, so lookups made from other
            // threads during the build can see a partial entry and return null for databases not
            // yet loaded.
            lock (_sync)
            {
                // Ensure we don't have that server already
                if (servers.ContainsKey(newServer.Name))
                    servers.Remove(newServer.Name);
                servers.Add(newServer.Name, newServer);
            }

            var objectCommand = StringConstants.Get(22118);

            using (var builderConnection = ConnectionManager.GetConnection(connectedServer, true))
            using (var selectDb = new SqlCommand(StringConstants.Get(21397), builderConnection))
            {
                selectDb.CommandTimeout = IntConstants.Get(168);
                builderConnection.Open();

                using (var rdr = selectDb.ExecuteReader())
                {
                    // A duplicate database name returned by the query would make Add throw, which
                    // removes the whole server node.
                    if (rdr.HasRows)
                    {
                        while (rdr.Read())
                        {
                            var name = rdr[0].ToString();
                            newServer.Databases.Add(name, new DatabaseEntry(name));
                        }
                    }
                }

                var databaseCount = newServer.Databases.Count;

                // With no databases the server stays cached with an empty set and no progress is
                // reported.
                if (databaseCount == 0)
                    return;

                var progressCounter = 1;

                // This will divide up an amount per progress
                var progressDivision = new decimal(IntConstants.Get(169), 0, 0, false, (byte)IntConstants.Get(5)) / databaseCount;

                foreach (var database in newServer.Databases.Values)
                {
                    dialog.StatusLabel = StringConstants.Get(21000) + database.Name + StringConstants.Get(21020);

                    // The share for the current database is scaled and added to a base offset;
                    // Convert.ToInt16 throws if the product passes 32767.
                    dialog.ReportProgress(IntConstants.Get(9) + Convert.ToInt16((progressDivision * progressCounter) * new decimal(IntConstants.Get(35), 0, 0, false, 1)));

                    // The same command object and open connection are reused, with only the text
                    // swapped to target the current database.
                    selectDb.CommandText = objectCommand.Replace(StringConstants.Get(21018), StringConstants.Get(21025) + database.Name + StringConstants.Get(21020));

                    using (var rdr = selectDb.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            var name = rdr[StringConstants.Get(21039)].ToString();

                            // Object names are stored under lowercase keys, and the first
                            // occurrence wins when two names differ only in case.
                            if (!database.Objects.ContainsKey(name.ToLower()))
                                database.Objects.Add(name.ToLower(), new ObjectEntry(name, ObjectKind.None));
                        }
                    }

                    progressCounter++;
                }
            }
        }
        // In the event of an exception retrieving any piece of the manager, we want to ensure that the server node is removed
        catch
        {
            lock (_sync)
            {
                servers.Remove(connectedServer.ServerName);
            }
            // Rethrowing keeps the original stack trace for the caller.
            throw;
        }
    }

    private class ServerEntry
    {
        public readonly string Name;
        public Dictionary<string, DatabaseEntry> Databases = new Dictionary<string, DatabaseEntry>();

        public ServerEntry(string serverName)
        {
            Name = serverName;
        }
    }

    private class DatabaseEntry
    {
        public readonly string Name;
        public Dictionary<string, ObjectEntry> Objects = new Dictionary<string, ObjectEntry>();

        public DatabaseEntry(string objectName)
        {
            Name = objectName;
        }
    }

    public class ObjectEntry
    {
        public readonly string Name;
        public readonly ObjectKind Kind;

        public ObjectEntry(string objectName, ObjectKind kind)
        {
            Name = objectName;
            Kind = kind;
        }
    }

    public enum ObjectKind
    {
        None = 0
    }
}
