// Stand-in for the VS shell's private WPF window layout (Microsoft.VisualStudio.Shell.ViewManager): a view and the
// tab strip's WPF parts that the window colouring looks for in the visual tree. The tab parts derive from WPF
// classes, which do not load under Mono; only code that paints a WPF tab reaches them.
namespace Microsoft.VisualStudio.PlatformUI.Shell
{
    /// <summary>A document's view in the window layout: its content.</summary>
    public class View
    {
        public object Content { get; set; }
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
