/*
 * A BackgroundWorker that also carries a data payload, a message and caption, and the last
 * reported progress. It can hold one disposable command, which CancelAndRelease cancels (when it
 * is a SqlCommand) and disposes, and which Dispose also releases.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.InteropServices;

[ComVisible(false)]
public class DatabaseWorker : BackgroundWorker
{
	private IDisposable command;

	private object data;

	private string message;

	private string caption;

	private int progress;

	public DatabaseWorker()
	{
		this.Progress = 0;
		this.Message = "";
		this.Caption = "";
		// Subscribing here keeps Progress in step with reporting, so ReportProgress(40) leaves
		// Progress at 40 once the event is raised.
		ProgressChanged += new ProgressChangedEventHandler(this.OnProgressChanged);
	}

	private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
	{
		this.Progress = e.ProgressPercentage;
	}

	public object Data
	{
		get
		{
			return this.data;
		}
		set
		{
			this.data = value;
		}
	}

	public string Message
	{
		get
		{
			return this.message;
		}
		set
		{
			this.message = value;
		}
	}

	public string Caption
	{
		get
		{
			return this.caption;
		}
		set
		{
			this.caption = value;
		}
	}

	public int Progress
	{
		get
		{
			return this.progress;
		}
		set
		{
			this.progress = value;
		}
	}

	/// <summary>
	/// Overwrites any earlier command without disposing it.
	/// </summary>
	public void AttachCommand(IDisposable command)
	{
		this.command = command;
	}

	public void CancelAndRelease()
	{
		if (this.command == null)
		{
			return;
		}
		SqlCommand sqlCommand = this.command as SqlCommand;
		if (sqlCommand != null)
		{
			sqlCommand.Cancel();
		}
		this.command.Dispose();
		// Clearing the field makes a later CancelAndRelease or Dispose skip this command.
		this.command = null;
	}

	protected override void Dispose(bool disposing)
	{
		if (this.command != null)
		{
			this.command.Dispose();
			this.command = null;
		}
		base.Dispose(disposing);
	}
}
