using System;
using System.IO;
using System.Runtime.InteropServices;
using EnvDTE;
using EnvDTE80;
using Extensibility;

namespace SSMSToolsPack
{
	/// <summary>
	/// The add-in connector that the package connects to the host's DTE. It keeps the DTE and the
	/// add-in object, reads the host version and sets up the helpers.
	/// </summary>
	[ComVisible(true)]
	[Guid("0E4C5F0B-4B5B-4F36-9C55-6A3C2E1D7B10")]
	[ProgId("SSMSToolsPack.Connect")]
	public class ExtensibilityHost : AddInConnector
	{
		private AutoSaveService tabContentSaver;

		public override void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
		{
			this.dteInstance = (DTE2)application;
			this.addInInstance = (AddIn)addInInst;
			this.ReadHostVersion();
			this.SetUpServices(this.IsVersionMatch(), this.addInInstance.Name, ToolSettings.LoggingEnabled, ToolSettings.LogDirectory);
			// Each feature registers its commands when it is created; the connector lets it go at
			// disconnect.
			this.handlers.Add(new SqlFormatPackage(this));
			// the ScriptDom formatter (013): "Reformat T-SQL" and its formatting options
			this.handlers.Add(new TextFormatExtension(this));
			// part 012
			this.handlers.Add(new FavoritesOptionsPage(this));
			this.handlers.Add(new SearchGridController(this));
			// part 013
			this.handlers.Add(new ScreenshotAddIn(this));
			// part 015: SELECT * expansion on Tab and Enter in the query editors
			new SqlCommandHandler();
			// the options dialog: options, about and version check on the add-in's menu
			this.handlers.Add(new ToolSettings(this));
			// part 015: export of the result grids to Excel
			this.handlers.Add(new ExcelExportPage(this));
			// tab auto-save (016): saves the query windows' texts on its timer
			this.tabContentSaver = new AutoSaveService(this.dteInstance);
			// find in Object Explorer (013): on the Tools menu and the query editor's context menu
			new FindInOeCommands(this);
			// replacement texts: the keys in a query window's text replaced with their values
			this.handlers.Add(new ReplacementTextsProvider(this));
			// custom scripts: run on the selected Object Explorer node, with its values for the script's keys
			this.handlers.Add(new CustomScriptFeature(this));
			// snippets: a shortcut in a query window expanded to its snippet on Tab
			this.handlers.Add(new SnippetSettingsPage(this));
			// CRUD generator: the selected table's procedures from the Object Explorer's node menu
			this.handlers.Add(new CrudGeneratorCommand(this));
			// insert statements (012): the result grid's rows as script, to the query window or the clipboard
			this.handlers.Add(new CommandBarManager(this));
			// plan analyzer (012): the rules run over the active query window's plan, from the add-in's menu
			this.handlers.Add(new EpaToolsPackage(this));
			// job custom folders (013): folders in the Object Explorer's nodes, edited from the node's menu
			this.handlers.Add(new CustomFoldersTree(this));
			// job grid statistics (015): the grid data operations window and the statistics of the selected cells
			this.handlers.Add(new GridWindowController(this));
			// the licence checker's register button on the add-in's menu
			this.handlers.Add(new LicenseChecker(this));
			// the database cache's refresh and options on the add-in's menu
			this.handlers.Add(new ConnectionDialogHandler(this));
			// job SQL history (012): each run of a query logged to the history files, the history's window and options.
			// Its settings are read under hidden keys; where they name no setting (the stand-in) its start stops, and is logged.
			try
			{
				this.handlers.Add(new SqlHistoryFeature(this));
			}
			catch (Exception ex)
			{
				ErrorLogger.LogException("SqlHistoryFeature", "start", ex);
			}
			// the active query window's script run on many databases, from the Object Explorer's node menu
			this.handlers.Add(new ApplicationSettingsHost(this));
			// the selected text searched in the selected node's data, from the Object Explorer's node menu
			this.handlers.Add(new SchemaExporter(this));
			// show the definition of the object under the caret in a new query window (013), on the Tools menu before the statement runner, as the EdPlus feature adds them
			new ObjectDefinitionCommands(this);
			// run the statement at the caret (016 StatementRunner), on the Tools menu
			new StatementRunner(this);
			// risky statements listed for confirmation before Query.Execute runs them (016 DangerousStatementVisitor, SelectionForm)
			new RiskyStatementGuard(this);
			// window colouring (013): query windows get a strip in the colour of the rule their connection matches
			this.handlers.Add(new WindowColorizer(this));
			// tab tools (013): sort and rename the query tabs, pick a window
			new TabRenamer(this);
			// the object search with its saved searches (016 SavedSearchForm), from the Object Explorer's node menu
			this.handlers.Add(new SearchService(this));
		}
	}
}
