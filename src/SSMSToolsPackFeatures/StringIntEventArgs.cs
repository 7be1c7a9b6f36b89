/*
 * Carries a name string and an int as event data, fixed at construction through private setters
 * and read back through internal getters.
 */
using System;
using System.Windows.Forms;

internal sealed class StringIntEventArgs : EventArgs
{
    private string name;
    private int count;

    internal StringIntEventArgs(string name, int count)
    {
        // The name is stored exactly as given, so a null or empty string reaches handlers
        // unchecked.
        this.SetName(name);
        this.SetCount(count);
        return;
    }

    internal string GetName()
    {
        string result = default;
        result = name;
        return result;
    }

    private void SetName(string value)
    {
        name = value;
        return;
    }

    internal int GetCount()
    {
        int result = default;
        result = count;
        return result;
    }

    private void SetCount(int value)
    {
        count = value;
        return;
    }
}
