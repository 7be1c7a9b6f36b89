/*
 * Wraps a tool window whose content is a grid, adding log entries as rows, showing or hiding it,
 * and storing its visibility as a startup setting. Text view callbacks hand the current view to
 * the grid; the first deactivation also shows the window.
 */
using Microsoft.VisualStudio.TextManager.Interop;
using EnvDTE80;

internal sealed partial class VisibilityHistoryPane
{
	private object _textView;
	private bool isFirstLoad;
	private EnvDTE80.Window2 window;
	private FilterableGridControl windowInstance
	{
		get
		{
			// Null when the content is not a FilterableGridControl.
			return _textView as FilterableGridControl;
		}
	}
	
	public bool IsVisible()
	{
		try
		{
			return window.Visible;
		}
		catch
		{
			// Any failure reading the window state counts as hidden.
			return false;
		}			
	}
	
	public void SetVisible(bool show)
	{
		window.Visible = show;
	}
	
	public void Attach(ActionLogEntry entry)
	{
		this.windowInstance.AddRow(entry);
	}
	
	public void SaveStartUpVisibility()
	{
		SSMSToolsPackFeatures.SqlHistory.ActionLoggerSettings.GetDefault()
			.CurrentWindowHistoryStartUpVisibility = this.IsVisible();
	}
	
	private bool ViewDeactivated(IVsTextView textView)
	{
		this.windowInstance.initialize(textView);
		
		if(isFirstLoad)
		{
			this.SetVisible(true);
			// Cleared here, so the window is forced visible only once.
			isFirstLoad = false;
		}
		return true;
	}

	private bool ViewActivated(IVsTextView textView)
	{
		if(this.windowInstance == null)
		{
			// Reports false and loads nothing when there is no grid.
			return false;
		}

		this.windowInstance.loadForNewTextView(textView);
		return true;
	}
}
