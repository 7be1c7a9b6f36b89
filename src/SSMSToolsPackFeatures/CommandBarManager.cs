/*
 * Builds the add-in's menus in the host IDE and routes each menu click to a feature class.
 * AddCommands first checks that the host controller has a main bar, then attaches a help item to
 * an existing popup found there. It then appends two new popups to the command helper's menu bar
 * and fills them with commands, each bound to one private handler. Every handler creates a fresh
 * feature object around Host on each click and runs it with a mode value, so nothing is carried
 * between clicks. The only state kept is the two popups that AddCommands stores.
 */
using System.Configuration;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;
using SSMSToolsPackFeatures.InsertStatements;

[System.Runtime.InteropServices.ComVisible(false)]
public partial class CommandBarManager : PackageBase
{
    /// <summary>
    /// Popup created by AddCommands that holds the export, copy, script, row-copy and insert
    /// commands; it is null until AddCommands has run past its main-bar check.
    /// </summary>
    private CommandBar commandBarSsmsToolsPackMenu;
    /// <summary>
    /// Second popup created by AddCommands that holds the two grid-focus commands; like the field
    /// above, it stays null if AddCommands returns early.
    /// </summary>
    private CommandBar gridFocusMenu;

    /// <summary>
    /// Exposes the shared settings object returned by InsertStatementsSettings.GetInstance for the
    /// base class; each read calls GetInstance again rather than caching a reference here.
    /// </summary>
    public override ApplicationSettingsBase Settings
    {
        get
        {
            return InsertStatementsSettings.GetInstance();
        }
    }

