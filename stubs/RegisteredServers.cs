// Stand-in for the host's private Registered Servers assembly: its tool window and the tree it shows.
namespace Microsoft.SqlServer.Management.RegisteredServers
{
    public class RegisteredServersToolWindow : System.Windows.Forms.UserControl
    {
        public RegisteredServersViewer OEViewer = new RegisteredServersViewer();
    }

    public class RegisteredServersViewer : System.Windows.Forms.UserControl
    {
        public System.Windows.Forms.TreeView tree = new System.Windows.Forms.TreeView();
    }
}
