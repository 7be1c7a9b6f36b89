// The features (parts 012-016) name the core's classes differently from copy to copy. Each name
// points at the one class that is built, and the members below are the short names under which
// the features reach it.

// The features' base: a settings group that the connector keeps in its handlers.
global using PackageBase = SettingsSerializer;
// the licence checker's name for it (013 LicenseChecker, left as it is)
global using Quad = SettingsSerializer;

// The option pages' base: a settings dialog with OK, Apply, Cancel and Reset.
global using BaseOptionsDlg = SettingsDialogBase;
global using frmSSMSToolsPackBaseForm = SettingsDialogBase;
global using SettingsDialog = SettingsDialogBase;

global using CommandControl = CommandBinder;
// the licence checker's name for it (013 LicenseChecker, left as it is)
global using Doublet = CommandBinder;
global using ExportProgress = DatabaseWorker;
global using ConfigureKeyboardShortCut = HotkeyForm;
// part 016: the option pages' shortcut dialog
global using frmSelectShortcut = HotkeyForm;
// the options dialog: 015 ToolSettings opens 016 OptionsForm with itself
global using SettingsController = ToolSettings;
// Excel export (part 015's ExcelExportPage): the info button's dialog is 016's SettingsForm, as
// 012's ExcelExportForm opens it from the same button
global using InfoDialog = SettingsForm;
// replacement texts: 013's provider and its editor, 016's page
global using PackageContext = ReplacementTextsProvider;
global using ReplacementEditorForm = ReplacementTextsForm;
// custom scripts: 013's feature opens 016's page
global using SettingsDialog2 = ScriptSettingsForm;
// snippets: 013's feature keeps its entries as 015's DocumentInfo
global using SnippetEntry = DocumentInfo;
// CRUD generator: 012's command reaches the replacement texts under its part's name
global using ReplacementTextProcessor = ReplacementTextsProvider;
// the licence checker's registration dialog is the activation dialog (016)
global using RegistrationDialog = SettingsForm;
// the database cache's options dialog (no part declares it) is the add-in's options dialog
global using ConnectionForm = OptionsForm;
// job SQL history: the history window's message box and its search results' view are 015's
global using MessageForm = DraggableMessageForm;
global using SearchResultsControl = RegexSearchView;
// 013's colouring helpers rename a frame through the tab tools' stand-in of the workspace manager
global using EdPlusWorkspaceManager = TabRenamer.EdPlusWorkspaceManager;

using EnvDTE;
using EnvDTE80;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.VisualStudio.CommandBars;

// the licence checker (013 LicenseChecker) reaches the bars and adds its command by these short names
public partial class AddInConnector
{
    public CommandBarSet w
    {
        get { return this.Controller; }
    }
}

public partial class CommandBarSet
{
    public CommandBar g
    {
        get { return this.MainBar; }
    }

    public IFeatureCommands k
    {
        get { return this.Builder; }
    }
}

/// <summary>
/// The registry's commands under the names the features use.
/// </summary>
public partial interface IFeatureCommands
{
    CommandBinder e(vsCommandControlType type, string name, string caption, string toolTip, int bitmapId, string defaultBind);

    CommandBarPopup m(CommandBar menuCommands, string caption);
}

public sealed partial class CommandRegistry : IFeatureCommands
{
    CommandBinder IFeatureCommands.e(vsCommandControlType type, string name, string caption, string toolTip, int bitmapId, string defaultBind)
    {
        return this.CreateCommand(type, name, caption, toolTip, bitmapId, defaultBind);
    }

    CommandBarPopup IFeatureCommands.m(CommandBar menuCommands, string caption)
    {
        return this.AddPopupAtEnd(menuCommands, caption);
    }
}

public sealed partial class CommandBinder
{
    public void a(ClickHandler handler)
    {
        this.SetClickHandler(handler);
    }

    public CommandBarControl c(CommandBar commandBar)
    {
        return this.AddButton(commandBar);
    }
}

public partial class ServerCatalog
{
    /// <summary>
    /// Refreshes the connection's database; the catalogue runs the refresh on a worker of its own.
    /// </summary>
    public bool TryConnect(UIConnectionInfo connectionInfo, DatabaseWorker worker)
    {
        return this.TryConnect(connectionInfo);
    }
}