    /// <summary>
    /// Creates every menu entry in one pass, so it should run only once; each call adds another set
    /// of commands and popups and overwrites both popup fields.
    /// </summary>
    private void AddCommands()
    {
        // Without a main bar there is nowhere to find the existing popup, so no command or popup
        // is created and both popup fields remain null.
        if (Host.Controller.MainBar == null) return;

        // Looks up an existing popup by a caption from the string table; the help command is
        // attached to that popup's bar instead of a new one.
        CommandBar toolsMenu = Host.Controller.CommandHelper.FindPopup(Host.Controller.MainBar, StringTable.Get(50998)).CommandBar;

        // Command creation and placement are separate steps: AddCommand registers the command, and
        // AttachTo or AddTo later puts it on a bar.
        CommandControl helpCommand = Host.Controller.CommandHelper.AddCommand((vsCommandControlType)IntConstants.Get(4), StringTable.Get(51016), StringTable.Get(51045), StringTable.Get(51057), IntConstants.Get(28), "");
        helpCommand.AttachTo(toolsMenu);
        // The handler is a ClickHandler delegate; every handler in this class returns the same
        // expression, which is also the delegate's result.
        helpCommand.SetHandler(new CommandControl.ClickHandler(ShowHelp));

        CommandBar menuBar = Host.Controller.CommandHelper.MenuBar;
        // The popup's position is computed from the menu bar's current control count, so it is
        // appended after whatever the bar already holds when this line runs.
        commandBarSsmsToolsPackMenu = Host.Controller.CommandHelper.AddPopup(menuBar, StringTable.Get(50323), menuBar.Controls.Count + IntConstants.Get(1), IntConstants.Get(0) != 0).CommandBar;

        // export
        CommandControl exportPrimary = Host.Controller.CommandHelper.AddStyledCommand((vsCommandControlType)IntConstants.Get(4), StringTable.Get(50343), StringTable.Get(50373), StringTable.Get(50420), IntConstants.Get(0), "", (vsCommandStyle)IntConstants.Get(4));
        // Each feature comes as a Primary and Secondary pair built with identical arguments apart
        // from their string-table captions; the two differ only in the mode value their handlers
        // pass.
        CommandControl exportSecondary = Host.Controller.CommandHelper.AddStyledCommand((vsCommandControlType)IntConstants.Get(4), StringTable.Get(50220), StringTable.Get(50263), StringTable.Get(50302), IntConstants.Get(0), "", (vsCommandStyle)IntConstants.Get(4));
        exportPrimary.SetHandler(new CommandControl.ClickHandler(ExportGridPrimary));
        // The insert position is recomputed from Controls.Count right before each AddTo, so each
        // control lands after the ones already added; reordering these AddTo calls reorders the
        // menu.
        exportPrimary.AddTo(commandBarSsmsToolsPackMenu, commandBarSsmsToolsPackMenu.Controls.Count + IntConstants.Get(1), IntConstants.Get(0) != 0);
        exportSecondary.SetHandler(new CommandControl.ClickHandler(ExportGridSecondary));
        exportSecondary.AddTo(commandBarSsmsToolsPackMenu, commandBarSsmsToolsPackMenu.Controls.Count + IntConstants.Get(1), IntConstants.Get(0) != 0);

        // copy grid
        CommandControl copyFocused = Host.Controller.CommandHelper.AddStyledCommand((vsCommandControlType)IntConstants.Get(4), StringTable.Get(50640), StringTable.Get(50680), StringTable.Get(50475), IntConstants.Get(0), "", (vsCommandStyle)IntConstants.Get(4));
        CommandControl copyPrimary = Host.Controller.CommandHelper.AddStyledCommand((vsCommandControlType)IntConstants.Get(4), StringTable.Get(49799), StringTable.Get(49826), StringTable.Get(49853), IntConstants.Get(0), "", (vsCommandStyle)IntConstants.Get(4));
        CommandControl copySecondary = Host.Controller.CommandHelper.AddStyledCommand((vsCommandControlType)IntConstants.Get(4), StringTable.Get(49674), StringTable.Get(49706), StringTable.Get(49738), IntConstants.Get(0), "", (vsCommandStyle)IntConstants.Get(4));
        copyFocused.SetHandler(new CommandControl.ClickHandler(CopyFocusedGrid));
        // The last AddTo argument differs from the export entries here and on the first entry of
        // the script, row-copy and insert groups, while the second entry of each pair uses the
        // other value.
        copyFocused.AddTo(commandBarSsmsToolsPackMenu, commandBarSsmsToolsPackMenu.Controls.Count + IntConstants.Get(1), IntConstants.Get(1) != 0);
        copyPrimary.SetHandler(new CommandControl.ClickHandler(CopyGridPrimary));
        copyPrimary.AddTo(commandBarSsmsToolsPackMenu, commandBarSsmsToolsPackMenu.Controls.Count + IntConstants.Get(1), IntConstants.Get(0) != 0);
        copySecondary.SetHandler(new CommandControl.ClickHandler(CopyGridSecondary));
        copySecondary.AddTo(commandBarSsmsToolsPackMenu, commandBarSsmsToolsPackMenu.Controls.Count + IntConstants.Get(1), IntConstants.Get(0) != 0);

        // script statements
        CommandControl scriptPrimary = Host.Controller.CommandHelper.AddStyledCommand((vsCommandControlType)IntConstants.Get(4), StringTable.Get(50068), StringTable.Get(50101), StringTable.Get(50143), IntConstants.Get(0), "", (vsCommandStyle)IntConstants.Get(4));
        CommandControl scriptSecondary = Host.Controller.CommandHelper.AddStyledCommand((vsCommandControlType)IntConstants.Get(4), StringTable.Get(49947), StringTable.Get(49977), StringTable.Get(50016), IntConstants.Get(0), "", (vsCommandStyle)IntConstants.Get(4));
        scriptPrimary.SetHandler(new CommandControl.ClickHandler(ScriptStatementsPrimary));
        scriptPrimary.AddTo(commandBarSsmsToolsPackMenu, commandBarSsmsToolsPackMenu.Controls.Count + IntConstants.Get(1), IntConstants.Get(1) != 0);
        scriptSecondary.SetHandler(new CommandControl.ClickHandler(ScriptStatementsSecondary));
        scriptSecondary.AddTo(commandBarSsmsToolsPackMenu, commandBarSsmsToolsPackMenu.Controls.Count + IntConstants.Get(1), IntConstants.Get(0) != 0);

        // copy rows
        CommandControl rowsPrimary = Host.Controller.CommandHelper.AddStyledCommand((vsCommandControlType)IntConstants.Get(4), StringTable.Get(49313), StringTable.Get(49345), StringTable.Get(49386), IntConstants.Get(0), "", (vsCommandStyle)IntConstants.Get(4));
        CommandControl rowsSecondary = Host.Controller.CommandHelper.AddStyledCommand((vsCommandControlType)IntConstants.Get(4), StringTable.Get(49189), StringTable.Get(49226), StringTable.Get(49264), IntConstants.Get(0), "", (vsCommandStyle)IntConstants.Get(4));
        rowsPrimary.SetHandler(new CommandControl.ClickHandler(CopyGridRowsPrimary));
        rowsPrimary.AddTo(commandBarSsmsToolsPackMenu, commandBarSsmsToolsPackMenu.Controls.Count + IntConstants.Get(1), IntConstants.Get(1) != 0);
        rowsSecondary.SetHandler(new CommandControl.ClickHandler(CopyGridRowsSecondary));
        rowsSecondary.AddTo(commandBarSsmsToolsPackMenu, commandBarSsmsToolsPackMenu.Controls.Count + IntConstants.Get(1), IntConstants.Get(0) != 0);

        // insert statements
        CommandControl insertPrimary = Host.Controller.CommandHelper.AddStyledCommand((vsCommandControlType)IntConstants.Get(4), StringTable.Get(49584), StringTable.Get(49618), StringTable.Get(49644), IntConstants.Get(0), "", (vsCommandStyle)IntConstants.Get(4));
        CommandControl insertSecondary = Host.Controller.CommandHelper.AddStyledCommand((vsCommandControlType)IntConstants.Get(4), StringTable.Get(49449), StringTable.Get(49480), StringTable.Get(49519), IntConstants.Get(0), "", (vsCommandStyle)IntConstants.Get(4));
        insertPrimary.SetHandler(new CommandControl.ClickHandler(InsertStatementsPrimary));
        insertPrimary.AddTo(commandBarSsmsToolsPackMenu, commandBarSsmsToolsPackMenu.Controls.Count + IntConstants.Get(1), IntConstants.Get(1) != 0);
        insertSecondary.SetHandler(new CommandControl.ClickHandler(InsertStatementsSecondary));
        insertSecondary.AddTo(commandBarSsmsToolsPackMenu, commandBarSsmsToolsPackMenu.Controls.Count + IntConstants.Get(1), IntConstants.Get(0) != 0);

        // grid focus
        gridFocusMenu = Host.Controller.CommandHelper.AddPopup(menuBar, StringTable.Get(65193), menuBar.Controls.Count + IntConstants.Get(1), IntConstants.Get(0) != 0).CommandBar;
        CommandControl focusGrid = Host.Controller.CommandHelper.AddStyledCommand((vsCommandControlType)IntConstants.Get(4), StringTable.Get(65223), StringTable.Get(65251), StringTable.Get(65026), IntConstants.Get(0), "", (vsCommandStyle)IntConstants.Get(4));
        CommandControl focusNextGrid = Host.Controller.CommandHelper.AddStyledCommand((vsCommandControlType)IntConstants.Get(4), StringTable.Get(65108), StringTable.Get(65136), StringTable.Get(65431), IntConstants.Get(0), "", (vsCommandStyle)IntConstants.Get(4));
        focusGrid.SetHandler(new CommandControl.ClickHandler(FocusGrid));
        focusGrid.AddTo(gridFocusMenu, gridFocusMenu.Controls.Count + IntConstants.Get(1), IntConstants.Get(0) != 0);
        focusNextGrid.SetHandler(new CommandControl.ClickHandler(FocusNextGrid));
        focusNextGrid.AddTo(gridFocusMenu, gridFocusMenu.Controls.Count + IntConstants.Get(1), IntConstants.Get(0) != 0);
    }

