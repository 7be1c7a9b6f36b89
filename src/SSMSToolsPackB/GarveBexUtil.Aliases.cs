// The core (005) reaches this class as ArgumentPacker; this part (009) names the core's connector
// DteConnector and its XML-safe reader FilteredStreamReader. The short names below are the ones
// their callers use.
global using ArgumentPacker = GarveBexUtil;
global using DteConnector = AddInConnector;
global using FilteredStreamReader = CommentStrippingReader;

using System.Collections.Generic;
using EnvDTE;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;

public partial class ScriptWindowManager
{
	/// <summary>A new query window for the connection, or for the active window's connection when none is given.</summary>
	public Window CreateScriptWindow(UIConnectionInfo connectionInfo)
	{
		return connectionInfo == null ? this.CreateScriptForActiveConnection() : this.CreateBlankScriptWindow(connectionInfo);
	}
}

public static partial class ServiceLocator
{
	public static TextDocument GetWindowDocument(Window window) { return GetWindowTextDocument(window); }

	public static IList<Microsoft.SqlServer.Management.RegisteredServers.RegisteredServer> RegisteredServers { get { return RegisteredServerList; } }
}
