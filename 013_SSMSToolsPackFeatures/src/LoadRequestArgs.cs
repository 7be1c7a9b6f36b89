using System;

using PostSharp.Patterns.Diagnostics;

/// <summary>
/// The load request event args.
/// </summary>
/// <seealso cref="System.EventArgs" />
internal sealed class LoadRequestArgs : EventArgs
{
    /// <summary>
    /// The name.
    /// </summary>
    private string name;

    /// <summary>
    /// The count.
    /// </summary>
    private int count;

    /// <summary>
    /// Initializes a new instance of the <see cref="LoadRequestArgs" /> class.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="count">The count.</param>
    [Log(AttributePriority = 2)]
    internal LoadRequestArgs(string name, int count)
    {
        // Values are stored only through the private setters, so with the Log aspect each
        // assignment is logged; the fields are never written after construction.
        this.SetName(name);
        this.SetCount(count);
    }

    /// <summary>
    /// Gets the name.
    /// </summary>
    /// <returns>The result.</returns>
    [Log(AttributePriority = 2)]
    internal string GetName()
    {
        // Returns the name exactly as passed in; a null name is kept and returned as null, with no
        // check made here.
        return this.name;
    }

    /// <summary>
    /// Gets the count.
    /// </summary>
    /// <returns>The result.</returns>
    [Log(AttributePriority = 2)]
    internal int GetCount()
    {
        // No range check is made, so a zero or negative count passes through unchanged.
        return this.count;
    }

    /// <summary>
    /// Sets the name.
    /// </summary>
    /// <param name="value">The value.</param>
    [Log(AttributePriority = 2)]
    private void SetName(string value)
    {
        this.name = value;
    }

    /// <summary>
    /// Sets the count.
    /// </summary>
    /// <param name="value">The value.</param>
    [Log(AttributePriority = 2)]
    private void SetCount(int value)
    {
        this.count = value;
    }
}