    /// <summary>
    /// Shows the help form modally; the using block disposes it only after ShowDialog returns, when
    /// the user has closed it.
    /// </summary>
    private bool ShowHelp()
    {
        using (var helpForm = new HelpForm())
        {
            helpForm.ShowDialog();
        }
        return IntConstants.Get(1) != 0;
    }

    /// <summary>
    /// Builds a new StatementEditor around Host and runs it with a fixed mode value; the caption
    /// argument is not passed along to the editor.
    /// </summary>
    private void OpenStatementEditor(string commandCaptionOrName)
    {
        new StatementEditor(Host).Execute(IntConstants.Get(0));
    }

    /// <summary>
    /// All paired handlers share one pattern: Primary passes one mode value and Secondary another,
    /// and the feature class chooses its behaviour from that value.
    /// </summary>
    private bool ExportGridPrimary()
    {
        new GridInsertExporter(Host).Execute(IntConstants.Get(18));
        return IntConstants.Get(1) != 0;
    }

    private bool ExportGridSecondary()
    {
        new GridInsertExporter(Host).Execute(IntConstants.Get(19));
        return IntConstants.Get(1) != 0;
    }

    private bool CopyGridPrimary()
    {
        new GridCopyCommand(Host).Execute(IntConstants.Get(18));
        return IntConstants.Get(1) != 0;
    }

