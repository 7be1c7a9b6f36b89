/*
 * Builds RecordState records from show-plan nodes by copying each node property as a string into a
 * metadata dictionary, then adding the node's RelativeCost. It also holds the find bar control and
 * finds or creates a named FloatingTip on a parent control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.SqlMgmt.ShowPlan;

internal sealed partial class EpaRunner
{
    #region Private Members

    private CommandHost commandHost;
    private FindBarControl findBar;

    #endregion

    internal FindBarControl GetFindBar()
    {
        return findBar;
    }

    private void SetFindBar(FindBarControl value)
    {
        findBar = value;
    }

    /// <summary>
    /// A property name seen before gets "_" plus its position in the enumeration, so a second
    /// "Name" found at position 3 is stored as "Name_3".
    /// </summary>
    private RecordState CreateFromNodeDisplayAdvTipProperties(NodeDisplay nodePlus)
    {
        var record = new RecordState();
        record.SetTimestamp(nodePlus.ID);
        int i = 0;
        // Capacity is preset to the property count, which is the most entries the loop can add.
        record.SetMetadata(new Dictionary<string, string>(nodePlus.NodeOriginal.Properties.Count));
        record.SetTitle(nodePlus.Name);
        foreach (var propertyDescriptor in nodePlus.NodeOriginal.Properties.OfType<PropertyDescriptor>())
        {
            var key = record.GetMetadata().ContainsKey(propertyDescriptor.Name) ? propertyDescriptor.Name + "_" + i.ToString() : propertyDescriptor.Name;
            record.GetMetadata().Add(key, Convert(propertyDescriptor.GetValue(nodePlus.NodeOriginal)));
            i++;
        }
        // Written through the indexer, so this entry replaces any property that was already stored
        // under the same key.
        record.GetMetadata()["RelativeCost"] = nodePlus.NodeOriginal.RelativeCost.ToString();

        return record;
    }

    private string Convert(object o)
    {
        if (o == null)
            return "";

        // Strings and whole numbers pass through unchanged; other values are reparsed as doubles
        // and written in the invariant culture, as the plan's text and the rules have them.
        if (o.GetType() == typeof (string)
            || o.GetType() == typeof (int)
            || o.GetType() == typeof (long)
            || o.GetType() == typeof (short))
            return o.ToString();
        double outResult;

        // For example, a double 1234.5 under a comma-decimal culture becomes "1234,5", is parsed
        // back with that culture and returned as "1234.5". A bool's "True" fails to parse and is
        // returned unchanged.
        if (double.TryParse(o.ToString(), NumberStyles.Float | NumberStyles.AllowThousands
                        , NumberFormatInfo.CurrentInfo, out outResult))
        {
            return outResult.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        return o.ToString();
    }

    /// <summary>
    /// Returns null when the tip is absent and create is false. The location is reset on every
    /// call, whether the tip was found or newly added.
    /// </summary>
    private FloatingTip GetFloatingTip(Control parent, bool create)
    {
        var tip = parent.Controls[StringTable.fh(6509)] as FloatingTip;
        if (tip == null && create)
        {
            tip = new FloatingTip();
            tip.Name = StringTable.fh(6509);
            parent.Controls.Add(tip);
        }
        if (tip != null)
        {
            tip.Location = new Point(IntConstants.fl(1), IntConstants.fl(216));
        }
        return tip;
    }
}
