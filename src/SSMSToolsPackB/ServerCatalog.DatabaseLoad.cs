public partial class ServerCatalog
{
	/// <summary>
	/// A pinned database is read from its cache file unless the request forces a refresh; without a
	/// cache file it is read from the server, which writes the file.
	/// </summary>
	private bool LoadDatabase(ServerCatalog.LoadRequest request, ServerCatalog.DatabaseNode database, DatabaseWorker worker)
	{
		if (!request.ForceRefresh && this.pinnedKeys.Contains((database.server.Name + "." + database.Name).ToLower()) && this.LoadFromCache(database, worker))
		{
			return true;
		}
		return this.LoadFromDatabase(request, database, worker);
	}
}
