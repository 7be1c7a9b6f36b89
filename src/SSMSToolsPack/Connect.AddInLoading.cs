using System;
using EnvDTE;
using EnvDTE80;
using Extensibility;

namespace SSMSToolsPack
{
	public sealed partial class Connect
	{
		/// <summary>
		/// Connects the add-in as the host connects an add-in: the DTE comes from the package's
		/// services, and the connector gets OnConnection and OnStartupComplete. The host's
		/// shutdown disconnects it.
		/// </summary>
		private void LoadAddIn()
		{
			DTE2 dte = (DTE2)this.GetService(typeof(DTE));
			Array custom = new object[0];
			this.host = new ExtensibilityHost();
			this.host.HostPackage = this;
			this.host.OnConnection(dte, ext_ConnectMode.ext_cm_AfterStartup, new VisualStudioAddIn(dte, typeof(ExtensibilityHost)), ref custom);
			this.host.OnStartupComplete(ref custom);
			this.dteEvents = dte.Events.DTEEvents;
			this.dteEvents.OnBeginShutdown += this.Disconnect;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.host != null)
			{
				this.Disconnect();
			}
			base.Dispose(disposing);
		}
	}
}
