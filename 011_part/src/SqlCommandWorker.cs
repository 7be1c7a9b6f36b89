/*
 * A BackgroundWorker that also carries a command to cancel, the last reported progress percentage
 * and free-form Tag, Label and Message values. The constructor hooks ProgressChanged so
 * ProgressPercent follows each ReportProgress call, and it starts Label and Message as empty
 * strings. Callers register a command with SetCommand; Cancel or Dispose releases it.
 */
using System;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

[ComVisible(false)]
public class SqlCommandWorker : BackgroundWorker
{
    /// <summary>
    /// Held as IDisposable so any resource can be registered; only a SqlCommand also gets a Cancel
    /// call before disposal.
    /// </summary>
    private IDisposable _cmdToCancel = null;
    private object _result = null;
    private string _message = null;
    private string _messType = null;
    private int _progress = 0;

    public SqlCommandWorker() : base()
    {
        ProgressChanged += new ProgressChangedEventHandler(CatchProgress);
        Label = "";
        Message = "";
    }

    private void CatchProgress(object sender, ProgressChangedEventArgs e)
    {
        // Stores the percentage from each ReportProgress call, so ProgressPercent can be polled
        // later.
        _progress = e.ProgressPercentage;
    }
    public object Tag
    {
        get
        { 
            return _result;
        }
        set
        {
            _result = value;
        }
    }
    /// <summary>
    /// Label reads and writes _message, while Message reads and writes _messType.
    /// </summary>
    public string Label
    {
        get
        {
            return _message;
        }
        set
        {
            _message = value;
        }
    }

    public string Message
    {
        get
        {
            return _messType;
        }
        set {
            _messType = value;
        }
    }
    public int ProgressPercent {
        get {
            return _progress;
        }
        set
        {
            _progress = value;
        }
    }
    public void SetCommand(IDisposable cmd)
    {
        _cmdToCancel = cmd;
    }

    /// <summary>
    /// Clears the field after disposing, so a second call, or Dispose afterwards, does nothing more
    /// to the command.
    /// </summary>
    public void Cancel()
    {
        if (_cmdToCancel != null)
        {
            
            if (_cmdToCancel is SqlCommand scmd)
                scmd.Cancel();
            _cmdToCancel.Dispose();
            _cmdToCancel = null;
        }
    }

    protected override void Dispose(bool disposing)
    {
        if(_cmdToCancel != null)
        {
            _cmdToCancel.Dispose();
            _cmdToCancel = null;
        }
        base.Dispose(disposing);

    }

}
