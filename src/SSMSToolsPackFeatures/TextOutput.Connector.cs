internal partial class TextOutput
{
    /// <summary>The connector: the query window, its results pane and its grids.</summary>
    protected AddInConnector ExplorerContext;
}
