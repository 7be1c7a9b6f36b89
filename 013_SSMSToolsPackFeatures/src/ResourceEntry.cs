/*
 * Holds a name, script and count for display, while Size and Attributes are read from the given
 * Budget on each access.
 */
using System;
using System.Collections.Generic;

public class ResourceEntry
{
    private Budget budget;

    public ResourceEntry(string name, string script, int top, Budget budget)
    {
        this.Name = name;
        // Placeholders fill as name, script, then top, so name "A", script "B", top 5 gives
        // "select top AB 5 ".
        this.Label = string.Format("select top {0}{2} {1} ", name, top, script);
        this.Version = top;
        this.budget = budget;
        this.Path = script;
    }

    public int Version { get; private set; }

    public string Name { get; private set; }

    public string Label { get; private set; }

    public string Path { get; private set; }

    public long Size
    {
        get
        {
            return this.budget.Total;
        }
    }

    public Dictionary<string, object> Attributes
    {
        get
        {
            // A new dictionary is built on every read.
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            // Added first, so a Budget key with this same text makes Add throw.
            dictionary.Add("Script to Clipboard", this.Path);
            foreach (KeyValuePair<string, object> current in this.budget.AsDictionary())
            {
                dictionary.Add(current.Key, current.Value);
            }
            return dictionary;
        }
    }
}
