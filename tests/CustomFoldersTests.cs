using static TestHost;
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class CustomFoldersTests
{

    static string[] Texts(TreeNodeCollection nodes) => nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();

    static System.Configuration.ApplicationSettingsBase Settings =>
        (System.Configuration.ApplicationSettingsBase)Type.GetType("SSMSToolsPackFeatures.OeCustomFolders.OeCustomFoldersSettings, SSMSAddIn").GetMethod("Instance").Invoke(null, null);

    static TreeNode Tables(Host.HostWindow host) => host.Explorer.Nodes[0].Nodes[0].Nodes[0].Nodes[1];    // (local) / Databases / master / Tables

    static void Expand(AddInConnector connector, TreeNode node) => connector.ObjectExplorer.RaiseSelectionChanged(node.TreeView, new TreeViewEventArgs(node, TreeViewAction.Expand));

    // "Custom folder" on the Tables node's menu opens the folders' form: a folder with a name
    // condition groups the matching tables in the form's tree; OK saves it, and the Tables node's
    // expansion puts the saved folder in the Object Explorer. The condition is saved in a format read
    // from the hidden table, so it does not come back and the folder stays empty there.
    [Fact]
    public void AFolderWithANameConditionGroupsTheMatchingTables()
    {
        Settings["CustomFolders"] = "<CF />";
        WithHost((host, connector) =>
        {
            var tables = Tables(host);
            var open = NodeMenuItem(host, tables, "Custom folder");
            string[] grouped = null, root = null;
            WhenOpen("CustomFoldersForm", form =>
            {
                Field<TextBox>(form, "FolderNameTextBox").Text = "Orders";
                var type = Field<ComboBox>(form, "ConditionType");
                type.SelectedItem = type.Items.Cast<object>().Single(t => t.ToString() == "StartsWith");
                Field<TextBox>(form, "CompareValue").Text = "dbo.order";
                Field<Button>(form, "bAddConditionValue").PerformClick();
                Field<Button>(form, "bCreateNewSubfolder").PerformClick();
                var rootNode = Field<TreeView>(form, "treeView").Nodes[0];
                root = Texts(rootNode.Nodes);
                grouped = Texts(rootNode.Nodes[0].Nodes);
                Field<Button>(form, "bSaveConfiguration").PerformClick();
            }, open.PerformClick);
            Assert.Equal(new[] { "Orders (2)", "dbo.Products" }, root);
            Assert.Equal(new[] { "dbo.OrderLines", "dbo.Orders" }, grouped);

            // The bridge finds no NodeExpanded event on the tree (its lookup flags are a hidden value),
            // so the expansion comes through the bridge's raise, which that event's handler calls.
            Expand(connector, tables);
            Assert.Equal(new[] { "Orders (0)", "dbo.OrderLines", "dbo.Orders", "dbo.Products" }, Texts(tables.Nodes));
        });
    }

    // The feature's button on the add-in's toolbar opens its options: with the folders turned off,
    // a node's expansion leaves its children as they are; turned on again, the saved folder shows.
    [Fact]
    public void TurnedOffInItsOptionsTheFoldersLeaveTheNodesAsTheyAre()
    {
        Settings["CustomFolders"] = "<CF><scriptpart partname=\"Server[@Name='(local)']/DatabasesFolder[@Name='Databases']/Database[@Name='master']/TablesFolder[@Name='Tables']\" description=\"Tables\" isexecutable=\"False\">"
            + "<navigationItemsFilterData Title=\"Archive\" FiltersActionAnd=\"0\" FiltersActionOr=\"0\" ConnectionTimeout=\"1\" ShowUnfilteredResults=\"true\" /></scriptpart></CF>";
        WithHost((host, connector) =>
        {
            var button = host.Controls.OfType<ToolStrip>().SelectMany(s => All(s.Items)).Single(i => i.Text == "SolutionToggleButton");
            void SetEnabled(bool enabled)
            {
                WhenOpen("FolderDialog", dialog =>
                {
                    dialog.Controls.OfType<CheckBox>().Single().Checked = enabled;
                    dialog.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                }, button.PerformClick);
            }
            SetEnabled(false);
            Expand(connector, Tables(host));
            Assert.Equal(new[] { "dbo.OrderLines", "dbo.Orders", "dbo.Products" }, Texts(Tables(host).Nodes));
            SetEnabled(true);
            Expand(connector, Tables(host));
            Assert.Equal(new[] { "Archive (0)", "dbo.OrderLines", "dbo.Orders", "dbo.Products" }, Texts(Tables(host).Nodes));
        });
    }
}
