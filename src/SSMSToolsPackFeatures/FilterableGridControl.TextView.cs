using System.Runtime.CompilerServices;
using Microsoft.VisualStudio.TextManager.Interop;

public partial class FilterableGridControl
{
    /// <summary>A query window's view: the grid shows the runs of that view only (its task id).</summary>
    public void initialize(IVsTextView textView)
    {
        this.loadForNewTextView(textView);
    }

    public void loadForNewTextView(IVsTextView textView)
    {
        this.taskId = RuntimeHelpers.GetHashCode(textView);
        this.Search(this.searchTextBox.Text);
    }
}