    private bool CopyGridSecondary()
    {
        new GridCopyCommand(Host).Execute(IntConstants.Get(19));
        return IntConstants.Get(1) != 0;
    }

    /// <summary>
    /// The script and insert features are started through RunCommand, while the export, copy and
    /// row-copy features use Execute.
    /// </summary>
    private bool ScriptStatementsPrimary()
    {
        new ScriptStatementsCommand(Host).RunCommand(IntConstants.Get(18));
        return IntConstants.Get(1) != 0;
    }

    private bool ScriptStatementsSecondary()
    {
        new ScriptStatementsCommand(Host).RunCommand(IntConstants.Get(19));
        return IntConstants.Get(1) != 0;
    }

    private bool CopyGridRowsPrimary()
    {
        new GridRowCopyCommand(Host).Execute(IntConstants.Get(18));
        return IntConstants.Get(1) != 0;
    }

    private bool CopyGridRowsSecondary()
    {
        new GridRowCopyCommand(Host).Execute(IntConstants.Get(19));
        return IntConstants.Get(1) != 0;
    }

    /// <summary>
    /// Unlike the other copy handlers this has no Primary twin: it always passes the Secondary mode
    /// value plus an extra flag to CopyFocusedGrid.
    /// </summary>
    private bool CopyFocusedGrid()
    {
        new GridCopyCommand(Host).CopyFocusedGrid(IntConstants.Get(19), IntConstants.Get(1) != 0);
        return IntConstants.Get(1) != 0;
    }

    private bool InsertStatementsPrimary()
    {
        new InsertStatementsCommand(Host).RunCommand(IntConstants.Get(18));
        return IntConstants.Get(1) != 0;
    }

    private bool InsertStatementsSecondary()
    {
        new InsertStatementsCommand(Host).RunCommand(IntConstants.Get(19));
        return IntConstants.Get(1) != 0;
    }

    /// <summary>
    /// Takes no mode value; focusing is left entirely to GridFocusHelpers, which gets a fresh
    /// instance for each click.
    /// </summary>
    private bool FocusGrid()
    {
        new GridFocusHelpers(Host).FocusGrid();
        return IntConstants.Get(1) != 0;
    }

    /// <summary>
    /// Same as FocusGrid, but moves to the next grid instead of the current one, again through a
    /// new GridFocusHelpers instance.
    /// </summary>
    private bool FocusNextGrid()
    {
        new GridFocusHelpers(Host).FocusNextGrid();
        return IntConstants.Get(1) != 0;
    }
}
