/*
 * Collects unique names in insertion order alongside a count and label fixed at construction, and
 * latches an enabled flag on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal sealed class ItemRegistry
{
    private List<string> names;
    private int count;
    private string label;
    private bool enabled;

    public ItemRegistry(int count, string label)
    {
        names = new List<string>();
        SetCount(count);
        SetLabel(label);
    }

    public int GetCount()
    {
        return count;
    }

    private void SetCount(int value)
    {
        count = value;
    }

    public string GetLabel()
    {
        return label;
    }

    private void SetLabel(string value)
    {
        label = value;
    }

    public bool IsEnabled()
    {
        return enabled;
    }

    private void SetEnabled(bool value)
    {
        enabled = value;
    }

    public string JoinNames()
    {
        // Names are joined in insertion order using a separator loaded from resources; an empty
        // registry yields an empty string.
        return string.Join(ResourceStringLoader.GetString(50722), (IEnumerable<string>)names);
    }

    public void Register(string name, bool enable)
    {
        // A repeated name returns early, so its enable argument is ignored.
        if (names.Contains(name))
        {
            return;
        }

        names.Add(name);
        // The flag latches: once a new name arrives with enable true, later false calls never
        // clear it.
        if (!IsEnabled())
        {
            SetEnabled(enable);
        }
    }
}
