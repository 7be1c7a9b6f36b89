// Host stand-in: the automation model (DTE) the add-in is connected to. Plain classes with only the members
// the add-in calls; Fwd hands them out as the EnvDTE interfaces named in [As].
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.OLE.Interop;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

#pragma warning disable CS0067 // events the add-in may subscribe to that the host does not raise yet
namespace Host
{
    [As(typeof(DTE2), typeof(DTE), typeof(IOleServiceProvider))]
    public sealed class Dte
    {
        readonly HostWindow host;
        public Dte(HostWindow host)
        {
            this.host = host;
            MainWindow = new Win(host, host, null);
            Commands = new Commands(host);
            CommandBars = new Bars(host);
            Windows = new WinList(host);
        }
        public string FullName => typeof(Dte).Assembly.Location;
        public string Name => "Host";
        public string Version => "16.0";
        public int LocaleID => 1033;
        public object DTE => this;
        public Win MainWindow { get; }
        public Win ActiveWindow { get; private set; }
        public Doc ActiveDocument => host.ActiveQuery?.Window.Document;
        public IEnumerable Documents => host.Queries.Select(q => Fwd.Wrap<Document>(q.Window.Document)).ToList();
        public IEnumerable AddIns => new object[0];
        public Commands Commands { get; }
        public Bars CommandBars { get; }
        public WinList Windows { get; }
        public Evts Events { get; } = new Evts();
        public Undo UndoContext { get; } = new Undo();
        public void ExecuteCommand(string name, string args = "") => Commands.Find(name).Exec();
        public int QueryService(ref Guid service, ref Guid riid, out IntPtr ppv) => host.ServiceSite.QueryService(ref service, ref riid, out ppv);

        /// <summary>Makes <paramref name="w"/> the active window and raises WindowActivated.</summary>
        public void Activate(Win w)
        {
            if (w == ActiveWindow) return;
            var lost = ActiveWindow;
            ActiveWindow = w;
            Events.Windows.Raise(w, lost);
            host.Selection.RaiseSelectionChanged();
        }
    }

    [As(typeof(Window), typeof(Window2))]
    public sealed class Win
    {
        readonly HostWindow host;
        public Control Control { get; }
        public Doc Document { get; }
        string caption;
        public Win(HostWindow host, Control control, string document, string caption = null)
        {
            this.host = host; Control = control; this.caption = caption;
            if (document != null) Document = new Doc(this, document);
        }
        public string Caption { get => Document?.Name ?? caption ?? Control.Text; set => caption = value; }
        public IntPtr HWnd => Control.Handle;
        public string Kind => Document != null ? "Document" : "Tool";
        public vsWindowType Type => Document != null ? vsWindowType.vsWindowTypeDocument : vsWindowType.vsWindowTypeToolWindow;
        public bool Visible { get => Control.Visible; set => Control.Visible = value; }
        public void Activate() { if (Document != null) host.ShowDocument(this); Control.Focus(); host.Dte.Activate(this); }
        public void SetFocus() => Activate();
    }

    [As(typeof(Document))]
    public sealed class Doc
    {
        public Doc(Win window, string fullName) { ActiveWindow = window; FullName = fullName; }
        public Win ActiveWindow { get; }
        public string Name => System.IO.Path.GetFileName(FullName);
        public string Path => System.IO.Path.GetDirectoryName(FullName) + System.IO.Path.DirectorySeparatorChar;
        public string FullName { get; }
        public bool Saved { get; set; } = true;
        public void Activate() => ActiveWindow.Activate();
        TextDoc text;
        /// <summary>The document's text (model kind "TextDocument").</summary>
        public object Object(string modelKind) => modelKind == "TextDocument" ? text ?? (text = new TextDoc((TextBoxBase)ActiveWindow.Control)) : null;
    }

    /// <summary>The host's command table: the host's own commands and the named commands the add-in adds.</summary>
    [As(typeof(Commands2))]
    public sealed class Commands : IEnumerable
    {
        /// <summary>Command group of named commands added without a group of their own.</summary>
        public static readonly Guid AddInGroup = new Guid("{6C4B1A5E-3F2D-4E8A-9B7C-0D1E2F3A4B5C}");
        readonly HostWindow host;
        readonly List<Cmd> all = new List<Cmd>();
        int nextId = 0x100;
        public Commands(HostWindow host) { this.host = host; }