// part 013
public abstract partial class SettingsSerializer
{
    /// <summary>The owner, under the name part 013's features use.</summary>
    public AddInConnector Host
    {
        get { return this.Owner; }
    }
}

public partial class AddInConnector
{
    public CommandBarSet Menus
    {
        get { return this.Controller; }
    }
}

public partial class CommandBarSet
{
    public CommandBar RootMenu
    {
        get { return this.MainBar; }
    }
}

public sealed partial class CommandRegistry
{
    public CommandBinder AddCommand(vsCommandControlType type, string name, string caption, string toolTip, int bitmapId, string defaultBind, vsCommandStyle style)
    {
        return this.CreateCommandWithStyle(type, name, caption, toolTip, bitmapId, defaultBind, style);
    }

    /// <summary>The popup with this caption on the bar, added at its end when the bar has none.</summary>
    public CommandBarPopup GetPopup(CommandBar menuCommands, string caption)
    {
        foreach (CommandBarControl control in menuCommands.Controls)
        {
            if (control is CommandBarPopup popup && popup.Caption == caption)
            {
                return popup;
            }
        }
        return this.AddPopupAtEnd(menuCommands, caption);
    }
}

public sealed partial class CommandBinder
{
    public CommandBarControl AddToCommandBar(CommandBar commandBar)
    {
        return this.AddButton(commandBar);
    }
}

// part 016

public partial class HotkeyForm
{
    public string SelectedShortcut
    {
        get { return this.ShortCut; }
    }
}

// part 012
public static partial class ServiceLocator
{
    /// <summary>
    /// The connection as text: the XML that UIConnectionInfo writes of itself, with its name.
    /// </summary>
    public static string ConnectionInfoToXml(UIConnectionInfo connectionInfo)
    {
        var text = new System.Text.StringBuilder();
        using (var writer = System.Xml.XmlWriter.Create(text, new System.Xml.XmlWriterSettings { OmitXmlDeclaration = true }))
        {
            connectionInfo.SaveToStream(writer, true);
        }
        return text.ToString();
    }
}

public partial interface IFeatureCommands
{
    /// <summary>The query editor's toolbar.</summary>
    CommandBar SqlEditorToolBar { get; }
}

public sealed partial class CommandRegistry
{
    CommandBar IFeatureCommands.SqlEditorToolBar
    {
        get { return this.Bars["SQL Editor"]; }
    }
}

// the options dialog
public abstract partial class SettingsSerializer
{
    public System.Configuration.ApplicationSettingsBase CurrentSettings
    {
        get { return this.Settings; }
    }

    /// <summary>Called when the settings were loaded anew (the other parts' copies of this base).</summary>
    public virtual void OnLoaded()
    {
    }

    public void RaiseReloadConfigurationEvent()
    {
        this.OnLoaded();
    }
}

public partial class AddInConnector
{
    public System.Collections.Generic.IEnumerable<SettingsSerializer> Sections
    {
        get { return this.handlers; }
    }
}

public partial class SettingsDialogBase
{
    /// <summary>Applies the page's settings for the options dialog that shows the page.</summary>
    internal bool Apply()
    {
        return this.ApplySettings();
    }
}

// Excel export

public partial class DatabaseWorker
{
    /// <summary>The exported file the worker carries, under the name the export page reads.</summary>
    public object ExportedFile
    {
        get { return this.Tag; }
    }
}

// find in Object Explorer (013 FindInOeCommands): the connector's helpers under the names its
// commands reach them by
public partial class AddInConnector
{
    public CommandBarSet MenuHelper
    {
        get { return this.Controller; }
    }

    public DTE2 ApplicationObject
    {
        get { return this.Dte; }
    }
}

public partial class CommandBarSet
{
    public CommandRegistry CommandManager
    {
        get { return this.Builder; }
    }

    public CommandBar ToolsMenu
    {
        get { return this.Builder.ToolsMenu; }
    }
}

public sealed partial class CommandBinder
{
    public void SetExecuteHandler(ClickHandler handler)
    {
        this.SetClickHandler(handler);
    }

    public CommandBarControl AddControlTo(CommandBar commandBar)
    {
        return this.AddButton(commandBar);
    }
}

namespace SSMSToolsPackFeatures.EdPlus
{
    internal sealed partial class EdPlusSettings
    {
        public static EdPlusSettings GetInstance()
        {
            return Default();
        }
    }
}

