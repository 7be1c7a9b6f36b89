/*
 * Looks among a TabControl's pages for the first page whose runtime type name equals each of two
 * resource-loaded names. It wraps those pages in a PageCache and an ItemPanelControl. A page that
 * is not found leaves its property null, so callers must check it first. Pages are looked up only
 * once, in the constructor.
 */
using System.Linq;
using System.Windows.Forms;

public class TabPageHost
{
    private TabControl tabs;
    public TabControl Tabs { get { return this.tabs; } private set { this.tabs = value; } }

    private PageCache gridPanel;
    public PageCache GridPanel { get { return this.gridPanel; } private set { this.gridPanel = value; } }

    private ItemPanelControl itemPanel;
    public ItemPanelControl ItemPanel { get { return this.itemPanel; } private set { this.itemPanel = value; } }

    public TabPageHost(TabControl tabs)
    {
        this.Tabs = tabs;
        {
            var gridPage = this.Tabs.TabPages.Cast<TabPage>().Where(page => page.GetType().Name == EmbeddedResourceLoader.GetDataValue(8875)).FirstOrDefault();
            if (gridPage != null)
                this.GridPanel = new PageCache(gridPage);
        }
        {
            var itemPage = this.Tabs.TabPages.Cast<TabPage>().Where(page => page.GetType().Name == EmbeddedResourceLoader.GetDataValue(8884)).FirstOrDefault();
            if (itemPage != null)
                this.ItemPanel = new ItemPanelControl(itemPage);
        }
    }
}
