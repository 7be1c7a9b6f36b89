using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Xunit;

public class DialogsAndPagesTests
{
    static Type AddInType(string name) => Type.GetType(name + ", SSMSAddIn", true);

    static object EdPlusSettings() => AddInType("SSMSToolsPackFeatures.EdPlus.EdPlusSettings").GetMethod("Default").Invoke(null, null);

    static void Set(object target, string name, object value) => target.GetType().GetProperty(name).SetValue(target, value);

    static T Find<T>(Control form, string field) where T : Control => (T)form.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

    // The licence stays in force: a key that is no Guid is turned away before anything is asked,
    // and a well-formed key or the trial is refused by the activation (nothing grants a licence).
    // (LicenseForm, the same dialog, reads its layout from the hidden tables and can't open here.)
    [Fact]
    public void LicenceDialogRefusesEveryActivation()
    {
        using (var form = (Form)Activator.CreateInstance(AddInType("SettingsForm"), true))
        {
            form.Show();
            var key = Find<TextBox>(form, "tbxActivationKey");
            var result = Find<TextBox>(form, "txtResult");
            key.Text = "not-a-key";
            Find<Button>(form, "btnActivateKey").PerformClick();
            Assert.Contains("The Activation Key is invalid", result.Text);

            key.Text = Guid.NewGuid().ToString();
            Find<Button>(form, "btnActivateKey").PerformClick();
            Assert.StartsWith("ERROR:\r\nLicense activation NOT succeeded.", result.Text);

            Find<Button>(form, "btnDemo").PerformClick();
            Assert.StartsWith("ERROR:\r\nLicense activation NOT succeeded.", result.Text);
        }
    }

    // Risky statements near the caret: UPDATE without WHERE and DROP TABLE of a real table are
    // found, a DELETE on a temp table and one with WHERE are not, and an unclosed BEGIN TRAN is
    // reported at its place, all in script order; a savepoint is no transaction of its own.
    [Fact]
    public void DangerousStatementVisitorFindsRiskyStatementsInScriptOrder()
    {
        var settings = EdPlusSettings();
        foreach (var name in new[] { "CheckForUpdateNoWhere", "CheckForDeleteNoWhere", "CheckForDropTable", "CheckForOpenTx", "IgnoreTempTables" })
        {
            Set(settings, name, true);
        }
        try
        {
            string[] Findings(string script)
            {
                IList<ParseError> errors;
                var fragment = new TSql150Parser(false).Parse(new System.IO.StringReader(script), out errors);
                Assert.Empty(errors);
                var visitor = (TSqlFragmentVisitor)Activator.CreateInstance(AddInType("DangerousStatementVisitor"), 0, 0);
                fragment.Accept(visitor);
                return ((System.Collections.IEnumerable)visitor.GetType().GetMethod("GetOrderedFindings").Invoke(visitor, null)).Cast<object>()
                    .Select(f => (string)f.GetType().GetField("Name").GetValue(f) + ":" + f.GetType().GetField("Description").GetValue(f)).ToArray();
            }
            Assert.Equal(new[] { "OPEN TRANSACTION:1 (Column l1)", "UPDATE:2 (Column l1)", "DROP TABLE:5 (Column l1)" },
                Findings("BEGIN TRAN\nUPDATE t SET a = 1\nDELETE FROM #tmp\nDELETE FROM t WHERE a = 1\nDROP TABLE #a, b\n"));
            // A savepoint opens no transaction: committed, the script leaves none open; rolled back to, it stays open.
            Assert.Empty(Findings("BEGIN TRAN\nSAVE TRAN s\nCOMMIT\n"));
            Assert.Equal(new[] { "OPEN TRANSACTION:1 (Column l1)" }, Findings("BEGIN TRAN\nSAVE TRAN s\nROLLBACK TRAN s\n"));
        }
        finally { ((System.Configuration.ApplicationSettingsBase)settings).Reset(); }   // later runs of Query.Execute see no checks
    }

