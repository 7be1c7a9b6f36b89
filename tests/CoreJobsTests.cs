using static TestHost;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Host;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.VisualStudio.TextManager.Interop;
using Xunit;

// The core's jobs (parts 002-011) that CoreTests does not reach, each through the built copy.
public class CoreJobsTests
{
    static UIConnectionInfo Connection(string server, string database)
    {
        var ci = new UIConnectionInfo { ServerName = server, AuthenticationType = 1, UserName = "probe", Password = "probe" };
        UIConnectionInfoUtil.SetDatabaseName(ci, database);
        return ci;
    }

    [Fact]
    public void TextGoesIntoANewQueryWindowAndANamedCommandRunsIt()
    {
        WithHost((host, connector) =>
        {
            var ci = Connection("srv", "db");
            Assert.True(GarveBexUtil.InsertTextIntoWindow(connector, "select 1", false, ci));
            Application.DoEvents();
            var query = host.ActiveQuery;
            Assert.Equal("select 1", query.Editor.Text);
            Assert.Same(ci, query.Connection);
            Assert.True(GarveBexUtil.TryExecuteCommand(connector, "Query.Execute"));
            Assert.Equal("select 1", query.Grid.Rows[0].Cells[0].Value);
            Assert.False(GarveBexUtil.TryExecuteCommand(connector, "No.Such.Command"));

            // Without a connection the new window takes the active one's; the text goes in at the start.
            // The default command's name is hidden (StringTable 10310): its stand-in names no host command, so
            // "and run it" reports false and nothing runs.
            Assert.False(GarveBexUtil.InsertTextAtSelection(connector, "select 2", true));
            Assert.NotSame(query, host.ActiveQuery);
            Assert.Same(ci, host.ActiveQuery.Connection);
            Assert.Equal("select 2", host.ActiveQuery.Editor.Text);
            Assert.Equal(0, host.ActiveQuery.Grid.Rows.Count);
        });
    }

    [Fact]
    public void AFailedNetworkEnumerationOfServersReachesTheCaller()
    {
        // Nothing in the first commit calls it. The network enumeration comes first and its failure is not
        // caught; here the runtime has no SQL Server enumerator, so the registry and registered servers are
        // never read.
        var error = Assert.Throws<Microsoft.SqlServer.Management.Smo.FailedOperationException>(() => GarveBexUtil.GetAvailableServerNames());
        Assert.IsType<NotImplementedException>(error.InnerException.InnerException);
    }

    [Fact]
    public void AQueryWindowOpenedInTheHostIsHookedAndItsRunsReachTheListeners()
    {
        WithHost((host, connector) =>
        {
            int before = 0;
            var views = new List<IVsTextView>();
            connector.EditorEvents.AddScriptHandler(() => before++);
            connector.EditorEvents.AddTextViewHandler(views.Add);
            host.Dte.ExecuteCommand("Query.Execute");   // the window open before the start is not hooked
            Assert.Equal(0, before);

            connector.ScriptWindows.CreateBlankScriptWindow(Connection("srv", "db"));
            host.ActiveQuery.Editor.Text = "select 1";
            host.Dte.ExecuteCommand("Query.Execute");
            Assert.Equal(1, before);
            Assert.Same(host.ActiveQuery.View, Fwd.Plain(views.Single()));
        });
    }

    [Fact]
    public void TheExplorerNavigatorStopsAtTheTreesConnectionCheck()
    {
        // Nothing in the first commit creates the navigator. The tree's CheckIfAlreadyConnected is looked up with
        // binding flags from the hidden table, whose stand-in (14) has no Public/NonPublic bit: the lookup finds
        // nothing, the call fails, and no connection reaches Object Explorer.
        WithHost((host, connector) =>
        {
            var navigator = new ObjectExplorerConnector(connector);
            Assert.Throws<NullReferenceException>(() => navigator.Connect(Connection("srv", "db")));
            Assert.Empty(host.ObjectExplorer.Connections);
        });
    }

    [Fact]
    public void TheXmlSafeReadersKeepOnlyTheirSetsCharacters()
    {
        // The ranges come from the hidden table; with its stand-in (each key its own value) the mapping reader
        // keeps characters above 126 outside 8-159 and 165-168, rewrites the XML specials and drops the rest.
        Assert.Equal("&lt;é&gt;&apos;", CharacterMappingReader.Normalize("x<é>\0'\u00A5"));
        Assert.Equal("Found an invalid character 120", Assert.Throws<ArgumentException>(() => new CharacterMappingReader(new StringReader("x"), false).ReadToEnd()).Message);

        // The file reader keeps '?', line breaks and 46-163: spaces and punctuation below '.' go.
        var file = Path.GetTempFileName();
        File.WriteAllText(file, "select *, 1\r\nfrom t");
        Assert.Equal("select1\r\nfromt", GarveBexUtil.ReadFileText(file));
        File.Delete(file);
    }

    [Fact]
    public void AConnectionIsBuiltFromACopyOfTheDialogsConnectionInfo()
    {
        var ci = Connection("srv", "db");
        ci.ApplicationName = "Studio";
        var text = SqlConnectionHelper.GetConnectionString(ci);
        foreach (var part in new[] { "Data Source=srv", "Initial Catalog=db", "User ID=probe", "Application Name=GSMasterPassword" })
            Assert.Contains(part, text);
        using (var connection = SqlConnectionHelper.CreateConnectionForDatabase(ci, true))
        {
            Assert.Equal("GSMaster", connection.Database);
            Assert.Equal(30, connection.ConnectionTimeout);
        }
        Assert.Equal("Studio", ci.ApplicationName);
        Assert.Null(SqlConnectionHelper.GetConnectionString(null));

        Assert.True(SqlConnectionHelper.IsKnownServerType(new Guid("9F48529C-1F40-48c4-8079-043D8F29F5CE")));
        Assert.True(SqlConnectionHelper.IsKnownServerType(new Guid("DB891464-90FF-4677-AA79-7E9B22510D56")));
        Assert.False(SqlConnectionHelper.IsKnownServerType(Guid.Empty));
    }
}
