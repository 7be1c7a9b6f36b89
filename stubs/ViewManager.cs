// Stand-in for the VS shell's private WPF window layout (Microsoft.VisualStudio.Shell.ViewManager): the views of the
// documents in their tab group, the active view, moving a tab; and the tab strip's WPF parts that the window
// colouring looks for in the visual tree. The tab parts derive from WPF classes (stubs/PF stands in for their bases);
// only code that paints a WPF tab reaches them. The host stand-in keeps its document well in step with a group.
using System;
using System.Collections.Generic;

namespace Microsoft.VisualStudio.PlatformUI.Shell
{
    public class ViewElement
    {
        public ViewGroup Parent { get; set; }
    }

    /// <summary>A tab group: its views in tab order and the selected one.</summary>
    public class ViewGroup : ViewElement
    {
        public List<ViewElement> Children { get; } = new List<ViewElement>();
        public IEnumerable<ViewElement> VisibleChildren => Children;
        ViewElement selected;
        public ViewElement SelectedElement { get => selected; set { selected = value; Selected?.Invoke(value); } }
        public event Action<ViewElement> Selected;
        /// <summary>Raised when a tab was moved.</summary>
        public event Action Reordered;
        internal void RaiseReordered() => Reordered?.Invoke();
    }

    /// <summary>A document's view in the window layout: its content and its title (a WindowFrameTitle).</summary>
    public class View : ViewElement
    {
        public object Content { get; set; }
        public object Title { get; set; }
    }

    public class ViewManager
    {
        public static ViewManager Instance { get; } = new ViewManager();
        public View ActiveView { get; set; }
    }

    public static class DockOperations
    {
        /// <summary>Moves the element's tab to the position in its group.</summary>
        public static void MoveTab(ViewElement element, int index)
        {
            var group = element.Parent;
            group.Children.Remove(element);
            group.Children.Insert(index, element);
            group.RaiseReordered();
        }
    }
}

namespace Microsoft.VisualStudio.PlatformUI.Shell.Controls
{
    public class DockTarget : System.Windows.Controls.Border
    {
    }

    public class ReorderTabPanel : System.Windows.Controls.Panel
    {
    }

    public class GroupControlTabItem : System.Windows.Controls.TabItem
    {
    }
}
