/*
 * Pairs a StringBuilder with a UIConnectionInfo in public fields.
 */
using System.Text;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;

internal sealed class ConnectionInfoBuilder
{
    public StringBuilder Builder;
    public UIConnectionInfo ConnectionInfo;
}
