using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Reflection;
using System.Text;
using System.Xml;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;

/// <summary>
/// Helper functions for SQL
/// </summary>
public static class SqlHelper
{
	/// <summary>Package GUID</summary>
	private static readonly Guid packageGuid = new Guid(EmbeddedResourceLoader.GetDataValue(16303));

	/// <summary>Command-Set-Id Tools-Menu</summary>
	private static readonly Guid toolsMenuCommandSet = new Guid(EmbeddedResourceLoader.GetDataValue(16266));

	/// <summary>Command-Set-Id Tools-Submenu</summary>
	private static readonly Guid toolsSubmenuCommandSet = new Guid(EmbeddedResourceLoader.GetDataValue(16348));

	/// <summary>Command-Set-Id Tabs</summary>
	private static readonly Guid tabsCommandSet = new Guid(EmbeddedResourceLoader.GetDataValue(16353));

	/// <summary>Command-Set-Id Documents-Menu</summary>
	private static readonly Guid documentsMenuCommandSet = new Guid(EmbeddedResourceLoader.GetDataValue(16187));

	/// <summary>Text prepended to each SQL command</summary>
	private static string commandPrefix = "";

	/// <summary>
	/// Text prepended to each SQL command
	/// </summary>
	public static string CommandPrefix
	{
		get { return commandPrefix; }
		set { commandPrefix = value; }
	}

	/// <summary>
	/// Create a new SqlConnection object
	/// </summary>
	public static SqlConnection CreateConnection(string connectionString)
	{
		return new SqlConnection(connectionString);
	}

	/// <summary>
	/// Create a new SqlConnection object
	/// </summary>
	public static SqlConnection CreateConnectionFromInfoWithDatabase(UIConnectionInfo connectionInfo, bool withDatabase)
	{
		if (connectionInfo != null)
		{
			// Works on a copy so the caller's connection info keeps its own application name and
			// database.
			UIConnectionInfo lSmoConnection = connectionInfo.Copy();
			lSmoConnection.ApplicationName = EmbeddedResourceLoader.GetDataValue(16002);
			SqlOlapConnectionInfoBase lSqlOlapConnectionInfoBase = UIConnectionInfoUtil.GetCoreConnectionInfo(lSmoConnection, true);
			if (lSqlOlapConnectionInfoBase != null)
			{
				// A timeout of zero makes the connection wait without limit when opening.
				lSqlOlapConnectionInfoBase.ConnectionTimeout = 0;
				if (withDatabase)
				{
					lSqlOlapConnectionInfoBase.DatabaseName = EmbeddedResourceLoader.GetDataValue(16018);
				}

				// Yields null when the core connection object is not a SqlConnection, as for a
				// non-SQL connection type.
				return lSqlOlapConnectionInfoBase.CreateConnectionObject() as SqlConnection;
			}
		}

		// Null comes back when the input is null or no core connection info can be derived from
		// it.
		return null;
	}

	/// <summary>
	/// Create a new SqlConnection object
	/// </summary>
	public static SqlConnection CreateConnectionFromInfo(UIConnectionInfo connectionInfo)
	{
		return CreateConnectionFromInfoWithDatabase(connectionInfo, false);
	}

	/// <summary>
	/// Get the connection string for the given connection info
	/// </summary>
	public static string GetConnectionString(UIConnectionInfo connectionInfo)
	{
		if (connectionInfo == null)
		{
			return null;
		}

		// The copy lets the application name be changed here without altering the caller's object.
		UIConnectionInfo lSmoConnection = connectionInfo.Copy();
		lSmoConnection.ApplicationName = EmbeddedResourceLoader.GetDataValue(16107);
		SqlOlapConnectionInfoBase lSqlOlapConnectionInfoBase = UIConnectionInfoUtil.GetCoreConnectionInfo(lSmoConnection, true);
		if (lSqlOlapConnectionInfoBase != null)
		{
			// Never returns null for non-null input; a missing connection string becomes an empty
			// string.
			return lSqlOlapConnectionInfoBase.ConnectionString ?? "";
		}

		return "";
	}

	/// <summary>
	/// Create a new SqlCommand object
	/// </summary>
	public static SqlCommand CreateCommand(string commandText, SqlConnection connection)
	{
		// The prefix is joined with no separator, so any needed space or newline has to be part of
		// the prefix.
		return new SqlCommand(CommandPrefix + commandText, connection);
	}

