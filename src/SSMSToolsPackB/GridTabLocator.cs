/*
 * Searches a TabControl's pages for the first page whose runtime type name is
 * "QueryResultsControl" and the first whose type name is "QueryResultsMessagesPanel". It wraps
 * them in a TabGridHost and a MessagesTabHost. Either property stays null when its page is absent,
 * so callers must check before use.
 */
using System.Linq;
using System.Windows.Forms;

public partial class GridTabLocator
{
    private TabControl _tabControl;
    private TabGridHost _query_result_gridsManager;
    private MessagesTabHost _message_gridmanager;

    public GridTabLocator(TabControl tabs)
    {
        this.TabControl = tabs;

        // Pages are matched by the simple type name of the page object, not by tab text.
        TabPage tabpage = this.TabControl.TabPages.Cast<TabPage>().Where(x=>x.GetType().Name == "QueryResultsControl").FirstOrDefault();

        if (tabpage != null)
        {
            this.GridTabHost = new TabGridHost(tabpage);
        }


        TabPage tabpage_messages = this.TabControl.TabPages.Cast<TabPage>().Where(x => x.GetType().Name == "QueryResultsMessagesPanel").FirstOrDefault();

        if (tabpage_messages != null)
        {
            this.MessagesTab = new MessagesTabHost(tabpage_messages);
        }

    }

    public TabControl TabControl { get { return _tabControl; } private set { _tabControl = value; } }
    public TabGridHost GridTabHost { get { return _query_result_gridsManager; } private set { _query_result_gridsManager = value; } }
    public MessagesTabHost MessagesTab { get { return _message_gridmanager; } private set { _message_gridmanager = value; } }
}
