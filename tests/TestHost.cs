using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Host;

/// <summary>What the tests share: the host's menu items, and a started host with its connector.</summary>
static class TestHost
{
    public static IEnumerable<ToolStripItem> All(ToolStripItemCollection items) =>
        items.Cast<ToolStripItem>().SelectMany(i => new[] { i }.Concat(i is ToolStripDropDownItem d ? All(d.DropDownItems) : new ToolStripItem[0]));

    public static void WithHost(Action<HostWindow, AddInConnector> body)
    {
        var host = new HostWindow();
        host.LoadAddIn();
        host.Show();
        Application.DoEvents();
        try { body(host, (AddInConnector)typeof(SSMSToolsPack.Connect).GetField("host", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(host.Package)); }
        finally { host.Close(); Application.DoEvents(); }
    }
}
