using System;
using EnvDTE;
using EnvDTE80;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.PlatformUI.Shell;
using SSMSToolsPackFeatures.EdPlus;

/// <summary>
/// The other half of the tab tools: their commands, as EdPlusWorkspaceManager.AddCommands adds
/// them (the workspace manager is not built: see README), and the names the tools reach the
/// connector by.
/// </summary>
internal sealed partial class TabRenamer
{
    /// <summary>The connector's DTE and script windows, under the names this copy reaches them by.</summary>
    private sealed class ShellAccess
    {
        public DTE2 Dte;
        public ScriptWindowManager ScriptWindows;
    }

    private readonly ShellAccess shell;
    private readonly AddInConnector owner;

    public TabRenamer(AddInConnector owner)
    {
        this.owner = owner;
        this.shell = new ShellAccess { Dte = owner.Dte, ScriptWindows = owner.ScriptWindows };
        CommandRegistry commands = owner.Controller.Builder;
        string prefix = owner.CommandEvents.KeyBindingShortCutPrefix;

        CommandBar tabCommandBar = commands.FindOrAddBar("Easy MDI Document Window", (int)MsoBarPosition.msoBarPopup);
        CommandBinder command = commands.CreateCommandWithStyle(vsCommandControlType.vsCommandControlTypeButton, "New tab", "New Tab", "New tab", 0, "", vsCommandStyle.vsCommandStyleText);
        command.SetClickHandler(this.ApplyToActiveWindow);
        command.AddButtonAt(tabCommandBar, tabCommandBar.Controls.Count + 1, false);
        command = commands.CreateCommandWithStyle(vsCommandControlType.vsCommandControlTypeButton, "Rename tab", "Rename tab", "Rename tab", 0, prefix + EdPlusSettings.GetInstance().RenameTab, vsCommandStyle.vsCommandStyleText);
        command.SetClickHandler(this.RenameTabFromTitle);
        command.AddButtonAt(tabCommandBar, tabCommandBar.Controls.Count + 1, false);
        command = commands.CreateCommandWithStyle(vsCommandControlType.vsCommandControlTypeButton, "Find a tab", "Find a tab", "Find a tab", 0, "", vsCommandStyle.vsCommandStyleText);
        command.SetClickHandler(this.ApplyToAllWindows);
        command.AddButtonAt(tabCommandBar, tabCommandBar.Controls.Count + 1, false);

        CommandBar commandBar = commands.QueryMenu;
        command = commands.CreateCommandWithStyle(vsCommandControlType.vsCommandControlTypeButton, "Sort tabs", "Sort tabs", "Sort tabs", 0, prefix + EdPlusSettings.GetInstance().SortTabsShortCut, vsCommandStyle.vsCommandStylePictAndText);
        command.SetClickHandler(this.RefreshTabOrder);
        command.AddButtonAt(commandBar, commandBar.Controls.Count + 1, false);
        command = commands.CreateCommandWithStyle(vsCommandControlType.vsCommandControlTypeButton, "Close all tabs", "Close all tabs", "Close all tabs", 0, prefix + EdPlusSettings.GetInstance().FindTabShortCut, vsCommandStyle.vsCommandStylePictAndText);
        command.SetClickHandler(this.ShowWindowSwitcher);
        command.AddButtonAt(commandBar, commandBar.Controls.Count + 1, false);

        // After a command the start time shows in the status bar and the active tab is renamed from
        // its script (EdPlusWorkspaceManager.RefreshAfterCommand).
        owner.CommandEvents.BindCommand("Query.Execute", null, (string guid, int id, ref object customIn, ref object customOut) =>
        {
            this.UpdateStartTimeStatus();

            if (EdPlusSettings.GetInstance().AutoRenameTabsChoice != 0)
                RenameTabsByRegex();
            else
                RenameTabsFromScript();
        });
    }

    /// <summary>
    /// The workspace manager's two static helpers that the tools call (the manager is not built):
    /// the frame's caption (its body is empty in the first commit; the tab shows the view's
    /// title) and moving a document's tab.
    /// </summary>
    internal static class EdPlusWorkspaceManager
    {
        public static void RenameWindowFrame(Microsoft.VisualStudio.Platform.WindowManagement.WindowFrame frame, string caption)
        {
        }

        public static void MoveDocumentTab(ViewElement element, int index)
        {
            DockOperations.MoveTab(element, index);
        }
    }

    /// <summary>The start time's label in the status bar, under its own name (the workspace manager leaves its name unset).</summary>
    private const string StatusLabelName = "StartTimeStatus";

    /// <summary>
    /// The workspace manager's UpdateStartTimeStatus, the Query.Execute binding's other half: the
    /// start time in the active query window's status bar, after its first item (ShowStartTime 0
    /// removes it, 1 shows the time of day with milliseconds, else the date and time).
    /// </summary>
    private void UpdateStartTimeStatus()
    {
        if (!EdPlusSettings.GetInstance().Enabled) return;
        System.Windows.Forms.StatusStrip statusStrip = this.shell.ScriptWindows.StatusBar;
        if (statusStrip == null) return;

        if (EdPlusSettings.GetInstance().ShowStartTime == 0)
        {
            statusStrip.Items.RemoveByKey(StatusLabelName);
            return;
        }
        string text = "SSMSToolsPack - " + (EdPlusSettings.GetInstance().ShowStartTime == 1 ? DateTime.Now.ToString("HH:mm:ss.fff") : DateTime.Now.ToString());
        if (!statusStrip.Items.ContainsKey(StatusLabelName))
        {
            statusStrip.Items.Insert(1, new System.Windows.Forms.ToolStripStatusLabel { Name = StatusLabelName });
        }
        statusStrip.Items[StatusLabelName].Text = text;
    }

    /// <summary>A document tab to sort: its caption, its window's connection and its view.</summary>
    private sealed class TabEntry
    {
        public string a;
        public UIConnectionInfo b;
        public View FrameView;
    }

    /// <summary>
    /// No copy holds this method (014's TabManager calls it ApplyWindowStyle). A window whose
    /// connection is now known takes the colour of its connection's rule: the window colouring
    /// recolours the open windows.
    /// </summary>
    private void RefreshConnectionForNewlyOpenedWindow(Window window)
    {
        foreach (SettingsSerializer feature in owner.Sections)
        {
            (feature as WindowColorizer)?.RecolorWindows();
        }
    }
}
