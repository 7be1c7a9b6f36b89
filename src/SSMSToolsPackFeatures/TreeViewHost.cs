/*
 * Keeps a side panel redrawn in step with a tree view. Expand, collapse and source-change
 * handlers, plus a native window hooked onto a handle, all end in Refresh on one TreePanel.
 * Source-change notices may come from another thread, so they are marshalled through Invoke first.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

internal sealed partial class TreeViewHost
{
    private static EventInfo eventInfo;

    private TreePanel treePanel;

    private HandleWindow handleWindow;

    public void Refresh()
    {
        treePanel.Refresh();
    }

    private void OnAfterExpand(object sender, TreeViewEventArgs e)
    {
        treePanel.Refresh();
    }

    private void OnAfterCollapse(object sender, TreeViewEventArgs e)
    {
        treePanel.Refresh();
    }

    private void OnSourceChanged(object sender, EventArgs e)
    {
        // Refresh must run on the thread that owns the panel's handle, so off-thread calls are
        // sent there through Invoke.
        if (treePanel.InvokeRequired)
            treePanel.Invoke(new MethodInvoker(this.RefreshPanel));
        else
            treePanel.Refresh();
    }

    /// <summary>
    /// Gives Invoke a parameterless target that fits MethodInvoker.
    /// </summary>
    private void RefreshPanel()
    {
        treePanel.Refresh();
    }

    private class HandleWindow : System.Windows.Forms.NativeWindow
    {
        private TreeViewHost.TreePanel panel;

        public HandleWindow(IntPtr handle, TreeViewHost.TreePanel panel)
        {
            this.panel = panel;
            // Once the handle is assigned, that window's messages pass through WndProc below.
            AssignHandle(handle);
        }

        protected override void WndProc(ref Message m)
        {
            try
            {
                base.WndProc(ref m);
            }
            finally
            {
                // This sits in finally, so the panel repaints after the window has handled the
                // message, even if base processing throws.
                int msg = m.Msg;

                if (msg == ArrayDataAccess.GetIntElement(23) || m.Msg == ArrayDataAccess.GetIntElement(24))
                    this.panel.Refresh();
            }
        }
    }

    private partial class TreePanel : System.Windows.Forms.Panel
    {
        private WindowColorizer colorizer;

        public TreePanel(WindowColorizer colorizer)
        {
            this.colorizer = colorizer;

            this.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintPanel);

            this.Width = 25;

            // Double buffering cuts flicker from the many Refresh calls.
            this.DoubleBuffered = true;

            this.Dock = System.Windows.Forms.DockStyle.Fill;

            BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        /// <summary>
        /// If a root is expanded and its last child is collapsed, the result is that child.
        /// </summary>
        private System.Windows.Forms.TreeNode GetLastVisibleNode(System.Windows.Forms.TreeNode node)
        {
            System.Windows.Forms.TreeNode result = null;

            // Recursion follows LastNode while nodes are expanded; an expanded node with no
            // children is itself the last visible node.
            if (!node.IsExpanded || node.LastNode == null)
                result = node;
            else
                result = this.GetLastVisibleNode(node.LastNode);

            return result;
        }
    }
}
