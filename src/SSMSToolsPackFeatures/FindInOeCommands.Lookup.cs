using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

/// <summary>
/// The other half of the find-in-Object-Explorer commands: it registers them and finds the object
/// named under the caret of a query window in Object Explorer.
/// </summary>
internal sealed partial class FindInOeCommands
{
    /// <summary>The connector, under the name this copy reaches the add-in's helpers by.</summary>
    private readonly AddInConnector Global;
    private readonly ObjectExplorerConnector navigator;

    public FindInOeCommands(AddInConnector connector)
    {
        this.Global = connector;
        this.navigator = new ObjectExplorerConnector(connector);
        this.AddMenuShowInOEExplorer();
        this.AddContextMenuShowInOE();
    }

    /// <summary>The frame lookup, which the workspace manager reaches through the connector's script windows.</summary>
    private ScriptWindowManager EdPlusWorkspaceManager
    {
        get { return this.Global.ScriptWindows; }
    }

    // The two commands run the checks their twins in EdPlusWorkspaceManager are given as handlers.
    private bool OnShowInOEExecute()
    {
        return this.IsFindInOeEnabled();
    }

    private bool OnShowInOEContextExecute()
    {
        return this.IsFindInOeEnabledForWindow();
    }

    /// <summary>The frame of the document that has the focus, on whose editor the context menu opens.</summary>
    private object GetFocusedGridObject()
    {
        return this.Global.ScriptWindows.ActiveDocumentFrame;
    }

    /// <summary>
    /// Reads the object name under the caret of the frame's query editor, looks it up in the object
    /// catalogue of the window's connection and has the navigator show it in Object Explorer (the
    /// window's database when the catalogue does not hold it).
    /// </summary>
    private bool CanShowInOE(object windowFrame)
    {
        object view = null;
        (windowFrame as IVsWindowFrame)?.GetProperty((int)__VSFPROPID.VSFPROPID_DocView, out view);
        IVsTextView textView = null;
        (view as IVsCodeWindow)?.GetLastActiveView(out textView);
        UIConnectionInfo connection = (view as SqlScriptEditorControl)?.Connection;
        if (textView == null || connection == null)
            return false;
        SchemaObjectName name = NameUnderCaret(textView, out _);
        if (name == null)
            return false;
        string[] schema = name.SchemaIdentifier == null ? new string[0] : new[] { name.SchemaIdentifier.Value };
        ResourceNode node = this.Global.Catalog.LookupEntries(ArgumentPacker.ReplaceMachineName(connection.ServerNameNoDot), UIConnectionInfoUtil.GetDatabaseName(connection), name.BaseIdentifier.Value, true, schema).FirstOrDefault();
        return this.navigator.ConnectOrActivate(connection, node) == ConnectionResult.Connected;
    }

    /// <summary>
    /// The object name under the caret of the text view (ScriptDom), and its text; null where the
    /// word there parses as no object name. The object definition's command (gm) reads it too.
    /// </summary>
    internal static SchemaObjectName NameUnderCaret(IVsTextView textView, out string word)
    {
        word = null;
        textView.GetCaretPos(out int line, out int column);
        textView.GetBuffer(out IVsTextLines buffer);
        buffer.GetLengthOfLine(line, out int length);
        buffer.GetLineText(line, 0, line, length, out string text);
        Match match = Regex.Matches(text, @"[\w\.\[\]""#@$]+").Cast<Match>().FirstOrDefault(m => m.Index <= column && column <= m.Index + m.Length);
        if (match == null)
            return null;
        SchemaObjectName name = ArgumentPacker.CreateTSqlParser(false).ParseSchemaObjectName(new StringReader(match.Value), out var errors);
        if (name == null || name.BaseIdentifier == null)
            return null;
        word = match.Value;
        return name;
    }
}
