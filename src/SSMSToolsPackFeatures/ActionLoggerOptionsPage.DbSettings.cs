using System.Data.SqlClient;
using System.Windows.Forms;
using SSMSToolsPackFeatures.SqlHistory;

internal sealed partial class ActionLoggerOptionsPage
{
    /// <summary>Instance -> GUI: the database tab.</summary>
    private void _loadDbSettings()
    {
        _setDbSaveEnabled(ActionLoggerSettings.GetInstance().DbSaveEnabled);
        txtDbSaveConnString.Text = ActionLoggerSettings.GetInstance().DbSaveConnString;
        _setDbSaveInterval(ActionLoggerSettings.GetInstance().DbSaveInterval);
        rtxDbSaveInsertScript.Text = ActionLoggerSettings.GetInstance().DbSaveInsertScript;
    }

    /// <summary>The connection string must parse and the insert script must not be empty.</summary>
    private bool _checkDbSettings()
    {
        try
        {
            new SqlConnectionStringBuilder(txtDbSaveConnString.Text);
        }
        catch (System.ArgumentException ex)
        {
            MessageBox.Show(ex.Message, "SQL History", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }
        if (txtDbSaveConnString.Text.Trim() == "" || rtxDbSaveInsertScript.Text.Trim() == "")
        {
            MessageBox.Show("Enter a connection string and an insert script.", "SQL History", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }
        return true;
    }
}
