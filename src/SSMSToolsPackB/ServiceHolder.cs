/*
 * Holds the add-in connector passed to its constructor in a private field that this class never
 * reads.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

public class ServiceHolder
{
	private AddInConnector	connector;

	public ServiceHolder(AddInConnector connector)
	{
		this.connector = connector;
	}
}