    // The editor options page loads the settings into its controls and writes them back on OK;
    // the tab sort order goes through the list and comes back in the same shape.
    [Fact]
    public void EditorOptionsPageWritesItsControlsBackToTheSettings()
    {
        var settings = EdPlusSettings();
        Set(settings, "TabSortingOrder", "PU \u001dPP ");
        Set(settings, "Enabled", false);
        using (var form = (Form)Activator.CreateInstance(AddInType("EdPlusOptionsForm"), true))
        {
            Find<CheckBox>(form, "enabledCheckBox").Checked = true;
            Assert.True((bool)form.GetType().GetMethod("ApplySettings", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null));
        }
        try
        {
            Assert.Equal(true, settings.GetType().GetProperty("Enabled").GetValue(settings));
            Assert.Equal("PU \u001dPP ", settings.GetType().GetProperty("TabSortingOrder").GetValue(settings));
        }
        finally { ((System.Configuration.ApplicationSettingsBase)settings).Reset(); }
    }

    // The Excel export page turns fast save off when it has no folder to save to.
    [Fact]
    public void ExcelExportPageTurnsFastSaveOffWithoutAFolder()
    {
        var settings = AddInType("SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings").GetMethod("GetInstance").Invoke(null, null);
        Set(settings, "FastSaveGridResults", true);
        Set(settings, "FastSaveGridResultsFolder", "");
        using (var form = (Form)Activator.CreateInstance(AddInType("ExcelExportOptionsPage"), true))
        {
            Assert.True(Find<CheckBox>(form, "chkFastSaveGridResults").Checked);
            Assert.True((bool)form.GetType().GetMethod("ApplySettings", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null));
            Assert.False(Find<CheckBox>(form, "chkFastSaveGridResults").Checked);
        }
        Assert.Equal(false, settings.GetType().GetProperty("FastSaveGridResults").GetValue(settings));
    }

    // The INSERT script page puts back the stored batch size when the text is no number, and
    // writes a number back on OK.
    [Fact]
    public void InsertStatementsPageKeepsTheBatchSizeANumber()
    {
        var settings = AddInType("SSMSToolsPackFeatures.InsertStatements.InsertStatementsSettings").GetMethod("Current").Invoke(null, null);
        Set(settings, "BatchSize", 100UL);
        using (var form = (Form)Activator.CreateInstance(AddInType("InsertStatementsOptionsForm"), true))
        {
            var batchSize = Find<TextBox>(form, "txtBatchSize");
            var leave = form.GetType().GetMethod("txtBatchSize_Leave", BindingFlags.Instance | BindingFlags.NonPublic);
            batchSize.Text = "-5";
            leave.Invoke(form, new object[] { batchSize, EventArgs.Empty });
            Assert.Equal("100", batchSize.Text);
            batchSize.Text = "250";
            leave.Invoke(form, new object[] { batchSize, EventArgs.Empty });
            Assert.True((bool)form.GetType().GetMethod("ApplySettings", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null));
        }
        Assert.Equal(250UL, settings.GetType().GetProperty("BatchSize").GetValue(settings));
    }

    // A stored date format that the page does not list selects no entry; OK keeps it.
    [Fact]
    public void InsertStatementsPageKeepsAStoredDateFormatItDoesNotList()
    {
        var settings = AddInType("SSMSToolsPackFeatures.InsertStatements.InsertStatementsSettings").GetMethod("Current").Invoke(null, null);
        Set(settings, "SelectedDateTimeFormat", "dd/MM/yyyy HH:mm");
        try
        {
            using (var form = (Form)Activator.CreateInstance(AddInType("InsertStatementsOptionsForm"), true))
                Assert.True((bool)form.GetType().GetMethod("ApplySettings", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null));
            Assert.Equal("dd/MM/yyyy HH:mm", settings.GetType().GetProperty("SelectedDateTimeFormat").GetValue(settings));
        }
        finally { Set(settings, "SelectedDateTimeFormat", "yyyyMMdd HH:mm:ss.fff"); }
    }
}
