/*
 * Holds a titled group of folder conditions with count, depth and priority values and an enabled
 * flag, keeping the conditions in a BindingList. Describe turns the settings and each condition's
 * own description into one tagged string. HasMatchingItem tests a navigable item against the
 * conditions and passes the enabled flag along.
 */
using System;
using System.ComponentModel;
using System.Security;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using SSMSToolsPackFeatures.OeCustomFolders;

sealed class SearchScope
{
    public string GetTitle()
    {
        return ClassName;
    }

    public void SetTitle(string value)
    {
        ClassName = value;
    }

    public int GetCount()
    {
        return NoOfCurlyBraces;
    }

    public void SetCount(int value)
    {
        NoOfCurlyBraces = value;
    }

    public string GetLabel()
    {
        return INavigableList;
    }

    private void SetLabel(string value)
    {
        INavigableList = value;
    }

    public int GetDepth()
    {
        return _SpaceAround_Ternary_Op;
    }

    public void SetDepth(int value)
    {
        _SpaceAround_Ternary_Op = value;
    }

    public int GetPriority()
    {
        return _BreakLine_Ternary_Op;
    }

    public void SetPriority(int value)
    {
        _BreakLine_Ternary_Op = value;
    }

    public bool IsEnabled()
    {
        return _Normalize;
    }

    public void SetEnabled(bool value)
    {
        _Normalize = value;
    }

    public BindingList<CustomFolderCondition> GetItems()
    {
        return INavigableList1;
    }

    /// <summary>
    /// Null conditions are dropped silently, so this path never adds a null entry.
    /// </summary>
    public void AddItem(CustomFolderCondition INavigableList)
    {
        if (INavigableList != null)
        {
            INavigableList1.Add(INavigableList);
        }
    }

    /// <summary>
    /// BindingList.Remove deletes only the first equal entry and does nothing if the condition is
    /// absent.
    /// </summary>
    public void RemoveItem(CustomFolderCondition INavigableList)
    {
        INavigableList1.Remove(INavigableList);
    }

    public void ClearItems()
    {
        INavigableList1.Clear();
    }

    public string Describe()
    {
        // The title is XML-escaped before formatting, and the enabled flag picks one of two tags
        // as the last format argument.
        string _SP_Tags = string.Format(CleanUpConfiguration.Object_Config_Tag, SecurityElement.Escape(GetTitle()), GetCount(), GetDepth(), GetPriority(), IsEnabled() ? CleanUpConfiguration.Normalize_On_Tag : CleanUpConfiguration.Normalize_Off_Tag);
        foreach (CustomFolderCondition INavigableItem in INavigableList1)
        {
            _SP_Tags += INavigableItem.GetDescription();
        }
        // The closing tag follows all item descriptions, so with no items the opening part is
        // followed directly by the closing tag.
        _SP_Tags = string.Concat(_SP_Tags, CleanUpConfiguration.Object_Config_Tag_1);
        return _SP_Tags;
    }

    public bool HasMatchingItem(INavigableItem navigableItem)
    {
        // Conditions flagged ToBeDeleted are skipped, the first match ends the loop, and an empty
        // list returns false.
        foreach (CustomFolderCondition INavigableItem in INavigableList1)
        {
            if (INavigableItem.ToBeDeleted)
            { continue; }
            if (INavigableItem.Matches(navigableItem, IsEnabled()))
            { return true; }
        }
        return false;
    }

    public string JoinItemNames()
    {
        string _Text = "";
        foreach (CustomFolderCondition INavigableItem in INavigableList1)
        {
            // Each name gets a trailing newline: names A and B give A, newline, B, newline, while
            // an empty list gives an empty string.
            _Text = string.Concat(_Text, INavigableItem.Name, Environment.NewLine);
        }
        return _Text;
    }

    private BindingList<CustomFolderCondition> INavigableList1;
    private string ClassName;
    private int NoOfCurlyBraces;
    private string INavigableList;
    private int _SpaceAround_Ternary_Op;
    private int _BreakLine_Ternary_Op;
    private bool _Normalize;
}
