/*
 * Finds the first page of a TabControl whose runtime type name is "MessagesPage" and the first
 * named "ResultsPage", and wraps them. The lookup happens only in the constructor. The grid
 * helper, in turn, captures its grids at that same moment, so pages or grids added later are not
 * seen.
 */
using System.Linq;
using System.Windows.Forms;

public class TabPageLocator
{
  private TabControl _ssmsTabControl = null;

  GridPageHelper _gridPage = null;
  TabPageWrapper _secondaryPage = null;

  public TabControl Tabs
  {
    get { return _ssmsTabControl; }
    private set { _ssmsTabControl = value; }
  }

  public GridPageHelper GridPage
  {
    get { return _gridPage; }
    private set { _gridPage = value; }
  }

  public TabPageWrapper SecondaryPage
  {
    get { return _secondaryPage; }
    private set { _secondaryPage = value; }
  }


  public TabPageLocator(TabControl tabControl)
  {
    _ssmsTabControl = tabControl;

    TabPage tabPageMessages =
      _ssmsTabControl.TabPages.Cast<TabPage>().Where(a => a.GetType().Name == "MessagesPage").FirstOrDefault();

    // GridPage wraps the page named ResultsPage and SecondaryPage the page named MessagesPage, so
    // callers must check both for null.
    if(tabPageMessages != null)
      _secondaryPage = new TabPageWrapper(tabPageMessages);

    // Matching is by exact type name, and only the first such page is used.
    TabPage tabPageResults =
      _ssmsTabControl.TabPages.Cast<TabPage>().Where(a => a.GetType().Name == "ResultsPage").FirstOrDefault();

    if(tabPageResults != null)
      _gridPage = new GridPageHelper(tabPageResults);
  }
}
