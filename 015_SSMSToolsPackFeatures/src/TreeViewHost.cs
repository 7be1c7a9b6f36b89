/*
 * Keeps a side panel next to a Windows Forms tree view repainted whenever the tree changes. The
 * host sends its own Refresh, node expand and collapse events, and a tree-changed event to
 * TreeHostPanel.Refresh, switching to the UI thread when a change arrives from another thread.
 * NativeRefreshWindow attaches to an existing window handle and repaints the same panel after two
 * chosen window messages. Method bodies are wrapped in PostSharp aspect calls, with OnEntry before
 * the body, OnException on failure and OnExit afterwards, and each type's static constructor
 * initializes its binding class before any of those calls can run.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using PostSharp.Aspects;

internal sealed partial class TreeViewHost
{
    private static System.Reflection.EventInfo eventInfo;

    private TreeViewHost.TreeHostPanel panel;

    private TreeViewHost.NativeRefreshWindow refreshWindow;

    public void Refresh()
	{
		PostSharp.Aspects.MethodExecutionArgs executionArgs;
		PostSharp.Aspects.Arguments arguments = PostSharp.Aspects.Arguments.Empty;
		executionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, arguments);
		// The hook receives a null instance and empty arguments, since Refresh takes no
		// parameters.
		AspectBindingsThree.d.OnEntry(executionArgs);
		try
		{
			this.panel.Refresh();
		}
		catch (Exception ex)
		{
			executionArgs.Exception = ex;
			AspectBindingsThree.d.OnException(executionArgs);
			// The exception hook decides the outcome: Continue or Return clears the exception and
			// the method returns normally, ThrowException throws whatever exception the hook left
			// in executionArgs, and any other value rethrows the original.
			switch (executionArgs.FlowBehavior)
			{
			default:
				// A bare throw keeps the original stack trace, unlike the throw of
				// executionArgs.Exception below.
				throw;
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				executionArgs.Exception = null;
				break;
			case FlowBehavior.ThrowException:
				throw executionArgs.Exception;
			}
		}
		finally
		{
			AspectBindingsThree.d.OnExit(executionArgs);
		}
	}

    private void HandleAfterExpand(object sender, TreeViewEventArgs e)
	{
		PostSharp.Aspects.MethodExecutionArgs executionArgs;
		PostSharp.Aspects.Internals.Arguments<object, TreeViewEventArgs> arguments = new PostSharp.Aspects.Internals.Arguments<object, TreeViewEventArgs>();
		arguments.Arg0 = sender;
		arguments.Arg1 = e;
		executionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, arguments);
		AspectBindingsThree.f.OnEntry(executionArgs);
		try
		{
			// Expanding or collapsing changes which nodes are visible, so the panel is repainted
			// to match.
			this.panel.Refresh();
		}
		catch (Exception ex)
		{
			executionArgs.Exception = ex;
			AspectBindingsThree.f.OnException(executionArgs);
			switch (executionArgs.FlowBehavior)
			{
			default:
				throw;
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				executionArgs.Exception = null;
				break;
			case FlowBehavior.ThrowException:
				throw executionArgs.Exception;
			}
		}
		finally
		{
			AspectBindingsThree.f.OnExit(executionArgs);
		}
	}

    private void HandleAfterCollapse(object sender, TreeViewEventArgs e)
	{
		PostSharp.Aspects.MethodExecutionArgs executionArgs;
		PostSharp.Aspects.Internals.Arguments<object, TreeViewEventArgs> arguments = new PostSharp.Aspects.Internals.Arguments<object, TreeViewEventArgs>();
		arguments.Arg0 = sender;
		arguments.Arg1 = e;
		executionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, arguments);
		AspectBindingsThree.h.OnEntry(executionArgs);
		try
		{
			this.panel.Refresh();
		}
		catch (Exception ex)
		{
			executionArgs.Exception = ex;
			AspectBindingsThree.h.OnException(executionArgs);
			switch (executionArgs.FlowBehavior)
			{
			default:
				throw;
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				executionArgs.Exception = null;
				break;
			case FlowBehavior.ThrowException:
				throw executionArgs.Exception;
			}
		}
		finally
		{
			AspectBindingsThree.h.OnExit(executionArgs);
		}
	}

    private void HandleTreeChanged(object sender, EventArgs e)
	{
		PostSharp.Aspects.MethodExecutionArgs executionArgs;
		PostSharp.Aspects.Internals.Arguments<object, EventArgs> arguments = new PostSharp.Aspects.Internals.Arguments<object, EventArgs>();
		arguments.Arg0 = sender;
		arguments.Arg1 = e;
		executionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, arguments);
		AspectBindingsThree.l.OnEntry(executionArgs);
		try
		{
			// Control members must be called on the thread that owns the panel's handle, so a
			// change raised from another thread is passed across first.
			if (this.panel.InvokeRequired)
			{
				// Invoke blocks the calling thread until RefreshPanel has run on the panel's
				// thread.
				this.panel.Invoke(new MethodInvoker(this.RefreshPanel));
			}
			else
			{
				this.panel.Refresh();
			}
		}
		catch (Exception ex)
		{
			executionArgs.Exception = ex;
			AspectBindingsThree.l.OnException(executionArgs);
			switch (executionArgs.FlowBehavior)
			{
			default:
				throw;
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				executionArgs.Exception = null;
				break;
			case FlowBehavior.ThrowException:
				throw executionArgs.Exception;
			}
		}
		finally
		{
			AspectBindingsThree.l.OnExit(executionArgs);
		}
	}

    /// <summary>
    /// Gives MethodInvoker a parameterless target, and it runs without the aspect hooks.
    /// </summary>
    private void RefreshPanel()
	{
		this.panel.Refresh();
	}

    [PostSharp.Aspects.Internals.DebuggerAspectGeneratedCode]
	static TreeViewHost()
	{
		// Runs once before first use of the type, so the hook fields in AspectBindingsThree are
		// ready before any instance method reaches them.
		AspectBindingsThree.Initialize();
	}

	private class NativeRefreshWindow : NativeWindow
	{
		private TreeViewHost.TreeHostPanel panel;

		public NativeRefreshWindow(IntPtr handle, TreeViewHost.TreeHostPanel panel)
		{
			PostSharp.Aspects.MethodExecutionArgs executionArgs;
			PostSharp.Aspects.Internals.Arguments<IntPtr, TreeViewHost.TreeHostPanel> arguments = new PostSharp.Aspects.Internals.Arguments<IntPtr, TreeViewHost.TreeHostPanel>();
			arguments.Arg0 = handle;
			arguments.Arg1 = panel;
			executionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, arguments);
			AspectBindingsFour.b.OnEntry(executionArgs);
			try
			{
				// The panel is stored before AssignHandle, because once the handle is assigned,
				// messages reach WndProc, which dereferences it.
				this.panel = panel;
				this.AssignHandle(handle);
			}
			catch (Exception ex)
			{
				executionArgs.Exception = ex;
				AspectBindingsFour.b.OnException(executionArgs);
				switch (executionArgs.FlowBehavior)
				{
				default:
					throw;
				case FlowBehavior.Continue:
				case FlowBehavior.Return:
					executionArgs.Exception = null;
					break;
				case FlowBehavior.ThrowException:
					throw executionArgs.Exception;
				}
			}
			finally
			{
				AspectBindingsFour.b.OnExit(executionArgs);
			}
		}

		protected override void WndProc(ref Message message)
		{
			try
			{
				base.WndProc(ref message);
			}
			finally
			{
				// Placed in finally so the repaint still happens if base.WndProc throws; both
				// message IDs are read from ResourceTables.
				if (message.Msg == ResourceTables.GetInt(23) || message.Msg == ResourceTables.GetInt(24))
				{
					this.panel.Refresh();
				}
			}
		}

		[PostSharp.Aspects.Internals.DebuggerAspectGeneratedCode]
		static NativeRefreshWindow()
		{
			AspectBindingsFour.Initialize();
		}
	}

	private partial class TreeHostPanel : Panel
	{
		private WindowColorTabs colorTabs;

		public TreeHostPanel(WindowColorTabs colorTabs)
		{
			PostSharp.Aspects.MethodExecutionArgs executionArgs;
			PostSharp.Aspects.Internals.Arguments<WindowColorTabs> arguments = new PostSharp.Aspects.Internals.Arguments<WindowColorTabs>();
			arguments.Arg0 = colorTabs;
			executionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, arguments);
			AspectBindingsFive.b.OnEntry(executionArgs);
			try
			{
				this.colorTabs = colorTabs;
				// Border, dock, double buffering and width all come from ResourceTables, so the
				// panel's layout is set by those table entries.
				base.BorderStyle = (BorderStyle)ResourceTables.GetInt(0);
				base.Dock = (DockStyle)ResourceTables.GetInt(8);
				this.DoubleBuffered = ResourceTables.GetInt(1) != 0;
				// Painting is done by the handler b, hooked up once here for the panel's lifetime.
				this.Paint += new PaintEventHandler(this.b);
				this.Width = ResourceTables.GetInt(25);
			}
			catch (Exception ex)
			{
				executionArgs.Exception = ex;
				AspectBindingsFive.b.OnException(executionArgs);
				switch (executionArgs.FlowBehavior)
				{
				default:
					throw;
				case FlowBehavior.Continue:
				case FlowBehavior.Return:
					executionArgs.Exception = null;
					break;
				case FlowBehavior.ThrowException:
					throw executionArgs.Exception;
				}
			}
			finally
			{
				AspectBindingsFive.b.OnExit(executionArgs);
			}
		}

		/// <summary>
		/// Finds the bottom-most node shown under node by following LastNode for as long as each
		/// node is expanded; for example, if node is expanded with children A and B and B is
		/// collapsed, the result is B, and if B is expanded with a single childless child C, the
		/// result is C.
		/// </summary>
		private TreeNode GetLastVisibleNode(TreeNode node)
		{
			TreeNode result = null;
			PostSharp.Aspects.MethodExecutionArgs executionArgs;
			PostSharp.Aspects.Internals.Arguments<TreeNode> arguments = new PostSharp.Aspects.Internals.Arguments<TreeNode>();
			arguments.Arg0 = node;
			executionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, arguments);
			AspectBindingsFive.d.OnEntry(executionArgs);
			try
			{
				// A null node throws here and goes to the exception hook; if the hook swallows it,
				// result is still null and null is returned.
				if (!node.IsExpanded || node.LastNode == null)
				{
					result = node;
				}
				else
				{
					result = this.GetLastVisibleNode(node.LastNode);
				}
			}
			catch (Exception ex)
			{
				executionArgs.Exception = ex;
				AspectBindingsFive.d.OnException(executionArgs);
				switch (executionArgs.FlowBehavior)
				{
				default:
					throw;
				case FlowBehavior.Continue:
				case FlowBehavior.Return:
					executionArgs.Exception = null;
					break;
				case FlowBehavior.ThrowException:
					throw executionArgs.Exception;
				}
			}
			finally
			{
				AspectBindingsFive.d.OnExit(executionArgs);
			}
			return result;
		}

		[PostSharp.Aspects.Internals.DebuggerAspectGeneratedCode]
		static TreeHostPanel()
		{
			AspectBindingsFive.Initialize();
		}

        [System.Serializable]
        internal sealed class EmptyNameFilter
        {
            /// <summary>
            /// One shared instance is enough, since the filter holds no instance state.
            /// </summary>
            public static readonly TreeViewHost.TreeHostPanel.EmptyNameFilter Instance = new TreeViewHost.TreeHostPanel.EmptyNameFilter();

            /// <summary>
            /// A static slot for a PanelStyle predicate, shared by every caller of the filter.
            /// </summary>
            public static Func<PanelStyle, bool> cachedPredicate;

            internal bool IsEmptyName(PanelStyle style)
            {
                return style.SecondaryToken() == "";
            }
        }

        private sealed class PatternFilter
        {
            public string pattern;

            /// <summary>
            /// Enabled styles are matched with Regex.IsMatch, using PrimaryToken as the regular
            /// expression and the stored pattern as the input text; other styles need exact string
            /// equality.
            /// </summary>
            internal bool Matches(PanelStyle style)
            {
                bool isMatch = style.IsEnabled()
                    ? Regex.IsMatch(this.pattern, style.PrimaryToken())
                    : style.PrimaryToken() == this.pattern;
                if (isMatch)
                {
                    // A match yields the style's visibility rather than true, so a matching but
                    // hidden style still fails.
                    return style.IsVisible();
                }
                // Non-matching styles get a fixed value from ResourceTables, the same for every
                // style.
                return ResourceTables.GetInt(0) != 0;
            }
        }
	}
}
