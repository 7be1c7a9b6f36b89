using System.Windows.Forms;

/// <summary>
/// Wraps the messages tab page of a query window's results.
/// </summary>
public class MessagesTabHost
{
    private TabPage _tabpage;

    public MessagesTabHost(TabPage tab_page)
    {
        this._tabpage = tab_page;
    }
}
