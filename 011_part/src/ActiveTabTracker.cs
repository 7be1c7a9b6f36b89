/*
 * Finds the first TabControl among the controls that ControlTree.a yields for a root control and
 * wraps it in a TabPageManager. The root comes either from context.ab.f, with the result cached in
 * ActiveTab, or from a given window frame, with the result returned without caching.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell.Interop;

public class ActiveTabTracker
{
	private readonly HostContext context;
	private TabPageManager activeTab;

	public ActiveTabTracker(HostContext context)
	{
		this.context = context;
	}

	public TabPageManager ActiveTab
	{
		get
		{
			return activeTab;
		}

		private set
		{
			activeTab = value;
		}
	}

	public void UpdateActiveTab()
	{
		Control control = context.ab.f;

		if (control == null)
		{
			ActiveTab = null;

			return;
		}

		IEnumerable<Control> controls = ControlTree.a(control);
		// A new TabPageManager is built on each call, so ActiveTab is replaced even when the same
		// TabControl is found again. It becomes null when no TabControl is found.
		ActiveTab = controls.Where((child) => child is TabControl).Select((child) => new TabPageManager(child as TabControl)).FirstOrDefault();
	}

	public TabPageManager FindTabForFrame(IVsWindowFrame frame)
	{
		if (frame == null)
		{
			return null;
		}

		Control frameControl = context.ab.q(frame);

		if (frameControl == null)
		{
			return null;
		}

		IEnumerable<Control> controls = ControlTree.a(frameControl);

		return controls.Where((child) => child is TabControl).Select((child) => new TabPageManager(child as TabControl)).FirstOrDefault();
	}
}
