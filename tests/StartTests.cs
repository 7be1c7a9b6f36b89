using static TestHost;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Host;
using Xunit;

// WinForms under Mono (libgdiplus) is not safe from parallel test threads.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    [Fact]
    public void HostLoadsTheAddInShowsItsMenuAndDisconnectsItOnClose()
    {
        var host = new HostWindow();
        int hostItems = All(host.MenuBar.Items).Count(), hostCommands = host.Dte.Commands.Count;
        host.LoadAddIn();                 // what the host does: new Connect(), SetSite, Initialize
        host.Show();
        Application.DoEvents();
        Assert.NotNull(host.Package);
        Assert.True(All(host.MenuBar.Items).Count() > hostItems, "the add-in's menu shows in the menu bar");
        Assert.NotEmpty(host.Selection.Sinks);

        host.Close();                     // the host shuts down: the connector disconnects
        Application.DoEvents();
        Assert.Null(host.Package);
        Assert.Empty(host.Selection.Sinks);
        Assert.Equal(hostCommands, host.Dte.Commands.Count);
    }
}
