using System;
using Microsoft.VisualStudio.CommandBars;


/// <summary>
/// The host command bars that CommandBarSet puts the add-in's popups on, and the add-in toolbar.
/// </summary>
public sealed partial class CommandRegistry {
    public CommandBar MenuBar {
        get { return Bars["MenuBar"]; }
    }

    public CommandBar ToolsMenu {
        get { return Bars["Tools"]; }
    }

    public CommandBar ObjectExplorerContextMenu {
        get { return Bars["Object Explorer Context"]; }
    }

    public CommandBar EditorContextMenu {
        get { return Bars["SQL Files Editor Context"]; }
    }

    public CommandBar QueryMenu {
        get { return Bars["Query"]; }
    }

    /// <summary>The results grid's context menu.</summary>
    public CommandBar GridContextMenuBar {
        get { return Bars["SQL Results Grid Tab Context"]; }
    }

    /// <summary>
    /// The toolbar with this name, created temporary at the given MsoBarPosition when the host has
    /// none yet.
    /// </summary>
    public CommandBar FindOrAddBar( string name, int position ) {
        foreach( CommandBar bar in Bars )
            if( bar.Name == name )
                return bar;
        return Bars.Add( name, position, Type.Missing, true );
    }

    private CommandBars Bars {
        get { return (CommandBars) service.Dte.CommandBars; }
    }
}
