using static TestHost;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Host;
using Xunit;

public class ScreenshotAndFindTests
{
    static HostWindow Start()
    {
        var host = new HostWindow();
        host.LoadAddIn();
        host.Show();
        Application.DoEvents();
        return host;
    }

    static void Stop(HostWindow host)
    {
        host.Close();
        Application.DoEvents();
    }

    [Fact]
    public void TheScreenshotCommandsCopyTheActiveOrMainWindowToTheClipboard()
    {
        var host = Start();
        try
        {
            // Captions are read from the hidden table, so the menu shows the key's digits.
            var copy = All(host.MenuBar.Items).Single(i => i.Text == "88663");
            host.EditorWindow.Activate();
            Clipboard.SetText("no picture yet");
            Assert.False(Clipboard.ContainsImage());
            copy.PerformClick();
            Assert.True(Clipboard.ContainsImage());

            // The whole main window, from the second popup that the feature finds or adds by caption.
            var copyFull = All(host.MenuBar.Items).Single(i => i.Text == "88747");
            Assert.Equal("88699", copyFull.OwnerItem.Text);
            Clipboard.SetText("no picture yet");
            copyFull.PerformClick();
            Assert.True(Clipboard.ContainsImage());
        }
        finally
        {
            Stop(host);
        }
    }
    [Fact]
    public void FindInObjectExplorerReadsTheNameUnderTheCaretAndStopsAtTheTreesConnectionCheck()
    {
        var host = Start();
        var settings = EdPlus;
        void Set(string name, object value) => settings.GetType().GetProperty(name).SetValue(settings, value);
        try
        {
            // On the Tools menu and the editor's context menu; the captions are hidden (key digits).
            var find = All(host.MenuBar.Items).Single(i => i.Text == "66503");
            var findFromContext = All(host.Editor.ContextMenuStrip.Items).Single(i => i.Text == "66437");
            var connection = new Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo { ServerName = "(local)" };
            Microsoft.SqlServer.Management.UI.ConnectionDlg.UIConnectionInfoUtil.SetDatabaseName(connection, "master");
            var query = host.OpenQueryWindow(null, "select *\nfrom dbo.Customers", connection, Microsoft.SqlServer.Management.UI.VSIntegration.Editors.OpenFileModeEnum.Normal);
            query.Editor.SelectionStart = query.Editor.Text.IndexOf("Customers") + 2;
            var selected = host.Explorer.SelectedNode;

            // Off by default: the command does nothing.
            find.PerformClick();
            // On, with the caret on a keyword ("select"), which parses as no object name: nothing is looked up.
            Set("Enabled", true);
            Set("EnableFindInOE", true);
            query.Editor.SelectionStart = 0;
            find.PerformClick();
            Assert.Same(selected, host.Explorer.SelectedNode);

            // On "dbo.Customers": the object catalogue holds nothing here (it loads from the server), so the navigator
            // is sent to the window's database; it looks up the tree's CheckIfAlreadyConnected with the hidden flags
            // (14, no Public/NonPublic bit), finds nothing and stops there.
            query.Editor.SelectionStart = query.Editor.Text.IndexOf("Customers") + 2;
            var stop = ErrorShown(find.PerformClick);
            Assert.StartsWith(typeof(System.NullReferenceException).FullName, stop);
            Assert.Contains("CheckIfAlreadyConnected", stop);
            // The context menu's command takes the focused document's frame and stops at the same place.
            Assert.Contains("CheckIfAlreadyConnected", ErrorShown(findFromContext.PerformClick));
            Assert.Same(selected, host.Explorer.SelectedNode);
        }
        finally
        {
            Set("Enabled", false);
            Set("EnableFindInOE", false);
            Stop(host);
        }
    }
}
