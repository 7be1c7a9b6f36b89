using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Xml;
using Microsoft.Data.SqlClient;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;

/// <summary>
/// This class contains static objects and functions that can be accessed application-wide.
/// </summary>
public static class SqlConnectionHelper
{
	#region Public Properties
	#region Public Interface - Shared Stuff
	public static string CommandPrefix { get; set; } = "";

	#endregion

	#endregion


	#region Public Functions

	#region SQL Server Functions
	public static SqlConnection CreateConnection(string connectionString)
	{
		return new SqlConnection(connectionString);
	}

	//
	// Summary:
	//     Creates a connection object off of the supplied connection info, tagged with
	//     the application name.
	public static SqlConnection CreateConnectionFromUiInfo(UIConnectionInfo connectionInfo, bool setDatabase)
	{
		if (connectionInfo != null)
		{
			// Works on a copy so the application name and database set here never change the
			// caller's settings object.
			UIConnectionInfo uIConnectionInfo = connectionInfo.Copy();
			uIConnectionInfo.ApplicationName = StringTable.fd(12270);
			SqlOlapConnectionInfoBase coreConnectionInfo = UIConnectionInfoUtil.GetCoreConnectionInfo(uIConnectionInfo, IntTable.fh(1) != 0);
			SqlOlapConnectionInfoBase sqlOlapConnectionInfoBase = coreConnectionInfo;
			if (sqlOlapConnectionInfoBase != null)
			{
				sqlOlapConnectionInfoBase.ConnectionTimeout = IntTable.fh(174);
				if (setDatabase)
				{
					// Overrides whatever database the caller chose; only done when setDatabase is
					// true.
					coreConnectionInfo.DatabaseName = StringTable.fd(12318);
				}

				// Returns null when the created connection object is not a SqlConnection.
				return coreConnectionInfo.CreateConnectionObject() as SqlConnection;
			}

			return null;
		}

		return null;
	}

	public static SqlConnection CreateDefaultConnection(UIConnectionInfo connectionInfo)
	{
		return CreateConnectionFromUiInfo(connectionInfo, IntTable.fh(0) != 0);
	}

	//
	// Summary:
	//     Given settings in a UIConnectionInfo, this function will generate a connection
	//     string out of them.
	public static string GetConnectionString(UIConnectionInfo connectionInfo)
	{
		// Null settings give null, while settings that yield no core connection info or no
		// connection string give an empty string, so callers can tell the two apart.
		if (connectionInfo != null)
		{
			UIConnectionInfo uIConnectionInfo = connectionInfo.Copy();
			uIConnectionInfo.ApplicationName = StringTable.fd(12295);
			SqlOlapConnectionInfoBase coreConnectionInfo = UIConnectionInfoUtil.GetCoreConnectionInfo(uIConnectionInfo, IntTable.fh(1) != 0);
			SqlOlapConnectionInfoBase sqlOlapConnectionInfoBase = coreConnectionInfo;
			if (sqlOlapConnectionInfoBase == null)
			{
				return "";
			}

			string text = sqlOlapConnectionInfoBase.ConnectionString;
			if (text == null)
			{
				text = "";
			}

			return text;
		}

		return null;
	}

	//
	// Summary:
	//     Create a basic command object off of the passed connection object.
	public static SqlCommand CreateCommand(string commandText, SqlConnection connection)
	{
		// CommandPrefix is prepended to every command text; with its default empty value the text
		// is sent unchanged.
		return new SqlCommand(string.Concat(CommandPrefix, commandText), connection);
	}

	//
	// Summary:
	//     Create a basic command object off of the passed connection object. The connection
	//     is expected to be a SqlConnection; any other connection leaves the command without
	//     a connection.
	public static SqlCommand CreateCommandForDbConnection(string commandText, IDbConnection connection)
	{
		return new SqlCommand(string.Concat(CommandPrefix, commandText), connection as SqlConnection);
	}

	//
	// Summary:
	//     Create a basic SqlDataReader object from the passed DbDataReader.
	public static SqlDataReader AsSqlDataReader(DbDataReader reader)
	{
		return reader as SqlDataReader;
	}

	//
	// Summary:
	//     Create a basic SqlDataAdapter object from the passed SqlCommand.
	public static SqlDataAdapter CreateDataAdapter(SqlCommand command)
	{
		return new SqlDataAdapter(command);
	}

	/// <summary>
	/// Determines whether the given guid is one of the known provider guids.
	/// </summary>
	public static bool IsKnownGuid(Guid guid)
	{
		// Only the two TLS guids count as known; v11, v10 and v9 never match here.
		if (guid == v13WithTLS)
		{
			return IntTable.fh(1) != 0;
		}

		return guid == v12WithTLS;
	}

	public static bool IsLocalServer(string serverName)
	{
		// Throws on a null server name; the lower-casing makes the comparison ignore case only
		// when the compared names are themselves lower case.
		serverName = serverName.ToLower();
		if (serverName == StringTable.fd(12343) || serverName == StringTable.fd(12348) || serverName == StringTable.fd(12322))
		{
			return IntTable.fh(1) != 0;
		}

		return serverName == StringTable.fd(12329);
	}