        public Cmd Add(string name, string buttonText, string tooltip, Guid group, Action run = null, AddIn addIn = null)
        {
            var c = new Cmd(host, name, buttonText, tooltip, group, nextId++) { Run = run, AddIn = addIn };
            all.Add(c);
            return c;
        }
        public bool Remove(string name) => all.Remove(Find(name, false));
        public Cmd Find(string name, bool required = true) =>
            all.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase)) ?? (required ? throw new ArgumentException("no command " + name) : (Cmd)null);

        public int Count => all.Count;
        public IEnumerator GetEnumerator() => all.Select(Fwd.Wrap<Command>).GetEnumerator();
        /// <summary>By 1-based index, by (guid, id) (throws when there is none), or by name (null when there is none).</summary>
        public Cmd Item(object index, int id) => index is int i ? all[i - 1]
            : System.Guid.TryParse((string)index, out var g) ? all.FirstOrDefault(c => c.Group == g && c.ID == id) ?? throw new ArgumentException("no command " + index + ":" + id)
            : Find((string)index, false);
        public Cmd AddNamedCommand2(AddIn addIn, string name, string buttonText, string tooltip, bool msoButton, object bitmap,
            ref object[] contextUIGuids, int status, int style, vsCommandControlType type) =>
            Add(addIn.ProgID + "." + name, buttonText, tooltip, AddInGroup, null, addIn);
    }

    [As(typeof(Command))]
    public sealed class Cmd
    {
        readonly HostWindow host;
        public Cmd(HostWindow host, string name, string buttonText, string tooltip, Guid group, int id)
        { this.host = host; Name = name; ButtonText = buttonText; Tooltip = tooltip; Group = group; ID = id; }
        public string Name { get; }
        public string ButtonText { get; }
        public string Tooltip { get; }
        public Guid Group { get; }
        public int ID { get; }
        public string Guid => Group.ToString("B").ToUpperInvariant();
        public string LocalizedName => Name;
        public bool IsAvailable => true;
        public object Bindings { get; set; } = new object[0];
        public Action Run;
        public AddIn AddIn;
        public object AddControl(object owner, int position) => ((Bar)owner).Controls.AddCommand(this, position);
        public void Delete() => host.Dte.Commands.Remove(Name);

        /// <summary>Runs the command as the host does: command events around the handler, which is the host's own
        /// action, the add-in's IDTCommandTarget for DTE add-in commands, or the package's command target.</summary>
        public void Exec()
        {
            bool cancel = false;
            host.Dte.Events.RaiseCommand(Guid, ID, true, ref cancel);
            if (cancel) return;
            if (Run != null) Run();
            else if (AddIn != null)
            {
                object i = null, o = null; bool handled = false;
                ((IDTCommandTarget)AddIn.Object).Exec(Name, vsCommandExecOption.vsCommandExecOptionDoDefault, ref i, ref o, ref handled);
            }
            else
            {
                var g = Group;
                int hr = ((IOleCommandTarget)host.Package).Exec(ref g, (uint)ID, 0, IntPtr.Zero, IntPtr.Zero);
                if (hr < 0) throw new InvalidOperationException($"command {Name} not handled (0x{hr:X8})");
            }
            host.Dte.Events.RaiseCommand(Guid, ID, false, ref cancel);
        }
    }

    [As(typeof(Events2))]
    public sealed class Evts
    {
        public readonly WinEvts Windows = new WinEvts();
        public readonly DocEvts Docs = new DocEvts();
        public readonly DteEvts Dte = new DteEvts();
        readonly Dictionary<string, CmdEvts> commands = new Dictionary<string, CmdEvts>();
        public WinEvts get_WindowEvents(object filter) => Windows;
        public DocEvts get_DocumentEvents(object document) => Docs;
        public DteEvts DTEEvents => Dte;
        public CmdEvts get_CommandEvents(string guid, int id)
        {
            string key = string.IsNullOrEmpty(guid) ? "" : new Guid(guid).ToString("B").ToUpperInvariant() + id;
            return commands.TryGetValue(key, out var e) ? e : commands[key] = new CmdEvts();
        }
        public void RaiseCommand(string guid, int id, bool before, ref bool cancel)
        {
            foreach (var key in new[] { "", guid + id })
                if (commands.TryGetValue(key, out var e))
                    if (before) e.RaiseBefore(guid, id, ref cancel); else e.RaiseAfter(guid, id);
        }
    }

    [As(typeof(WindowEvents))]
    public sealed class WinEvts
    {
        public event _dispWindowEvents_WindowActivatedEventHandler WindowActivated;
        public event _dispWindowEvents_WindowClosingEventHandler WindowClosing;
        public event _dispWindowEvents_WindowCreatedEventHandler WindowCreated;
        public void Raise(Win got, Win lost) => WindowActivated?.Invoke(Fwd.Wrap<Window>(got), Fwd.Wrap<Window>(lost));
    }

    [As(typeof(DocumentEvents))]
    public sealed class DocEvts
    {
        public event _dispDocumentEvents_DocumentOpenedEventHandler DocumentOpened;
        public event _dispDocumentEvents_DocumentClosingEventHandler DocumentClosing;
        public event _dispDocumentEvents_DocumentSavedEventHandler DocumentSaved;
        public event _dispDocumentEvents_DocumentOpeningEventHandler DocumentOpening;
        public void RaiseOpened(Doc document) => DocumentOpened?.Invoke(Fwd.Wrap<Document>(document));
    }

    [As(typeof(DTEEvents))]
    public sealed class DteEvts
    {
        public event _dispDTEEvents_OnStartupCompleteEventHandler OnStartupComplete;
        public event _dispDTEEvents_OnBeginShutdownEventHandler OnBeginShutdown;
        public void RaiseStartupComplete() => OnStartupComplete?.Invoke();
        public void RaiseBeginShutdown() => OnBeginShutdown?.Invoke();
    }

    [As(typeof(CommandEvents))]
    public sealed class CmdEvts
    {
        public event _dispCommandEvents_BeforeExecuteEventHandler BeforeExecute;
        public event _dispCommandEvents_AfterExecuteEventHandler AfterExecute;
        public void RaiseBefore(string guid, int id, ref bool cancel) => BeforeExecute?.Invoke(guid, id, null, null, ref cancel);
        public void RaiseAfter(string guid, int id) => AfterExecute?.Invoke(guid, id, null, null);
    }
}
