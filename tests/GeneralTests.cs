using static TestHost;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class GeneralTests
{
    // The licence checker, created at the start, puts its register button on the add-in's menu,
    // which opens the activation dialog (its refusals: DialogsAndPagesTests); the checker's licence check
    // refuses as well: it throws after deleting the licence file.
    [Fact]
    public void LicenceCheckerRegistersItsDialogAndRefuses()
    {
        WithHost((host, connector) =>
        {
            bool opened = false;
            WhenOpen("SettingsForm", form => opened = true, () => All(host.MenuBar.Items).Single(i => i.Text == "62295").PerformClick());
            Assert.True(opened);

            var checker = connector.Sections.Single(s => s.GetType().Name == "LicenseChecker");
            var file = Path.GetTempFileName();
            checker.GetType().GetField("licenseFile", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(checker, file);
            checker.GetType().GetField("productPath", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(checker, "product");
            // (its message's parts sit at positions read from the hidden table, which here overrun it)
            Assert.Throws<TargetInvocationException>(() => checker.GetType().GetMethod("Third", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(checker, null));
            Assert.False(File.Exists(file));
        });
    }

    // The database cache's refresh, created at the start, on the add-in's menu: for the database
    // selected in Object Explorer it starts the catalogue's refresh in the background, which stops
    // at the connection here (no SQL Server).
    [Fact]
    public void RefreshDatabaseCacheRefreshesTheSelectedDatabaseUpToItsConnection()
    {
        WithHost((host, connector) =>
        {
            host.Explorer.SelectedNode = host.Explorer.Nodes[0].Nodes[0].Nodes[0];    // (local) / Databases / master
            All(host.MenuBar.Items).Single(i => i.Text == "Refresh Database Cache").PerformClick();
            var progress = Application.OpenForms.OfType<ProgressForm>().Single();
            Assert.Contains("master", progress.Message);
            Assert.StartsWith("Task failed with following error:", ProgressResult());
        });
    }

    // What's new on the add-in's menu: the dialog lists its news items, and closing it without
    // "Show this again" stores this version as shown.
    [Fact]
    public void WhatsNewListsItsItemsAndStoresTheVersionShown()
    {
        WithHost((host, connector) =>
        {
            var settings = (System.Configuration.ApplicationSettingsBase)Type.GetType("SSMSToolsPackFeatures.General.GeneralSettings, SSMSAddIn").GetMethod("GetInstance").Invoke(null, null);
            settings["WhatsNewLastShownVersion"] = "";
            string[] titles = null;
            WhenOpen("WhatsNewForm", form =>
            {
                titles = Field<Panel>(form, "itemsPanel").Controls.Cast<Control>().Select(c => c.Controls[0].Text).ToArray();
                Field<Button>(form, "closeButton").PerformClick();
            }, () => All(host.MenuBar.Items).Single(i => i.Text == "What's new").PerformClick());
            Assert.Equal(new[] { "News item 1", "News item 2", "News item 3", "News item 4" }, titles);
            Assert.Equal(typeof(ToolSettings).Assembly.GetName().Version.ToString(), settings["WhatsNewLastShownVersion"]);
        });
    }

    // With "Enable activity logging" on, the start opens the add-in's log in the options' log
    // folder and the add-in's lines go there (the SQL history's start stops on a hidden key and
    // logs its error).
    [Fact]
    public void WithLoggingOnTheAddInsLinesGoToTheLogInTheOptionsFolder()
    {
        var settings = (System.Configuration.ApplicationSettingsBase)Type.GetType("SSMSToolsPackFeatures.General.GeneralSettings, SSMSAddIn").GetMethod("GetInstance").Invoke(null, null);
        var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        settings["LoggingEnabled"] = true;
        settings["LogDirectory"] = folder;
        try { WithHost((host, connector) => { }); }
        finally { settings["LoggingEnabled"] = false; settings["LogDirectory"] = ""; }
        using (var reader = new StreamReader(new FileStream(Directory.GetFiles(folder, "debug-*.txt").Single(), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            Assert.Contains("SqlHistoryFeature start", reader.ReadToEnd());
    }

    /// <summary>Answers the host's file dialogs (Mono's own form) with this path while the action runs.</summary>
    static void WithFileDialogAnswer(string path, Action action)
    {
        // Mono's dialog opens in its last folder, else the desktop; where neither exists it waits on a message box.
        Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop, Environment.SpecialFolderOption.DoNotVerify));
        var timer = new Timer { Interval = 50 };
        timer.Tick += delegate
        {
            var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm");
            if (form == null) return;
            var dialog = form.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).Text = path;
            ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).PerformClick();
        };
        try { timer.Start(); action(); }
        finally { timer.Dispose(); }
    }

    // The options dialog's version check: the reply it reads here is no version (the stand-in's
    // hidden default), which counts as none, so the check is done and offers no update.
    [Fact]
    public void TheOptionsVersionCheckTakesAReplyThatIsNoVersionAsNone()
    {
        WithHost((host, connector) =>
        {
            Exception error = null;
            bool done = false, offered = true;
            WhenOpen("OptionsForm", form =>
            {
                try { Field<Button>(form, "btnCheckForNow").PerformClick(); }
                catch (Exception e) { error = e; }
                done = Field<Label>(form, "lblVersionCheckDone").Visible;
                offered = Field<Button>(form, "btnOpenUpdatesWebsite").Visible;
            }, () => All(host.MenuBar.Items).Single(i => i.Text == "Options").PerformClick());
            Assert.Null(error);
            Assert.True(done);
            Assert.False(offered);
        });
    }

    // The settings backup from the options dialog: Export writes every feature's settings to the
    // chosen file, and Import reads them back from it, so a setting changed in between returns to
    // its exported value.
    [Fact]
    public void SettingsExportThenImportRestoresAChangedSetting()
    {
        WithHost((host, connector) =>
        {
            var settings = (System.Configuration.ApplicationSettingsBase)Type.GetType("SSMSToolsPackFeatures.General.GeneralSettings, SSMSAddIn").GetMethod("GetInstance").Invoke(null, null);
            settings["PrependScript"] = "-- exported";
            // The snippets' settings read each value under a hidden key (the stand-in answers its
            // digits): the test gives their values under those names, so that their export runs.
            var snippets = (System.Configuration.ApplicationSettingsBase)Type.GetType("SSMSToolsPackFeatures.SqlSnippet.SqlSnippetSettings, SSMSAddIn").GetMethod("GetInstance").Invoke(null, null);
            foreach (var key in new[] { "25750", "25676", "25616" })
                snippets.Properties.Add(new System.Configuration.SettingsProperty(key, typeof(System.Collections.Specialized.StringCollection), snippets.Properties.Cast<System.Configuration.SettingsProperty>().First().Provider,
                    false, "<ArrayOfString />", System.Configuration.SettingsSerializeAs.Xml, new System.Configuration.SettingsAttributeDictionary(), false, false));
            Set(snippets, "26614", "<SqlSnippets />");
            Set(snippets, "26570", "");
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            bool exported = false, imported = false;
            WhenOpen("OptionsForm", form =>
            {
                WithFileDialogAnswer(file, () => Field<Button>(form, "btnExportSettings").PerformClick());
                exported = Field<Label>(form, "lblExportDone").Visible;
                settings["PrependScript"] = "-- changed";
                WithFileDialogAnswer(file, () => Field<Button>(form, "btnImportSettings").PerformClick());
                imported = Field<Label>(form, "lblImportDone").Visible;
            }, () => All(host.MenuBar.Items).Single(i => i.Text == "Options").PerformClick());
            Assert.True(exported && imported);
            Assert.Contains("-- exported", File.ReadAllText(file));
            Assert.Equal("-- exported", settings["PrependScript"]);
            File.Delete(file);
        });
    }
}
