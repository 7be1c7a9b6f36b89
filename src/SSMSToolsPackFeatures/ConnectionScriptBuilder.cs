/*
 * Holds a string builder together with the UI connection information it goes with.
 */
using System.Text;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;

internal sealed class ConnectionScriptBuilder
{
    public StringBuilder Builder;
    public UIConnectionInfo ConnectionInfo;
}