	/// <summary>
	/// Serializes the given connection settings to XML, storing the password in encrypted form.
	/// </summary>
	/// <param name="connectionInfo">Connection settings to serialize.</param>
	/// <returns>XML for the given settings, or an empty string on failure.</returns>
	public static string SerializeConnectionInfo(UIConnectionInfo connectionInfo)
	{
		// Builds the settings XML, reloads it as a document, then patches the password and
		// user-name elements; any exception on the way is logged and an empty string is returned
		// instead of the XML.
		StringBuilder stringBuilder = new StringBuilder();
		try
		{
			string text = StringTable.fd(12332);
			// The type and method are looked up by name in the UIConnectionInfo assembly and
			// called through reflection with a single string argument, so a rename in that
			// assembly makes GetMethod return null and the later Invoke throws into the catch.
			Type type = typeof(UIConnectionInfo).Assembly.GetType(text);
			string name = StringTable.fd(12395);
			Type[] types = new Type[IntTable.fh(1)];
			types[IntTable.fh(0)] = typeof(string);
			MethodInfo method = type.GetMethod(name, types);
			using (XmlWriter w = XmlWriter.Create(stringBuilder))
			{
				WriteConnectionInfo(w, connectionInfo, IntTable.fh(1) != 0);
			}

			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.LoadXml(stringBuilder.ToString());
			XmlNode xmlNode = xmlDocument.SelectSingleNode(StringTable.fd(12446));
			XmlNode xmlNode2 = xmlNode.SelectSingleNode(StringTable.fd(12439));
			object[] args = new object[IntTable.fh(1)];
			// The password is passed to the looked-up method and the element text becomes its
			// ToString result; the plain password is never written by WriteConnectionInfo.
			args[IntTable.fh(0)] = connectionInfo.Password;
			string node = method.Invoke(null, args).ToString();
			// For this authentication type the password element is created when absent and placed
			// after the user-name element, so a reader finds it in that position.
			if (connectionInfo.AuthenticationType == IntTable.fh(1))
			{
				if (xmlNode2 == null)
				{
					xmlNode2 = xmlDocument.CreateNode(XmlNodeType.Element, StringTable.fd(12439), null);
				}

				xmlNode2.InnerText = node;
				XmlNode xmlNode3 = xmlNode.SelectSingleNode(StringTable.fd(12468));
				xmlNode.InsertAfter(xmlNode2, xmlNode3);
			}
			else
			{
				string name2 = WindowsIdentity.GetCurrent().Name;
				// Otherwise the current Windows account name is written back into the user-name
				// element, which WriteConnectionInfo leaves empty for that account.
				if (connectionInfo.UserName == name2)
				{
					xmlNode.SelectSingleNode(StringTable.fd(12468)).InnerText = name2;
				}
			}

			return xmlDocument.OuterXml.ToString();
		}
		catch (Exception ex)
		{
			Exception ex2 = new Exception(StringTable.fd(12479), ex);
			TraceLogger.LogException(StringTable.fd(12508), ex2.Message, ex2);
		}

		return "";
	}

	private static void WriteConnectionInfo(XmlWriter writer, UIConnectionInfo connectionInfo, bool includeUserName)
	{
		string text = string.Empty;
		writer.WriteStartElement(StringTable.fd(12483));
		writer.WriteElementString(StringTable.fd(12547), null, connectionInfo.ServerType.ToString());
		writer.WriteElementString(StringTable.fd(12566), null, connectionInfo.ServerName.ToString());
		writer.WriteElementString(StringTable.fd(12537), null, connectionInfo.DisplayName);
		writer.WriteElementString(StringTable.fd(12517), null, connectionInfo.AuthenticationType.ToString(CultureInfo.InvariantCulture));
		// The user name is written only when it differs from the current Windows account; for that
		// account, or an empty name, the element is still written but left empty.
		if (includeUserName && connectionInfo.UserName.Length > IntTable.fh(0))
		{
			if (connectionInfo.UserName != WindowsIdentity.GetCurrent().Name)
			{
				text = connectionInfo.UserName;
			}
		}

		writer.WriteElementString(StringTable.fd(12556), null, text);
		writer.WriteStartElement(StringTable.fd(12599), null);
		// Advanced option keys are used directly as element names, so a key that is not a valid
		// XML name makes the writer throw; keys containing the filtered text are left out.
		foreach (string text3 in connectionInfo.AdvancedOptions.Keys)
		{
			if (!text3.Contains(StringTable.fd(12583)))
			{
				writer.WriteElementString(text3, null, connectionInfo.AdvancedOptions[text3]);
			}
		}

		writer.WriteEndElement();
		writer.WriteEndElement();
	}
	#endregion


	#endregion


	#region Private vars
	private static Guid v13WithTLS = new Guid(StringTable.fd(12585));
	private static Guid v12WithTLS = new Guid(StringTable.fd(12765));
	private static Guid v11 = new Guid(StringTable.fd(12691));
	private static Guid v10 = new Guid(StringTable.fd(12620));
	private static Guid v9 = new Guid(StringTable.fd(12726));
	#endregion

}
