/*
 * Labels a tree node as its title followed by a bracketed item count, where nested database nodes
 * are counted through their own children and relabelled along the way.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

internal partial class ObjectNode : TreeNode, INodeWithIcon
{
  private string title;

  public ObjectNode()
  {
  }

  public void RefreshText()
  {
    this.Text = string.Format("{0} [{1}]", (object) this.GetTitle(), (object) this.CountItems(this));
  }

  private int CountItems(ObjectNode node)
  {
    // Database-node children are not counted themselves; each adds its own recursive count
    // instead, so two plain children plus a database child holding three gives 5.
    List<ObjectNode> databaseNodes = node.Nodes.OfType<ObjectNode>().Where<ObjectNode>(n => n is IDatabaseNode).ToList<ObjectNode>();
    int count = node.Nodes.Count - databaseNodes.Count;
    foreach (ObjectNode child in databaseNodes)
    {
      int childCount = this.CountItems(child);
      child.Text = string.Format("{0} [{1}]", (object) child.GetTitle(), (object) childCount);
      count += childCount;
    }
    return count;
  }

  public string GetTitle() => title;

  private void SetTitle(string value)
  {
    title = value;
  }

  public Icon Icon => (Icon) null;

  public Icon SelectedIcon => (Icon) null;

  public int State => 0;
}
