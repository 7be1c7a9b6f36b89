/*
 * Builds the detail parts of a plan-node view: a search box docked at the top of the view's panel,
 * a per-node dictionary of property values turned into strings, and a notice control that is
 * found, or created, by name inside a parent control. InitializeDetailControl reads GetView() for
 * both the panel and the node count, so the view must exist before it runs.
 */
using Microsoft.SqlServer.Management.SqlMgmt.ShowPlan;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

internal sealed partial class PlanNodeViewBuilder
{
    private ProviderBase provider;
    private SearchBox detailControl;

    internal SearchBox GetDetailControl()
    {
        return detailControl;
    }

    private void SetDetailControl(SearchBox value)
    {
        detailControl = value;
    }

    private void InitializeDetailControl()
    {
        SetDetailControl(new SearchBox());
        GetDetailControl().AddSubmitHandler(new EventHandler<PathCountEventArgs>(OnSubmitted));
        GetView().Panel.Controls.Add(GetDetailControl());
        GetDetailControl().SetStatus(GetView().Nodes.Count.ToString());
        // The box starts hidden, so adding it does not change the visible layout.
        GetDetailControl().Visible = false;
        GetDetailControl().Dock = DockStyle.Top;
    }

    private NodeDetails CreateResultDetails(NodeDisplay node)
    {
        NodeDetails resultDetails = new NodeDetails();
        resultDetails.NodeId = node.ID;
        resultDetails.LogicalOp = node.Name;
        // Capacity comes from the property count, which allows one entry per property plus the
        // RelativeCost key.
        resultDetails.PropertyDict = new Dictionary<string, string>(node.NodeOriginal.Properties.Count);
        var count = 0;
        foreach (PropertyDescriptor pr in node.NodeOriginal.Properties.OfType<PropertyDescriptor>())
        {
            // A repeated name gets the running index added, so a second "Name" met at index 3 is
            // stored as "Name3".
            var prName = resultDetails.PropertyDict.ContainsKey(pr.Name) ? pr.Name + count.ToString() : pr.Name;
            resultDetails.PropertyDict.Add(prName, this.GetPropertyValueAsString(pr.GetValue(node.NodeOriginal)));
            count++;
        }
        // The indexer replaces any RelativeCost entry already read by reflection, where Add would
        // throw on the duplicate key.
        resultDetails.PropertyDict["RelativeCost"] = node.NodeOriginal.RelativeCost.ToString();
        return resultDetails;
    }

    private string GetPropertyValueAsString(object obj)
    {
        if (obj == null)
            return "";

        if (obj.GetType() == typeof(string) ||
            obj.GetType() == typeof(int) ||
            obj.GetType() == typeof(long) ||
            obj.GetType() == typeof(short))
            return obj.ToString();

        double val;
        // Other values, such as doubles or decimals, are parsed and then formatted again in the
        // current culture. Non-numeric values fall through to ToString.
        if (double.TryParse(obj.ToString(), System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.CurrentInfo, out val))
        {
            return val.ToString(System.Globalization.CultureInfo.CurrentCulture);
        }

        return obj.ToString();
    }

    private DismissibleNotice GetNotice(Control parent, bool create)
    {
        DismissibleNotice notice = parent.Controls["SqlEpaOperatorComparisonPage"] as DismissibleNotice;
        // This returns null when no notice exists and create is false.
        if (notice == null && create)
        {
            notice = new DismissibleNotice();
            notice.Name = "SqlEpaOperatorComparisonPage";
            parent.Controls.Add(notice);
        }

        if (notice != null)
            notice.Location = new Point(1, ResourceLookup.GetIntAt(245));

        return notice;
    }
}
