/*
 * Registers a group of buttons with the host's menus and connects each one to a handler. One
 * options button goes into an existing submenu of the Tools menu, and the rest go into two new
 * command bars appended to the SSMS menu bar. Each click handler builds a fresh helper over Host
 * and runs one step. Most commands come in pairs whose handlers differ only in which
 * ArrayDataAccess element they pass, 8 for the primary and 7 for the alternate. A static
 * constructor writes an entry into the shared settings context before the type is first used.
 */
using Microsoft.VisualStudio.CommandBars;
using EnvDTE80;
using PostSharp.Aspects;
using SSMSToolsPackFeatures.InsertStatements;

/// <summary>
/// ComVisible(false) keeps this class out of COM exposure even when the assembly as a whole is
/// COM-visible.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public class InsertStatementsPackage : Quad
{
	/// <summary>
	/// Bar that holds the background-loader, copy-cell, value-copier, value-formatter and copy-text
	/// buttons. It stays null unless the Tools menu existed when the commands were initialized.
	/// </summary>
	private CommandBar commandBar;

	/// <summary>
	/// Second bar, holding only the two grid-focus buttons. It is filled after commandBar, so it
	/// sits after it on the SSMS menu bar.
	/// </summary>
	private CommandBar resultsGridCommandBar;

	#region Overrides of Quad

	/// <summary>
	/// Each read calls GetInstance and returns the shared settings object rather than caching a
	/// reference here.
	/// </summary>
	public override System.Configuration.ApplicationSettingsBase Settings
	{
		[Log]
		get
		{ return InsertStatementsSettings.GetInstance(); }
	}

	/// <summary>
	/// Builds every command in one pass. Each bar must be created before buttons are added to it.
	/// Because every button is appended at Controls.Count + 1, the order of the AddToMenu calls
	/// below is the order users see.
	/// </summary>
	[Log]
	private void InitializeInsertStatementCommands()
	{
		// With no Tools menu, nothing is registered and both command-bar fields stay null.
		if (Host.Loader.ToolsMenu != null)
		{
			// The options button goes into an existing submenu found under the Tools menu by its
			// looked-up name, not into a new bar.
			var insertStatementsMenu = Host.Loader.AddInInstance.FindCommandBar(Host.Loader.ToolsMenu, StringTable.GetString(35181)).CommandBar;
			// Unlike the other buttons, this one takes its image argument from ArrayDataAccess
			// element 39 and uses AddButton's default style. The others pass 0 and PictAndText.
			var optionsCommand = Host.Loader.AddInInstance.AddButton(vsCommandControlType.vsCommandControlTypeButton, StringTable.GetString(35195), StringTable.GetString(35164),
																	  StringTable.GetString(35152), ArrayDataAccess.GetIntElement(39), string.Empty);
			optionsCommand.AddToMenu(insertStatementsMenu);
			optionsCommand.AddClickHandler(new Doublet.ClickHandler(ShowOptions));
			var ssmsCommandBar = Host.Loader.AddInInstance.SsmsMenuBar;
			// The position is read at call time, so the bar is placed after every control already
			// on the SSMS menu bar.
			commandBar = Host.Loader.AddInInstance.AddCommandBar(ssmsCommandBar, StringTable.GetString(35126), ssmsCommandBar.Controls.Count + 1, false).CommandBar;

			var gridBackgroundCommand = Host.Loader.AddInInstance.AddButton(vsCommandControlType.vsCommandControlTypeButton, StringTable.GetString(35074), StringTable.GetString(35068),
																			 StringTable.GetString(34991), 0, string.Empty, vsCommandStyle.vsCommandStylePictAndText);
			var gridBackgroundAlternateCommand = Host.Loader.AddInInstance.AddButton(vsCommandControlType.vsCommandControlTypeButton, StringTable.GetString(34967), StringTable.GetString(34930),
																					  StringTable.GetString(34853), 0, string.Empty, vsCommandStyle.vsCommandStylePictAndText);

			gridBackgroundCommand.AddClickHandler(new Doublet.ClickHandler(RunGridBackgroundLoader));
			gridBackgroundCommand.AddToMenu(commandBar, commandBar.Controls.Count + 1, false);
			gridBackgroundAlternateCommand.AddClickHandler(new Doublet.ClickHandler(RunGridBackgroundLoaderAlternate));
			gridBackgroundAlternateCommand.AddToMenu(commandBar, commandBar.Controls.Count + 1, false);
			var copyCellWithOptionCommand = Host.Loader.AddInInstance.AddButton(vsCommandControlType.vsCommandControlTypeButton, StringTable.GetString(35827), StringTable.GetString(35755),
																				 StringTable.GetString(35742), 0, string.Empty, vsCommandStyle.vsCommandStylePictAndText);
			var copyCellCommand = Host.Loader.AddInInstance.AddButton(vsCommandControlType.vsCommandControlTypeButton, StringTable.GetString(35618), StringTable.GetString(35585),
																	   StringTable.GetString(35556), 0, string.Empty, vsCommandStyle.vsCommandStylePictAndText);
			var copyCellAlternateCommand = Host.Loader.AddInInstance.AddButton(vsCommandControlType.vsCommandControlTypeButton, StringTable.GetString(35513), StringTable.GetString(35481),
																				StringTable.GetString(35449), 0, string.Empty, vsCommandStyle.vsCommandStylePictAndText);
			copyCellWithOptionCommand.AddClickHandler(new Doublet.ClickHandler(RunCopyCellHandlerWithOption));
			// In each pair, the first button is added with true and its partner with false. The
			// flag is the only difference between the two AddToMenu calls.
			copyCellWithOptionCommand.AddToMenu(commandBar, commandBar.Controls.Count + 1, true);
			copyCellCommand.AddClickHandler(new Doublet.ClickHandler(RunCopyCellHandler));
			copyCellCommand.AddToMenu(commandBar, commandBar.Controls.Count + 1, false);
			copyCellAlternateCommand.AddClickHandler(new Doublet.ClickHandler(RunCopyCellHandlerAlternate));
			copyCellAlternateCommand.AddToMenu(commandBar, commandBar.Controls.Count + 1, false);
			var valueCopierCommand = Host.Loader.AddInInstance.AddButton(vsCommandControlType.vsCommandControlTypeButton, StringTable.GetString(35343), StringTable.GetString(34284),
																		  StringTable.GetString(34250), 0, string.Empty, vsCommandStyle.vsCommandStylePictAndText);
			var valueCopierAlternateCommand = Host.Loader.AddInInstance.AddButton(vsCommandControlType.vsCommandControlTypeButton, StringTable.GetString(34190), StringTable.GetString(34152),
																				   StringTable.GetString(34115), 0, string.Empty, vsCommandStyle.vsCommandStylePictAndText);
			valueCopierCommand.AddClickHandler(new Doublet.ClickHandler(RunValueCopier));
			valueCopierCommand.AddToMenu(commandBar, commandBar.Controls.Count + 1, true);
			valueCopierAlternateCommand.AddClickHandler(new Doublet.ClickHandler(RunValueCopierAlternate));
			valueCopierAlternateCommand.AddToMenu(commandBar, commandBar.Controls.Count + 1, false);
			var valueFormatterCommand = Host.Loader.AddInInstance.AddButton(vsCommandControlType.vsCommandControlTypeButton, StringTable.GetString(34048), StringTable.GetString(34022),
																			 StringTable.GetString(33988), 0, string.Empty, vsCommandStyle.vsCommandStylePictAndText);
			var valueFormatterAlternateCommand = Host.Loader.AddInInstance.AddButton(vsCommandControlType.vsCommandControlTypeButton, StringTable.GetString(33929), StringTable.GetString(33896),
																					  StringTable.GetString(33867), 0, string.Empty, vsCommandStyle.vsCommandStylePictAndText);
			valueFormatterCommand.AddClickHandler(new Doublet.ClickHandler(RunValueFormatter));
			valueFormatterCommand.AddToMenu(commandBar, commandBar.Controls.Count + 1, true);
			valueFormatterAlternateCommand.AddClickHandler(new Doublet.ClickHandler(RunValueFormatterAlternate));
			valueFormatterAlternateCommand.AddToMenu(commandBar, commandBar.Controls.Count + 1, false);
			var copyTextCommand = Host.Loader.AddInInstance.AddButton(vsCommandControlType.vsCommandControlTypeButton, StringTable.GetString(33801), StringTable.GetString(34793),
																	   StringTable.GetString(34758), 0, string.Empty, vsCommandStyle.vsCommandStylePictAndText);
			var copyTextAlternateCommand = Host.Loader.AddInInstance.AddButton(vsCommandControlType.vsCommandControlTypeButton, StringTable.GetString(34693), StringTable.GetString(34662),
																				StringTable.GetString(34648), 0, string.Empty, vsCommandStyle.vsCommandStylePictAndText);
			copyTextCommand.AddClickHandler(new Doublet.ClickHandler(RunCopyTextHandler));
			copyTextCommand.AddToMenu(commandBar, commandBar.Controls.Count + 1, true);
			copyTextAlternateCommand.AddClickHandler(new Doublet.ClickHandler(RunCopyTextHandlerAlternate));
			copyTextAlternateCommand.AddToMenu(commandBar, commandBar.Controls.Count + 1, false);

			/// initialize Results grid command bar
			resultsGridCommandBar = Host.Loader.AddInInstance.AddCommandBar(ssmsCommandBar, StringTable.GetString(34584), ssmsCommandBar.Controls.Count + 1, false).CommandBar;
			var gridFocusPrimaryCommand = Host.Loader.AddInInstance.AddButton(vsCommandControlType.vsCommandControlTypeButton, StringTable.GetString(34530), StringTable.GetString(34502),
																			   StringTable.GetString(34465), 0, string.Empty, vsCommandStyle.vsCommandStylePictAndText);
			var gridFocusSecondaryCommand = Host.Loader.AddInInstance.AddButton(vsCommandControlType.vsCommandControlTypeButton, StringTable.GetString(34383), StringTable.GetString(34387),
																				 StringTable.GetString(34354), 0, string.Empty, vsCommandStyle.vsCommandStylePictAndText);
			gridFocusPrimaryCommand.AddClickHandler(new Doublet.ClickHandler(RunGridFocusPrimary));
			gridFocusPrimaryCommand.AddToMenu(resultsGridCommandBar, resultsGridCommandBar.Controls.Count + 1, false);
			gridFocusSecondaryCommand.AddClickHandler(new Doublet.ClickHandler(RunGridFocusSecondary));
			gridFocusSecondaryCommand.AddToMenu(resultsGridCommandBar, resultsGridCommandBar.Controls.Count + 1, false);
		}
	}

	#endregion

	#region Private Methods

	[Log]
	private bool ShowOptions()
	{
		// The using block disposes the dialog once the modal ShowDialog returns. The dialog result
		// is ignored, and the method reports true either way.
		using (var dialog = new OptionsDialog())
		{
			dialog.ShowDialog();
		}
		return true;
	}

	[Log]
	private void ScriptBulkInsert(string text)
	{
		new BulkInsertScripter(Host).RunStep(0);
	}

	[Log]
	private bool RunGridBackgroundLoader()
	{
		// A new GridBackgroundLoader is built on every click, so no state carries over between
		// runs. Element 8 is the primary step and the alternate handler below passes element 7.
		new GridBackgroundLoader(Host).RunStep(ArrayDataAccess.GetIntElement(8));
		return true;
	}

	[Log]
	private bool RunGridBackgroundLoaderAlternate()
	{
		new GridBackgroundLoader(Host).RunStep(ArrayDataAccess.GetIntElement(7));
		return true;
	}

	[Log]
	private bool RunCopyCellHandler()
	{
		// Element 8 is the primary step here, matching the other primary handlers.
		new CopyCellHandler(Host).RunStep(ArrayDataAccess.GetIntElement(8));
		return true;
	}

	[Log]
	private bool RunCopyCellHandlerAlternate()
	{
		new CopyCellHandler(Host).RunStep(ArrayDataAccess.GetIntElement(7));
		return true;
	}

	[Log]
	private bool RunValueCopier()
	{
		// Same pattern as the other handlers: a fresh ValueCopier per click, primary step from
		// element 8.
		new ValueCopier(Host).RunStep(ArrayDataAccess.GetIntElement(8));
		return true;
	}

	[Log]
	private bool RunValueCopierAlternate()
	{
		new ValueCopier(Host).RunStep(ArrayDataAccess.GetIntElement(7));
		return true;
	}

	[Log]
	private bool RunCopyTextHandler()
	{
		// CopyTextHandler follows the same pattern, with element 8 for the primary command.
		new CopyTextHandler(Host).RunStep(ArrayDataAccess.GetIntElement(8));
		return true;
	}

	[Log]
	private bool RunCopyTextHandlerAlternate()
	{
		new CopyTextHandler(Host).RunStep(ArrayDataAccess.GetIntElement(7));
		return true;
	}

	[Log]
	private bool RunCopyCellHandlerWithOption()
	{
		// This matches RunCopyCellHandlerAlternate, element 7, except for the extra true argument.
		// Its button is the first one added in the copy-cell group.
		new CopyCellHandler(Host).RunStep(ArrayDataAccess.GetIntElement(7), true);
		return true;
	}

	[Log]
	private bool RunValueFormatter()
	{
		// Element 8 again selects the primary step, and RunValueFormatterAlternate passes element
		// 7.
		new ValueFormatter(Host).RunStep(ArrayDataAccess.GetIntElement(8));
		return true;
	}

	[Log]
	private bool RunValueFormatterAlternate()
	{
		new ValueFormatter(Host).RunStep(ArrayDataAccess.GetIntElement(7));
		return true;
	}

	[Log]
	private bool RunGridFocusPrimary()
	{
		// GridFocusHelpers exposes two separate entry points instead of taking a step number. That
		// is why these two handlers do not use ArrayDataAccess.
		new GridFocusHelpers(Host).RunPrimary();
		return true;
	}

	[Log]
	private bool RunGridFocusSecondary()
	{
		// This is the second grid-focus command, sharing the results-grid bar with
		// RunGridFocusPrimary.
		new GridFocusHelpers(Host).RunSecondary();
		return true;
	}

	#endregion

	#region Constructors

	[Log]
	static InsertStatementsPackage()
	{
		// A static constructor runs once, before any instance is created or any static member is
		// touched. So this context entry is already in place whenever code reaches the settings
		// through this class.
		InsertStatementsSettings.GetInstance().Context[StringTable.GetString(35317)] = StringTable.GetString(35279);
	}

	#endregion
}
