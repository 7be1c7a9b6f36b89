/*
 * Adds a colored band to the left of the registered servers tree, beside nodes whose names match
 * configured entries. When a tool window whose kind matches the RegisteredServersToolWindow type
 * GUID gains focus, the host docks a narrow panel inside the tree reached through the tabs object
 * and hooks the tree's window handle. The panel repaints on tree expand, collapse and select
 * events, on two window messages the hook catches, and on external Refresh calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.RegisteredServers;

internal sealed class ServerTreeHost
{
	private ServerTreePanel panel;

	private TreeViewMessageHook hook;

	private WindowColorTabs tabs;

	private void OnWindowActivated(EnvDTE.Window gotFocus, EnvDTE.Window lostFocus)
	{
		// Both sides of the GUID comparison are upper-cased, so the letter case of the formatted
		// GUID has no effect.
		if ((int)gotFocus.Type == ResourceTables.GetInt(27))
		{
			string kind = gotFocus.ObjectKind.ToUpper();
			Guid toolWindowGuid = typeof(RegisteredServersToolWindow).GUID;
			if (kind == toolWindowGuid.ToString(StringTable.fh(10731)).ToUpper())
			{
				this.AttachPanel();
			}
		}
	}

	private void AttachPanel()
	{
		// Before attaching again, the old panel, handlers and subclassed handle are removed, so
		// repeated activations don't stack panels or duplicate event handlers.
		if (this.hook != null)
		{
			TreeView oldTree = Control.FromHandle(this.hook.Handle) as TreeView;
			if (oldTree != null)
			{
				foreach (ServerTreePanel oldPanel in oldTree.Controls.OfType<ServerTreePanel>())
				{
					oldTree.Controls.Remove(oldPanel);
				}
				oldTree.AfterExpand -= new TreeViewEventHandler(this.OnAfterExpand);
				oldTree.AfterCollapse -= new TreeViewEventHandler(this.OnAfterCollapse);
				oldTree.AfterSelect -= new TreeViewEventHandler(this.OnAfterSelect);
			}
			this.hook.ReleaseHandle();
			this.hook = null;
			this.panel = null;
		}
		TreeView tree = this.tabs.b.v.b;
		// If there is no tree, the host keeps no panel and every Refresh path does nothing.
		if (tree == null)
		{
			return;
		}
		this.panel = new ServerTreePanel(this.tabs);
		tree.Controls.Add(this.panel);
		this.hook = new TreeViewMessageHook(tree.Handle, this.panel);
		tree.AfterExpand += new TreeViewEventHandler(this.OnAfterExpand);
		tree.AfterCollapse += new TreeViewEventHandler(this.OnAfterCollapse);
		tree.AfterSelect += new TreeViewEventHandler(this.OnAfterSelect);
	}

	private void OnReattach(object sender, EventArgs e)
	{
		this.AttachPanel();
	}

	public void Refresh()
	{
		if (this.panel != null)
		{
			this.panel.Refresh();
		}
	}

	private void OnAfterSelect(object sender, TreeViewEventArgs e)
	{
		if (this.panel != null)
		{
			this.panel.Refresh();
		}
	}

	private void OnAfterCollapse(object sender, TreeViewEventArgs e)
	{
		if (this.panel != null)
		{
			this.panel.Refresh();
		}
	}

	private void OnAfterExpand(object sender, TreeViewEventArgs e)
	{
		if (this.panel != null)
		{
			this.panel.Refresh();
		}
	}

	private class TreeViewMessageHook : NativeWindow
	{
		private ServerTreePanel panel;

		public TreeViewMessageHook(IntPtr handle, ServerTreePanel panel)
		{
			this.panel = panel;
			AssignHandle(handle);
		}

		protected override void WndProc(ref Message m)
		{
			// The tree handles the message first, so the panel repaints against the tree's updated
			// layout.
			base.WndProc(ref m);
			if (m.Msg == ResourceTables.GetInt(23) || m.Msg == ResourceTables.GetInt(24))
			{
				this.panel.Refresh();
			}
		}
	}

	private class ServerTreePanel : Panel
	{
		private WindowColorTabs tabs;

		public ServerTreePanel(WindowColorTabs tabs)
		{
			this.tabs = tabs;
			base.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.DoubleBuffered = true;
			this.Dock = System.Windows.Forms.DockStyle.Left;
			// The painted band always spans this full width.
			Width = 25;
			this.Paint += new PaintEventHandler(this.OnPanelPaint);
		}

		/// <summary>
		/// Follows LastNode while the node is expanded; an expanded node with no children is
		/// itself the last visible node.
		/// </summary>
		private TreeNode GetLastVisibleNode(TreeNode node)
		{
			if (!node.IsExpanded || node.LastNode == null)
			{
				return node;
			}
			return this.GetLastVisibleNode(node.LastNode);
		}

		private void OnPanelPaint(object sender, PaintEventArgs e)
		{
			// Only nodes below the root level are matched, because each root only passes its
			// children on.
			foreach (TreeNode treeNode in ((object)Parent as TreeView).Nodes)
			{
				this.PaintChildNodes(treeNode, e);
			}
		}

		private void PaintChildNodes(TreeNode parent, PaintEventArgs e)
		{
			foreach (TreeNode treeNode in parent.Nodes)
			{
				string text = treeNode.Text.ToUpper();
				// Enabled entries treat the primary token as a regex. Disabled ones need exact
				// equality with the upper-cased text. Hidden entries never match.
				List<PanelStyle> matches = this.tabs.GetEntries().Values
					.Where(style => (style.IsEnabled() ? Regex.IsMatch(text, style.PrimaryToken()) : style.PrimaryToken() == text) && style.IsVisible())
					.ToList();
				// The last qualifying match wins. With none, the node's children are tried
				// instead. The children of a matched node are never checked, since its band
				// already covers them.
				PanelStyle match = matches.LastOrDefault(style => style.SecondaryToken() == "");
				if (match != null)
				{
					Color color = match.BorderColor();
					Rectangle rect = new Rectangle(0, treeNode.Bounds.Y, Width, treeNode.Bounds.Height);
					if (treeNode.IsExpanded)
					{
						TreeNode lastNode = this.GetLastVisibleNode(treeNode);
						// For example, a node at Y=40 with height 20 (bottom 60) whose last
						// visible descendant ends at 120 gets height 20+60=80, covering 40 to 120.
						rect.Height += lastNode.Bounds.Bottom - rect.Bottom;
					}
					using (SolidBrush brush = new SolidBrush(color))
					{
						e.Graphics.FillRectangle(brush, rect);
					}
				}
				else
				{
					this.PaintChildNodes(treeNode, e);
				}
			}
		}
	}
}
