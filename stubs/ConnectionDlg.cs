// Stand-in for the host's private ConnectionDlg assembly: helpers over the (real, SMO-served)
// UIConnectionInfo. Called members only.
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;

namespace Microsoft.SqlServer.Management.UI.ConnectionDlg
{
    public static class UIConnectionInfoUtil
    {
        const string Database = "DATABASE";
        public static string GetDatabaseName(UIConnectionInfo ci) => ci?.AdvancedOptions[Database] ?? "";
        public static void SetDatabaseName(UIConnectionInfo ci, string name) { ci.AdvancedOptions[Database] = name; }
        public static SqlOlapConnectionInfoBase GetCoreConnectionInfo(UIConnectionInfo ci, bool withDatabase)
        {
            var info = ci.AuthenticationType == 0
                ? new SqlConnectionInfo(ci.ServerName)
                : new SqlConnectionInfo(ci.ServerName, ci.UserName, ci.Password);
            if (withDatabase) info.DatabaseName = GetDatabaseName(ci);
            info.ApplicationName = ci.ApplicationName;
            return info;
        }
    }
}
