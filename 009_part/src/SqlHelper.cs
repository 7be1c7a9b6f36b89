/*
 * Builds SQL Server connections, connection strings and commands from connection-dialog info, and
 * turns that info into XML. Every command made here starts with the shared s_queryPrefix, which
 * the static constructor sets to "" and QueryPrefix can replace. BuildConnection and
 * GetConnectionString both work on the object returned by Copy(), set an application name on it,
 * and turn it into core connection info before using it. SerializeConnectionInfo saves the info to
 * XML, then either writes an encrypted password into it or swaps in the current Windows user name.
 */
using System;
using System.Text;
using System.Data;

using Microsoft.Data.SqlClient;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using System.Security.Principal;
using System.Xml;
using System.Reflection;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;

// *****************************************************************************
public static class SqlHelper
{
    //#############################################################################
    private static Guid s_serverGroupUid;
    /// <summary>
    /// These GUIDs are set once in the static constructor; IsKnownGuid compares against the server
    /// group and server values.
    /// </summary>
    private static Guid s_serverUid;
    private static Guid s_columnUid;
    private static Guid s_tableUid;
    private static Guid s_viewUid;
    /// <summary>
    /// Holds "" until QueryPrefix is set. No separator is added, so prefix "SET NOCOUNT ON;" with
    /// "SELECT 1" gives "SET NOCOUNT ON;SELECT 1". A null prefix leaves the command unchanged,
    /// because C# string concatenation treats null as empty.
    /// </summary>
    private static string s_queryPrefix;

    /// <summary>
    /// This is static, so one value serves every caller. It is read each time a command is built,
    /// so a change affects only commands created after it.
    /// </summary>
    public static string QueryPrefix
    {
        get
        {
            return s_queryPrefix;
        }
        set
        {
            s_queryPrefix = value;
        }
    }

    /// <summary>
    /// The connection is only constructed and not opened, so the caller must call Open.
    /// </summary>
    public static SqlConnection OpenConnection(string sConnectionString)
    {
        return new SqlConnection(sConnectionString);
    }

    /// <summary>
    /// Returns null when the input is null, when no core info can be built, or when the created
    /// object is not a SqlConnection.
    /// </summary>
    public static SqlConnection BuildConnection(UIConnectionInfo connInfoCopy, bool bSetDatabase)
    {
        if (connInfoCopy == null)
        {
            return null;
        }

        UIConnectionInfo copy = connInfoCopy.Copy();
        copy.ApplicationName = "GarveBexPack";
        SqlOlapConnectionInfoBase coreConnectionInfo = UIConnectionInfoUtil.GetCoreConnectionInfo(copy, true);
        if (coreConnectionInfo == null)
        {
            return null;
        }

        // ConnectionTimeout is in seconds, so an attempt to connect gives up after 30 seconds.
        coreConnectionInfo.ConnectionTimeout = 30;

        if (bSetDatabase)
        {
            // When bSetDatabase is true, the database from the dialog is replaced with the msdb
            // system database.
            coreConnectionInfo.DatabaseName = "msdb";
        }

        return coreConnectionInfo.CreateConnectionObject() as SqlConnection;
    }
    /// <summary>
    /// Passes false, so the connection keeps whatever database the connection info names.
    /// </summary>
    public static SqlConnection CreateConnection(UIConnectionInfo uiConnection)
    {
        return BuildConnection(uiConnection, false);
    }

    // ------------------------------------------------------------------
    public static string GetConnectionString(UIConnectionInfo connInfoCopy)
    {
        // A null input returns null, but when core info cannot be built or has no connection
        // string the result is "". Callers can therefore tell missing input apart from a failed
        // conversion.
        if (connInfoCopy == null)
        {
            return null;
        }

        UIConnectionInfo copy = connInfoCopy.Copy();
        copy.ApplicationName = "SqlCompare";
        SqlOlapConnectionInfoBase coreConnectionInfo = UIConnectionInfoUtil.GetCoreConnectionInfo(copy, true);
        if (coreConnectionInfo == null)
        {
            return "";
        }

        var connectionString = coreConnectionInfo.ConnectionString;

        if (connectionString == null)
        {
            connectionString = "";
        }

        return connectionString;
    }

    // ------------------------------------------------------------------
    public static SqlCommand CreateCommand(string sCommand, SqlConnection oConnection)
    {
        // The prefix is prepended to every command text built by these two methods.
        return new SqlCommand(QueryPrefix + sCommand, oConnection);
    }

    public static SqlCommand CreateGenericCommand(string sCommand, IDbConnection iSc)
    {
        // If iSc is not a SqlConnection, the cast gives null and the command has no connection
        // until one is assigned.
        return new SqlCommand(QueryPrefix + sCommand, iSc as SqlConnection);
    }

