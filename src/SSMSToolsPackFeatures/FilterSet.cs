using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

    /// <summary>
    /// Named set of folder rules; the field names follow the XML attribute names, which differ from
    /// the accessor names.
    /// </summary>
    internal sealed partial class FilterSet
{
    /// <summary>
    /// Set by the constructor (FilterSet.Creation.cs); every list operation works on it.
    /// </summary>
    private BindingList<CustomFolderRule> _filters;

    private string _title = null;

    private int _connectionTimeout = 0;

    private string _connectionString = null;

    private int _filtersActionAnd = 1;

    private int _filtersActionOr = 1;

    private bool _showUnfilteredResults = true;

    public string GetLabel()
    {
        return _title;
    }

    public void SetLabel(string value)
    {
        _title = value;
    }

    public int GetSortOrder()
    {
        return _connectionTimeout;
    }

    public void SetSortOrder(int value)
    {
        _connectionTimeout = value;
    }

    public string GetDescription()
    {
        return _connectionString;
    }

    private void SetDescription(string value)
    {
        _connectionString = value;
    }

    public int GetPriority()
    {
        return _filtersActionAnd;
    }

    public void SetPriority(int value)
    {
        _filtersActionAnd = value;
    }

    public int GetLimit()
    {
        return _filtersActionOr;
    }

    public void SetLimit(int value)
    {
        _filtersActionOr = value;
    }

    public bool IsEnabled()
    {
        return _showUnfilteredResults;
    }

    public void SetEnabled(bool value)
    {
        _showUnfilteredResults = value;
    }


    public BindingList<CustomFolderRule> GetEntries()
    {
        return _filters;
    }


    public void AddEntry(CustomFolderRule pFilter)
    {
        // Null rules are ignored here, so the loops below never meet a null added through this
        // method.
        if (pFilter != null)
        {
            _filters.Add(pFilter);
        }
    }

    public void RemoveEntry(CustomFolderRule pFilter)
    {
        _filters.Remove(pFilter);
    }

    public void ClearEntries()
    {
        _filters.Clear();
    }

    public string Summarize()
    {
        // Attribute order and names are fixed: sort order goes to FiltersActionAnd, priority to
        // FiltersActionOr, limit to ConnectionTimeout.
        string xmlString = @"<navigationItemsFilterData Title=""{0}"" FiltersActionAnd=""{1}"" FiltersActionOr=""{2}"" ConnectionTimeout=""{3}"" ShowUnfilteredResults=""{4}"">";

        xmlString = string.Format(
        xmlString,
        System.Security.SecurityElement.Escape(GetLabel()),
        GetSortOrder(),
        GetPriority(),
        GetLimit(),
        IsEnabled() ? "true" : "false");

        foreach (CustomFolderRule filter in _filters)
        {
            xmlString += filter.GetDescription();
        }

        xmlString += @"</navigationItemsFilterData>";

        return xmlString;
    }

    public bool HasMatchingEntry(INavigableItem item)
    {
        foreach (CustomFolderRule filter in _filters)
        {
            // Rules flagged for deletion stay in the list until removed but never match.
            if (filter.ToBeDeleted)
                continue;

            // The enabled flag is handed to every rule's match test.
            if (filter.IsMatch(item, IsEnabled()))
            {
                return true;
            }
        }

        return false;
    }

    public string JoinNames()
    {
        var ret = "";

        foreach (CustomFolderRule filter in _filters)
        {
            // Each label ends in a newline, so the result has a trailing newline and is empty when
            // there are no rules.
            ret += filter.Label + System.Environment.NewLine;
        }
        return ret;
    }
}
