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

    // The logger settings read each value under a hidden key, and the stand-in answers the key's
    // digits; the tests give the values under those names (the getters' keys).
    static void WithSettings(string folder, int fileSaveInterval, Action body)
    {
        var settings = (ApplicationSettingsBase)Type.GetType("SSMSToolsPackFeatures.SqlHistory.ActionLoggerSettings, SSMSAddIn").GetMethod("GetDefault").Invoke(null, null);
        var values = new (string, object)[] { ("17017", true), ("17305", fileSaveInterval), ("17343", folder), ("17185", false), ("17159", 10), ("17213", ""), ("17373", ""),
            ("17251", "H"), ("16523", "S"), ("32421", "T"), ("16627", false), ("32473", false), ("32293", false), ("16715", folder + "-tabs"), ("16757", folder + "-sessions"),
            ("16429", 1), ("16461", 0), ("16877", false), ("32727", false), ("32349", false), ("16665", 5), ("16577", 20), ("16777", 7), ("16817", 2), ("16495", false),
            ("16867", 1m), ("32649", false), ("32687", "--") };
        foreach (var (name, value) in values) Set(settings, name, value);
        try
        {
            body();
        }
        finally
        {
            foreach (var (name, _) in values) { settings.Properties.Remove(name); settings.PropertyValues.Remove(name); }
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void AQueryTheWriterLogsIsFoundByTheHistoryWindowOpenedFromItsCommand()
    {
        var folder = Path.Combine(Path.GetTempPath(), "history-" + Guid.NewGuid().ToString("N"));
        WithSettings(folder, 0, () => WithHost((host, connector) =>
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
            Field<TextBox>(form, "txtFilter").Text = "ANSWER";
            Field<Button>(form, "btnSearch").PerformClick();
            for (var until = DateTime.Now.AddSeconds(20); !Field<Button>(form, "btnSearch").Enabled && DateTime.Now < until; ) Application.DoEvents();

            var runs = Field<DataGridView>(form, "dgRuns");
            Assert.Equal(1, runs.Rows.Count);
            Assert.Equal("select 42 as answer", runs[0, 0].Value);
            Assert.Equal("select 42 as answer", Field<RichTextBox>(form, "txtSql").Text);
            form.Close();
        }));
    }

    // A filter that is no regular expression, with the RegEx box ticked, is reported and starts no search.
    [Fact]
    public void TheHistoryWindowReportsAFilterThatIsNoRegularExpression()
    {
        var folder = Path.Combine(Path.GetTempPath(), "history-" + Guid.NewGuid().ToString("N"));
        WithSettings(folder, 0, () => WithHost((host, connector) =>
        {
            All(host.MenuBar.Items).Single(i => i.Text == "30324").PerformClick();
            var form = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "HistoryBrowserForm");
            Field<CheckBox>(form, "cbUseRegEx").Checked = true;
            Field<TextBox>(form, "txtFilter").Text = "select [name";
            Assert.Contains("[name", ErrorShown(Field<Button>(form, "btnSearch").PerformClick));
            Assert.True(Field<Button>(form, "btnSearch").Enabled);
            form.Close();
        }));
    }

    // The history window's results view splits its width between the results grid and the chosen
    // query's text: neither side is pressed to the splitter's minimum.
    [Fact]
    public void TheHistoryResultsViewGivesTheQueryTextPanelItsShareOfTheWidth()
    {
        var folder = Path.Combine(Path.GetTempPath(), "history-" + Guid.NewGuid().ToString("N"));
        WithSettings(folder, 0, () => WithHost((host, connector) =>
        {
            All(host.MenuBar.Items).Single(i => i.Text == "30324").PerformClick();
            var form = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "HistoryBrowserForm");
            var split = Field<SplitContainer>(Field<UserControl>(form, "searchResults"), "splitContainer");
            Assert.InRange(split.SplitterDistance, split.Width / 3, split.Width * 2 / 3);
            form.Close();
        }));
    }

    // The feature makes its writer once, at the start: with file saving off then and turned on
    // later in the options, the queries logged after that are written.
    [Fact]
    public void AWriterMadeWhileFileSavingIsOffWritesTheQueriesLoggedOnceItIsTurnedOn()
    {
        var folder = Path.Combine(Path.GetTempPath(), "history-" + Guid.NewGuid().ToString("N"));
        WithSettings(folder, 0, () =>
        {
            var settings = (ApplicationSettingsBase)Type.GetType("SSMSToolsPackFeatures.SqlHistory.ActionLoggerSettings, SSMSAddIn").GetMethod("GetDefault").Invoke(null, null);
            var entryType = Type.GetType("ActionLogEntry, SSMSAddIn");
            object entry = Activator.CreateInstance(entryType);
            foreach (var (field, value) in new (string, object)[] { ("a", DateTime.Now), ("b", "SQLQuery1.sql"), ("c", "select 1"), ("d", "user"), ("e", "machine") })
                entryType.GetField(field).SetValue(entry, value);
            settings["17017"] = false;                  // FileSaveEnabled
            var writer = Activator.CreateInstance(Type.GetType("ActionLogWriter, SSMSAddIn"), true);
            writer.GetType().GetMethod("Log").Invoke(writer, new[] { entry });
            settings["17017"] = true;
            writer.GetType().GetMethod("Log").Invoke(writer, new[] { entry });
            writer.GetType().GetMethod("Stop").Invoke(writer, null);
            Assert.Single(Directory.GetFiles(Path.Combine(folder, DateTime.Today.ToString("yyyy-MM-dd")), "*.sqc"));
        });
    }

    // The history's options command opens the logger's options page (016), loaded from the settings;
    // a stored interval beyond the slider's range shows as its end; its connection picker opens with no connections.
    [Fact]
    public void TheHistoryOptionsCommandShowsTheLoggerSettings()
    {
        var folder = Path.Combine(Path.GetTempPath(), "history-" + Guid.NewGuid().ToString("N"));
        WithSettings(folder, 250, () => WithHost((host, connector) =>
        {
            string path = null, interval = null;
            Form picker = null;
            WhenOpen("ActionLoggerOptionsPage", page =>
            {
                path = Field<TextBox>(page, "txtFileSaveMainPath").Text;
                interval = Field<TextBox>(page, "txtFileSaveInterval").Text;
                Field<TabControl>(page, "tabControl1").SelectedTab = Field<TabPage>(page, "tabPage_DbSaveSettings");
                WhenOpen("ItemPickerForm", form => picker = form, Field<Button>(page, "btnPickDbConnString").PerformClick);   // the connection picker, empty
                page.Controls.OfType<Button>().Single(b => b.Text == "Cancel").PerformClick();
            }, All(host.MenuBar.Items).Single(i => i.Text == "30663").PerformClick);     // the history's "options"
            Assert.Equal(folder, path);
            Assert.Equal("180", interval);
            Assert.NotNull(picker);
        }));
    }

    // A row height box left empty (no warning for it) keeps the stored row height when the
    // options are applied, and the history settings after it are stored.
    [Fact]
    public void ApplyingTheLoggerOptionsWithAnEmptyRowHeightKeepsTheStoredHeight()
    {
        var folder = Path.Combine(Path.GetTempPath(), "history-" + Guid.NewGuid().ToString("N"));
        WithSettings(folder, 0, () => WithHost((host, connector) =>
        {
            // The setters write each value under a hidden key of their own, not the getter's.
            var settings = (ApplicationSettingsBase)Type.GetType("SSMSToolsPackFeatures.SqlHistory.ActionLoggerSettings, SSMSAddIn").GetMethod("GetDefault").Invoke(null, null);
            var written = new (string, object)[] { ("17289", true), ("17320", 0), ("17358", ""), ("17394", ""), ("17168", 0), ("17203", false), ("17228", ""), ("17271", ""),
                ("16550", ""), ("16602", 20), ("16396", false), ("16445", 0), ("16478", 0), ("16504", false), ("16797", 0), ("16842", 0), ("16868", 0m), ("16647", false),
                ("16690", 0), ("16732", ""), ("32397", ""), ("32451", ""), ("32321", false), ("32375", false), ("32664", false), ("32707", ""), ("32751", false) };
            foreach (var (name, value) in written) Set(settings, name, value);
            Exception error = null;
            try
            {
                WhenOpen("ActionLoggerOptionsPage", page =>
                {
                    Field<TextBox>(page, "txtWindowHistoryRowHeight").Text = "";
                    Field<NumericUpDown>(page, "numDaysAfterToday").Value = 3;
                    try { page.Controls.OfType<Button>().Single(b => b.Text == "Apply").PerformClick(); }
                    catch (Exception e) { error = e; }
                }, All(host.MenuBar.Items).Single(i => i.Text == "30663").PerformClick);     // the history's "options"
                Assert.Null(error);
                Assert.Equal(20, settings["16602"]);        // WindowHistoryRowHeight
                Assert.Equal(3, settings["16478"]);         // DaysAfterToday
            }
            finally
            {
                foreach (var (name, _) in written) { settings.Properties.Remove(name); settings.PropertyValues.Remove(name); }
            }
        }));
    }
}
