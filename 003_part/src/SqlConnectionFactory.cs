/*
 * Builds SQL Server connections, commands and adapters from connection-dialog info or plain
 * strings, and classifies edition GUIDs and edition names. Connection info is copied and given a
 * fixed application name before conversion. A settable static prefix, shared by all callers, is
 * prepended to the text of every command created here. SerializeConnectionInfo turns the info into
 * XML and rewrites its credential elements.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Xml;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;

public static class SqlConnectionFactory
{
    private static Guid firstKnownGuid;

    private static Guid secondKnownGuid;

    /// <summary>
    /// The prefix starts empty, so commands run unchanged until a caller sets one.
    /// </summary>
    private static string commandPrefix;

    public static string CommandPrefix
    {
        get
        {
            return SqlConnectionFactory.commandPrefix;
        }
        set
        {
            SqlConnectionFactory.commandPrefix = value;
        }
    }

    static SqlConnectionFactory()
    {
        SqlConnectionFactory.firstKnownGuid = new Guid("DB60E9FA-B680-4097-AD10-44D238DE6DC5");
        SqlConnectionFactory.secondKnownGuid = new Guid("BADD5FEC-5138-43DA-8565-B024BAA71F15");
        SqlConnectionFactory.commandPrefix = "";
    }

    public static SqlConnection CreateConnection(string connectionString)
    {
        return new SqlConnection(connectionString);
    }

    public static SqlConnection CreateConnectionFromInfo(UIConnectionInfo conn, bool useMaster)
    {
        if (conn == null)
        {
            return null;
        }
        UIConnectionInfo uIConnectionInfo = conn.Copy();
        uIConnectionInfo.ApplicationName = "Rendalor.Db.Client";
        // When no core info is produced, null is returned instead of a connection.
        SqlOlapConnectionInfoBase coreConnectionInfo = UIConnectionInfoUtil.GetCoreConnectionInfo(uIConnectionInfo, true);
        if (coreConnectionInfo == null)
        {
            return null;
        }
        coreConnectionInfo.ConnectionTimeout = 600;
        if (useMaster)
        {
            // useMaster switches the target database to master, whatever database the dialog
            // chose.
            coreConnectionInfo.DatabaseName = "Master";
        }
        return coreConnectionInfo.CreateConnectionObject() as SqlConnection;
    }

    public static SqlConnection CreateDefaultConnection(UIConnectionInfo conn)
    {
        return SqlConnectionFactory.CreateConnectionFromInfo(conn, false);
    }

    /// <summary>
    /// Converts the info the same way as CreateConnectionFromInfo, without the timeout or database
    /// overrides. It returns null only for null input, and an empty string when conversion fails or
    /// the string itself is null.
    /// </summary>
    public static string GetConnectionString(UIConnectionInfo conn)
    {
        if (conn == null)
        {
            return null;
        }
        UIConnectionInfo uIConnectionInfo = conn.Copy();
        uIConnectionInfo.ApplicationName = "Rendalor.Db.Client";
        SqlOlapConnectionInfoBase coreConnectionInfo = UIConnectionInfoUtil.GetCoreConnectionInfo(uIConnectionInfo, true);
        if (coreConnectionInfo == null)
        {
            return "";
        }
        string connectionString = coreConnectionInfo.ConnectionString;
        if (connectionString == null)
        {
            connectionString = "";
        }
        return connectionString;
    }

    public static SqlCommand CreateCommand(string sql, SqlConnection conn)
    {
        return new SqlCommand(SqlConnectionFactory.CommandPrefix + sql, conn);
    }

    public static SqlCommand CreateCommandForConnection(string sql, IDbConnection conn)
    {
        return new SqlCommand(SqlConnectionFactory.CommandPrefix + sql, conn as SqlConnection);
    }

    public static SqlDataReader AsSqlDataReader(DbDataReader reader)
    {
        return reader as SqlDataReader;
    }

    public static SqlDataAdapter CreateDataAdapter(SqlCommand sql)
    {
        return new SqlDataAdapter(sql);
    }

    /// <summary>
    /// Returns true only for the two GUIDs fixed in the static constructor.
    /// </summary>
    public static bool IsKnownGuid(Guid edition)
    {
        if (edition == SqlConnectionFactory.firstKnownGuid)
        {
            return true;
        }
        return edition == SqlConnectionFactory.secondKnownGuid;
    }

    public static bool IsLocalServerName(string versionText)
    {
        // ToLower makes the match case-insensitive, so "Premium" matches. Null input throws.
        versionText = versionText.ToLower();
        if (versionText == "basic" || versionText == "standard" || versionText == "premium")
        {
            return true;
        }
        return versionText == "datawarehouse";
    }

    public static string SerializeConnectionInfo(UIConnectionInfo conn)
    {
        StringBuilder stringBuilder = new StringBuilder();
        string result;
        try
        {
            string typeName = "Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo";
            // If no DecryptString(string) method is found, methodInfo is null and the password
            // branch below throws into the catch, so the result becomes an empty string.
            Type connectionInfoType = typeof(UIConnectionInfo).Assembly.GetType(typeName);
            string name = "DecryptString";
            Type[] types = new Type[1]
            {
                typeof(string)
            };
            MethodInfo methodInfo = connectionInfoType.GetMethod(name, types);
            XmlWriter w = XmlWriter.Create(stringBuilder);
            try
            {
                // SaveToStream writes the info as XML into the builder. The writer is disposed
                // before the builder is read, so all output is flushed.
                conn.SaveToStream(w, true);
            }
            finally
            {
                if (w != null)
                {
                    ((IDisposable)w).Dispose();
                }
            }
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(stringBuilder.ToString());
            // If this path is absent, xmlNode is null and any edit below throws, ending in the
            // empty-string result.
            XmlNode xmlNode = xmlDocument.SelectSingleNode("CTSConnectionDialogParams/RegisteredServer/Connections/SqlConnection");
            // AuthenticationType 1 takes the password branch. Any other value only sets
            // WindowsCredentials, and only when the stored user name equals the current Windows
            // account name.
            if (conn.AuthenticationType != 1)
            {
                string name2 = WindowsIdentity.GetCurrent().Name;
                if (conn.UserName == name2)
                {
                    xmlNode.SelectSingleNode("WindowsCredentials").InnerText = name2;
                }
            }
            else
            {
                object[] parameters = new object[1]
                {
                    conn.Password
                };
                // Invoke with a null target calls the method statically on the stored password,
                // and its result becomes the text of the Password element.
                string encryptedPwd = methodInfo.Invoke(null, parameters).ToString();
                XmlNode xmlNode2 = xmlNode.SelectSingleNode("Password");
                if (xmlNode2 == null)
                {
                    xmlNode2 = xmlDocument.CreateNode("element", "Password", null);
                }
                xmlNode2.InnerText = encryptedPwd;
                // The Password element is placed right after WindowsCredentials. If that node is
                // missing, InsertAfter with a null reference puts it first.
                xmlNode.InsertAfter(xmlNode2, xmlNode.SelectSingleNode("WindowsCredentials"));
            }
            result = xmlDocument.OuterXml.ToString();
        }
        catch (Exception innerException)
        {
            // Every exception along the way is wrapped, logged and turned into an empty string
            // instead of reaching the caller.
            Exception ex = new Exception("Failed to set querystore argument with options", innerException);
            Logger.Error("GetConnStringWithQuerystoreArguments", ex.Message, ex);
            return "";
        }
        return result;
    }
}
