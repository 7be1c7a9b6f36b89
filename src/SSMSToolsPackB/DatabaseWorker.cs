/*
 * A BackgroundWorker that carries free-form status, message and tag values, mirrors each reported
 * progress percentage into Progress, and owns one disposable resource registered through
 * SetResource. Cancel and Dispose both release that resource and clear the field, so whichever
 * runs first does the release.
 */
using System;
using System.ComponentModel;
using Microsoft.Data.SqlClient;
using System.Runtime.InteropServices;

/// <summary>
///     Background worker that keeps status, message and progress and can cancel a running database command.
/// </summary>
[ComVisible(false)]
public partial class DatabaseWorker : BackgroundWorker
{
    private IDisposable m_resource;
    private object m_tag;
    private string m_status;
    private string m_message;
    private int m_progress;

    public DatabaseWorker()
    {
        Progress = 0;
        Message = "";
        // This handler keeps Progress equal to the last percentage passed to ReportProgress, so
        // callers can poll the property instead of handling the event.
        ProgressChanged += OnProgressChanged;
        Status = "";
    }

    private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        Progress = e.ProgressPercentage;
    }

    public object Tag
    {
        get { return m_tag; }
        set { m_tag = value; }
    }

    public string Status
    {
        get { return m_status; }
        set { m_status = value; }
    }

    public string Message
    {
        get { return m_message; }
        set { m_message = value; }
    }

    public int Progress
    {
        get { return m_progress; }
        set { m_progress = value; }
    }

    public void SetResource(IDisposable resource)
    {
        m_resource = resource;
    }

    /// <summary>
    ///     Cancels the running command, if any, and releases the resource.
    /// </summary>
    public void Cancel()
    {
        if (m_resource == null) return;

        // A SqlCommand is cancelled before disposal so a query still running on the server is
        // asked to stop; any other resource is only disposed.
        SqlCommand command = m_resource as SqlCommand;
        if (command != null)
        {
            command.Cancel();
        }
        m_resource.Dispose();
        m_resource = null;
    }

    protected override void Dispose(bool disposing)
    {
        if (m_resource != null)
        {
            m_resource.Dispose();
            m_resource = null;
        }
        base.Dispose(disposing);
    }
}
