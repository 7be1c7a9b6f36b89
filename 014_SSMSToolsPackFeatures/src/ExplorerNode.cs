/*
 * Windows Forms tree node whose label shows its name plus a recursive child count. RefreshText
 * counts from this node down and rewrites each IServerNode descendant's text with its own count.
 * The icon members return nothing.
 */
using System.Drawing;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using System.Windows.Forms;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// We must inherits from TreeNode based on 
/// http://community.flexerasoftware.com/archive/index.php?t-214097.html
/// </summary>
class ExplorerNode : System.Windows.Forms.TreeNode, INodeWithIcon {

  string nodeName;

  public ExplorerNode() {
  }
  /// <summary>
  /// Refresh count of child nodes
  /// </summary>
  public void RefreshText() {
    Text = $"{GetLabel()} - {RecursiveChildNodeCount(this)}";
  }
  /// <summary>
  /// Count child statements under node
  /// </summary>
  int RecursiveChildNodeCount(ExplorerNode node) {

    List<ExplorerNode> serverNodes = node.Nodes
      .OfType<ExplorerNode>()
      .Where(x => x is IServerNode)
        .ToList();

    // Each node that is not an IServerNode counts as one. A server node adds only its own subtree
    // total, so an empty server node adds zero.
    int counterOfNodesThatIsNotStatement = node.Nodes.Count - serverNodes.Count;

    foreach (ExplorerNode item in serverNodes) {

      int childCount = RecursiveChildNodeCount(item);

      item.Text = $"{item.GetLabel()} - {childCount}";

      counterOfNodesThatIsNotStatement = counterOfNodesThatIsNotStatement + childCount;

    }


    // For example, two plain children plus one server child holding three plain nodes gives 2 + 3
    // = 5.
    return counterOfNodesThatIsNotStatement;
  }


  public string GetLabel() {
    return nodeName;
  }
  void SetObjectName(string Name) {
    this.nodeName = Name;
  }

  #region INodeWithIcon Members

  public System.Drawing.Icon Icon => null;

  public System.Drawing.Icon SelectedIcon => null;

  public int State => 0;

  #endregion
}