// replacement texts
public abstract partial class SettingsSerializer
{
    /// <summary>Reads the feature's entries anew from its settings.</summary>
    public virtual void Reload()
    {
    }
}

// custom scripts
public partial class CommandBarSet
{
    public CommandRegistry Commands
    {
        get { return this.Builder; }
    }
}

public sealed partial class CommandRegistry
{
    public CommandBarPopup FindControl(CommandBar menuCommands, string caption)
    {
        return this.GetPopup(menuCommands, caption);
    }

    public CommandBinder AddCommand(vsCommandControlType type, string name, string caption, string toolTip, int bitmapId, string defaultBind)
    {
        return this.CreateCommand(type, name, caption, toolTip, bitmapId, defaultBind);
    }
}

public sealed partial class CommandBinder
{
    public CommandBarControl AddTo(CommandBar commandBar)
    {
        return this.AddButton(commandBar);
    }

    public void AddClickHandler(ClickHandler handler)
    {
        this.SetClickHandler(handler);
    }
}

public static partial class ServiceLocator
{
    public static System.Windows.Forms.IWin32Window MainWindow
    {
        get { return MainShellWindow; }
    }
}

// snippets: 013's SnippetSettingsPage reaches the command bars and the editor through these names
public partial class AddInConnector
{
    public CommandBarSet CommandLayout
    {
        get { return this.Controller; }
    }

    /// <summary>The expander of the snippet feature, set when the feature is created.</summary>
    internal SnippetExpander SnippetExpander { get; set; }
}

public partial class CommandBarSet
{
    public CommandBar MenuCommandBar
    {
        get { return this.EditBar; }
    }

    public CommandRegistry ButtonFactory
    {
        get { return this.Builder; }
    }
}

public sealed partial class CommandRegistry
{
    public CommandBarPopup FindCommandBarControl(CommandBar menuCommands, string caption)
    {
        return this.GetPopup(menuCommands, caption);
    }

    public CommandBinder AddCommandLayoutButton(vsCommandControlType type, string caption, string name, string toolTip, int bitmapId, string defaultBind)
    {
        return this.CreateCommand(type, name, caption, toolTip, bitmapId, defaultBind);
    }

    public CommandBinder AddStyledCommandLayoutButton(vsCommandControlType type, string caption, string name, string toolTip, int bitmapId, string defaultBind, vsCommandStyle style)
    {
        return this.CreateCommandWithStyle(type, name, caption, toolTip, bitmapId, defaultBind, style);
    }
}

public sealed partial class CommandBinder
{
    public void AddCommandBarButtonClickDelegate(ClickHandler handler)
    {
        this.SetClickHandler(handler);
    }
}

// CRUD generator
public partial class ReplacementTextsProvider
{
    /// <summary>The keys replaced in the text, for the connection given by its connection string.</summary>
    public string ApplyReplacements(string text, string connectionString, System.Collections.Generic.Dictionary<string, string> replacements)
    {
        var builder = new System.Data.SqlClient.SqlConnectionStringBuilder(connectionString);
        var connection = new UIConnectionInfo { ServerName = builder.DataSource, UserName = builder.UserID, Password = builder.Password };
        Microsoft.SqlServer.Management.UI.ConnectionDlg.UIConnectionInfoUtil.SetDatabaseName(connection, builder.InitialCatalog);
        return this.ReplaceTokens(text, connection, replacements);
    }
}

public partial class DatabaseWorker
{
    /// <summary>The work's argument and then its result, under the name 012's generator uses.</summary>
    public object Data
    {
        get { return this.Tag; }
        set { this.Tag = value; }
    }
}

public partial class ScriptWindowManager
{
    /// <summary>The active document's window; null when no document is open.</summary>
    public EnvDTE.Window GetActiveWindow()
    {
        return _connector.Dte.ActiveDocument?.ActiveWindow;
    }
}

public partial class CommandBarSet
{
    /// <summary>The query editor's context menu.</summary>
    public CommandBar QueryContextBar
    {
        get { return this.Builder.EditorContextMenu; }
    }
}

public sealed partial class CommandBinder
{
    public CommandBarControl AddControlToMenu(CommandBar commandBar)
    {
        return this.AddButton(commandBar);
    }
}

public static partial class ServiceLocator
{
    public static TextDocument GetTextDocument(Window window)
    {
        return GetWindowTextDocument(window);
    }
}

