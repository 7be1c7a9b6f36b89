// Host stand-in: the site handed to the add-in's package and the shell services it answers (plain objects behind Fwd).
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace Host
{
    /// <summary>The package's site: answers QueryService from a table of services.</summary>
    public sealed class Site : IOleServiceProvider, IServiceProvider
    {
        object IServiceProvider.GetService(Type serviceType) => Get(serviceType);
        readonly Dictionary<Guid, object> services = new Dictionary<Guid, object>();
        public void Add(Type service, object impl, Type asType = null) => services[service.GUID] = Fwd.Wrap(impl, asType);
        public object Get(Type service) => services.TryGetValue(service.GUID, out var s) ? s : null;

        public int QueryService(ref Guid guidService, ref Guid riid, out IntPtr ppvObject)
        {
            ppvObject = services.TryGetValue(guidService, out var s) ? Marshal.GetIUnknownForObject(s) : IntPtr.Zero;
            return ppvObject == IntPtr.Zero ? unchecked((int)0x80004002) : 0;
        }
    }

    [As(typeof(IVsActivityLog))]
    public sealed class ActivityLog
    {
        public int LogEntry(uint type, string source, string text) => 0;
    }

    /// <summary>SVsProfferCommands: named commands go into the host's command table (DTE Commands).</summary>
    [As(typeof(IVsProfferCommands3))]
    public sealed class ProfferCommands
    {
        readonly HostWindow host;
        public ProfferCommands(HostWindow host) { this.host = host; }

        public int AddNamedCommand(ref Guid package, ref Guid group, string name, out uint id, string localName, string buttonText,
            string tooltip, string satelliteDll, uint bitmapResource, uint bitmapIndex, uint flags, uint contextCount, Guid[] contexts)
        {
            if (group == Guid.Empty) group = Commands.AddInGroup;
            id = (uint)host.Dte.Commands.Add(name, buttonText, tooltip, group).ID;
            return 0;
        }

        public int RemoveNamedCommand(string name) => host.Dte.Commands.Remove(name) ? 0 : unchecked((int)0x80070057);
    }

    /// <summary>SVsShellMonitorSelection (also the service cache's selection monitor): keeps the selection-event sinks the add-in advises,
    /// tells them of each change of the active window, and answers the frame of the active document.</summary>
    [As(typeof(IVsMonitorSelection))]
    public sealed class MonitorSelection
    {
        public readonly Dictionary<uint, IVsSelectionEvents> Sinks = new Dictionary<uint, IVsSelectionEvents>();
        readonly HostWindow host;
        readonly ISelectionContainer container = Fwd.Wrap<ISelectionContainer>(new SelectionContainer());
        uint next;
        public MonitorSelection(HostWindow host) { this.host = host; }
        public int AdviseSelectionEvents(IVsSelectionEvents sink, out uint cookie) { Sinks[cookie = ++next] = sink; return 0; }
        public uint AdviseSelectionEvents(IVsSelectionEvents sink) { AdviseSelectionEvents(sink, out var cookie); return cookie; }
        public int UnadviseSelectionEvents(uint cookie) => Sinks.Remove(cookie) ? 0 : unchecked((int)0x80070057);
        public int GetCurrentElementValue(uint element, out object value)
        {
            bool inDocument = element == (uint)VSConstants.VSSELELEMID.SEID_DocumentFrame
                || element == (uint)VSConstants.VSSELELEMID.SEID_WindowFrame && host.Dte.ActiveWindow?.Document != null;
            value = inDocument ? host.ActiveQuery?.Frame : null;
            return 0;
        }
        public void RaiseSelectionChanged()
        {
            foreach (var sink in Sinks.Values.ToList()) sink.OnSelectionChanged(null, 0, null, null, null, 0, null, container);
        }
    }

    [As(typeof(ISelectionContainer))]
    public sealed class SelectionContainer { }

    /// <summary>SVsTextManager, with the connection point for IVsTextManagerEvents.</summary>
    [As(typeof(IVsTextManager), typeof(IConnectionPointContainer))]
    public sealed class TextManager
    {
        public readonly ConnectionPoint Events = new ConnectionPoint();
        public void FindConnectionPoint(ref Guid riid, out object point) => point = riid == typeof(IVsTextManagerEvents).GUID ? Events : null;
        public void RegisterView(IVsTextView view) { foreach (var sink in Events.Sinks.Values.ToList()) (sink as IVsTextManagerEvents)?.OnRegisterView(view); }
    }

    [As(typeof(IConnectionPoint))]
    public sealed class ConnectionPoint
    {
        public readonly Dictionary<int, object> Sinks = new Dictionary<int, object>();
        int next;
        public void Advise(object sink, out int cookie) => Sinks[cookie = ++next] = sink;
        public void Unadvise(int cookie) => Sinks.Remove(cookie);
    }

    /// <summary>SVsUIShell: the dialog owner is the main window.</summary>
    [As(typeof(IVsUIShell))]
    public sealed class UIShell
    {
        readonly HostWindow host;
        public UIShell(HostWindow host) { this.host = host; }
        public int GetDialogOwnerHwnd(out IntPtr hwnd) { hwnd = host.Handle; return 0; }
        public int EnableModeless(int enable) => 0;
    }
}
