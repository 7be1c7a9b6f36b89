/*
 * Builds the add-in's menus and toolbars once, in the constructor, through one CommandRegistry,
 * and exposes them along with the registry as Builder. The main popup is placed either on the menu
 * bar or on the alternate menu bar, depending on addAtPosition, in both cases at position 12. A
 * separate standalone command bar is created. Popups are appended to the editor, debug and extra
 * context menus.
 */
using Microsoft.VisualStudio.CommandBars;

public class ToolbarSetup {
	private VsAddIn2 addIn;

	private CommandRegistry registry;

	private CommandBar mainBar;

	private CommandBar toolsBar;

	private CommandBar editorBar;

	private CommandBar debugBar;

	private CommandBar extraBar;

	public ToolbarSetup(VsAddIn2 addIn, bool addAtPosition) {
		this.addIn = addIn;
		this.registry = new CommandRegistry(this.addIn);
		if (addAtPosition) {
			this.mainBar = this.registry.AddPopupAt(this.registry.MenuBar, EmbeddedResourceLoader.GetDataValue(5729), 12).CommandBar;
		} else {
			this.mainBar = this.registry.AddPopup(this.registry.AlternateMenuBar, EmbeddedResourceLoader.GetDataValue(5729), 12, true).CommandBar;
		}
		this.toolsBar = this.registry.CreateCommandBar(EmbeddedResourceLoader.GetDataValue(5754), 1);
		// Count + 1 places the popup after every existing control: with 7 controls it goes to
		// position 8. The editor and debug popups reuse the main popup's resource caption.
		this.editorBar = this.registry.AddPopup(this.registry.EditorContextBar, EmbeddedResourceLoader.GetDataValue(5729), this.registry.EditorContextBar.Controls.Count + 1, true).CommandBar;
		this.debugBar = this.registry.AddPopup(this.registry.DebugContextBar, EmbeddedResourceLoader.GetDataValue(5729), this.registry.DebugContextBar.Controls.Count + 1, true).CommandBar;
		// This popup alone takes its caption from a different resource.
		this.extraBar = this.registry.AddPopup(this.registry.ExtraContextBar, EmbeddedResourceLoader.GetDataValue(5706), this.registry.ExtraContextBar.Controls.Count + 1, true).CommandBar;
	}

	public CommandBar MainBar {
		get { return this.mainBar; }
	}

	public CommandBar ToolsBar {
		get { return this.toolsBar; }
	}

	public CommandBar EditorBar {
		get { return this.editorBar; }
	}

	public CommandBar DebugBar {
		get { return this.debugBar; }
	}

	public CommandBar ExtraBar {
		get { return this.extraBar; }
	}

	public CommandRegistry Builder {
		get { return this.registry; }
	}
}
