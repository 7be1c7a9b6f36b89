/*
 * Builds a search box that starts hidden, docks it at the top of a container and routes its search
 * requests to a handler. It also turns a plan node's properties into a Settings object of
 * name-to-text entries, and finds or creates a named ItemListPanel under a parent control. The
 * searchBox field is shared state: InitializeSearchBox must store it through SetControl before
 * anything reads it back through GetControl.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.SqlMgmt.ShowPlan;
using PostSharp.Patterns.Diagnostics;

internal sealed partial class PlanNodeBuilder
{
    private PlanSource planSource;
    private SearchBox searchBox;

    [Log]
    internal SearchBox GetControl()
    {
        return searchBox;
    }

    [Log]
    private void SetControl(SearchBox value)
    {
        searchBox = value;
    }

    [Log]
    private void InitializeSearchBox()
    {
        // The box must be stored first, because each following line fetches it again through
        // GetControl.
        this.SetControl(new SearchBox());
        this.GetControl().Visible = false;
        // The preview is the Count value as text, so 12 items give "12".
        this.GetControl().SetPreview(this.c().c.Count.ToString());
        this.c().d.Controls.Add(this.GetControl());
        this.GetControl().Dock = DockStyle.Top;
        this.GetControl().AddSearchRequested(new EventHandler<StringIntEventArgs>(this.k));
    }

    [Log]
    private Settings CreateSettings(NodeDisplay node)
    {
        Settings settings = new Settings();
        settings.SetRevision(node.ID);
        settings.SetLabel(node.Name);
        // The capacity is sized from the property count, though the dictionary may hold one more
        // key once RelativeCost is added.
        settings.SetEntries(new Dictionary<string, string>(node.NodeOriginal.Properties.Count));
        int index = 0;
        foreach (PropertyDescriptor property in node.NodeOriginal.Properties.OfType<PropertyDescriptor>())
        {
            // A repeated property name is suffixed with the running index: if the property at
            // index 2 is a second "Cost", it is stored as "Cost_2".
            string key = settings.GetEntries().ContainsKey(property.Name)
                ? string.Concat(property.Name, "_", index.ToString())
                : property.Name;
            settings.GetEntries().Add(key, this.FormatValue(property.GetValue(node.NodeOriginal)));
            index++;
        }
        // The indexer overwrites any property already named RelativeCost instead of throwing, as
        // Add would.
        settings.GetEntries()["RelativeCost"] = node.NodeOriginal.RelativeCost.ToString();
        return settings;
    }

    [Log]
    private string FormatValue(object value)
    {
        if (value == null)
        {
            return "";
        }

        Type type = value.GetType();
        // The check matches exact types, so strings and these integer types keep their plain
        // ToString text.
        if (type == typeof(string) || type == typeof(int) || type == typeof(long) || type == typeof(short))
        {
            return value.ToString();
        }

        double number;
        // Any other value goes through text and is written back in the current culture, so a
        // double 0.5 becomes "0.5" under en-US; text that fails to parse falls back to plain
        // ToString.
        if (double.TryParse(value.ToString(), NumberStyles.Any, NumberFormatInfo.CurrentInfo, out number))
        {
            return number.ToString(CultureInfo.CurrentCulture);
        }

        return value.ToString();
    }

    [Log]
    private ItemListPanel GetItemListPanel(Control parent, bool create)
    {
        // The lookup uses the same fixed name assigned below, so later calls find this panel
        // instead of adding another.
        ItemListPanel panel = parent.Controls["itemListPanel"] as ItemListPanel;
        if (panel == null & create)
        {
            panel = new ItemListPanel();
            panel.Name = "itemListPanel";
            parent.Controls.Add(panel);
        }

        if (panel != null)
        {
            // The position is reset on every call, whether the panel was found or created; with
            // create false and no panel, null is returned.
            panel.Location = new Point(1, 246);
        }

        return panel;
    }
}
