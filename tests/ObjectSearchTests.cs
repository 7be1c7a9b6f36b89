using static TestHost;
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class ObjectSearchTests
{

    // The object search, from a database's node menu: a search runs in the background on the node's
    // connection and stops there (no SQL Server), its error in a message box; then the page shows,
    // and the search text saved under a name comes back from the settings by that name, also after
    // a restart (the SQL client stops at its pool identity, Windows-only under Mono).
    [Fact]
    public void SearchingObjectsRunsUpToTheConnectionAndItsSavedSearchesComeBack()
    {
        var settings = Type.GetType("SSMSToolsPackFeatures.Search.SearchTabPageSettings, SSMSAddIn").GetMethod("GetDefault").Invoke(null, null);
        var saved = (StringCollection)settings.GetType().GetProperty("SavedSearchValues").GetValue(settings);
        saved.Clear();
        string error = null, loaded = null;
        object results = null;
        bool searched = false;
        var timer = new Timer { Interval = 50 };
        timer.Tick += delegate
        {
            var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "SavedSearchForm");
            if (form == null) return;
            if (!searched)
            {
                searched = true;
                Field<TextBox>(form, "TB_Search").Text = "Cust";
                Field<Button>(form, "btnSearch").PerformClick();
                return;
            }
            var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Text == "Form Template");
            if (box != null)
            {
                error = string.Join("|", box.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(box)));
                box.Close();
                return;
            }
            if (error == null || !Field<Panel>(form, "pagehide").Visible) return;
            timer.Stop();
            Field<ComboBox>(form, "TB_SavedSearches").Text = "customers";
            Field<Button>(form, "btnSave").PerformClick();
            Field<TextBox>(form, "TB_Search").Text = "";
            Field<ComboBox>(form, "TB_SavedSearches").Text = "customers";
            Field<Button>(form, "btnLoad").PerformClick();
            loaded = Field<TextBox>(form, "TB_Search").Text;
            results = form.GetType().GetMethod("GetLoadedData").Invoke(form, null);
            Field<TextBox>(form, "TB_Search").Text = "Order";
            Field<Button>(form, "btnSave").PerformClick();    // under the same name: replaces it
            form.Close();
        };
        WithHost((host, connector) =>
        {
            var search = NodeMenuItem(host, host.Explorer.Nodes[0].Nodes[0].Nodes[0], "Search Objects");    // (local) / Databases / master
            timer.Start();
            search.PerformClick();
        });
        timer.Dispose();
        Assert.Contains("There was a problem occured...", error);
        Assert.Equal("Cust", loaded);
        Assert.Null(results);
        Assert.Equal(new[] { "customers:Order" }, saved.Cast<string>());
        // The next start reads them from user.config.
        ((System.Configuration.ApplicationSettingsBase)settings).Reload();
        saved = (StringCollection)settings.GetType().GetProperty("SavedSearchValues").GetValue(settings);
        Assert.Equal(new[] { "customers:Order" }, saved.Cast<string>());
    }
}
