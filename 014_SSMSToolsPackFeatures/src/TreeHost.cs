/*
 * Keeps a panel redrawn in step with a tree view. Expand, collapse and change handlers all refresh
 * the panel, and Tree_Changed first moves to the panel's thread when called from another thread.
 * MessageWindow watches a window handle and refreshes the panel after two chosen messages.
 * TreePanel is a docked panel whose settings come from ResourceLookup.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

internal sealed partial class TreeHost
{
    #region Fields

    private static EventInfo _treeEvent;
    private TreePanel _panel;
    private MessageWindow _messageWindow;

    #endregion //Fields

    #region Methods

    public void Refresh()
    {
        _panel.Refresh();
    }

    private void RefreshPanel()
    {
        _panel.Refresh();
    }

    #endregion //Methods

    #region Event Handlers

    private void Tree_AfterExpand(object sender, TreeViewEventArgs e)
    {
        _panel.Refresh();
    }

    private void Tree_AfterCollapse(object sender, TreeViewEventArgs e)
    {
        _panel.Refresh();
    }

    private void Tree_Changed(object sender, EventArgs e)
    {
        if (_panel.InvokeRequired)
        {
            // Invoke runs RefreshPanel on the panel's owning thread and waits for it to finish.
            // The return stops a second refresh on the calling thread.
            _panel.Invoke(new MethodInvoker(RefreshPanel));
            return;
        }

        _panel.Refresh();
    }

    #endregion //Event Handlers

    private class MessageWindow : NativeWindow
    {
        private TreePanel _panel;

        public MessageWindow(IntPtr handle, TreePanel panel)
        {
            _panel = panel;
            // AssignHandle sends the handle's messages through the WndProc override below.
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
                // This runs in finally, so the panel redraws after the base handling even if that
                // handling throws.
                int msg = m.Msg;
                if (msg == ResourceLookup.GetIntAt(23) || m.Msg == ResourceLookup.GetIntAt(24))
                    _panel.Refresh();
            }
        }
    }

    private partial class TreePanel : Panel
    {
        private WindowColorController _controller;

        public TreePanel(WindowColorController controller)
        {
            _controller = controller;
            Width = ResourceLookup.GetIntAt(25);
            BorderStyle = (BorderStyle)ResourceLookup.GetIntAt(0);
            // Any nonzero value turns double buffering on.
            DoubleBuffered = ResourceLookup.GetIntAt(1) != 0;
            Paint += new PaintEventHandler(TreePanel_Paint);
            Dock = (DockStyle)ResourceLookup.GetIntAt(8);
        }

        /// <summary>
        /// Walks down each last child while the node is expanded. For an expanded A whose last
        /// child B is collapsed, the result is B.
        /// </summary>
        private TreeNode GetLastVisibleNode(TreeNode node)
        {
            if (!node.IsExpanded || node.LastNode == null)
                return node;

            return GetLastVisibleNode(node.LastNode);
        }
    }
}
