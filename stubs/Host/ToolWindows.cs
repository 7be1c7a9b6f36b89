// Host stand-in: the host's tool windows (Windows2.CreateToolWindow2): the add-in's control in a window of its own.
using System;
using System.Reflection;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;

namespace Host
{
    [As(typeof(Windows2), typeof(EnvDTE.Windows))]
    public sealed class WinList
    {
        readonly HostWindow host;
        public WinList(HostWindow host) { this.host = host; }

        /// <summary>Creates the control of the named class from the assembly and shows it in a tool window of its own (hidden at first).</summary>
        public Win CreateToolWindow2(AddIn addIn, string assembly, string className, string caption, string guidPosition, ref object control)
        {
            control = Assembly.LoadFrom(assembly).CreateInstance(className);
            var form = new Form { Text = caption, Owner = host, ShowInTaskbar = false, Visible = false };
            ((Control)control).Dock = DockStyle.Fill;
            form.Controls.Add((Control)control);
            form.VisibleChanged += (s, e) => form.Location = new System.Drawing.Point(host.Right, host.Top);   // beside the main window, not over it
            form.FormClosing += (s, e) => { if (e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; form.Hide(); } };
            return new Win(host, form, null, caption);
        }

        /// <summary>The open windows: the query windows of the document well.</summary>
        public System.Collections.IEnumerator GetEnumerator() => System.Linq.Enumerable.Select(host.Queries, q => Fwd.Wrap<Window>(q.Window)).GetEnumerator();
    }
}
