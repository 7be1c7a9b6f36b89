/*
 * Wires favorite connections into the host's command bars and persists them through the shared
 * settings instance. The add button takes the current script window's connection and color, builds
 * a FavoriteConnection, and hands it to the view. The show button makes the tool window visible.
 * SerializeConnections turns a list of favorites into one XML string, stores it in ConnList and
 * saves it, while Initialize saves the tool window's visibility.
 */
using EnvDTE80;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using SSMSToolsPackFeatures.FavoriteConnections;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Linq;

[System.Runtime.InteropServices.ComVisible(false)]
public partial class FavoritesOptionsPage : PackageBase
{
    private object view;

    private global::EnvDTE80.Window2 toolWindow;

    public override global::System.Configuration.ApplicationSettingsBase Settings
    {
        get
        {
            global::System.Configuration.ApplicationSettingsBase result;
            result = global::SSMSToolsPackFeatures.FavoriteConnections.FavoriteConnectionsSettings.GetInstance();
            return result;
        }
    }

    public override void Initialize()
    {
        // toolWindow must be assigned before this runs; its current visibility is copied into
        // IsVisibleOnStartup and written out at once by Save.
        global::SSMSToolsPackFeatures.FavoriteConnections.FavoriteConnectionsSettings.GetInstance().IsVisibleOnStartup = this.toolWindow.Visible;
        global::SSMSToolsPackFeatures.FavoriteConnections.FavoriteConnectionsSettings.GetInstance().Save();
    }

    public void LoadSettings()
    {
        (this.view as IFavoritesView).LoadConnections();
    }

    internal bool ShowToolWindow()
    {
        bool result;
        this.toolWindow.Visible = true;
        // Always reports success once Visible is set, so it fits the bool-returning click handler
        // it is registered as.
        result = true;
        return result;
    }

    private void AddMenuCommands()
    {
        CommandControl addButton = this.Owner.Controller.Builder.CreateCommand(vsCommandControlType.vsCommandControlTypeButton, StringTable.fh(34237), StringTable.fh(34263), StringTable.fh(34291), 0, "");
        addButton.SetClickHandler(new CommandControl.ClickHandler(this.AddCurrentConnection));
        // Inserting at Count + 1 places the button after every control already on the edit bar;
        // the show button is added to the toolbar the same way.
        addButton.AddButtonAt(Owner.Controller.EditBar, Owner.Controller.EditBar.Controls.Count + 1, true);
        CommandControl showButton = this.Owner.Controller.Builder.CreateCommandWithStyle(vsCommandControlType.vsCommandControlTypeButton, StringTable.fh(34081), StringTable.fh(34101), StringTable.fh(34120), 0, "", vsCommandStyle.vsCommandStyleText);
        showButton.SetClickHandler(new CommandControl.ClickHandler(ShowToolWindow));
        showButton.AddButtonAt(Owner.Controller.ToolBar, Owner.Controller.ToolBar.Controls.Count + 1, true);
    }

    internal static void SerializeConnections(IList<FavoriteConnection> connections)
    {
        XElement xelement = null;
        XDocument xdocument = new XDocument(new XDeclaration(StringTable.fh(33423), StringTable.fh(33427), StringTable.fh(33429)), new object[]
        {
            new XElement(StringTable.fh(33433))
        });
        foreach (FavoriteConnection connection in connections)
        {
            // Each favorite becomes one child of the root, with its id, creation ticks and sort
            // order as attributes and its serialized connection info as the element text.
            xelement = new XElement(StringTable.fh(33463));
            xelement.Add(new XAttribute(StringTable.fh(33453), connection.Id));
            // Ticks stores the time as a 64-bit count of 100-nanosecond intervals, so no
            // culture-dependent date format is involved.
            xelement.Add(new XAttribute(StringTable.fh(33458), connection.CreatedOn.Ticks));
            xelement.Value = ServiceLocator.ConnectionInfoToXml(connection.ConnectionInfo);
            xelement.Add(new XAttribute(StringTable.fh(33460), connection.SortOrder));
            xdocument.Root.Add(xelement);
        }
        // XDocument.ToString omits the declaration, so only the root and its children are stored,
        // on one unindented line; an empty list stores just an empty root element.
        string s = xdocument.ToString(SaveOptions.DisableFormatting);
        global::SSMSToolsPackFeatures.FavoriteConnections.FavoriteConnectionsSettings.GetInstance().ConnList = s;
        global::SSMSToolsPackFeatures.FavoriteConnections.FavoriteConnectionsSettings.GetInstance().Save();
    }

    internal bool AddCurrentConnection()
    {
        bool result;
        UIConnectionInfo ci = this.Owner.ScriptWindows.CurrentConnectionInfo;
        // A null connection means there is nothing to save, so false is returned and the view is
        // not touched.
        if (ci == null)
        {
            result = false;
        }
        else
        {
            // Only ConnectionInfo is set here; Id, SortOrder and CreatedOn keep their defaults
            // (Guid.Empty, 0, DateTime.MinValue) when handed to the view.
            FavoriteConnection connection = new FavoriteConnection
            {
                ConnectionInfo = ci
            };
            Color color = WindowColorResolver.GetConnectionColor(ci);
            // Color.Empty means no color was resolved; CustomColor then keeps its default, which
            // is also Color.Empty.
            if (color != Color.Empty)
            {
                connection.CustomColor = color;
            }
            (this.view as IFavoritesView).AddConnection(connection);
            result = true;
        }

        return result;
    }

    static FavoritesOptionsPage()
    {
        // Runs once before the type is first used, so this context entry is in place before any
        // member reads or saves the shared settings.
        global::SSMSToolsPackFeatures.FavoriteConnections.FavoriteConnectionsSettings.GetInstance().Context[StringTable.fh(33882)] = StringTable.fh(33888);
    }
}
