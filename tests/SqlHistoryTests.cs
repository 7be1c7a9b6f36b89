using static TestHost;
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// SQL history (012 SqlHistoryFeature, created by the connector at the start)
public class SqlHistoryTests
{
    [Fact]
    public void AQueryTheWriterLogsIsFoundByTheHistoryWindowOpenedFromItsCommand()
    {
        // The logger settings read each value under a hidden key, and the stand-in answers the key's
        // digits; the test gives the values under those names (the getters' keys).
        var settings = (ApplicationSettingsBase)Type.GetType("SSMSToolsPackFeatures.SqlHistory.ActionLoggerSettings, SSMSAddIn").GetMethod("GetDefault").Invoke(null, null);
        var folder = Path.Combine(Path.GetTempPath(), "history-" + Guid.NewGuid().ToString("N"));
        var values = new (string, object)[] { ("17017", true), ("17305", 0), ("17343", folder), ("17185", false), ("17159", 10), ("17251", "H"),
            ("16523", "S"), ("32421", "T"), ("16627", false), ("32473", false), ("16715", folder + "-tabs"), ("16429", 1), ("16461", 0) };
        foreach (var (name, value) in values) Set(settings, name, value);
        try
        {
            WithHost((host, connector) =>
            {
                // The writer the feature logs each run with: one file a window and day, under the day's folder.
                var entryType = Type.GetType("ActionLogEntry, SSMSAddIn");
                object entry = Activator.CreateInstance(entryType);
                foreach (var (field, value) in new (string, object)[] { ("a", DateTime.Now), ("b", "SQLQuery1.sql"), ("c", "select 42 as answer"), ("d", "user"), ("e", "machine - (local)") })
                    entryType.GetField(field).SetValue(entry, value);
                var writer = Activator.CreateInstance(Type.GetType("ActionLogWriter, SSMSAddIn"), true);
                writer.GetType().GetMethod("Log").Invoke(writer, new[] { entry });
                Assert.Single(Directory.GetFiles(Path.Combine(folder, DateTime.Today.ToString("yyyy-MM-dd")), "*.sqc"));

                All(host.MenuBar.Items).Single(i => i.Text == "30324").PerformClick();      // "open history", its caption a hidden text
                var form = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "HistoryBrowserForm");
                T Field<T>(string name) => (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                Field<TextBox>("txtFilter").Text = "ANSWER";
                Field<Button>("btnSearch").PerformClick();
                for (var until = DateTime.Now.AddSeconds(20); !Field<Button>("btnSearch").Enabled && DateTime.Now < until; ) Application.DoEvents();

                var runs = Field<DataGridView>("dgRuns");
                Assert.Equal(1, runs.Rows.Count);
                Assert.Equal("select 42 as answer", runs[0, 0].Value);
                Assert.Equal("select 42 as answer", Field<RichTextBox>("txtSql").Text);
                form.Close();
            });
        }
        finally
        {
            foreach (var (name, _) in values) { settings.Properties.Remove(name); settings.PropertyValues.Remove(name); }
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
        }
    }
}
