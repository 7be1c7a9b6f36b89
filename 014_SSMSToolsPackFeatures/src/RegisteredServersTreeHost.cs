/*
 * Draws a narrow colored strip along the left edge of the registered-servers tree, marking nodes
 * whose text matches enabled color entries from a WindowColorController. When that tool window
 * gains focus, the tree is hooked: a ServerTreePanel is docked inside it, the tree's expand,
 * collapse and select events refresh the panel, and a NativeWindow on the tree's handle refreshes
 * it after two window messages. Each rehook first detaches the previous panel, handlers and
 * handle, so only one set stays attached.
 */
using EnvDTE;
using Microsoft.SqlServer.Management.RegisteredServers;
using System;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

sealed class RegisteredServersTreeHost
{
    ServerTreePanel treePanel;
    TreeViewHandleWindow handleWindow;
    WindowColorController colorController;

    void OnWindowActivated(EnvDTE.Window gotFocus, EnvDTE.Window lostFocus)
    {
        if (gotFocus.Type == vsWindowType.vsWindowTypeToolWindow)
        {
            var objectKind = gotFocus.ObjectKind.ToUpper();
            var toolWindowGuid = typeof(RegisteredServersToolWindow).GUID;
            // ObjectKind is compared with the tool window's GUID in braced form, with both sides
            // upper-cased so letter case cannot cause a mismatch.
            if (objectKind == toolWindowGuid.ToString("B").ToUpper())
            {
                HookTreeView();
            }
        }
    }

    void HookTreeView()
    {
        // The previous hook is undone first; otherwise handlers would fire twice and a stale panel
        // would remain in the old tree.
        if (handleWindow != null)
        {
            var oldTree = Control.FromHandle(handleWindow.Handle) as TreeView;
            if (oldTree != null)
            {
                // ToArray copies the matches so that removing panels does not change the
                // collection being enumerated.
                foreach (var panel in oldTree.Controls.OfType<ServerTreePanel>().ToArray()) oldTree.Controls.Remove(panel);
                oldTree.AfterExpand -= OnAfterExpand;
                oldTree.AfterCollapse -= OnAfterCollapse;
                oldTree.AfterSelect -= OnAfterSelect;
            }
            // ReleaseHandle stops routing the old tree's messages through TreeViewHandleWindow.
            handleWindow.ReleaseHandle();
            handleWindow = null;
            treePanel = null;
        }
        TreeView tree = colorController.b.v.b;
        // With no tree, nothing is hooked and treePanel stays null, so Refresh and the event
        // handlers do nothing.
        if (tree == null) return;
        treePanel = new ServerTreePanel(colorController);
        tree.Controls.Add(treePanel);
        tree.AfterSelect += OnAfterSelect;
        handleWindow = new TreeViewHandleWindow(tree.Handle, treePanel);
        tree.AfterExpand += OnAfterExpand;
        tree.AfterCollapse += OnAfterCollapse;
    }

    void OnTreeChanged(object sender, EventArgs e)
    {
        HookTreeView();
    }

    public void Refresh()
    {
        if (treePanel != null)
        {
            treePanel.Refresh();
        }
    }

    void OnAfterSelect(object sender, TreeViewEventArgs e)
    {
        if (treePanel != null)
        {
            treePanel.Refresh();
        }
    }

    void OnAfterCollapse(object sender, TreeViewEventArgs e)
    {
        if (treePanel != null)
        {
            treePanel.Refresh();
        }
    }

    void OnAfterExpand(object sender, TreeViewEventArgs e)
    {
        if (treePanel != null)
        {
            treePanel.Refresh();
        }
    }

    class TreeViewHandleWindow : NativeWindow
    {
        ServerTreePanel panel;

        public TreeViewHandleWindow(IntPtr handle, ServerTreePanel treePanel)
        {
            panel = treePanel;
            AssignHandle(handle);
        }

        protected override void WndProc(ref Message m)
        {
            // The tree handles the message first, so the panel is repainted on top of the tree's
            // own drawing.
            base.WndProc(ref m);
            switch (m.Msg)
            {
                case 0xF:
                    panel.Refresh();
                    break;
                case 0x312:
                    panel.Refresh();
                    break;
            }
        }
    }

    class ServerTreePanel : Panel
    {
        WindowColorController controller;

        public ServerTreePanel(WindowColorController colorController)
        {
            controller = colorController;
            BorderStyle = BorderStyle.None;
            this.DoubleBuffered = true;
            // Docking left with a width of 15 lays the panel over the tree's left margin; double
            // buffering limits flicker from frequent refreshes.
            this.Dock = DockStyle.Left;
            this.Width = 15;
            this.Paint += OnPaint;
        }

        void OnPaint(object sender, PaintEventArgs e)
        {
            // Root nodes are never colored themselves, because PaintNodes starts matching at their
            // children.
            foreach (var node in (Parent as TreeView).Nodes.OfType<TreeNode>())
            {
                PaintNodes(node, e);
            }
        }

        TreeNode GetLastVisibleNode(TreeNode node)
        {
            // Follows the last child through each expanded level. An expanded node with no
            // children is itself the last visible node.
            if (node.IsExpanded && node.LastNode != null)
                return GetLastVisibleNode(node.LastNode);
            else
                return node;
        }

        void PaintNodes(TreeNode parent, PaintEventArgs e)
        {
            foreach (var child in parent.Nodes.OfType<TreeNode>())
            {
                var text = child.Text.ToUpper();
                // Text is upper-cased before matching. An active entry is treated as a regex
                // pattern and an inactive one must equal the text exactly, and the entry must be
                // enabled. Among the matches, the last one with an empty secondary text supplies
                // the color.
                var style = controller.GetPageEntries().Values
                    .Where(entry => (entry.IsActive() ? Regex.IsMatch(text, entry.GetPrimaryText()) : entry.GetPrimaryText() == text) && entry.IsEnabled())
                    .ToList()
                    .LastOrDefault(entry => entry.GetSecondaryText() == "");
                // A matched node's strip covers its whole visible subtree, so descent only
                // continues below nodes that have no match.
                if (style != null)
                {
                    var color = style.GetBackColor();
                    var area = new Rectangle(0, child.Bounds.Y, this.Width, child.Bounds.Height);
                    if (child.IsExpanded)
                    {
                        var last = GetLastVisibleNode(child);
                        // For example, Y=32 and Height=16 give Bottom=48. If the last visible
                        // descendant ends at 96, the height grows by 48 to 64, and the strip
                        // covers 32 to 96.
                        area.Height += last.Bounds.Bottom - area.Bottom;
                    }
                    using (var brush = new SolidBrush(color))
                    {
                        e.Graphics.FillRectangle(brush, area);
                    }
                }
                else
                    PaintNodes(child, e);
            }
        }
    }
}
