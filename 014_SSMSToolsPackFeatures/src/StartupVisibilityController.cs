/*
 * Holds an editor text handler and a tool window, and forwards logged actions and text-view change
 * and close notifications to the handler. It also reads and sets the tool window's visibility, and
 * SaveStartupVisibility stores that visibility as the startup setting. While mIsInit is true, the
 * next view change shows the tool window and clears the flag, so this happens only once.
 */
using EnvDTE80;
using Microsoft.VisualStudio.TextManager.Interop;
using SSMSToolsPackFeatures.SqlHistory;

internal sealed class StartupVisibilityController
{
    private object mActionLoggerWindow = null;
    private bool mIsInit = false;
    private Window2 mActionLoggerXMLWindow = null;

    private EditorTextHandler ReturnCurrentWindow()
    {
        if (this.mActionLoggerWindow == null)
            return null;

        // The as cast gives null when the stored object is not an EditorTextHandler.
        return (this.mActionLoggerWindow as EditorTextHandler);
    }

    public bool IsToolWindowVisible()
    {
        bool res = false;

        // Any exception while reading Visible, including one from a null window field, is reported
        // as not visible.
        try
        {
            res = this.mActionLoggerXMLWindow.Visible;
        }
        catch
        {
            res = false;
        }

        return res;
    }

    public void SetToolWindowVisible(bool param)
    {
        this.mActionLoggerXMLWindow.Visible = param;
    }

    public void LogEntry(ActionLogEntry action)
    {
        this.ReturnCurrentWindow().AddAction(action);
    }

    public void SaveStartupVisibility()
    {
        ActionLoggerSettings.a().CurrentWindowHistoryStartUpVisibility = this.IsToolWindowVisible();
    }

    private bool ViewWhatChanged(IVsTextView vTextView)
    {
        this.ReturnCurrentWindow().ViewWhatChanged(vTextView);

        if (this.mIsInit)
        {
            this.SetToolWindowVisible(true);
            this.mIsInit = false;
        }

        return true;
    }

    private bool ViewWhatClosed(IVsTextView vTextView)
    {
        if (this.ReturnCurrentWindow() == null)
            return false;

        this.ReturnCurrentWindow().ViewWhatClosed(vTextView);
        return true;
    }
}
