/*
 * Helpers for a SQL Server tooling add-in: they build SqlConnection objects, connection strings
 * and commands from management UI connection info, and serialize that info to XML with the
 * password encrypted through a reflected utility method. A static CommandPrefix is shared by every
 * command SqlHelper creates. CaretAwareTextBox maps 1-based line and column positions onto a
 * RichTextBox's 0-based character indexes. CommandFilter inserts itself into a Visual Studio text
 * view's command chain, offers standard editor commands to registered handlers and forwards the
 * rest to the next target. UpdateClient is a singleton that posts SQL text to a web endpoint and
 * downloads a string.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Net;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

public static class SqlHelper
{
    /// <summary>
    /// Starts empty, so command text is used unchanged until a prefix is set; the prefix is
    /// process-wide and is joined without any separator.
    /// </summary>
    private static string commandPrefix = "";
    public static string CommandPrefix
    {
        get
        {
            return commandPrefix;
        }
        set
        {
            commandPrefix = value;
        }
    }
    public static SqlConnection ConnectionFromString(string pConnString)
    {
        return new SqlConnection(pConnString);
    }
    /// <summary>
    /// Works on a copy so the caller's connection info keeps its own application name. It passes
    /// useMaster on to GetCoreConnectionInfo and returns null when the input or the core info is
    /// null, or when the created object is not a SqlConnection.
    /// </summary>
    public static SqlConnection BuildConnection(UIConnectionInfo pConnectionInfo, bool useMaster)
    {
        if (pConnectionInfo != null)
        {
            var oMadeUIConnectioninfo = pConnectionInfo.Copy();
            oMadeUIConnectioninfo.ApplicationName = Helpers.AppName + " " + Helpers.Version;
            var oMadeCoreConnectioninfo = UIConnectionInfoUtil.GetCoreConnectionInfo(
                oMadeUIConnectioninfo,
                useMaster == true);

            if (oMadeCoreConnectioninfo != null)
            {
                oMadeCoreConnectioninfo.ConnectionTimeout = Constants.i0;
                // Only non-master connections get their database name replaced by the constant.
                if (!useMaster)
                {
                    oMadeCoreConnectioninfo.DatabaseName = Constants.StringFalse;
                }

                return oMadeCoreConnectioninfo.CreateConnectionObject() as SqlConnection;
            }
        }
        return null;
    }
    /// <summary>
    /// Always builds the non-master variant.
    /// </summary>
    public static SqlConnection CreateConnectionFromInfo(UIConnectionInfo pConnectionInfo)
    {
        return BuildConnection(pConnectionInfo, Constants.bFalse);
    }
    /// <summary>
    /// Same copy-and-stamp steps as BuildConnection, but always with true and without the timeout
    /// or database changes; failure yields an empty string rather than null.
    /// </summary>
    public static string GetConnectionString(UIConnectionInfo pConnectionInfo)
    {
        if (pConnectionInfo != null)
        {
            var oMadeUIConnectioninfo = pConnectionInfo.Copy();
            oMadeUIConnectioninfo.ApplicationName = Helpers.AppName + " " + Helpers.Version;
            var oMadeCoreConnectioninfo = UIConnectionInfoUtil.GetCoreConnectionInfo(
                    oMadeUIConnectioninfo,
                    true);

            if (oMadeCoreConnectioninfo != null)
            {
                return oMadeCoreConnectioninfo.ConnectionString;
            }
        }
        return "";
    }
    /// <summary>
    /// Example: with prefix "P " and text "SELECT 1" the command text becomes "P SELECT 1".
    /// </summary>
    public static SqlCommand CreateCommand(string pText, SqlConnection l_SqlConnection)
    {
        return new SqlCommand(CommandPrefix + pText, l_SqlConnection);
    }
    /// <summary>
    /// If the connection is not a SqlConnection the cast gives null and the command is created
    /// without a connection.
    /// </summary>
    public static SqlCommand CreateCommandFromDb(string pText, IDbConnection l_SqlConnection)
    {
        return new SqlCommand(CommandPrefix + pText, l_SqlConnection as SqlConnection);
    }

    /// <summary>
    /// Gives null for any reader that is not a SqlDataReader.
    /// </summary>
    public static SqlDataReader ToSqlDataReader(DbDataReader l_DbDataReader)
    {
        return l_DbDataReader as SqlDataReader;
    }
    public static SqlDataAdapter CreateDataAdapter(SqlCommand pSqlCommand)
    {
        return new SqlDataAdapter(pSqlCommand);
    }

    /// <summary>
    /// True only when the Guid equals one of the five constants.
    /// </summary>
    public static bool IsKnownGuid(Guid pCuid)
    {
        return pCuid == Constants.cCuid || pCuid == Constants.lCuid || pCuid == Constants.sCuid || pCuid == Constants.eCuid || pCuid == Constants.mCuid;
    }
    public static bool IsReservedName(string pDatabaseName)
    {
        // Lowercased before comparing, so mixed-case input matches lowercase constants; a null
        // name throws here.
        var dbName = pDatabaseName.ToLower();
        if (dbName == Constants.masterDatabase ||
            dbName == Constants.modelDatabase ||
            dbName == Constants.msdbDatabase ||
            dbName == Constants.tempDatabase)
            return Constants.bTrue;
        return Constants.bFalse;
    }
    //get connectioninfo xml data
    public static string SerializeConnectionInfo(UIConnectionInfo connectionInfo)
    {
        XmlNode raw = null;
        string encrtptedPwd;
        Type uiType;
        MethodInfo encryptMethod = null;
        var xmlString = new StringBuilder();
        XmlNode node2 = null;
        XmlDocument xmlDoc = null;
        try
        {
            // The utility type is looked up by name in the assembly that defines UIConnectionInfo,
            // and its static one-string Encrypt method is later invoked with a null target.
            uiType = typeof(UIConnectionInfo).Assembly.GetType(Constants.UtilType);
            MethodInfo methodInfo = uiType.GetMethod(Constants.Encrypt, new[] { typeof(string) });

            using (XmlWriter results = XmlWriter.Create(xmlString))
            {
                // The connection info is written out and reloaded as an XmlDocument so individual
                // nodes can be edited.
                connectionInfo.SaveToStream(results, true);
            }

            xmlDoc = new XmlDocument();
            encryptMethod = methodInfo;
            xmlDoc.LoadXml(xmlString.ToString());
            raw = xmlDoc.SelectSingleNode(Constants.SingleConnectionNode);
            var outerNode = raw.SelectSingleNode(Constants.NodeName);

            // Authentication type 1 stores the encrypted password in the named node, creating it
            // if absent and placing it after the value node. Any other type instead puts the
            // current Windows account name in the value node when it differs from the stored user
            // name.
            if (connectionInfo.AuthenticationType == 1)
            {
                encrtptedPwd = encryptMethod.Invoke(null, new object[] { connectionInfo.Password }).ToString();
                if (outerNode == null)
                {
                    outerNode = xmlDoc.CreateNode(XmlNodeType.Element, Constants.NodeName, null);
                }
                outerNode.InnerText = encrtptedPwd;
                node2 = raw.SelectSingleNode(Constants.NodeName_Value);
                raw.InsertAfter(outerNode, node2);
            }
            else
            {
                string proc_user = WindowsIdentity.GetCurrent().Name;
                if (connectionInfo.UserName != proc_user)
                {
                    raw.SelectSingleNode(Constants.NodeName_Value).InnerText = proc_user;
                }
            }
        }
        catch (Exception ex)
        {
            // Any failure, such as a missing type, method or node, is wrapped, logged and turned
            // into an empty string, so callers must treat "" as failure.
            var ex1 = new Exception(Constants.ToDecrypt, ex);
            TraceLogger.LogException(Constants.ErrGetConnInf, ex1.Message, ex1);

            return "";
        }
        return xmlDoc.OuterXml.ToString();
    }
}

/// <summary>
/// Adds 1-based caret positioning and reporting on top of RichTextBox's 0-based character indexes.
/// </summary>
public class CaretAwareTextBox : RichTextBox
{
    public CaretAwareTextBox()
        : base()
    {
    }

    #region Public Methods

    // Moves the cursor to the specified line index and position
    public void MoveCaretTo(int iline, int icolumn)
    {
        // The line number is invalid if the value is lower than 1
        if (iline < 1)
            return;

        int lfirst = 0;

        // Validates the line number
        switch (iline)
        {
            case 1:
                lfirst = 0;
                break;

            default:
                // GetFirstCharIndexFromLine counts lines from 0, hence iline - 1; it returns -1
                // for a line that does not exist.
                lfirst = GetFirstCharIndexFromLine(iline - 1);
                // The line number is invalid if the value is -1
                if (lfirst == -1)
                    return;
                break;
        }

        if (icolumn < 1)
            return;

        SelectionStart = lfirst + icolumn - 1;
        SelectionLength = 0;

        ScrollToCaret();
    }
    #endregion Public Methods

    #region Public Properties

    // Gets the current line index
    public int CurrentLine
    {
        get
        {
            // Measured at the end of the selection, so with text selected this reports the line
            // where the selection ends.
            return this.GetLineFromCharIndex(this.SelectionStart + this.SelectionLength) + 1;
        }
    }

    // Gets the current position index
    public int CurrentColumn
    {
        get
        {
            // Example: a selection ending at character 44 on a line that starts at 40 gives column
            // 5.
            return (SelectionStart + SelectionLength) - GetFirstCharIndexFromLine(GetLineFromCharIndex(SelectionStart + SelectionLength)) + 1;
        }
    }

    #endregion Public Properties

}
//cmdFilter for TextView
public class CommandFilter : IOleCommandTarget
{
    IOleCommandTarget oldtarget;
    IVsTextView view;
    /// <summary>
    /// The filter joins the view's chain as soon as it is constructed; oldtarget receives the next
    /// target, which all forwarding depends on.
    /// </summary>
    public CommandFilter(IVsTextView view)
    {
        this.view = view;
        view.AddCommandFilter(this, out oldtarget);
    }
    /// <summary>
    /// Detaches only while oldtarget is set, so a second call does nothing; exceptions from the
    /// view are swallowed.
    /// </summary>
    public void RemoveFilter()
    {
        try
        {
            if (oldtarget != null)
            {
                view.RemoveCommandFilter(this);
                oldtarget = null;
            }
        }
        catch { }
    }
    public int Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
    {
        if (pguidCmdGroup == VSConstants.VSStd2K)
        {
            VSConstants.VSStd2KCmdID cmd = (VSConstants.VSStd2KCmdID)nCmdID;
            IList<CommandRegistry.CommandHandler> handlers = CommandRegistry.GetHandlers(cmd);
            bool eventHandled = false;
            if (handlers.Count > 0)
            {
                // Every handler is called even after one reports the command handled, so several
                // handlers can act on the same command.
                foreach (var handler in handlers)
                {
                    if (handler(cmd, view, pvaIn))
                        eventHandled = true;
                }
                if (eventHandled)
                    return VSConstants.S_OK;
            }
        }
        //default handler
        int result;
        try
        {
            // Commands from other groups, or ones no handler claimed, go to the next target; an
            // exception there yields 0, which is S_OK.
            result = oldtarget.Exec(ref pguidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);
        }
        catch
        {
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Status queries are delegated entirely to the next target.
    /// </summary>
    public int QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
    {
        return oldtarget.QueryStatus(ref pguidCmdGroup, cCmds, prgCmds, pCmdText);
    }
}
#region Api Sql Util

/// <summary>
/// A single instance is created by the static constructor and exposed through Instance.
/// </summary>
public class UpdateClient
{
    private static UpdateClient _UpdateClient;
    private string baseurl;
    static UpdateClient()
    {
        _UpdateClient = new UpdateClient();
    }
    public static UpdateClient Instance
    {
        get { return _UpdateClient; }
    }
    protected UpdateClient()
    {
        // The base URL is composed once, so later changes to EnvironmentInfo.BaseUrl do not reach
        // the instance.
        baseurl = EnvironmentInfo.BaseUrl + Helpers.APITotalusageurl;
    }
    #region PostRequest
    public enum CallResult
    {
        Succeeded,
        Failed,
        Unavailable
    }
    public CallResult PostValue(string pslql)
    {
        // Without internet the call returns Failed before any request is made.
        if (!EnvironmentInfo.InternetAvailable())
        {
            return CallResult.Failed;
        }
        var url = baseurl + Helpers.APISqlTranslate;
        using (var http = new WebClient())
        {
            http.Proxy = WebRequest.GetSystemWebProxy();
            string encodedsql;
            bool value;
            NameValueCollection data;
            byte[] response;
            http.Headers[HttpRequestHeader.ContentType] = Helpers.ApplicationStandard;
            data = new NameValueCollection();
            // The SQL is HTML-encoded before it is sent as a form field.
            encodedsql = WebUtility.HtmlEncode(pslql);
            data.Add(Helpers.SqlText, encodedsql);
            response = http.UploadValues(url, Helpers.Post, data);
            // Only a body that bool.TryParse reads as true gives Succeeded; "false" or any other
            // text gives Unavailable. Exceptions from UploadValues are not caught here.
            if (!bool.TryParse(Encoding.UTF8.GetString(response), out value) || !value)
            {
                return CallResult.Unavailable;
            }
        }
        return CallResult.Succeeded;
    }
    /// <summary>
    /// Differs from PostValue only in the method argument, Helpers.Post_IsTest.
    /// </summary>
    public CallResult PostValueToEndpoint(string pslql)
    {
        if (!EnvironmentInfo.InternetAvailable())
        {
            return CallResult.Failed;
        }
        var url = baseurl + Helpers.APISqlTranslate;
        using (var http = new WebClient())
        {
            http.Proxy = WebRequest.GetSystemWebProxy();
            http.Headers[HttpRequestHeader.ContentType] = Helpers.ApplicationStandard;
            var data = new NameValueCollection();
            var encodedsql = WebUtility.HtmlEncode(pslql);
            data.Add(Helpers.SqlText, encodedsql);
            var response = http.UploadValues(url, Helpers.Post_IsTest, data);
            bool value;
            if (!bool.TryParse(Encoding.UTF8.GetString(response), out value) || !value)
            {
                return CallResult.Unavailable;
            }
        }
        return CallResult.Succeeded;
    }

    public CallResult FetchText(out string hotstring)
    {
        // Preset so the caller still gets Helpers.HotKeyDefine when offline or when the download
        // throws.
        hotstring = Helpers.HotKeyDefine;
        if (!EnvironmentInfo.InternetAvailable())
        {
            return CallResult.Failed;
        }
        var url = baseurl + Helpers.APIGetStats;
        using (var http = new WebClient())
        {
            http.Proxy = WebRequest.GetSystemWebProxy();
            try
            {
                hotstring = http.DownloadString(url);
            }
            catch (Exception)
            {
                return CallResult.Failed;
            }
            return CallResult.Succeeded;
        }
    }
    #endregion
}
#endregion
