using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using SSMSToolsPackFeatures.FavoriteConnections;

/// <summary>
/// What the favourites feature asks of its tool window's view: AddConnection adds a connection, LoadConnections (re)loads
/// the list from the settings.
/// </summary>
internal interface IFavoritesView
{
    void AddConnection(FavoriteConnection connection);

    void LoadConnections();
}

/// <summary>
/// The favourites tool window's content, the pane of the cards: the saved connections, one card
/// (013 ConnectionBarControl) per connection, in their sort order. Each change is written back to
/// the settings at once.
/// </summary>
public class FavoritesView : UserControl, IFavoritesView
{
    private readonly List<FavoriteConnection> connections = new List<FavoriteConnection>();
    private readonly FlowLayoutPanel cards = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };

    public FavoritesView()
    {
        this.cards.DragOver += (sender, e) => e.Effect = e.Data.GetDataPresent(typeof(ConnectionBarControl)) ? DragDropEffects.Move : DragDropEffects.None;
        this.cards.DragDrop += this.Cards_DragDrop;
        this.Controls.Add(this.cards);
    }

    void IFavoritesView.AddConnection(FavoriteConnection connection)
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
    void IFavoritesView.LoadConnections()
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
        foreach (Control card in this.cards.Controls.Cast<Control>().ToArray())
        {
            card.Dispose();
        }
        foreach (FavoriteConnection connection in this.connections)
        {
            this.cards.Controls.Add(new ConnectionBarControl(connection));
        }
    }

    /// <summary>
    /// A card's delete: the connection leaves the list and its card the window, and the list is
    /// saved.
    /// </summary>
    internal void RemoveServer(FavoriteConnection connection)
    {
        this.connections.Remove(connection);
        this.cards.Controls.Remove(this.cards.Controls.OfType<ConnectionBarControl>().Single(card => card.GetServerNode() == connection));
        FavoritesOptionsPage.SerializeConnections(this.connections);
    }

    /// <summary>A card's strip starts a drag: the cards take it where it is dropped.</summary>
    internal void BeginItemDrag()
    {
        this.cards.AllowDrop = true;
    }

    /// <summary>
    /// The dragged card takes the place of the card it is dropped on (the last place between
    /// cards); the list takes the cards' order as its sort order and is saved.
    /// </summary>
    private void Cards_DragDrop(object sender, DragEventArgs e)
    {
        var dragged = (ConnectionBarControl)e.Data.GetData(typeof(ConnectionBarControl));
        Control target = this.cards.GetChildAtPoint(this.cards.PointToClient(new Point(e.X, e.Y)));
        this.cards.Controls.SetChildIndex(dragged, target == null ? this.cards.Controls.Count - 1 : this.cards.Controls.GetChildIndex(target));
        this.connections.Clear();
        foreach (ConnectionBarControl card in this.cards.Controls)
        {
            card.GetServerNode().SortOrder = this.connections.Count;
            this.connections.Add(card.GetServerNode());
        }
        FavoritesOptionsPage.SerializeConnections(this.connections);
    }
}
