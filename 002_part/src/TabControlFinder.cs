/*
 * Finds the first TabControl among the descendants of the host's active pane and wraps it in a
 * TabHost. TabHost stays null until FindTabControl runs, and is set to null when there is no
 * active pane or no TabControl is found.
 */
using global::System;
using global::System.Linq;
using global::System.Windows.Forms;

public class TabControlFinder
{
    private HostContext m_host;

    private TabHost m_queryWindow;

    public TabControlFinder(HostContext host)
    {
        m_host = host;
    }

    public TabHost TabHost
    {
        get
        {
            return m_queryWindow;
        }
        private set
        {
            m_queryWindow = value;
        }
    }

    public void FindTabControl()
    {
        Control defaultActivePane = m_host.MainWindow.DefaultActivePaneHolder;
        if (defaultActivePane == null)
        {
            m_queryWindow = null;
            return;
        }
        m_queryWindow = GridExtensions.GetDescendantControls(defaultActivePane).Where(control => control as TabControl != null).Select(control => new TabHost(control as TabControl)).FirstOrDefault();
    }
}
