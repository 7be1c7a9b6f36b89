/*
 * Creates five command bars once, in the constructor, through a CommandRegistry built on the given
 * connector, and exposes them as read-only properties. The main bar is a popup on the menu bar
 * when useMainMenu is true, or a grouped popup under the tools menu otherwise. The other bars are
 * one standalone command bar and grouped popups added to three context menus. The registry itself
 * is exposed as Calc.
 */
using Microsoft.VisualStudio.CommandBars;

public class CommandBarSetup
{
	private DteConnector m_Connector;

	private CommandRegistry m_Registry;

	private CommandBar m_MainBar;

	private CommandBar m_SecondaryBar;

	private CommandBar m_ContextBar;

	private CommandBar m_ToolsBar;

	private CommandBar m_ExtrasBar;

	public CommandBarSetup(DteConnector connector, bool useMainMenu)
	{
		m_Connector = connector;
		m_Registry = new CommandRegistry(m_Connector);
		if (useMainMenu)
		{
			// Only the popup's CommandBar is kept, not the popup control. The same title string is
			// reused for the context and tools popups below.
			m_MainBar = m_Registry.AddPopup(m_Registry.MenuBar, StringTable.fe(3802), ConstantTable.fi(12)).CommandBar;
		}
		else
		{
			m_MainBar = m_Registry.AddPopupGrouped(m_Registry.ToolsMenu, StringTable.fe(3802), ConstantTable.fi(12), true).CommandBar;
		}
		m_SecondaryBar = m_Registry.AddCommandBar(StringTable.fe(3823), 1);
		// The position passed is Controls.Count + 1, one past the host menu's current controls; a
		// menu holding 7 controls gets 8.
		m_ContextBar = m_Registry.AddPopupGrouped(m_Registry.ContextMenu, StringTable.fe(3802), m_Registry.ContextMenu.Controls.Count + 1, true).CommandBar;
		m_ToolsBar = m_Registry.AddPopupGrouped(m_Registry.ToolsContextMenu, StringTable.fe(3802), m_Registry.ToolsContextMenu.Controls.Count + 1, true).CommandBar;
		m_ExtrasBar = m_Registry.AddPopupGrouped(m_Registry.ExtrasContextMenu, StringTable.fe(3839), m_Registry.ExtrasContextMenu.Controls.Count + 1, true).CommandBar;
	}

	public CommandBar MainBar
	{
		get
		{
			return m_MainBar;
		}
	}

	public CommandBar SecondaryBar
	{
		get
		{
			return m_SecondaryBar;
		}
	}

	public CommandBar ContextBar
	{
		get
		{
			return m_ContextBar;
		}
	}

	public CommandBar ToolsBar
	{
		get
		{
			return m_ToolsBar;
		}
	}

	public CommandBar ExtrasBar
	{
		get
		{
			return m_ExtrasBar;
		}
	}

	public CommandRegistry Calc
	{
		get
		{
			return m_Registry;
		}
	}
}