/// <summary>
/// The aspect on 016's template store (its woven code is not in the first commit): it marks the
/// members and adds nothing.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.All)]
public sealed class StateManagementAttribute : System.Attribute
{
}

// insert statements: 012's CommandBarManager and its grid commands reach the bars, the query window and its grids
public partial class CommandBarSet
{
    public CommandRegistry CommandHelper
    {
        get { return this.Builder; }
    }
}

public sealed partial class CommandRegistry
{
    public CommandBarPopup FindPopup(CommandBar menuCommands, string caption)
    {
        return this.GetPopup(menuCommands, caption);
    }

    public CommandBinder AddStyledCommand(vsCommandControlType type, string name, string caption, string toolTip, int bitmapId, string defaultBind, vsCommandStyle style)
    {
        return this.CreateCommandWithStyle(type, name, caption, toolTip, bitmapId, defaultBind, style);
    }
}

public sealed partial class CommandBinder
{
    public CommandBarControl AttachTo(CommandBar commandBar)
    {
        return this.AddButton(commandBar);
    }

    public void SetHandler(ClickHandler handler)
    {
        this.SetClickHandler(handler);
    }

    public CommandBarControl AddTo(CommandBar commandBar, int position, bool beginGroup)
    {
        return this.AddButtonAt(commandBar, position, beginGroup);
    }
}

public partial class TabControlLocator
{
    public void Refresh()
    {
        this.UpdateSelectedTab();
    }
}

public partial class GridTabLocator
{
    public TabGridHost Results
    {
        get { return this.GridTabHost; }
    }
}

public partial class TabGridHost
{
    public System.Collections.Generic.IList<Microsoft.SqlServer.Management.UI.Grid.GridControl> Grids
    {
        get { return this.GridControls; }
    }
}

namespace SSMSToolsPackFeatures.InsertStatements
{
    internal sealed partial class InsertStatementsSettings
    {
        public static InsertStatementsSettings GetInstance()
        {
            return Current();
        }
    }
}

namespace SSMSToolsPackFeatures.Logging
{
    /// <summary>The call-logging aspect on 012's grid commands (its woven code is not in the first commit): it marks them and adds nothing.</summary>
    [System.AttributeUsage(System.AttributeTargets.All)]
    public sealed class LogMethodCallsAttribute : System.Attribute
    {
    }
}

// plan analyzer
public partial class CommandBarSet
{
    public CommandBar ContextBar
    {
        get { return this.EditBar; }
    }

    public CommandBar ExtraBar
    {
        get { return this.ToolBar; }
    }
}

public sealed partial class CommandRegistry
{
    public CommandBinder AddMenuCommand(vsCommandControlType type, string name, string caption, string toolTip, int bitmapId, string defaultBind, vsCommandStyle style)
    {
        return this.CreateCommandWithStyle(type, name, caption, toolTip, bitmapId, defaultBind, style);
    }

    public CommandBinder AddButton(vsCommandControlType type, string name, string caption, string toolTip, int bitmapId, string defaultBind)
    {
        return this.CreateCommand(type, name, caption, toolTip, bitmapId, defaultBind);
    }
}

public sealed partial class CommandBinder
{
    public CommandBarControl InsertInto(CommandBar commandBar, int position, bool beginGroup)
    {
        return this.AddButtonAt(commandBar, position, beginGroup);
    }
}

public static partial class ServiceLocator
{
    public static System.Windows.Forms.IWin32Window OwnerWindow
    {
        get { return MainShellWindow; }
    }
}

public partial class SettingsDialogBase
{
    /// <summary>The run the page starts (the plan analyzer's page, 016 EpaSettingsForm, is given the analyze command).</summary>
    protected CommandBinder.ClickHandler RunHandler;

    public SettingsDialogBase(CommandBinder.ClickHandler runHandler)
        : this()
    {
        this.RunHandler = runHandler;
    }
}

public static partial class ServiceLocator
{
    /// <summary>A window message (the custom folders' form scrolls its tree while an item is dragged).</summary>
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    public static extern System.IntPtr SendMessage(System.IntPtr handle, uint message, System.IntPtr wParam, System.IntPtr lParam);
}

// job grid statistics: 015's GridWindowController reaches the connector's helpers by these names

