using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using SSMSToolsPackFeatures.FavoriteConnections;

/// <summary>
/// What the favourites feature asks of its tool window's view: b adds a connection, f (re)loads
/// the list from the settings.
/// </summary>
internal interface IFavoritesView
{
    void b(FavoriteConnection connection);

    void f();
}

/// <summary>
/// The favourites tool window's content: the saved connections, one line per connection, in their
/// sort order. Each change is written back to the settings at once.
/// </summary>
public class FavoritesView : UserControl, IFavoritesView
{
    private readonly List<FavoriteConnection> connections = new List<FavoriteConnection>();
    private readonly ListBox list = new ListBox { Dock = DockStyle.Fill };

    public FavoritesView()
    {
        this.Controls.Add(this.list);
    }

    void IFavoritesView.b(FavoriteConnection connection)
    {
        connection.Id = Guid.NewGuid();
        connection.CreatedOn = DateTime.Now;
        connection.SortOrder = this.connections.Count;
        this.connections.Add(connection);
        FavoritesOptionsPage.SerializeConnections(this.connections);
        this.ShowConnections();
    }

    /// <summary>
    /// Reads the list back in the form SerializeConnections writes it: one child element per
    /// connection, its id, ticks and sort order as attributes (in that order) and the connection
    /// as the element's text. A blank setting is an empty list (Mono's settings file keeps the
    /// default list's XML text as blank).
    /// </summary>
    void IFavoritesView.f()
    {
        this.connections.Clear();
        string text = FavoriteConnectionsSettings.GetInstance().ConnList;
        if (string.IsNullOrWhiteSpace(text))
        {
            this.ShowConnections();
            return;
        }
        XDocument document = XDocument.Parse(text);
        foreach (XElement element in document.Root.Elements())
        {
            XAttribute[] attributes = element.Attributes().ToArray();
            var connection = new FavoriteConnection();
            connection.Id = new Guid(attributes[0].Value);
            connection.CreatedOn = new DateTime(long.Parse(attributes[1].Value));
            connection.SortOrder = int.Parse(attributes[2].Value);
            connection.ConnectionInfo = ReadConnection(element.Value);
            this.connections.Add(connection);
        }
        this.connections.Sort((x, y) => x.SortOrder.CompareTo(y.SortOrder));
        this.ShowConnections();
    }

    private static UIConnectionInfo ReadConnection(string text)
    {
        using (XmlReader reader = XmlReader.Create(new StringReader(text)))
        {
            reader.MoveToContent();
            return UIConnectionInfo.LoadFromStream(reader);
        }
    }

    private void ShowConnections()
    {
        this.list.Items.Clear();
        foreach (FavoriteConnection connection in this.connections)
        {
            this.list.Items.Add(connection.ConnectionInfo.ServerName);
        }
    }
}
