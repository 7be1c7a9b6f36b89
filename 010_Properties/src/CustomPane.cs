/*
 * Tracks Visual Studio editor windows and finds the WinForms tab strip inside them. CustomPane
 * walks the control tree of the active document, or of a given window frame, and wraps the first
 * TabControl it meets in a TabController, which it either stores in TabControl or returns.
 * ShellEventHub subscribes to the shell's selection monitor when constructed and passes each
 * selection event on to registered delegates. Window-frame changes go to show handlers picked by
 * the frame's persistence GUID, document-frame changes go to every hide-or-destroy handler, and
 * hierarchy selection changes go to frame-change handlers. Both classes reach the shell through
 * the PackageHost given to their constructors.
 */
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

public class CustomPane
{
    private PackageHost context;
    private TabController customTabControl;

    public CustomPane(PackageHost sccContext)
    {
        context = sccContext;
    }

    public TabController TabControl { get => customTabControl; private set => customTabControl = value; }

    /// <summary>
    /// Determine the control of the active Query Editor window tab and obtain the underlying TabControl if it is there
    /// </summary>
    public void CheckedGetTabOfActiveQueryEditorTab()
    {
        // check which editor tab is active
        var activeControl = context.SccPackage.ActiveDocumentControl;
        // With no active document control, TabControl is cleared so a wrapper from an earlier tab
        // is not kept.
        if (activeControl is null)
        {
            TabControl = null;
            return;
        }

        // Select is lazy, so FirstOrDefault wraps only the first TabControl found, and TabControl
        // becomes null when there is none.
        var tabControls = UiExtensions.GetAllControls(activeControl).Where(x => x is System.Windows.Forms.TabControl).Select(x => new TabController(x as System.Windows.Forms.TabControl));
        this.TabControl = tabControls.FirstOrDefault();
    }

    /// <summary>
    /// Get the control of the IVsWindowFrame and then try to determine underlying TabControl
    /// </summary>
    /// <param name="windowFrame"></param>
    /// <returns></returns>
    public TabController CheckedGetTabOfQueryEditorWindowFrame(IVsWindowFrame windowFrame)
    {
        if (windowFrame is null)
            return null;

        // This holds the frame's window object, whose descendants are then searched for a
        // TabControl.
        var tabControl = context.SccPackage.GetWindowObjectForFrame(windowFrame);
        if (tabControl is null)
            return null;

        // Same search as for the active document, returning null when the frame contains no
        // TabControl.
        var tabControls = UiExtensions.GetAllControls(tabControl).Where(x => x is System.Windows.Forms.TabControl).Select(x => new TabController(x as System.Windows.Forms.TabControl));
        return tabControls.FirstOrDefault();
    }
}

/// <summary>
/// Handle document and focus events
/// </summary>
public class ShellEventHub : IVsSelectionEvents
{
    /// <summary>
    /// The hub discards the bool each handler returns.
    /// </summary>
    public delegate bool onWindowFrameChange(IVsWindowFrame windowFrame);
    public delegate bool onWindowShow(IVsWindowFrame windowFrame);
    public delegate bool DelegateRegistration(IVsWindowFrame windowFrame);

    private PackageHost context;
    private List<onWindowFrameChange> windowFrameChangeHandlers;
    /// <summary>
    /// Show handlers are keyed by the frame's persistence-slot GUID.
    /// </summary>
    private Dictionary<Guid, List<onWindowShow>> windowShowHandlers;
    private List<DelegateRegistration> windowHideOrDestroyHandlers;

    /// <summary>
    /// The cookie identifies this subscription, as UnadviseSelectionEvents expects.
    /// </summary>
    public uint pdwCookie;

    public ShellEventHub(PackageHost sccContext)
    {
        context = sccContext;
        windowHideOrDestroyHandlers = new List<DelegateRegistration>();
        windowShowHandlers = new Dictionary<Guid, List<onWindowShow>>();
        windowFrameChangeHandlers = new List<onWindowFrameChange>();
        // All handler collections are created before advising, so a callback arriving right away
        // never meets a null collection.
        SharedServices.MonitorSelection.AdviseSelectionEvents(this, out this.pdwCookie);
    }

