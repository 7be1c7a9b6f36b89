/*
 * Holds the HostContext handed to the constructor; the class has no other members that use it.
 */
using Microsoft.SqlServer.Management.Sdk.Sfc;
using System.Windows.Threading;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio;

public class ServiceContext
{
	private HostContext context;

	public ServiceContext(HostContext context)
	{
		this.context = context;
	}
}
