// the settings page this copy opens: 016's, which ColorSettingsDialog names too
global using SettingsDialog3 = WindowColoringForm;

using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using EnvDTE;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using SSMSToolsPackFeatures.WindowColoring;

/// <summary>
/// The other half of the window colouring: it registers the command, listens to the host's
/// query runs and puts a coloured strip into each query window whose connection a rule matches.
/// </summary>
public partial class WindowColorizer
{
    public WindowColorizer(AddInConnector owner)
        : base(owner)
    {
        m_colorList = new SortedList<string, ThemeOption>();
        AddMenuButton();
        // A run marks the window's strip as executing; after it the windows are recoloured and the
        // run's tab takes its solid colour again.
        owner.CommandEvents.BindCommand("Query.Execute", (string guid, int id, ref object customIn, ref object customOut, ref bool cancelDefault) => SetColor(),
            (string guid, int id, ref object customIn, ref object customOut) =>
            {
                OnAfterExecute(guid, id, ref customIn, ref customOut);
                SetMSColor(ScriptWindows.ActiveTextView);
            });
        OnDoWork(this, null);
    }

    /// <summary>The script windows, under the name this copy reaches them by.</summary>
    private ScriptWindowManager ScriptWindows
    {
        get { return Owner.ScriptWindows; }
    }

    /// <summary>The command bars, under the name this copy reaches them by.</summary>
    private CommandBarSet AddInHelper
    {
        get { return Owner.Controller; }
    }

    private void ReloadSettings()
    {
        WindowColoringSettings.Default.Reload();
    }

    /// <summary>
    /// Gives each open document's window the strip of the rule that matches its connection (as
    /// WindowColorHelper.GetConnectionColor matches: a server-only rule may be replaced by a later
    /// one, a rule with a database ends the search), hides it when none matches, and colours the
    /// document's tab when the settings ask for it.
    /// </summary>
    private void CheckAllDocuments(object unused)
    {
        m_currentlyRecoloring = true;
        try
        {
            foreach (Document doc in Owner.Dte.Documents)
            {
                Control host = ScriptWindows.GetFrameView(doc);
                if (host == null)
                {
                    continue;
                }

                ThemeOption match = FindEntry(ScriptWindows.GetConnectionInfo(ScriptWindows.GetQueryWindow(doc)));
                TabHeaderControl tab = GetTab(host);
                if (tab == null)
                {
                    if (match == null)
                    {
                        continue;
                    }

                    tab = new TabHeaderControl(false);
                    host.Controls.Add(tab);
                }

                if (match != null)
                {
                    tab.SetBackColor(match.GetBorderColor());
                    tab.Dock = match.GetDock();
                    tab.ApplyLabelStyle(match.GetTooltip(), match.GetHighlightColor());
                }

                tab.Visible = match != null;
                if (WindowColoringSettings.Default.ApplyColorToTab)
                {
                    ApplyTabColor(tab, doc);
                }
            }
        }
        finally
        {
            m_currentlyRecoloring = false;
        }
    }

    /// <summary>Recolours the open windows (the tab tools call it for a window whose connection is now known).</summary>
    internal void RecolorWindows()
    {
        CheckAllDocuments(null);
    }

    private ThemeOption FindEntry(UIConnectionInfo con)
    {
        if (con == null || !WindowColoringSettings.Default.Enabled)
        {
            return null;
        }

        string server = con.ServerName.ToUpper();
        string database = UIConnectionInfoUtil.GetDatabaseName(con).ToUpper();
        ThemeOption match = null;
        // No lambdas in this class beside the WPF tab painting's: their shared cache class would
        // load the WPF types (no WPF under Mono).
        foreach (ThemeOption option in m_colorList.Values)
        {
            bool found = option.IsEnabled() && option.IsVisible()
                ? Regex.IsMatch(server, option.GetCode()) && (option.GetLabel() == "" || Regex.IsMatch(database, option.GetLabel()))
                : option.IsEnabled() && server == option.GetCode() && (option.GetLabel() == "" || database == option.GetLabel());
            if (found)
            {
                match = option;
                if (option.GetLabel() != "")
                {
                    break;
                }
            }
        }

        return match;
    }

    /// <summary>Paints the tab of a document whose run has ended.</summary>
    private void FinishMSColor(TabHeaderControl tab, Document doc)
    {
        m_currentlyRecoloring = true;
        try
        {
            ApplyTabColor(tab, doc);
        }
        finally
        {
            m_currentlyRecoloring = false;
        }
    }
}

public partial class WindowColorizer
{
    /// <summary>The host's Registered Servers tool window, whose tree RegisteredServersTree paints; null when it is not open.</summary>
    internal Microsoft.SqlServer.Management.RegisteredServers.RegisteredServersToolWindow RegisteredServersToolWindow
    {
        get
        {
            foreach (Window window in Owner.Dte.Windows)
            {
                if (window.Object is Microsoft.SqlServer.Management.RegisteredServers.RegisteredServersToolWindow toolWindow)
                {
                    return toolWindow;
                }
            }

            return null;
        }
    }
}
