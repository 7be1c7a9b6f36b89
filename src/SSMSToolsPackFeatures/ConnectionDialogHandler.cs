/*
 * Connects the host catalog to Object Explorer's selected connection, or shows a connection form
 * and requests a configuration reload when it returns OK; a static constructor seeds a shared
 * cache setting first.
 */
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using SSMSToolsPackFeatures.DatabaseCache;
using System.Runtime.InteropServices;
using System.Windows.Forms;

#pragma warning disable 1591
#pragma warning disable 419
#pragma warning disable 1584, 1711, 1572, 1581, 1580

[ComVisible(false)]
public partial class ConnectionDialogHandler : SettingsSerializer {
    static ConnectionDialogHandler() {
        DbCacheSettings.GetInstance().Context[StringTable.GetString(72722)] = StringTable.GetString(73700);
    }

    bool TryGetConnectionDetails() {
        UIConnectionInfo conn = null;
        conn = Host.ObjectExplorer.SelectedConnection;
        Host.Catalog.Connect(conn, "", "");
        return true;
    }

    bool SignIn() {
        // The using block disposes the form once the dialog closes, whatever result it returns.
        using (ConnectionForm signIn = new ConnectionForm(Host)) {
            if (signIn.ShowDialog() == DialogResult.OK)
                RaiseReloadConfigurationEvent();
        }
        return true;
    }
}