    public static SqlDataReader AsSqlDataReader(System.Data.Common.DbDataReader DbReader)
    {
        // Returns null for any reader that is not a SqlDataReader.
        return DbReader as SqlDataReader;
    }

    public static SqlDataAdapter CreateDataAdapter(SqlCommand sqlCommand)
    {
        return new SqlDataAdapter(sqlCommand);
    }
    public static bool IsKnownGuid(Guid nodeGuid)
    {
        return nodeGuid == s_serverGroupUid || nodeGuid == s_serverUid;
    }

    // ------------------------------------------------------------------
    public static bool IsSystemDatabaseName(string sType)
    {
        // A null sType throws here. The check matches four lowercase spellings of an analysis
        // server type: "AS" lowers to "as" and returns true.
        sType = sType.ToLower();

        if (sType == "analysisserver" || sType == "analysesserver" || sType == "as" || sType == "analysisservices")
        {
            return true;
        }

        return false;
    }

    // ------------------------------------------------------------------
    public static string SerializeConnectionInfo(UIConnectionInfo pUIConnectionInfo)
    {
        StringBuilder xmlStringBuilder = new StringBuilder();

        try
        {
            string sClassName = "Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo";
            // The Encrypt(string) method is found by reflection and later invoked with a null
            // target, so it must be static.
            Type oUiConnectionInfo = typeof(UIConnectionInfo).Assembly.GetType(sClassName);
            MethodInfo encryptPasswordMethodInfo =
                oUiConnectionInfo.GetMethod("Encrypt", new Type[] { typeof(String) });

            // Disposing the writer flushes it, so the StringBuilder holds complete XML before it
            // is parsed below.
            using (XmlWriter xmlWriter = XmlWriter.Create(xmlStringBuilder))
            {
                pUIConnectionInfo.SaveToStream(xmlWriter, true);
            }

            XmlDocument xmlDocument = new XmlDocument();
            XmlNode rootNode;
            XmlNode passwordNode;
            string encryptedPassword;

            xmlDocument.LoadXml(xmlStringBuilder.ToString());
            // If there is no SqlConnectionInfo root, rootNode is null and the later node access
            // throws into the catch.
            rootNode = xmlDocument.SelectSingleNode("SqlConnectionInfo");

            // When AuthenticationType is 1, the encrypted password is written into the XML. Any
            // other value replaces the user name with the current Windows identity instead.
            if (pUIConnectionInfo.AuthenticationType == 1)
            {
                encryptedPassword = encryptPasswordMethodInfo.Invoke(null, new object[] { pUIConnectionInfo.Password }).ToString();
                passwordNode = rootNode.SelectSingleNode("Password");

                if (passwordNode == null)
                {
                    passwordNode = xmlDocument.CreateNode(XmlNodeType.Element, "Password", null);
                }
                passwordNode.InnerText = encryptedPassword;

                XmlNode userNameNode = rootNode.SelectSingleNode("UserName");
                // InsertAfter moves an existing Password node after UserName. If UserName is
                // missing, the null reference node makes it insert at the start.
                rootNode.InsertAfter(passwordNode, userNameNode);
            }
            else
            {
                string sCurrentUsername = System.Security.Principal.WindowsIdentity.GetCurrent().Name;

                if (pUIConnectionInfo.UserName != sCurrentUsername)
                {
                    // If there is no UserName element this throws, and the method then returns "".
                    rootNode.SelectSingleNode("UserName").InnerText = sCurrentUsername;
                }
            }

            return xmlDocument.OuterXml.ToString();
        }
        catch (Exception ex)
        {
            // Any failure, such as a missing type, method or node, is logged, and the method
            // returns "".
            var exComponent = new Exception("SSMSTools failed in ExtensionMethods.ToString(), please report this to support@tools.example", ex);
            TraceLog.LogException("SSMS Tools Pack", exComponent.Message, exComponent);
        }

        return "";
    }
    #region STATIC CONSTRUCTOR
    /// <summary>
    /// Runs once before first use of the class, so the GUIDs and the empty prefix are ready before
    /// any member reads them.
    /// </summary>
    static SqlHelper()
    {
        s_serverGroupUid = new Guid("95405E68-AF5B-4621-B343-65BD4ED3A0C3");
        s_serverUid = new Guid("6860BFDA-34E9-4967-8FBA-8E0FDCFE55A7");
        s_columnUid = new Guid("87A40932-8EC4-4A0E-BB1C-C2C2D0812EB4");
        s_tableUid = new Guid("CD7CA0E7-B1A8-4DB8-AEE9-F61D5568CDB3");
        s_viewUid = new Guid("148FAA42-38C9-4DB9-8060-3B14D12B2FF8");
        s_queryPrefix = "";
    }
    #endregion
}
