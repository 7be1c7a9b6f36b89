using EnvDTE80;
using Microsoft.Data.SqlClient;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.VisualStudio.TextManager.Interop;
using SSMSToolsPackFeatures.EdPlus;

/// <summary>
/// The object-definition command, declared nowhere in the first commit: the EdPlus feature (013
/// EdPlusWorkspaceManager.AddCommands) puts "Show Object Definition" on the Tools menu with the
/// handler <c>gm.a</c> (this class). That feature is not built (it needs the shell's WPF tab types), so, as with
/// the statement runner, the connector creates the command, which registers itself as the feature
/// does.
/// </summary>
internal sealed class ObjectDefinitionCommands
{
    private const string DefinitionQuery = "SELECT OBJECT_DEFINITION(OBJECT_ID(@name))";

    private readonly AddInConnector connector;

    public ObjectDefinitionCommands(AddInConnector connector)
    {
        this.connector = connector;
        string definitionShortcut = EdPlusSettings.GetInstance().ShowObjectDefinitionShortCut.Trim();
        if (definitionShortcut != "")
        {
            definitionShortcut = connector.CommandEvents.KeyBindingShortCutPrefix + definitionShortcut;
        }
        CommandBinder command = connector.MenuHelper.CommandManager.AddCommand(vsCommandControlType.vsCommandControlTypeButton, "Show Object Definition", "Show Object Definition", "Show Object Definition", 0, definitionShortcut, vsCommandStyle.vsCommandStyleText);
        command.SetExecuteHandler(new CommandBinder.ClickHandler(this.ShowObjectDefinition));
        command.AddButtonAt(connector.MenuHelper.ToolsMenu, connector.MenuHelper.ToolsMenu.Controls.Count + 1, false);
    }

    /// <summary>
    /// Reads the definition of the object named under the caret of the active query window (as
    /// find in Object Explorer reads the name) on that window's connection, and opens it in a new
    /// query window on the same connection. False where the window, its connection, the name or
    /// the definition is missing.
    /// </summary>
    internal bool ShowObjectDefinition()
    {
        if (!EdPlusSettings.GetInstance().Enabled)
            return false;

        IVsTextView textView = this.connector.ScriptWindows.ActiveTextView;
        UIConnectionInfo connection = (this.connector.ScriptWindows.ActiveEditorControl as SqlScriptEditorControl)?.Connection;
        if (textView == null || connection == null)
            return false;
        if (FindInOeCommands.NameUnderCaret(textView, out string name) == null)
            return false;

        string definition;
        using (SqlConnection sqlConnection = new SqlConnection(SqlConnectionHelper.GetConnectionString(connection)))
        using (SqlCommand command = new SqlCommand(DefinitionQuery, sqlConnection))
        {
            command.Parameters.AddWithValue("@name", name);
            sqlConnection.Open();
            definition = command.ExecuteScalar() as string;
        }
        if (definition == null)
            return false;

        this.connector.ScriptWindows.OpenScriptWindow(definition, connection);
        return true;
    }
}
