using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Forms;
using Host;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Xunit;

public class ReplacementTextsTests
{
    static IEnumerable<ToolStripItem> All(ToolStripItemCollection items)
    {
        foreach (ToolStripItem item in items)
        {
            yield return item;
            if (item is ToolStripDropDownItem drop)
                foreach (var sub in All(drop.DropDownItems)) yield return sub;
        }
    }

    /// <summary>The saved entries (key, value, is SQL), set before the add-in starts and reads them.</summary>
    static void SetEntries(params string[] entries)
    {
        var settings = Type.GetType("SSMSToolsPackFeatures.ReplacementTexts.GlobalReplacementTextsSettings, SSMSAddIn").GetMethod("Instance").Invoke(null, null);
        void Set(string name, object value) => settings.GetType().GetProperty(name).SetValue(settings, value);
        StringCollection Column(int column)
        {
            var list = new StringCollection();
            list.AddRange(entries.Where((e, i) => i % 3 == column).ToArray());
            return list;
        }
        Set("Enabled", true);
        Set("ReplacementKeys", Column(0));
        Set("ReplacementValues", Column(1));
        Set("ReplacementValueIsSQL", Column(2));
    }

    [Fact]
    public void TheQueryWindowsKeysGetTheirValuesAndASqlEntryRunsOnTheWindowsConnection()
    {
        SetEntries("#KEY#", "value of key", "False", "#SQL#", "select 1", "True");
        var host = new HostWindow();
        host.LoadAddIn();
        host.Show();
        Application.DoEvents();
        try
        {
            // Port 1 on this machine: nothing listens, so the SQL entry stops at its connection.
            var connection = new UIConnectionInfo { ServerName = "127.0.0.1,1", AuthenticationType = 1, UserName = "probe", Password = "probe" };
            var query = host.OpenQueryWindow(null, "select '#KEY#', '$ServerName$'\r\nselect #SQL#", connection, OpenFileModeEnum.Normal);
            var replace = All(host.Editor.ContextMenuStrip.Items).Single(i => i.Text == "Replace Texts");
            replace.PerformClick();

            var lines = query.Editor.Text.Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
            // $ServerName$ is the connection's user name, as the provider's comment says.
            Assert.Equal("select 'value of key', 'probe'", lines[0]);
            Assert.StartsWith("--SSMSTOOLSPACKERROR: An error occured when replacing SQL QUERY: #SQL# with error: ", lines[1]);
        }
        finally
        {
            host.Close();
            Application.DoEvents();
        }
    }
}
