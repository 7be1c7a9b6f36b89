using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using SSMSToolsPackFeatures.ExcelExport;

public partial class ExcelExportPage
{
    /// <summary>
    /// The table export, on the Object Explorer's node menu: a database node lists its tables to
    /// pick, a table node exports itself.
    /// </summary>
    private void AddTableExportCommand()
    {
        base.Owner.ObjectExplorer.CurrentNode.AddChild(new ExplorerMenuNode("Export Tables to Excel", this.ExportTables));
    }

    private void ExportTables(string label)
    {
        ServiceLocator.ObjectExplorerService.GetSelectedNodes(out int count, out INodeInformation[] nodes);
        Urn urn = new Urn(nodes[0].Context);
        SqlConnectionInfo connection = (SqlConnectionInfo)nodes[0].Connection;
        SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder { DataSource = connection.ServerName, InitialCatalog = urn.GetNameForType("Database") ?? "", IntegratedSecurity = connection.UseIntegratedSecurity };
        if (!connection.UseIntegratedSecurity)
        {
            builder.UserID = connection.UserName;
            builder.Password = connection.Password;
        }
        string tableName = urn.GetNameForType("Table");
        SettingsHolder.Source = new ExportSource(builder.ConnectionString, urn.GetAttribute("Schema", "Table"), tableName);
        ExportFileItem export;
        using (ExcelExportForm form = new ExcelExportForm(tableName == null))
        {
            if (form.ShowDialog() != DialogResult.OK)
                return;
            export = new ExportFileItem { Length = form.NumericValue, Caption = form.FolderPath, Items = form.GetSelectedItems().Select(item => new StatementInfo(item.GetPageIndex(), item.GetLabel(), item.GetTitle())).ToList() };
        }
        ProgressForm progress = new ProgressForm(this.ExportTablesToExcel, this._ExportEachResultSetToExcel, "Export to Excel", false);
        progress.SetPayload(export);
        progress.Start();
    }

    /// <summary>
    /// Each table's first rows (the form's row count) to a workbook of its own in the chosen folder;
    /// the last workbook is the one opened when done.
    /// </summary>
    private bool ExportTablesToExcel(DatabaseWorker worker)
    {
        ExportFileItem export = worker.ExportedFile as ExportFileItem;
        ExcelExporter exporter = new ExcelExporter(export.Caption, ExcelExportSettings.GetInstance().MaxRowsPerExcelFile, worker);
        foreach (StatementInfo table in export.Items)
        {
            using (SqlConnection connection = SettingsHolder.Source.CreateConnection())
            {
                connection.Open();
                SqlCommand command = new SqlCommand("SELECT TOP (@rows) * FROM [" + table.GetLeadingText().Replace("]", "]]") + "].[" + table.GetTrailingText().Replace("]", "]]") + "]", connection);
                command.Parameters.AddWithValue("@rows", (long)export.Length);
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    exporter.ExportDataReader(reader, table.GetLeadingText() + "." + table.GetTrailingText());
                }
            }
            if (worker.CancellationPending)
                return false;
        }
        export.FilePath = exporter.PartNames.LastOrDefault() ?? "";
        return true;
    }
}
