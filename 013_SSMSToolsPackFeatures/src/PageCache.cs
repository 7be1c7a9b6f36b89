/*
 * Collects distinct text lines for a numbered, titled page and joins them into one string, while a
 * ready flag latches true once any newly added line is marked ready.
 */
using System.Collections.Generic;

internal sealed class PageCache
{
    private List<string> lines;
    private int pageNumber;
    private string title;
    private bool ready;

    public PageCache(int pageNumber, string title)
    {
        lines = new List<string>();
        SetPageNumber(pageNumber);
        SetTitle(title);
    }

    public int GetPageNumber()
    {
        return pageNumber;
    }

    private void SetPageNumber(int value)
    {
        pageNumber = value;
    }

    public string GetTitle()
    {
        return title;
    }

    private void SetTitle(string value)
    {
        title = value;
    }

    public bool CheckReady()
    {
        return ready;
    }

    private void SetReady(bool value)
    {
        ready = value;
    }

    public string JoinLines()
    {
        // Lines are joined in insertion order, with the separator looked up from StringTable by
        // key.
        return string.Join(StringTable.GetString(44726), lines);
    }

    public void AddLine(string line, bool isReady)
    {
        // A duplicate is dropped before the ready check, so its isReady argument is ignored.
        if (lines.Contains(line))
        {
            return;
        }
        lines.Add(line);
        // Ready only moves from false to true: AddLine("a", true) then AddLine("b", false) leaves
        // it true.
        if (!CheckReady())
        {
            SetReady(isReady);
        }
    }
}
