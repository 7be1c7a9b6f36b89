// Stand-in for the VS shell's private window-management assembly: the document window frame.
using System;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Platform.WindowManagement
{
    /// <summary>A document window frame: its properties by id (for example the document view).</summary>
    public class WindowFrame : IVsWindowFrame
    {
        public readonly System.Collections.Generic.Dictionary<int, object> Properties = new System.Collections.Generic.Dictionary<int, object>();
        public int GetProperty(int propid, out object pvar) { return Properties.TryGetValue(propid, out pvar) ? 0 : -2147467259; }
        public int SetProperty(int propid, object var) { Properties[propid] = var; return 0; }
        public int Show() => 0;
        public int Hide() => 0;
        public int IsVisible() => 0;
        public int ShowNoActivate() => 0;
        public int CloseFrame(uint grfSaveOptions) => 0;
        public int SetFramePos(VSSETFRAMEPOS dwSFP, ref Guid rguidRelativeTo, int x, int y, int cx, int cy) => 0;
        public int GetFramePos(VSSETFRAMEPOS[] pdwSFP, out Guid pguidRelativeTo, out int px, out int py, out int pcx, out int pcy) { pguidRelativeTo = Guid.Empty; px = py = pcx = pcy = 0; return 0; }
        public int GetGuidProperty(int propid, out Guid pguid) { pguid = Guid.Empty; return 0; }
        public int SetGuidProperty(int propid, ref Guid rguid) => 0;
        public int QueryViewInterface(ref Guid riid, out IntPtr ppv) { ppv = IntPtr.Zero; return -2147467262; }
        public int IsOnScreen(out int pfOnScreen) { pfOnScreen = 1; return 0; }
        /// <summary>The frame's view in the shell's window layout (window colouring, tab tools).</summary>
        public Microsoft.VisualStudio.PlatformUI.Shell.View FrameView { get; set; }
    }
}

namespace Microsoft.VisualStudio.Platform.WindowManagement
{
    /// <summary>A view's title: what its tab shows.</summary>
    public class WindowFrameTitle
    {
        string title;
        public string Title { get => title; set { title = value; Changed?.Invoke(value); } }
        public string AnnotatedTitle { get; set; }
        public event Action<string> Changed;
    }
}

namespace Microsoft.VisualStudio.Platform.WindowManagement.DTE
{
    /// <summary>The shell's own DTE window object (the host stand-in's windows are other objects).</summary>
    public class WindowBase
    {
    }
}
