using static TestHost;
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Host;
using Xunit;

// tab auto-save (016 AutoSaveService, created by the connector at the start)
public class TabAutoSaveTests
{
    // The logger settings read each value under a hidden key, and the stand-in answers the key's
    // digits; the test gives the settings values under those names (the getters' keys).
    const string Enabled = "16877", Interval = "16665", MainPath = "16715", DeleteLogFiles = "16495", SaveExistingFiles = "32349";

    [Fact]
    public void AScanWritesTheQueryWindowsTextsAndLeavesUnchangedOnes()
    {
        var settings = (ApplicationSettingsBase)Type.GetType("SSMSToolsPackFeatures.SqlHistory.ActionLoggerSettings, SSMSAddIn").GetMethod("GetDefault").Invoke(null, null);
        var folder = Path.Combine(Path.GetTempPath(), "tabsave-" + Guid.NewGuid().ToString("N"));
        var host = new HostWindow();
        host.LoadAddIn();
        host.Show();
        Application.DoEvents();
        try
        {
            var connector = typeof(SSMSToolsPack.Connect).GetField("host", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(host.Package);
            var saver = connector.GetType().GetField("tabContentSaver", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(connector);
            void Scan() => saver.GetType().GetMethod("ScanOpenTabs", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(saver, null);
            Set(settings, Enabled, false);
            Set(settings, Interval, 600);
            Set(settings, MainPath, folder);
            Set(settings, DeleteLogFiles, false);
            Set(settings, SaveExistingFiles, false);
            var a = host.OpenQueryWindow(Path.Combine(Path.GetTempPath(), "TabSaveA.sql"), "select 1", null, 0);
            var b = host.OpenQueryWindow(Path.Combine(Path.GetTempPath(), "TabSaveB.sql"), string.Join("\r\n", Enumerable.Range(1, 120).Select(i => "select " + i)), null, 0);

            Scan();                                             // saving off: nothing is written
            Assert.False(Directory.Exists(folder));

            Set(settings, Enabled, true);
            Scan();
            var day = Path.Combine(folder, DateTime.Today.ToString("yyyyMMdd"));
            Assert.Equal("select 1", File.ReadAllText(Path.Combine(day, "TabSaveA.sql")));
            Assert.EndsWith("select 120", File.ReadAllText(Path.Combine(day, "TabSaveB.sql")));

            var old = new DateTime(2001, 1, 1);
            File.SetLastWriteTime(Path.Combine(day, "TabSaveA.sql"), old);
            b.Editor.Text = b.Editor.Text.Replace("select 77", "select 0");
            Scan();                                             // a is unchanged and stays; b's edit is written
            Assert.Equal(old, File.GetLastWriteTime(Path.Combine(day, "TabSaveA.sql")));
            Assert.Contains("select 0\r\n", File.ReadAllText(Path.Combine(day, "TabSaveB.sql")));
        }
        finally
        {
            foreach (var name in new[] { Enabled, Interval, MainPath, DeleteLogFiles, SaveExistingFiles })
            {
                settings.Properties.Remove(name);
                settings.PropertyValues.Remove(name);
            }
            host.Close();
            Application.DoEvents();
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
        }
    }
}
