/*
 * Sets a settings context entry once for the type from looked-up strings, opens the editor's
 * current connection through the package, and shows an options dialog, calling GetFirst only on
 * OK.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;

[ComVisible(false)]
public class ConnectionSetupPanel : Quadruple
{
    static ConnectionSetupPanel()
    {
        SSMSToolsPackFeatures.DatabaseCache.DbCacheSettings.Default.Context[StringTable.GetString(97759)] = StringTable.GetString(97729);
    }

    private bool OpenConnection()
    {
        UIConnectionInfo connectionInfo = Package.Editor.CurrentConnection;
        // Empty strings fill the last two arguments; true is returned whenever Open does not
        // throw.
        Package.Connections.Open(connectionInfo, "", "");
        return true;
    }

    private bool ShowOptions()
    {
        using (var dialog = new OptionsDialog2(Package))
        {
            if (dialog.ShowDialog() == DialogResult.OK)
                GetFirst();
        }

        return true;
    }
}
