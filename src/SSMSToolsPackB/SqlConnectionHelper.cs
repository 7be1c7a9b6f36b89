/*
 * Builds SQL Server client objects from SSMS connection-dialog info. Each connection helper first
 * copies the UIConnectionInfo and sets a fixed application name on the copy. It then converts the
 * copy to its core SqlOlapConnectionInfoBase and either creates a connection from it or reads its
 * connection string. The command helpers put the shared QueryPrefix in front of the query text.
 * GetConnectionXml saves the connection as XML and, for authentication type 1, writes in a
 * password encoded by a non-public SMO helper that it finds through reflection.
 */
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.SqlServer.Management.Common;
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Data.SqlClient;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using System.Xml;
using System.Security.Principal;
using System.Text;
using EnvDTE80;
using System.Reflection;

public static class SqlConnectionHelper {
    private static Guid primaryServerType;
    private static Guid secondaryServerType;
    /// <summary>
    /// Prepended verbatim to each command text built here. It defaults to empty, which leaves the
    /// text unchanged, so any separator must be part of the prefix itself.
    /// </summary>
    private static String queryPrefix;

    public static String QueryPrefix {
        get {
            return queryPrefix;
        }
        set {
            queryPrefix = value;
        }
    }

    public static SqlConnection CreateConnection(String connectionString) {
        return new SqlConnection(connectionString);
    }

    public static SqlConnection CreateConnectionForDatabase(UIConnectionInfo connectionInfo, Boolean useDatabase) {
        if (connectionInfo == null) return null;
        // Changes are made on a copy, so the caller's connection info keeps its own application
        // name and database.
        UIConnectionInfo connectionInfoCopy = connectionInfo.Copy();
        connectionInfoCopy.ApplicationName = "GSMaster";
        // The as-cast gives null when the core info is not a SqlOlapConnectionInfoBase, and the
        // method then returns null.
        SqlOlapConnectionInfoBase olapConnectionInfoBase = UIConnectionInfoUtil.GetCoreConnectionInfo(connectionInfoCopy, true) as SqlOlapConnectionInfoBase;
        if (olapConnectionInfoBase == null) return null;
        olapConnectionInfoBase.ConnectionTimeout = 30;
        // When useDatabase is false, the database chosen in the dialog info is kept.
        if (useDatabase) olapConnectionInfoBase.DatabaseName = "GSMaster";
        // This also returns null if the created connection object is not a SqlConnection.
        return olapConnectionInfoBase.CreateConnectionObject() as SqlConnection;
    }

    public static SqlConnection CreateConnectionFromInfo(UIConnectionInfo connectionInfo) {
        return CreateConnectionForDatabase(connectionInfo, false);
    }

    public static String GetConnectionString(UIConnectionInfo connectionInfo) {
        // A null input returns null, but a failed conversion or a null connection string both
        // return an empty string.
        if (connectionInfo == null) return null;

        UIConnectionInfo connectionInfoCopy = connectionInfo.Copy();
        connectionInfoCopy.ApplicationName = "GSMasterPassword";
        SqlOlapConnectionInfoBase olapConnectionInfoBase = UIConnectionInfoUtil.GetCoreConnectionInfo(connectionInfoCopy, true) as SqlOlapConnectionInfoBase;
        if (olapConnectionInfoBase == null) return "";

        String result = olapConnectionInfoBase.ConnectionString;
        if (result == null) result = "";
        return result;
    }

    public static SqlCommand CreateCommand(String commandText, SqlConnection sqlConnection) {
        return new SqlCommand((QueryPrefix) + commandText, sqlConnection);
    }

    public static SqlCommand CreateCommandForConnection(String cmdText, IDbConnection connection) {
        // If the connection is not a SqlConnection, the command is created with a null connection.
        return new SqlCommand((QueryPrefix) + cmdText, connection as SqlConnection);
    }

