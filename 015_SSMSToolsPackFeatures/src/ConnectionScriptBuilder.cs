/*
 * Pairs a script text buffer with the connection information it targets.
 */
using System.Resources;
using System.Text;

internal sealed class ConnectionScriptBuilder {
    public System.Text.StringBuilder Script;
    public Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo ConnectionInfo;

}
