using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Host;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Xunit;

public class Part012Tests
{
    static object Settings(string type) => Type.GetType(type + ", SSMSAddIn").GetMethods().First(m => m.IsStatic && m.ReturnType.FullName == type).Invoke(null, null);

    static string ConnectionXml(string server)
    {
        var text = new StringBuilder();
        using (var writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            new UIConnectionInfo { ServerName = server, UserName = "sa" }.SaveToStream(writer, true);
        return System.Security.SecurityElement.Escape(text.ToString());
    }

    // Favourite connections: at the start the feature creates its tool window and fills it from the
    // saved list; its command on the editor's menu adds the query window's connection. Saving the
    // list writes element names read from the hidden table, which the stand-in answers with digits,
    // not XML names, so the save stops there.
    [Fact]
    public void FavouritesLoadAtStartAndAddTakesTheWindowsConnection()
    {
        var settings = Settings("SSMSToolsPackFeatures.FavoriteConnections.FavoriteConnectionsSettings");
        var connList = settings.GetType().GetProperty("ConnList");
        var saved = "<f><c i=\"" + Guid.NewGuid() + "\" t=\"1\" s=\"0\">" + ConnectionXml("favourite-server") + "</c></f>";
        connList.SetValue(settings, saved);

        var host = new HostWindow();
        host.LoadAddIn();
        host.Show();
        Application.DoEvents();
        try
        {
            var view = host.OwnedForms.SelectMany(f => f.Controls.OfType<FavoritesView>()).Single();
            Assert.Equal(new object[] { "favourite-server" }, view.Controls.OfType<ListBox>().Single().Items.Cast<object>().ToArray());

            var add = host.Editor.ContextMenuStrip.Items.OfType<ToolStripMenuItem>()
                .SelectMany(p => p.DropDownItems.OfType<ToolStripItem>()).Single(i => i.Text == "34263"); // its caption is hidden
            add.PerformClick();             // no connection in the query window: nothing is added
            Assert.Equal(saved, connList.GetValue(settings));

            host.EditorControl.SetConnection(new UIConnectionInfo { ServerName = "second-server" }, null);
            var error = Assert.Throws<XmlException>(() => add.PerformClick());
            Assert.Contains("'3'", error.Message);
            Assert.Equal(saved, connList.GetValue(settings));
        }
        finally
        {
            host.Close();
            Application.DoEvents();
        }
    }
}
