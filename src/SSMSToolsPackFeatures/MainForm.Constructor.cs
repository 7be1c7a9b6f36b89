using System;

internal sealed partial class MainForm
{
    /// <summary>The tab sessions' window. No part of the form hands a chosen text back, so the callback is not kept.</summary>
    public MainForm(AddInConnector connector, Action<string> loadText)
    {
        this.InitializeComponent();
    }
}