	/// <summary>
	/// Create a new SqlCommand object
	/// </summary>
	public static SqlCommand CreateCommandForDbConnection(string commandText, IDbConnection connection)
	{
		// A connection that is not a SqlConnection becomes null here, leaving the command without
		// a connection.
		return new SqlCommand(CommandPrefix + commandText, connection as SqlConnection);
	}

	/// <summary>
	/// Convert a DbDataReader object to a SqlDataReader object
	/// </summary>
	public static SqlDataReader AsSqlDataReader(DbDataReader reader)
	{
		return reader as SqlDataReader;
	}

	/// <summary>
	/// Create a new SqlDataAdapter object
	/// </summary>
	public static SqlDataAdapter CreateDataAdapter(SqlCommand command)
	{
		return new SqlDataAdapter(command);
	}

	/// <summary>
	/// Check, if the given GUID is the package or the tools menu command set GUID
	/// </summary>
	public static bool IsKnownProvider(Guid guid)
	{
		if (guid == packageGuid || guid == toolsMenuCommandSet)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Check, if the given name is one of the reserved names
	/// </summary>
	public static bool IsReservedName(string name)
	{
		// Comparison is case-insensitive through lowercasing; a null name throws before any check.
		string lText = name.ToLower();
		if (lText == EmbeddedResourceLoader.GetDataValue(16123)
				|| lText == EmbeddedResourceLoader.GetDataValue(16112)
				|| lText == EmbeddedResourceLoader.GetDataValue(16078)
				|| lText == EmbeddedResourceLoader.GetDataValue(16069))
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Build the connection XML for the given object
	/// </summary>
	public static string BuildConnectionXml(UIConnectionInfo connectionInfo)
	{
		XmlNode lNode, lAdd, lReferenceNode;
		string lPwd;
		StringBuilder lBuilder = new StringBuilder();
		try
		{
			// The method is looked up by reflection with a single string parameter, and is invoked
			// statically below with the password.
			MethodInfo lMethod = typeof(UIConnectionInfo).Assembly.GetType(EmbeddedResourceLoader.GetDataValue(16064)).GetMethod(EmbeddedResourceLoader.GetDataValue(15879), new Type[] { typeof(string) });
			using (XmlWriter lWriter = XmlWriter.Create(lBuilder))
			{
				// The connection info is serialized first so the XML can be loaded and adjusted as
				// a document.
				connectionInfo.SaveToStream(lWriter, true);
			}

			XmlDocument lDoc = new XmlDocument();
			lDoc.LoadXml(lBuilder.ToString());
			lNode = lDoc.SelectSingleNode(EmbeddedResourceLoader.GetDataValue(15890));
			// Authentication type 1 stores the transformed password next to the reference node;
			// other types store no password.
			if (connectionInfo.AuthenticationType == 1)
			{
				lPwd = lMethod.Invoke(null, new object[] { connectionInfo.Password }).ToString();
				lAdd = lNode.SelectSingleNode(EmbeddedResourceLoader.GetDataValue(15899));
				if (lAdd == null)
				{
					// A password element is created only when the serialized XML has none, so an
					// existing one is reused, not duplicated.
					lAdd = lDoc.CreateNode(XmlNodeType.Element, EmbeddedResourceLoader.GetDataValue(15899), null);
				}

				lAdd.InnerText = lPwd;
				lReferenceNode = lNode.SelectSingleNode(EmbeddedResourceLoader.GetDataValue(15992));
				// With a null reference node, InsertAfter places the element at the start of the
				// parent node.
				lNode.InsertAfter(lAdd, lReferenceNode);
			}
			else
			{
				string lUser = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
				// Only when the stored user is the current Windows account is that user name
				// written into the reference node.
				if (connectionInfo.UserName == lUser)
				{
					lNode.SelectSingleNode(EmbeddedResourceLoader.GetDataValue(15992)).InnerText = lUser;
				}
			}

			return lDoc.OuterXml.ToString();
		}
		catch (Exception ex)
		{
			// Every failure, including a missing node or reflection lookup, is logged and turns
			// into an empty string.
			Exception lEx = new Exception(EmbeddedResourceLoader.GetDataValue(15987), ex);
			TraceLog.LogException(EmbeddedResourceLoader.GetDataValue(15952), lEx.Message, lEx);
			return "";
		}
	}
}
