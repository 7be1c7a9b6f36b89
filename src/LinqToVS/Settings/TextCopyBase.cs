using System.Collections.Generic;
using LinqToVS.Settings;
using Microsoft.SqlServer.Management.UI.Grid;

namespace LinqToVS.Settings
{
    /// <summary>Where the scripted text goes: the editor or the clipboard, the 3 and 4 of its twins (012 GridExporter, 016 ClipboardCopier).</summary>
    internal enum eOutputTargetSettings
    {
        None = 0,
        ClipboardTargeted = 3,
        FileTargeted = 4
    }
}

/// <summary>
/// 016's grid scripting base (declared in no part; written from its callers): the grid commands' base with the grids
/// to script, the output target, and the connector under the name these commands reach it by.
/// </summary>
internal abstract class TextCopyBase : GridCommandBase
{
    protected eOutputTargetSettings OutputTargetSettings;

    protected TextCopyBase(AddInConnector host) : base(host)
    {
    }

    protected IList<GridControl> Grids
    {
        get { return this.arr; }
        set { this.arr = value; }
    }

    protected AddInConnector EditorAccessor
    {
        get { return this.ExplorerContext; }
    }

    protected void WriteOutput(string text)
    {
        this.InsertText(text);
    }
}