public partial class TabControlLocator
{
    /// <summary>The active query window's control.</summary>
    public System.Windows.Forms.Control ActiveEditorControl
    {
        get { return this.connector.ScriptWindows.ActiveEditorControl; }
    }

    /// <summary>The document whose view is the control.</summary>
    public Document FindDocumentByControl(System.Windows.Forms.Control control)
    {
        return this.connector.ScriptWindows.FindDocumentByControl(control);
    }
}

// job SQL history: the logger options page's connection-string picker
public partial class ItemPickerForm
{
    public string GetSelectedItem()
    {
        return this.SelectedItem == null ? "" : this.SelectedItem.Name;
    }
}

// the table export (012 ExcelExportForm) reads the settings under this name
namespace SSMSToolsPackFeatures.ExcelExport
{
    internal sealed partial class ExcelExportSettings
    {
        public static ExcelExportSettings Instance()
        {
            return GetInstance();
        }
    }
}

// job gridcopy
public partial class DatabaseWorker
{
    /// <summary>The rows of all grids, the payload 016's INSERT script generator starts with.</summary>
    public long? GridRowsNumber
    {
        get { return this.Tag as long?; }
    }

    /// <summary>The generated script, in place of the row count.</summary>
    public object Result
    {
        get { return this.Tag; }
        set { this.Tag = value; }
    }

    public string JobDescription
    {
        get { return this.Status; }
        set { this.Status = value; }
    }

    public int ProgressPercent
    {
        get { return this.Progress; }
    }
}

// 016's run statement at cursor (StatementRunner) reaches the editor and the query run by these names

public partial class AddInConnector
{
    /// <summary>Runs the active query window (its selection) on the window's own connection, the only one the runner passes (null).</summary>
    public bool ExecuteQuery(string connection)
    {
        return GarveBexUtil.TryExecuteCommand(this, "Query.Execute");
    }
}


// 013's window colouring reaches the script windows and its settings by these names
public partial class ScriptWindowManager
{
    public Document GetDocument(Microsoft.VisualStudio.TextManager.Interop.IVsTextView view)
    {
        return this.FindDocumentByTextView(view);
    }

    /// <summary>The document's editor control, which the colouring's strip goes into.</summary>
    public System.Windows.Forms.Control GetFrameView(Document document)
    {
        return this.GetDocumentControl(document);
    }

    public Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame GetQueryWindow(Document document)
    {
        return this.GetWindowFrame(document);
    }
}

public static partial class ServiceLocator
{
    // the tab tools' borderless dialogs are dragged by their surface
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    public static extern bool ReleaseCapture();

    public static System.IntPtr SendMessage(System.IntPtr handle, int message, int wParam, int lParam)
    {
        return NativeHelper.SendMessage(handle, message, wParam, lParam);
    }
}

namespace SSMSToolsPackFeatures.WindowColoring
{
    internal sealed partial class WindowColoringSettings
    {
        public static WindowColoringSettings Default => Get();
    }
}

// the object search's form (016 SavedSearchForm) hands its request to its worker
public partial class DatabaseWorker
{
    /// <summary>The request the worker's run reads (the form sets it before the run).</summary>
    public object Argument { get; set; }
}

// 015's bulk-insert scripter (InsertScriptGenerator, its base ExportBase) reaches the editor by this name
public partial class AddInConnector
{
    public ScriptWindowManager ActiveDocumentProvider
    {
        get { return this.ScriptWindows; }
    }
}

// 013's ScriptDom formatter (TextFormatExtension) reaches the bars, its commands and the catalogue by these names
public partial class CommandBarSet
{
    public CommandBar ParentMenu
    {
        get { return this.MainBar; }
    }

    /// <summary>The add-in's popup on the query editor's menu, where 012's formatter puts its command too.</summary>
    public CommandBar SqlEditorCommandBar
    {
        get { return this.EditBar; }
    }
}

public sealed partial class CommandBinder
{
    public void AttachMenuClickHandler(ClickHandler handler)
    {
        this.SetClickHandler(handler);
    }
}

public partial class ServerCatalog
{
    public void SetState(bool enabled, bool keepCache)
    {
        this.SetEnabled(enabled, keepCache);
    }
}

namespace SSMSToolsPackFeatures.WindowColoring
{
    internal sealed partial class WindowColoringSettings
    {
        public static WindowColoringSettings GetInstance() => Get();
    }
}