    public static SqlDataReader AsSqlDataReader(DbDataReader dbDataReader) {
        return dbDataReader as SqlDataReader;
    }

    public static SqlDataAdapter CreateDataAdapter(SqlCommand sqlCommand) {
        return new SqlDataAdapter(sqlCommand);
    }

    public static Boolean IsKnownServerType(Guid guid) {
        // Returns true only when the GUID matches one of the two GUIDs set in the static
        // constructor.
        if (!(guid == primaryServerType)) return guid == secondaryServerType;

        return true;
    }

    public static Boolean IsSystemDatabaseName(String name) {
        // ToLower makes the match case-insensitive; a null name throws here.
        String lowerCase = name.ToLower();

        if (lowerCase == "dmsnext" || lowerCase == "dms.data.nog") return true;

        if (lowerCase == "dmsprod1") return true;

        return lowerCase == "dms.data";
    }

    public static string GetConnectionXml(UIConnectionInfo connectionInfo) {
        StringBuilder existingConnectionXml = new StringBuilder();
        String result;
        try {
            String helperTypeName = "Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfoPasswordSerializationHelper";
            // The helper type is loaded by full name from the assembly that holds
            // UIConnectionInfo. If it is not found, helperType is null and GetMethod throws, which
            // the catch below turns into an empty result.
            Type helperType = typeof(UIConnectionInfo).Assembly.GetType(helperTypeName);
            String helperMethodName = "EncodePassword";
            MethodInfo encodeMethodInfo = helperType.GetMethod(helperMethodName, new Type[] { typeof(String) });

            using (XmlWriter xmlWriter = XmlWriter.Create(existingConnectionXml)) {
                connectionInfo.SaveToStream(xmlWriter, true);
            }
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(existingConnectionXml.ToString());

            // Takes the root DataSource element; the steps below assume it exists.
            XmlNode xmlNode = xmlDocument.SelectSingleNode("DataSource");

            // Only for AuthenticationType 1 is the password encoded and written into a Password
            // element.
            if (connectionInfo.AuthenticationType == 1) {
                String encodedPassword = encodeMethodInfo.Invoke(null, new object[] { connectionInfo.Password }).ToString();
                XmlNode passwordNode = xmlNode.SelectSingleNode("Password");
                if (passwordNode == null) {
                    // A newly created node is still detached at this point; InsertAfter attaches
                    // it to the data source node, after SODesignation.
                    passwordNode = xmlDocument.CreateNode(XmlNodeType.Element, "Password", null);
                }
                passwordNode.InnerText = encodedPassword;
                XmlNode anchorNode = xmlNode.SelectSingleNode("SODesignation");
                // An existing Password node is also moved to follow SODesignation; if
                // SODesignation is missing, InsertAfter with a null anchor places the node first.
                xmlNode.InsertAfter(passwordNode, anchorNode);
            }
            else {
                String myName = WindowsIdentity.GetCurrent().Name;

                // Otherwise SODesignation is overwritten only when the stored user name equals the
                // current Windows identity name.
                if (connectionInfo.UserName == myName) {
                    xmlDocument.SelectSingleNode("DataSource/SODesignation").InnerText = myName;
                }
            }
            result = xmlDocument.OuterXml.ToString();
        } catch (Exception exception) {
            // Any failure, whether from reflection, XML parsing or a missing node, is logged and
            // returned as an empty string, so callers cannot tell which step failed.
            Exception error = new Exception("Unable to get Source XML", exception);
            ErrorLogger.LogException("GetCoreConnectionInfo", error.Message, error);
            return "";
        }
        return result;
    }

    static SqlConnectionHelper() {
        // These are the only two GUIDs that IsKnownServerType accepts.
        primaryServerType = new Guid("{9F48529C-1F40-48c4-8079-043D8F29F5CE}");
        secondaryServerType = new Guid("{DB891464-90FF-4677-AA79-7E9B22510D56}");
        queryPrefix = "";
    }
}
