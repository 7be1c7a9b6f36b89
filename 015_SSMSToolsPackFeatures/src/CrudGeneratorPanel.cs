/*
 * Runs script generation on a worker and inserts the result at the start of the active editor
 * document. ExecuteWork stores the generated script in worker.Result, so InsertResultText must run
 * after it has succeeded. GenerateDatabase builds a name fragment from indexes, chosen by which
 * group of looked-up strings the input matches. The static constructor sets one settings context
 * entry before any instance is used.
 */
using System.Configuration;
using System.Runtime.InteropServices;
using EnvDTE;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;

[ComVisible(false)]
public partial class CrudGeneratorPanel : Quadruple
{
    private ReplacementSettings replacementSettings;

    static CrudGeneratorPanel()
    {
        SSMSToolsPackFeatures.CrudGenerator.CRUDGeneratorSettings.Default.Context[StringTable.GetString(94237)] = StringTable.GetString(94215);
    }

    public override ApplicationSettingsBase Settings
    {
        get { return SSMSToolsPackFeatures.CrudGenerator.CRUDGeneratorSettings.Default; }
    }

    public bool ExecuteWork(Triple worker)
    {
        // Cancellation is checked only here, after the first progress report and before generation
        // starts.
        worker.ReportProgress(ResourceTables.GetInt(4));
        if (worker.CancellationPending)
            return false;

        // On cancellation, false is returned and Result is left unchanged.
        worker.Result = GenerateScript(worker);
        worker.ReportProgress(ResourceTables.GetInt(66));
        return true;
    }

    public bool InsertResultText(Triple worker)
    {
        Window window = Package.Editor.GetActiveWindow();
        // With no active window or no text document, false is returned and nothing is inserted.
        if (window == null)
            return false;

        TextDocument document = Twosome.GetFirst(window);
        if (document == null)
            return false;

        // Text goes before any existing content; a null Result makes ToString throw.
        document.StartPoint.CreateEditPoint().Insert(worker.Result.ToString());
        return true;
    }

    private bool ShowCrudDialog()
    {
        using (var dialog = new CrudDialog(replacementSettings))
        {
            // The dialog result is ignored; the method returns true however the dialog closes.
            dialog.ShowDialog();
        }

        return true;
    }

    private string GenerateDatabase(string desString, int serverIndex, int resultsIndex, int autoIndex)
    {
        // Any desString outside the three groups yields this empty string.
        var desDatabase = string.Empty;
        if (desString == StringTable.GetString(83976) || desString == StringTable.GetString(84080))
        {
            // With serverIndex 2 and resultsIndex 5 this gives prefix + "2" + separator + "5" +
            // suffix, where prefix, separator and suffix are the looked-up strings.
            desDatabase = StringTable.GetString(84088) + serverIndex + StringTable.GetString(84090) + resultsIndex
                          + StringTable.GetString(84071);
        }
        else if (desString == StringTable.GetString(84065) || desString == StringTable.GetString(84075)
                                                           || desString == StringTable.GetString(84056))
        {
            desDatabase = StringTable.GetString(84088) + resultsIndex + StringTable.GetString(84071);
        }
        else if (desString == StringTable.GetString(84039) || desString == StringTable.GetString(84047)
                                                           || desString == StringTable.GetString(84150)
                                                           || desString == StringTable.GetString(84157)
                                                           || desString == StringTable.GetString(84155)
                                                           || desString == StringTable.GetString(84141))
        {
            // An autoIndex of -1 selects a fixed string instead of the indexed form.
            if (autoIndex == -1)
                desDatabase = StringTable.GetString(84138);
            else
                desDatabase = StringTable.GetString(84088) + autoIndex + StringTable.GetString(84071);
        }

        return desDatabase;
    }

    /// <summary>
    /// Value type holding server, database, credentials, connection info, connection string and
    /// title together.
    /// </summary>
    private struct ConnectionInfoHolder
    {
        public string ServerName;
        public string DatabaseName;
        public string UserName;
        public string Password;
        public UIConnectionInfo ConnectionInfo;
        public string ConnectionString;
        public string Title;
    }
}
