using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

internal sealed partial class TreeViewHost
{
    private partial class TreePanel
    {
        /// <summary>
        /// No copy holds this half. Paints beside each server node of the Object Explorer tree (its
        /// roots) that a server-only rule matches a strip in the rule's colour, down to the node's
        /// last visible child, as RegisteredServersTree paints the Registered Servers tree.
        /// </summary>
        private void PaintPanel(object sender, PaintEventArgs e)
        {
            TreeView tree = this.Parent as TreeView;
            if (tree == null)
                return;

            foreach (TreeNode node in tree.Nodes)
            {
                string nodeText = node.Text.ToUpper();
                ThemeOption match = colorizer.GetEntries().Values.LastOrDefault(option => option.IsEnabled() && option.GetLabel() == ""
                    && (option.IsVisible() ? Regex.IsMatch(nodeText, option.GetCode()) : option.GetCode() == nodeText));
                if (match == null)
                    continue;

                Rectangle area = new Rectangle(0, node.Bounds.Y, this.Width, GetLastVisibleNode(node).Bounds.Bottom - node.Bounds.Y);
                using (Brush brush = new SolidBrush(match.GetBorderColor()))
                    e.Graphics.FillRectangle(brush, area);
            }
        }
    }
}
