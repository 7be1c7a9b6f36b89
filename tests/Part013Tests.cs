using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Host;
using Xunit;

public class Part013Tests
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
}
