using System;

internal sealed partial class MainForm
{
    /// <summary>The tab sessions' window; a text chosen in it goes to the callback.</summary>
    public MainForm(AddInConnector connector, Action<string> loadText)
    {
        this.InitializeComponent();
    }
}
