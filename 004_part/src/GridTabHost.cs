/*
 * Wraps a TabControl and, once at construction, looks for a tab page whose runtime type name is
 * "BoundTabPage" and one whose name is "QueryStoreTabPage", wrapping each in a grid searcher or a
 * query store wrapper. A property stays null when its page is missing, and it is set only here.
 */
using System.Linq;
using System.Windows.Forms;

public class GridTabHost
{
    TabControl _tabControl;
    public TabControl Tabs
    {
        get { return _tabControl; }
        private set { _tabControl = value; }
    }

    TabGridSearcher gridTab;
    public TabGridSearcher GridTab
    {
        get { return gridTab; }
        private set { gridTab = value; }
    }

    QueryStoreTabWrapper queryStore;
    public QueryStoreTabWrapper PageHost
    {
        get { return queryStore; }
        private set { queryStore = value; }
    }

    public GridTabHost(TabControl tabController)
    {
        Tabs = tabController;

        // Matching uses the short runtime type name, and FirstOrDefault keeps only the first such
        // page, so any later duplicates are ignored.
        var searchPage = Tabs.TabPages.Cast<TabPage>().Where(t => t.GetType().Name == "BoundTabPage").FirstOrDefault();
        if (searchPage != null)
        {
            GridTab = new TabGridSearcher(searchPage);
        }

        var queryStorePage = Tabs.TabPages.Cast<TabPage>().Where(t => t.GetType().Name == "QueryStoreTabPage").FirstOrDefault();
        if (queryStorePage != null)
        {
            PageHost = new QueryStoreTabWrapper(queryStorePage);
        }
    }
}
