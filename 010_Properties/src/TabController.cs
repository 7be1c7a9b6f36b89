/*
 * Finds up to two specific tab pages in a main tab control by runtime type name and builds a
 * helper for each one found. A helper whose page is absent stays null.
 */
using System.Linq;
using System.Windows.Forms;

public class TabController
{
    private TabControl tabControlMain;
    private TabGridSelector tabControlSelector;
    private TabPageHandler tabControlFilter;

    public TabController(TabControl tabControlMain)
    {
        this.TabControl = tabControlMain;

        // Takes the first page whose type name matches exactly; later pages with the same name are
        // ignored.
        var gridCurrentTabPage = this.TabControl.TabPages.Cast<TabPage>()
            .Where(c => c.GetType().Name == "SalesForceTabPage").FirstOrDefault();
        if (gridCurrentTabPage != null)
        {
            this.CellSelector = new TabGridSelector(gridCurrentTabPage);
        }

        var queryCurrentTabPage = this.TabControl.TabPages.Cast<TabPage>()
            .Where(c => c.GetType().Name == "QueryExecutionTabPage").FirstOrDefault();
        if (queryCurrentTabPage != null)
        {
            // Built only when the matching page exists, so callers must null-check GridPanel.
            this.GridPanel = new TabPageHandler(queryCurrentTabPage);
        }
    }

    public TabControl TabControl { get => tabControlMain; private set => tabControlMain = value; }
    public TabGridSelector CellSelector { get => tabControlSelector; private set => tabControlSelector = value; }
    public TabPageHandler GridPanel { get => tabControlFilter; private set => tabControlFilter = value; }
}
