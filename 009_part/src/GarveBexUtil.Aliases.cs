// The core (005) reaches this class as ArgumentPacker; this part (009) names the core's connector
// DteConnector and its XML-safe reader FilteredStreamReader. The short names below are the ones
// their callers use.
global using ArgumentPacker = GarveBexUtil;
global using DteConnector = AddInConnector;
global using FilteredStreamReader = CommentStrippingReader;

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using EnvDTE;
using EnvDTE80;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.TransactSql.ScriptDom;

public static partial class GarveBexUtil
{
	public static Version lz { get { return AssemblyVersion; } set { AssemblyVersion = value; } }

	public static DataTable lw { get { return ServerTable; } set { ServerTable = value; } }

	public static string ly { get { return TitleText; } set { TitleText = value; } }

	public static SynchronizationContext lx { get { return UiContext; } set { UiContext = value; } }

	public static string ma { get { return StatusText; } set { StatusText = value; } }

	public static IList<string> mc { get { return ServerNames; } }

	public static Color lu { get { return AccentColor; } }

	public static long j(object comObject) { return GetComPointerValue(comObject); }

	public static string k(params object[] objects) { return DescribeObjects(objects); }

	public static string l(Exception exception) { return FormatException(exception); }

	public static string u(string server) { return ReplaceMachineName(server); }

	public static MethodInfo c<T1, T2>(Expression<Action<T1, T2>> expression) { return GetMethodInfoWithTwoArgs(expression); }

	public static TSqlParser ab(bool initialQuotedIdentifiers) { return CreateTSqlParser(initialQuotedIdentifiers); }
}

public partial class AddInConnector
{
	public DTE2 AddInState { get { return this.Dte; } }

	public ScriptWindowManager Buttons { get { return this.Mapper; } }
}

public partial class ScriptWindowManager
{
	/// <summary>A new query window for the connection, or for the active window's connection when none is given.</summary>
	public Window m(UIConnectionInfo connectionInfo)
	{
		return connectionInfo == null ? this.CreateScriptForActiveConnection() : this.CreateBlankScriptWindow(connectionInfo);
	}
}

public static partial class ServiceLocator
{
	public static TextDocument GetWindowDocument(Window window) { return GetWindowTextDocument(window); }

	public static IList<Microsoft.SqlServer.Management.RegisteredServers.RegisteredServer> RegisteredServers { get { return RegisteredServerList; } }
}
