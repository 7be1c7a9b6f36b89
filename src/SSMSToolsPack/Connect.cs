/*
 * Visual Studio shell package that auto-loads under the context given in ProvideAutoLoad and loads
 * an add-in when the shell initializes it. Disconnect passes a disconnection call to the stored
 * extensibility host and then drops that reference.
 */
using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Extensibility;
using Microsoft.VisualStudio.Shell;

namespace SSMSToolsPack
{
	[PackageRegistration(UseManagedResourcesOnly = true)]
	[Guid("D5EDFDF5-D37B-49D9-88A1-34CDBD7BD991")]
	[ProvideAutoLoad("{E80EF1CB-6D64-4609-8FAA-FEACFD3BC89F}")]
	public sealed partial class Connect : Package
	{
		private ExtensibilityHost host;
		private DTEEvents dteEvents;
		public Connect()
		{
			AppDomain currentDomain = AppDomain.CurrentDomain;
		}

		protected override void Initialize()
		{
			// Base initialization runs before LoadAddIn, so package setup is done before the
			// add-in loads.
			base.Initialize();
			this.LoadAddIn();
		}

		private void Disconnect()
		{
			Array custom = new object[ValueProvider.Compute(0)];
						// The disconnect mode and the size of the custom array both come from
						// ValueProvider.Compute, and custom is passed by ref as OnDisconnection
						// requires.
						this.host.OnDisconnection((ext_DisconnectMode)ValueProvider.Compute(0), ref custom);
						this.host = null;
						return;
		}
	}
}
