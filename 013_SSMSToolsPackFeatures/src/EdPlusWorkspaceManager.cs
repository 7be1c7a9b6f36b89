/*
 * Adds editor features to the SQL Server Management Studio shell and reads every option from the
 * shared EdPlusSettings singleton. AddCommands creates menu and tab-bar buttons, each with a click
 * handler on one of the helper objects held in fields (Find in OE, tab renaming, object definition
 * and statement running), so those fields must be set before it runs or creating the delegates
 * fails. The command handlers check the Enabled setting before acting. RefreshAfterCommand
 * refreshes a time label in the status strip and then renames document tabs by one of two methods.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.Win32;
using SSMSToolsPackFeatures.EdPlus;
using SSMSToolsPackFeatures.MiddleScrollMouse;




using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualStudio.Platform.WindowManagement;
using Microsoft.VisualStudio.PlatformUI.Shell;
using EnvDTE80;




using PostSharp.Aspects.Internals;


/// <summary>
/// ComVisible(false) keeps this type out of COM type registration, although the assembly references
/// COM-based Visual Studio interop.
/// </summary>
[ComVisible(false)]
public class EdPlusWorkspaceManager : Quad
{
    /// <summary>
    /// Key used to find, insert and remove the status-strip label; it must stay the same between
    /// calls, or each refresh inserts another label instead of updating the old one.
    /// </summary>
    private string statusLabelName;
    private StarExpansionHandler starExpansionHandler;
    private FindInOeCommands findInOeCommands;
    private go commandInterceptor;
    private gn statementRunner;
    private TabRenamer tabRenamer;
    private gm objectDefinitionCommands;
    /// <summary>
    /// Server and database pair captured from a new connection; both start as empty strings rather
    /// than null.
    /// </summary>
    private class ConnectionTarget
    {
        public string ServerName;
        public string DatabaseName;

        public ConnectionTarget()
        {
            this.ServerName = "";
            this.DatabaseName = "";
        }
    }

    /// <summary>
    /// Runs once, before the type is first used, and stores a StringTable value in the settings
    /// Context under a key that also comes from StringTable.
    /// </summary>
    static EdPlusWorkspaceManager()
    {
        SSMSToolsPackFeatures.EdPlus.EdPlusSettings.GetInstance().Context[StringTable.GetString(97338)] = StringTable.GetString(97292);
    }

    /// <summary>
    /// Returns the singleton, so this class and its base read and save the same settings object.
    /// </summary>
    public override System.Configuration.ApplicationSettingsBase CurrentSettings
    {
        get
        {
            return SSMSToolsPackFeatures.EdPlus.EdPlusSettings.GetInstance();
        }
    }

    private bool CheckTextViewPrimary(IVsTextView textView)
    {
        return this.b.x.a(textView);
    }

    private bool CheckTextViewSecondary(IVsTextView textView)
    {
        return this.b.x.b(textView);
    }

    private ConnectionTarget connectionTarget;
    /// <summary>
    /// Acts only when both Enabled and SwitchDbAutomatically are on, and ignores its parameters.
    /// For example, server S1 with database Sales gives a target of {S1, Sales}, while an empty
    /// database name leaves the target null.
    /// </summary>
    private void CaptureConnectionTarget(string guid, int id, ref object customIn, ref object customOut, ref bool cancelDefault)
    {
        if (SSMSToolsPackFeatures.EdPlus.EdPlusSettings.GetInstance().Enabled &&
            SSMSToolsPackFeatures.EdPlus.EdPlusSettings.GetInstance().SwitchDbAutomatically)
        {
            // Cleared first so a target from an earlier connection can't survive when this
            // connection has no usable database name.
            connectionTarget = null; // reset
            // Try to extract the server name and database name
            UIConnectionInfo createdConnectionInfo = this.b.y.f;
            if (createdConnectionInfo != null)
            {
                string databaseName = UIConnectionInfoUtil.GetDatabaseName(createdConnectionInfo);
                if (!String.IsNullOrEmpty(databaseName))
                {
                    connectionTarget = new ConnectionTarget();
                    connectionTarget.ServerName = createdConnectionInfo.ServerName;
                    connectionTarget.DatabaseName = databaseName;
                }
            }
        }
    }

    /// <summary>
    /// Creates the add-in's buttons and attaches each click handler. A control position of
    /// Controls.Count + 1 places the button after every control already on that bar.
    /// </summary>
    private void AddCommands()
    {
        // The settings button is added only when this member is non-null; every other button here
        // is created without that check.
        if (this.b.z.h != null)
        {
            CommandBar toolsCommandBar = this.b.z.m.m(this.b.z.h, "Tools").CommandBar;
            Doublet cacheCommand = this.b.z.m.e(EnvDTE80.vsCommandControlType.vsCommandControlTypeButton, "SSMSToolsPack SSMSToolsPack&Settings...", "SSMSToolsPack SSMSToolsPack Settings", "Tools._SSMSToolsPackAddIn.SSMSToolsPack", 0, "");
            cacheCommand.c(toolsCommandBar);
            cacheCommand.a(new Doublet.ClickHandler(this.ShowSettingsDialog));
        }
        Doublet cacheCommand2 = this.b.z.m.d(EnvDTE80.vsCommandControlType.vsCommandControlTypeButton, "Find...", "Find in OE", "Find...", 0, "", EnvDTE80.vsCommandStyle.vsCommandStyleText);
        cacheCommand2.a(new Doublet.ClickHandler(this.findInOeCommands.IsFindInOeEnabledForWindow));
        cacheCommand2.c(this.b.z.m.g);
        // The shortcut is trimmed, and only a non-empty result gets the prefix: " Ctrl+F " becomes
        // the prefix plus "Ctrl+F", and a blank setting stays "" so the command has no shortcut.
        string shortcutString = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.GetInstance().FindInOEShortCut.Trim();
        if (shortcutString != "")
        {
            shortcutString = this.b.aa.d + shortcutString;
        }

        Doublet cacheCommand3 = this.b.z.m.d(EnvDTE80.vsCommandControlType.vsCommandControlTypeButton, "Find in Object Explorer...", "Find in OE", "Find in OE", 0, shortcutString, EnvDTE80.vsCommandStyle.vsCommandStyleText);
        cacheCommand3.a(new Doublet.ClickHandler(this.findInOeCommands.IsFindInOeEnabled));
        cacheCommand3.d(this.b.z.j, this.b.z.j.Controls.Count + 1, false);

        CommandBar commandBar = this.b.z.m.i;
        // The five tab commands are created only when this bar exists. New, Rename and Find a tab
        // go on tabCommandBar, and Sort and Close all tabs go on commandBar.
        if (commandBar != null)
        {
            CommandBar tabCommandBar = this.b.z.l;
            Doublet cacheCommand = this.b.z.m.d(EnvDTE80.vsCommandControlType.vsCommandControlTypeButton, "New tab", "New Tab", "New tab", 0, "", EnvDTE80.vsCommandStyle.vsCommandStyleText);
            cacheCommand.a(new Doublet.ClickHandler(this.tabRenamer.ApplyToActiveWindow));
            cacheCommand.d(tabCommandBar, tabCommandBar.Controls.Count + 1, false);
            // Unlike the Find in OE and object-definition shortcuts, this setting is neither
            // trimmed nor tested for empty before the prefix is added; the sort, close and
            // run-statement shortcuts below are handled the same way.
            cacheCommand = this.b.z.m.d(EnvDTE80.vsCommandControlType.vsCommandControlTypeButton, "Rename tab", "Rename tab", "Rename tab", 0, this.b.aa.d + SSMSToolsPackFeatures.EdPlus.EdPlusSettings.GetInstance().RenameTab, EnvDTE80.vsCommandStyle.vsCommandStyleText);
            cacheCommand.a(new Doublet.ClickHandler(this.tabRenamer.RenameTabFromTitle));
            cacheCommand.d(tabCommandBar, tabCommandBar.Controls.Count + 1, false);
            cacheCommand = this.b.z.m.d(EnvDTE80.vsCommandControlType.vsCommandControlTypeButton, "Find a tab", "Find a tab", "Find a tab", 0, "", EnvDTE80.vsCommandStyle.vsCommandStyleText);
            cacheCommand.a(new Doublet.ClickHandler(this.tabRenamer.ApplyToAllWindows));
            cacheCommand.d(tabCommandBar, tabCommandBar.Controls.Count + 1, false);
            cacheCommand = this.b.z.m.d(EnvDTE80.vsCommandControlType.vsCommandControlTypeButton, "Sort tabs", "Sort tabs", "Sort tabs", 0, this.b.aa.d + SSMSToolsPackFeatures.EdPlus.EdPlusSettings.GetInstance().SortTabsShortCut, EnvDTE80.vsCommandStyle.vsCommandStylePictAndText);
            cacheCommand.a(new Doublet.ClickHandler(this.tabRenamer.RefreshTabOrder));
            cacheCommand.d(commandBar, commandBar.Controls.Count + 1, false);
            // Clicking this button calls ShowWindowSwitcher, and its shortcut comes from
            // FindTabShortCut.
            cacheCommand = this.b.z.m.d(EnvDTE80.vsCommandControlType.vsCommandControlTypeButton, "Close all tabs", "Close all tabs", "Close all tabs", 0, this.b.aa.d + SSMSToolsPackFeatures.EdPlus.EdPlusSettings.GetInstance().FindTabShortCut, EnvDTE80.vsCommandStyle.vsCommandStylePictAndText);
            cacheCommand.a(new Doublet.ClickHandler(this.tabRenamer.ShowWindowSwitcher));
            cacheCommand.d(commandBar, commandBar.Controls.Count + 1, false);
        }
        string definitionShortcut = SSMSToolsPackFeatures.EdPlus.EdPlusSettings.GetInstance().ShowObjectDefinitionShortCut.Trim();
        if (definitionShortcut != "")
        {
            definitionShortcut = this.b.aa.d + definitionShortcut;
        }
        Doublet cacheCommand4 = this.b.z.m.d(EnvDTE80.vsCommandControlType.vsCommandControlTypeButton, "Show Object Definition", "Show Object Definition", "Show Object Definition", 0, definitionShortcut, EnvDTE80.vsCommandStyle.vsCommandStyleText);
        cacheCommand4.a(new Doublet.ClickHandler(this.objectDefinitionCommands.a));
        cacheCommand4.d(this.b.z.j, this.b.z.j.Controls.Count + 1, false);

        // The cacheCommand3 variable is reused here; by this point the Find in OE button already
        // holds its own click handler.
        cacheCommand3 = this.b.z.m.d(EnvDTE80.vsCommandControlType.vsCommandControlTypeButton, "Run statement at cursor", "Run statement", "Run statement", 0, this.b.aa.d + SSMSToolsPackFeatures.EdPlus.EdPlusSettings.GetInstance().RunStatementAtCursorShortcut, EnvDTE80.vsCommandStyle.vsCommandStyleText);
        cacheCommand3.a(new Doublet.ClickHandler(this.statementRunner.a));
        cacheCommand3.d(this.b.z.j, this.b.z.j.Controls.Count + 1, true);
        cacheCommand3 = this.b.z.m.d(EnvDTE80.vsCommandControlType.vsCommandControlTypeButton, "Run statement up to cursor", "Run up to cursor", "Run up to cursor", 0, this.b.aa.d + SSMSToolsPackFeatures.EdPlus.EdPlusSettings.GetInstance().RunStatementUpToCursorShortcut, EnvDTE80.vsCommandStyle.vsCommandStyleText);
        cacheCommand3.a(new Doublet.ClickHandler(this.statementRunner.b));
        cacheCommand3.d(this.b.z.j, this.b.z.j.Controls.Count + 1, false);
    }

    /// <summary>
    /// Shows the dialog modally and disposes of it when it closes. Only an OK result re-reads
    /// IsFormatEnabled and passes that value and its negation on. The method returns true whatever
    /// the user chose.
    /// </summary>
    private bool ShowSettingsDialog()
    {
        using (ge majorUpdatesDlg = new ge())
        {
            if (majorUpdatesDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                bool formatEnabled = WindowColorHelper.IsFormatEnabled();
                this.b.ab.e(formatEnabled, !formatEnabled);
            }
        }
        return true;
    }

    /// <summary>
    /// When the add-in is disabled, cancelDefault keeps the value it came in with; otherwise the
    /// interceptor's result replaces it, so true stops the default command.
    /// </summary>
    private void InterceptCommand(string guid, int id, ref object customIn, ref object customOut, ref bool cancelDefault)
    {
        if (!SSMSToolsPackFeatures.EdPlus.EdPlusSettings.GetInstance().Enabled) return;

        cancelDefault = commandInterceptor.a();
    }


    /// <summary>
    /// Tab renaming is not gated by Enabled here, although the status update is. An
    /// AutoRenameTabsChoice of any nonzero value selects regex renaming, and 0 selects renaming
    /// from the script.
    /// </summary>
    private void RefreshAfterCommand(string guid, int id, ref object customIn, ref object customOut)
    {
        this.UpdateStartTimeStatus();

        if (SSMSToolsPackFeatures.EdPlus.EdPlusSettings.GetInstance().AutoRenameTabsChoice != 0)
            tabRenamer.RenameTabsByRegex();
        else
            tabRenamer.RenameTabsFromScript();
    }

    /// <summary>
    /// ShowStartTime selects the format: 0 removes the label, 1 gives a time with milliseconds (at
    /// 14:05:09.123 the text is "SSMSToolsPack - 14:05:09.123"), and any other value uses
    /// DateTime.Now.ToString() in the current culture's default date and time format.
    /// </summary>
    private void UpdateStartTimeStatus()
    {
        if (!SSMSToolsPackFeatures.EdPlus.EdPlusSettings.GetInstance().Enabled) return;

        StatusStrip statusStrip = this.b.y.l;
        // Without a status strip nothing is shown, and any earlier label is left as it is.
        if (statusStrip == null) return;

        String text = "SSMSToolsPack - ";

        // remove display of startup time in the statusbar
        if (SSMSToolsPackFeatures.EdPlus.EdPlusSettings.GetInstance().ShowStartTime == 0)
        {
            if (statusStrip.Items.ContainsKey(this.statusLabelName))
            {
                statusStrip.Items.RemoveByKey(this.statusLabelName);
            }
            return;
        }
        else if (SSMSToolsPackFeatures.EdPlus.EdPlusSettings.GetInstance().ShowStartTime == 1)
        {
            text += DateTime.Now.ToString("HH:mm:ss.fff");
        }
        else
        {
            text += DateTime.Now.ToString();
        }

        // create pane if it does not exist yet
        if (!statusStrip.Items.ContainsKey(this.statusLabelName))
        {
            ToolStripStatusLabel label = new ToolStripStatusLabel();
            label.Name = this.statusLabelName;
            // Inserting at index 1 places the label after the strip's first item, so the strip
            // must already hold at least one item or Insert throws.
            statusStrip.Items.Insert(1, label);
        }

        // Looked up by key, so later calls overwrite the text of the same label instead of adding
        // a new one.
        statusStrip.Items[this.statusLabelName].Text = text;
    }

    public static void RenameWindowFrame(Microsoft.VisualStudio.Platform.WindowManagement.WindowFrame frame, string caption)
    {
    }

    /// <summary>
    /// Moves the given tab view element to the requested index through the window-management
    /// DockOperations.MoveTab call.
    /// </summary>
    public static void MoveDocumentTab(Microsoft.VisualStudio.PlatformUI.Shell.ViewElement element, int index)
    {
        DockOperations.MoveTab(element, index);
    }



}
