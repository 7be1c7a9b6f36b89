using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;

public partial class CrudGeneratorCommand
{
    /// <summary>
    /// The entry is added only when the query context bar exists; otherwise nothing is registered.
    /// </summary>
    private void BuildContextMenu()
    {
        // Make sure the context menu is there
        if (Host.Menus.QueryContextBar != null)
        {
            // First get the Control
            CommandBar masterControl = Host.Menus.Commands.GetPopup(Host.Menus.QueryContextBar, "QueryContext").CommandBar;
            var cmdControl = Host.Menus.Commands.CreateCommand(vsCommandControlType.vsCommandControlTypeButton, "CRUDGeneratorMenu", "&CRUD Gen Sproc Context Menu", "ToolsCRUDGeneratorSproc", 28, "");
            cmdControl.AddControlToMenu(masterControl);
            cmdControl.SetClickHandler(new CommandControl.ClickHandler(clDoCrudGeneratorSprocContextMenu));
        }
    }

    /// <summary>
    /// Always returns true, whatever the dialog result. The dialog gets the same replacement
    /// processor that generation uses.
    /// </summary>
    private bool clDoCrudGeneratorSprocContextMenu()
    {
        // We need an instance of CRUD Settings
        var frmCrudGeneratorSettingsInstance = new SettingsDialog2(_CRUDGSPDoc);

        // Need to create instance
        using (frmCrudGeneratorSettingsInstance)
        {
            // Show the form
            frmCrudGeneratorSettingsInstance.ShowDialog();
        }

        // Return.
        return true;
    }
}
