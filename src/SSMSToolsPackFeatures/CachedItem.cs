/*
 * Wraps one cached entry: identity, level and title plus a value triple, whose first component
 * serves as the size and whose entries merge with the title into a fresh attribute map.
 */
using System.Collections.Generic;
using System.Linq;

public class CachedItem
{
	ValueTriple values;
	int level;
	string name;
	string label;
	string title;
	public CachedItem(string id, string itemTitle, int itemLevel, ValueTriple itemValues) 
    {
        values = itemValues;
        name = id;
        level = itemLevel;
        title = itemTitle;
        // Built once here, so the label never changes after construction even though it combines
        // three fields.
        label = string.Format(StringTable.fh(54415), id, itemLevel, itemTitle);
    }
	public int Level
	{
		get{return level;}
		private set{level=value;}
	}	
	public string Name
	{
		get{return name;}
		private set{name=value;}
	}
	public string Label
	{
		get{return label;}
		private set{label=value;}
	}
	public string Title
	{
		get{return title;}
		private set{title=value;}
	}
	public long Size
	{
		get{return values.First;}
	}
	public Dictionary<string, object> Attributes 
	{
		get
        {
            Dictionary<string, object> attributes = new Dictionary<string, object>();
            attributes.Add(StringTable.fh(54515), Title);
            // Dictionary.Add throws if the triple yields a key equal to the title's key.
            foreach (KeyValuePair<string,object> entry in values.ToDictionary()) attributes.Add(entry.Key, entry.Value);
            return attributes;
        }
	}
}
