/*
 * Carries a page name and page index with an event. Both are set once in the constructor through
 * private setters, so receivers can only read them through the getters.
 */
using PostSharp.Aspects;
using System;

internal sealed class PageRequestEventArgs : EventArgs
{
    string _PageName;

    int _PageIndex;

    /// <summary>
    /// Stores both values as given, with no check on a null name or negative index.
    /// </summary>
    internal PageRequestEventArgs(string pageName, int pageIndex)
    {
        this.SetPageName(pageName);
        this.SetPageIndex(pageIndex);
    }

    internal string GetPageName()
    {
        return this._PageName;
    }

    private void SetPageName(string value)
    {
        this._PageName = value;
    }

    internal int GetPageIndex()
    {
        return this._PageIndex;
    }

    private void SetPageIndex(int value)
    {
        this._PageIndex = value;
    }
}
