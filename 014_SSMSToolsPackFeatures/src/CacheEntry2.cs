/*
 * Holds one cache record built from a key, a label, a priority and an Interval, and exposes them
 * read-only. Size and Properties are computed from the stored Interval on each access.
 */
using System.Collections.Generic;
using PostSharp.Aspects;

public class CacheEntry2
{
    private Interval _MyMessage;
    private int _Priority;
    private string _Key;
    private string _Summary;
    private string _Label;

    public CacheEntry2(string vSql, string vPath, int vStartPost, Interval vEvntType)
    {
        this._MyMessage = vEvntType;
        this._Label = vPath;
        this._Priority = vStartPost;
        this._Key = vSql; 
        // Summary is fixed at construction, so for "q", 3 and "p" it reads "q:3 p".
        this._Summary = string.Format("{0}:{1} {2}", vSql, vStartPost, vPath);
    }

    public int Priority
    {
        get { return this._Priority; }
        private set { this._Priority = value; }
    }
    public string Key
    {
        get { return this._Key; }
        private set { this._Key = value; }
    }
    public string Summary
    {
        get { return this._Summary; }
        private set { this._Summary = value; }
    }
    public string Label
    {
        get { return this._Label; }
        private set { this._Label = value; }
    }
    public long Size
    {
        get { return this._MyMessage.Minimum; }
    } 
    public Dictionary<string, object> Properties
    {
        get
        {
            // Each get builds a new dictionary; Add throws if the Interval's entries also contain
            // a "Description" key.
            var result = new Dictionary<string,object>();
            result.Add("Description", this.Label);
            foreach (var cit in this._MyMessage.ToDictionary())
            {
                result.Add(cit.Key, cit.Value);
            }
            return result;
        }
    }
}