    /// <summary>
    /// Event implementation
    /// </summary>
    /// <param name="dwCmdUICookie"></param>
    /// <param name="fActive"></param>
    /// <returns></returns>
    public int OnCmdUIContextChanged(uint dwCmdUICookie, int fActive)
    {
        return VSConstants.S_OK;
    }

    /// <summary>
    /// Event implementation
    /// </summary>
    /// <param name="elementid"></param>
    /// <param name="varValueOld"></param>
    /// <param name="varValueNew"></param>
    /// <returns></returns>
    public int OnElementValueChanged(uint elementid, object varValueOld, object varValueNew)
    {
        if (elementid == (uint)VSConstants.VSSELELEMID.SEID_WindowFrame)
        {
            var windowFrame = varValueNew as IVsWindowFrame;
            // The as cast yields null for values that are not frames, and those are skipped.
            if (windowFrame is IVsWindowFrame)
            {
                // Frames that are not WindowManagement.WindowFrame map to Guid.Empty, so only
                // handlers registered under Guid.Empty receive them.
                var guid = GetWindowFrameGuid(windowFrame);
                if (windowShowHandlers.ContainsKey(guid))
                {
                    foreach (var handler in windowShowHandlers[guid])
                    {
                        handler(windowFrame);
                    }
                }
            }
        }
        else if (elementid == (uint)VSConstants.VSSELELEMID.SEID_DocumentFrame)
        {
            // Every hide-or-destroy handler gets each new document frame, with no GUID filtering.
            var docWindowFrame = varValueNew as IVsWindowFrame;
            if (docWindowFrame is object)
            {
                foreach (var handler in windowHideOrDestroyHandlers)
                {
                    handler(docWindowFrame);
                }
            }
        }
        return VSConstants.S_OK;
    }

    private Guid GetWindowFrameGuid(IVsWindowFrame windowFrame)
    {
        var wf = windowFrame as Microsoft.VisualStudio.Platform.WindowManagement.WindowFrame;
        return wf?.PersistenceSlot ?? Guid.Empty;
    }

    /// <summary>
    /// Event implementation
    /// </summary>
    /// <param name="pHierNew"></param>
    /// <param name="itemidNew"></param>
    /// <param name="pMISNew"></param>
    /// <param name="pSCNew"></param>
    /// <param name="pHierOld"></param>
    /// <param name="itemidOld"></param>
    /// <param name="pMISOld"></param>
    /// <param name="pSCOld"></param>
    /// <returns></returns>
    public int OnSelectionChanged(IVsHierarchy pHierNew, uint itemidNew, IVsMultiItemSelect pMISNew, ISelectionContainer pSCNew, IVsHierarchy pHierOld, uint itemidOld, IVsMultiItemSelect pMISOld, ISelectionContainer pSCOld)
    {
        // A selection with no new hierarchy notifies no one.
        if (pHierNew is null)
            return VSConstants.S_OK;
        // The currently active frame is passed to handlers, not the hierarchy from the event
        // arguments.
        var windowFrame = context.SccPackage.ActiveWindowFrame;
        if (windowFrame is object)
        {
            foreach (var handler in windowFrameChangeHandlers)
            {
                handler(windowFrame);
            }
        }
        return VSConstants.S_OK;
    }

    public void AddWindowFrameChangeHandler(onWindowFrameChange handler)
    {
        // Delegate equality compares method and target, so adding the same handler twice keeps one
        // entry.
        if (!windowFrameChangeHandlers.Contains(handler))
            windowFrameChangeHandlers.Add(handler);
    }

    public void AddWindowFrameShowHandler(Guid windowGuid, onWindowShow handler)
    {
        if (!windowShowHandlers.ContainsKey(windowGuid))
            windowShowHandlers[windowGuid] = new List<onWindowShow>();
        // Show handlers are not deduplicated, so a handler added twice for one GUID runs twice per
        // event.
        windowShowHandlers[windowGuid].Add(handler);
    }

    public void AddWindowHideOrDestroyHandler(DelegateRegistration handler)
    {
        if (!windowHideOrDestroyHandlers.Contains(handler))
            windowHideOrDestroyHandlers.Add(handler);
    }
}
