/*
 * Forwards editor selection changes to registered callbacks. The constructor subscribes the
 * instance to the shell's selection events and keeps the returned cookie in adviseCookie. When a
 * selection change brings a non-null new selection container, the last active text view of the
 * active pane's code window is passed to each callback added through AddSelectionHandler, in the
 * order added.
 */
using global::System.Collections.Generic;
using global::System.Windows.Forms;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

public class SelectionWatcher : IVsSelectionEvents
{
	public delegate bool TextViewCallback(IVsTextView pTextView);

	private HostContext m_host;

	private List<TextViewCallback> m_regSelChList;

	public uint adviseCookie;

	public SelectionWatcher(HostContext host)
	{
		m_host = host;
		m_regSelChList = new List<TextViewCallback>();
		adviseCookie = Global.MonitorSelection.AdviseSelectionEvents(this);
	}

	public int OnCmdUIContextChanged(uint dwCmdUICookie, int fActive)
	{
		return 0;
	}

	public int OnElementValueChanged(uint elementid, object varValueOld, object varValueNew)
	{
		return 0;
	}

	/// <summary>
	/// Returns 0 in every case and ignores callback results; nothing is called when the pane is not
	/// a code window or has no last active view.
	/// </summary>
	public int OnSelectionChanged(IVsHierarchy pHierOld, uint itemidOld, IVsMultiItemSelect pMISOld, ISelectionContainer pSCOld, IVsHierarchy pHierNew, uint itemidNew, IVsMultiItemSelect pMISNew, ISelectionContainer pSCNew)
	{
		ISelectionContainer iSelectionContainer = pSCNew;
		if (iSelectionContainer == null)
		{
			return 0;
		}
		Control defaultActivePane = m_host.MainWindow.DefaultActivePaneHolder;
		IVsCodeWindow codeWindow = defaultActivePane as IVsCodeWindow;
		if (codeWindow == null)
		{
			return 0;
		}
		IVsTextView activeWindow;
		codeWindow.GetLastActiveView(out activeWindow);
		if (activeWindow != null)
		{
			foreach (TextViewCallback reg in m_regSelChList)
			{
				reg(activeWindow);
			}
		}
		return 0;
	}

	public void AddSelectionHandler(TextViewCallback pRegisterSelChanged)
	{
		m_regSelChList.Add(pRegisterSelChanged);
	}
}
