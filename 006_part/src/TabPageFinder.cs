/*
 * Scans a TabControl's pages once, at construction. It wraps the first page whose runtime type
 * name is GridTabPage in a TabPageGridSet, and the first one named QueryTabPage in a SummaryView.
 * Either wrapper stays null when no matching page exists, so callers must check GridPage and
 * OtherPage before using them. Pages added or removed later are not reflected.
 */
using System.Linq;
using System.Windows.Forms;

public class TabPageFinder
{
    private TabControl tabControl;
    private TabPageGridSet gridPage;
    private SummaryView otherPage;

    public TabPageFinder(TabControl tabControl)
    {
        this.TabControl = tabControl;
        // Matching is by type name string, so a derived page type with another name is not found.
        TabPage m_TabPageA = this.TabControl.TabPages.Cast<TabPage>().Where(delegate(TabPage page)
        {
            return page.GetType().Name == "GridTabPage";
        }).FirstOrDefault();
        if (m_TabPageA != null)
        {
            this.GridPage = new TabPageGridSet(m_TabPageA);
        }
        
        TabPage m_TabPageB = this.TabControl.TabPages.Cast<TabPage>().Where(delegate(TabPage page)
        {
            return page.GetType().Name == "QueryTabPage";
        }).FirstOrDefault();
        
        if (m_TabPageB != null)
        {
            this.OtherPage = new SummaryView(m_TabPageB);
        }
    }

    public TabControl TabControl
    {
        get
        {
            return this.tabControl;
        }
        private set
        {
            this.tabControl = value;
        }
    }

    public TabPageGridSet GridPage
    {
        get
        {
            return this.gridPage;
        }
        private set
        {
            this.gridPage = value;
        }
    }

    public SummaryView OtherPage
    {
        get
        {
            return this.otherPage;
        }
        private set
        {
            this.otherPage = value;
        }
    }
}
