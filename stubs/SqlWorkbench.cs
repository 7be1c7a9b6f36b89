// Stand-in for the host's private SqlWorkbench.Interfaces assembly: the service cache, the script
// factory and the query editor control. The host stand-in sets the cache's services.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.SqlServer.Management.UI.VSIntegration
{
    using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;

    /// <summary>The host's selection monitor as the add-in calls it.</summary>
    public interface IVsMonitorSelection
    {
        uint AdviseSelectionEvents(IVsSelectionEvents sink);
        void UnadviseSelectionEvents(uint cookie);
        int GetCurrentElementValue(uint elementId, out object value);
    }

    public static class ServiceCache
    {
        public static IServiceProvider ServiceProvider { get; set; }
        public static IScriptFactory ScriptFactory { get; set; }
        public static IWin32Window MainShellWindow { get; set; }
        public static IVsMonitorSelection VSMonitorSelection { get; set; }
    }
}

namespace Microsoft.SqlServer.Management.UI.VSIntegration.Editors
{
    public enum OpenFileModeEnum { Normal = 0, ReplaceConnection = 1, NoControlUI = 2 }
    public enum ScriptType { Sql = 0, Olap = 1, SqlMobile = 2, Xmla = 3 }
    public class CurrentlyActiveWndConnectionInfo
    {
        public CurrentlyActiveWndConnectionInfo(UIConnectionInfo info) { UIConnectionInfo = info; }
        public UIConnectionInfo UIConnectionInfo { get; }
    }
    public interface IScriptFactory
    {
        OpenFileModeEnum OpenFileMode { get; set; }
        CurrentlyActiveWndConnectionInfo CurrentlyActiveWndConnectionInfo { get; }
        void CreateNewScript(string fileName, UIConnectionInfo connection, IDbConnection dbConnection);
        object CreateNewBlankScript(ScriptType type, UIConnectionInfo connection, IDbConnection dbConnection);
    }
    public class ScriptAndResultsEditorControl : UserControl
    {
        public UIConnectionInfo Connection { get; private set; }
        public UIConnectionGroupInfo ConnectionInfoList { get; private set; }
        /// <summary>The connection, under the name the add-in reads from a window's document view by reflection.</summary>
        public UIConnectionInfo ConnectionInfo => Connection;
        public virtual void SetConnection(UIConnectionInfo connection, IDbConnection dbConnection)
        {
            Connection = connection;
            ConnectionInfoList = new UIConnectionGroupInfo { connection };
        }
    }
    public class SqlScriptEditorControl : ScriptAndResultsEditorControl
    {
        /// <summary>The editor's query worker; the add-in reaches it through the non-public <c>b()</c>.</summary>
        protected Microsoft.SqlServer.Management.QueryExecution.QueryWorker Worker { get; } = new Microsoft.SqlServer.Management.QueryExecution.QueryWorker();
        private Microsoft.SqlServer.Management.QueryExecution.QueryWorker b() => Worker;
    }
}
