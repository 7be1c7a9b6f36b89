/*
 * Adds a thin coloured strip to the left edge of the registered servers tree so that nodes whose
 * text matches an enabled theme option get a bar spanning their visible subtree. The strip is
 * redrawn whenever the tree expands, collapses or changes selection, and when a subclassed tree
 * handle receives either of two window messages. Reattaching first removes the old strip, handlers
 * and handle.
 */
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.Shell.Interop;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

internal sealed class RegisteredServersTree
{

    #region Remove

    /// <summary>
    /// Only a tool window whose ObjectKind equals the GUID of the registered servers tool window
    /// type triggers reattachment.
    /// </summary>
    private void FindObjectExplorerWindow(Window CurWind, Window focus)
    {
        if (CurWind.Type == vsWindowType.vsWindowTypeToolWindow)
        {
            // Both sides are upper-cased so GUID letter case cannot cause a mismatch.
            if (CurWind.ObjectKind.ToUpper() == typeof(Microsoft.SqlServer.Management.RegisteredServers.RegisteredServersToolWindow).GUID.ToString().ToUpper())
            {
                this.FindObjectExplorer();
            }
        }
    }

    #endregion Remove

    #region Fields
    private TreeViewPanel toolParent;
    private TreeHandleWindow nativeWindow;
    private WindowColorizer colorizer;
    #endregion

    #region Methods
    /// <summary>
    /// Tear-down comes first so that repeated calls do not stack panels or add each event handler
    /// twice.
    /// </summary>
    private void FindObjectExplorer()
    {
        if (nativeWindow != null)
        {
            var tv = Control.FromHandle(nativeWindow.Handle) as TreeView;

            if (tv != null)
            {
                // The panels are copied to a list before removal so the control collection is not
                // changed while it is being enumerated.
                foreach (var toolPanel in tv.Controls.OfType<TreeViewPanel>().ToList())
                {
                    tv.Controls.Remove(toolPanel);
                }
                tv.AfterExpand -= OnAfterExpand;
                tv.AfterCollapse -= OnAfterCollapse;
                tv.AfterSelect -= OnAfterSelect;
            }

            // Releasing the handle detaches the message hook before a new one is assigned to the
            // current tree.
            nativeWindow.ReleaseHandle();
            nativeWindow = null;
            toolParent = null;
        }

        var tview = colorizer.RegisteredServersToolWindow.OEViewer.tree;
        if (tview != null)
        {

            toolParent = new TreeViewPanel(colorizer);
            tview.AfterCollapse += OnAfterCollapse;
            tview.AfterExpand += OnAfterExpand;
            tview.Controls.Add(toolParent);
            tview.AfterSelect += OnAfterSelect;

            // The hook is created after the panel is added so that message-driven refreshes always
            // reach a panel already on the tree.
            nativeWindow = new TreeHandleWindow(tview.Handle, toolParent);
        }
    }

    private void OnWindowEvent(object sender, EventArgs e)
    {
        this.FindObjectExplorer();
    }

    public void Refresh()
    {
        if (toolParent != null)
        {
            toolParent.Refresh();
        }
    }

    #endregion Methods

    #region Implemented SSMS Events
    private void OnAfterSelect(object sender, TreeViewEventArgs e)
    {
        if (toolParent != null)
        {
            toolParent.Refresh();
        }
    }

    private void OnAfterCollapse(object sender, TreeViewEventArgs e)
    {
        if (toolParent != null)
        {
            toolParent.Refresh();
        }
    }

    private void OnAfterExpand(object sender, TreeViewEventArgs e)
    {
        if (toolParent != null)
        {
            toolParent.Refresh();
        }
    }
    #endregion

    #region Nested Types
    private class TreeHandleWindow : NativeWindow
    {
        private TreeViewPanel panel;

        public TreeHandleWindow(IntPtr handle, TreeViewPanel panel)
        {
            this.panel = panel;
            AssignHandle(handle);
        }

        /// <summary>
        /// The base handler runs first, so the tree has processed the message before the strip
        /// repaints.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == ArrayDataAccess.GetIntElement(23) || m.Msg == ArrayDataAccess.GetIntElement(24))
            {
                this.panel.Refresh();
            }
        }
    }

    /// <summary>
    /// Narrow left-docked child panel drawn over the tree's left margin.
    /// </summary>
    private class TreeViewPanel : Panel
    {
        private WindowColorizer colorizer;

        public TreeViewPanel(WindowColorizer colorizer)
        {
            this.colorizer = colorizer;
            this.DoubleBuffered = true;
            this.Dock = DockStyle.Left;
            this.Width = 5;
            BorderStyle = BorderStyle.None;
            this.Paint += OnPaint;
        }

        /// <summary>
        /// Follows LastNode down through expanded nodes to find the lowest node currently shown
        /// under the given one.
        /// </summary>
        private TreeNode GetLastVisibleNode(TreeNode node)
        {
            if (!node.IsExpanded || node.LastNode == null)
            {
                return node;
            }
            return GetLastVisibleNode(node.LastNode);
        }

        private void OnPaint(object sender, PaintEventArgs e)
        {
            // Only the children of the root nodes are tested, so the roots themselves never get a
            // bar.
            foreach (TreeNode node in (this.Parent as TreeView).Nodes)
            {
                PaintChildren(node, e);
            }
        }

        private void PaintChildren(TreeNode parent, PaintEventArgs e)
        {
            foreach (TreeNode node in parent.Nodes)
            {
                // Upper-cased text is what regex patterns and exact codes are compared against.
                string nodeText = node.Text.ToUpper();
                List<ThemeOption> matches = colorizer.GetEntries().Values
                    .Where(option => (option.IsVisible()
                        ? Regex.IsMatch(nodeText, option.GetCode())
                        : option.GetCode() == nodeText) && option.IsEnabled())
                    .ToList();
                // Of several matching options, the last one with an empty label wins; labelled
                // options never colour a node.
                ThemeOption match = matches.LastOrDefault(option => option.GetLabel() == "");

                if (match != null)
                {
                    Color color = match.GetBorderColor();
                    // For example, a node at Y 20 with height 16 that has an expanded child whose
                    // last visible descendant ends at 84 gets a height of 16 + (84 - 36) = 64,
                    // covering 20 to 84.
                    Rectangle area = new Rectangle(0, node.Bounds.Y, this.Width, node.Bounds.Height);
                    if (node.IsExpanded)
                    {
                        TreeNode lastNode = GetLastVisibleNode(node);
                        area.Height = area.Height + (lastNode.Bounds.Bottom - area.Bottom);
                    }
                    e.Graphics.FillRectangle(new SolidBrush(color), area);
                }
                else
                {
                    // Unmatched nodes pass the search down to their children, while a matched
                    // node's descendants are covered by its bar and not tested.
                    PaintChildren(node, e);
                }
            }
        }
    }
    #endregion

}
