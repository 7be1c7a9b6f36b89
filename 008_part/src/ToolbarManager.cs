/*
 * Builds the add-in's menus once, in the constructor, through a CommandRegistry created over the
 * connector. It exposes the resulting command bars and the registry. Depending on use_new_toolbar,
 * the top popup goes either onto the main menu bar without a group or onto the legacy menu bar, at
 * position 12 in both cases. A toolbar is also added, along with a popup of the same caption on
 * each of three context bars.
 */
#region using...

using Microsoft.VisualStudio.CommandBars;

#endregion

public class ToolbarManager
{
	AddInConnector objMenuManager;
	CommandRegistry _commandRegistry;
	CommandBar m_MenuBar;
	CommandBar m_ToolBar;
	CommandBar m_ExtraBar1;
	CommandBar m_ExtraBar2;
	CommandBar m_ExtraBar3;

	public ToolbarManager(AddInConnector addin1, bool use_new_toolbar)
	{
		objMenuManager = addin1;
		_commandRegistry = new CommandRegistry(objMenuManager);

		if (use_new_toolbar)
			m_MenuBar = _commandRegistry.AddPopupWithoutGroup(_commandRegistry.MainMenuBar, "SSMS Tools", 12).CommandBar;
		else
			m_MenuBar = _commandRegistry.AddPopup(_commandRegistry.LegacyMenuBar, "SSMS Tools", 12, true).CommandBar;

		m_ToolBar = _commandRegistry.AddToolBar("SSMS Tools", 1);

		// Position Controls.Count + 1 places the popup after all existing controls, so a context
		// bar with 7 controls gets it at position 8.
		m_ExtraBar1 = _commandRegistry.AddPopup(_commandRegistry.ContextBar1, "SSMS Tools", _commandRegistry.ContextBar1.Controls.Count + 1, true).CommandBar;
		m_ExtraBar2 = _commandRegistry.AddPopup(_commandRegistry.ContextBar2, "SSMS Tools", _commandRegistry.ContextBar2.Controls.Count + 1, true).CommandBar;
		m_ExtraBar3 = _commandRegistry.AddPopup(_commandRegistry.ContextBar3, "SSMS Tools", _commandRegistry.ContextBar3.Controls.Count + 1, true).CommandBar;
	}

	public CommandBar MenuBar { get { return m_MenuBar; } }
	public CommandBar ToolBar { get { return m_ToolBar; } }
	public CommandBar ExtraBar1 { get { return m_ExtraBar1; } }
	public CommandBar ExtraBar2 { get { return m_ExtraBar2; } }
	public CommandBar ExtraBar3 { get { return m_ExtraBar3; } }
	/// <summary>
	/// Returns the registry that built these bars, the only way to reach it outside this class.
	/// </summary>
	public CommandRegistry Factory { get { return _commandRegistry; } }
}
