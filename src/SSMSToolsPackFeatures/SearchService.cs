using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Microsoft.Data.SqlClient;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

/// <summary>
/// The object search (016 <c>SavedSearchForm</c>'s owner, declared in no part; written from the form's
/// calls). The connector creates it at its start; "Search Objects" on the Object Explorer's node menu
/// opens the form on the selected node's connection. Its saved searches are kept in the grid
/// search's settings (<c>SearchTabPageSettings</c>), which the grid search's feature writes and reads.
/// </summary>
public class SearchService : SettingsSerializer
{
    private const string DatabasesQuery = "SELECT name FROM sys.databases WHERE state = 0 ORDER BY name";

    private const string ObjectsQuery =
        "SELECT o.object_id, o.type, SCHEMA_NAME(o.schema_id) + N'.' + o.name, " +
        "ISNULL(STUFF((SELECT N', ' + p.permission_name FROM sys.database_permissions p " +
        "JOIN sys.database_principals u ON u.principal_id = p.grantee_principal_id " +
        "WHERE p.major_id = o.object_id AND SUSER_SNAME(u.sid) = ISNULL(@login, SUSER_SNAME()) FOR XML PATH('')), 1, 2, N''), N'') " +
        "FROM sys.objects o WHERE o.is_ms_shipped = 0 AND o.type IN ('P', 'TR', 'V', 'FN', 'IF', 'TF', 'U') " +
        "AND o.name LIKE N'%' + @pattern + N'%' ORDER BY o.name";

    public SearchService(AddInConnector owner) : base(owner)
    {
        owner.ObjectExplorer.CurrentNode.AddChild(new ExplorerMenuNode("Search Objects", this.OpenSearch));
    }

    private void OpenSearch(string label)
    {
        ServiceLocator.ObjectExplorerService.GetSelectedNodes(out int count, out INodeInformation[] nodes);
        using (SavedSearchForm form = new SavedSearchForm(this, this.Owner.ObjectExplorer.GetConnectionInfo(nodes[0])))
            form.ShowDialog();
    }

    /// <summary>The connection's server's online databases.</summary>
    public IList<string> GetDatabases(UIConnectionInfo connection)
    {
        List<string> names = new List<string>();
        using (SqlConnection sqlConnection = new SqlConnection(SqlConnectionHelper.GetConnectionString(connection)))
        using (SqlCommand command = new SqlCommand(DatabasesQuery, sqlConnection))
        {
            sqlConnection.Open();
            using (SqlDataReader reader = command.ExecuteReader())
                while (reader.Read())
                    names.Add(reader.GetString(0));
        }
        return names;
    }

    /// <summary>
    /// The objects whose names contain the pattern, in each of the databases (a comma-separated list;
    /// empty: the connection's own), with the login's privileges on them (without a login and with
    /// integrated authentication, the connection's own login): a "Privileges" table of databases
    /// and an "Object" table of their objects, related as "Object". An object's type is the form's
    /// type bit (procedure 1, trigger 4, view 8, function 16, table 32).
    /// </summary>
    public DataSet Search(DatabaseWorker worker, UIConnectionInfo connection, string pattern, string database, string login, bool useIntegratedAuth)
    {
        DataSet data = new DataSet();
        DataTable databases = data.Tables.Add("Privileges");
        databases.Columns.Add("check", typeof(bool));
        databases.Columns.Add("Name");
        databases.Columns.Add("Login");
        databases.Columns.Add("Objects", typeof(int));
        DataTable objects = data.Tables.Add("Object");
        objects.Columns.Add("check", typeof(bool));
        objects.Columns.Add("Database");
        objects.Columns.Add("Type", typeof(int));
        objects.Columns.Add("Name");
        objects.Columns.Add("Privileges");
        objects.Columns.Add("ObjectId", typeof(int));
        data.Relations.Add("Object", databases.Columns["Name"], objects.Columns["Database"]);
        object loginValue = string.IsNullOrEmpty(login) && useIntegratedAuth ? System.DBNull.Value : login;
        string[] names = database == "" ? new[] { UIConnectionInfoUtil.GetDatabaseName(connection) } : database.Split(',');
        foreach (string name in names)
        {
            if (worker.CancellationPending)
                break;
            UIConnectionInfo databaseConnection = connection.Copy();
            UIConnectionInfoUtil.SetDatabaseName(databaseConnection, name);
            DataRow row = databases.Rows.Add(true, name, login, 0);
            using (SqlConnection sqlConnection = new SqlConnection(SqlConnectionHelper.GetConnectionString(databaseConnection)))
            using (SqlCommand command = new SqlCommand(ObjectsQuery, sqlConnection))
            {
                command.Parameters.AddWithValue("@pattern", pattern);
                command.Parameters.AddWithValue("@login", loginValue);
                worker.SetResource(command);
                sqlConnection.Open();
                using (SqlDataReader reader = command.ExecuteReader())
                    for (; reader.Read(); row["Objects"] = (int)row["Objects"] + 1)
                        objects.Rows.Add(true, name, TypeBit(reader.GetString(1).Trim()), reader.GetString(2), reader.GetString(3), reader.GetInt32(0));
            }
        }
        return data;
    }

    private static int TypeBit(string type)
    {
        switch (type)
        {
            case "P": return 1;
            case "TR": return 4;
            case "V": return 8;
            case "U": return 32;
            default: return 16;
        }
    }
}
