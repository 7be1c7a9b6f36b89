/*
 * Looks through a TabControl's pages for the first page whose runtime type name matches each of
 * two looked-up strings. It builds a GridPageHost from the first such page and a TabPageViewer
 * from the second. Either property stays null when no page matches, so callers must check it
 * before use.
 */
using System.Linq;
using System.Windows.Forms;

public class TabPageSelector
{
    public TabPageSelector(TabControl tabControl)
    {
        Tabs = tabControl;
        var resultsTabPage = Tabs.TabPages.Cast<TabPage>().Where(_ => _.GetType().Name == StringTable.fe(14748)).FirstOrDefault();
        if (resultsTabPage != null)
            GridHost = new GridPageHost(resultsTabPage);
        var estimatedPlanTabPage = Tabs.TabPages.Cast<TabPage>().Where(_ => _.GetType().Name == StringTable.fe(14761)).FirstOrDefault();
        if (estimatedPlanTabPage != null)
            Viewer = new TabPageViewer(estimatedPlanTabPage);
    }

    public TabControl Tabs { get; private set; }

    public GridPageHost GridHost { get; private set; }

    public TabPageViewer Viewer { get; private set; }
}
