/*
 * Runs work in the background while holding one disposable command, so the command can be
 * cancelled or released. It also copies reported progress into Progress, next to a free Tag,
 * caption and status text. SetCommand stores the command, and CancelCommand or Dispose releases
 * it.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.InteropServices;

[ComVisible(false)]
public class QueryWorker : BackgroundWorker
{
	private IDisposable command;

	private object tag;

	private string statusText;

	private string caption;

	private int progress;

	public QueryWorker()
	{
		this.Progress = 0;
		this.Caption = "";
		// Keeps Progress equal to the last percentage passed to ReportProgress.
		ProgressChanged += new ProgressChangedEventHandler(this.HandleProgressChanged);
		this.StatusText = "";
	}

	private void HandleProgressChanged(object sender, ProgressChangedEventArgs e)
	{
		this.Progress = e.ProgressPercentage;
	}

	public object Tag
	{
		get
		{
			return tag;
		}
		set
		{
			tag = value;
		}
	}

	public string StatusText
	{
		get
		{
			return statusText;
		}
		set
		{
			statusText = value;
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
	/// Replaces any earlier command without disposing it.
	/// </summary>
	public void SetCommand(IDisposable command)
	{
		this.command = command;
	}

	public void CancelCommand()
	{
		if (command == null)
		{
			return;
		}
		// Only a SqlCommand is cancelled before disposal; any other IDisposable is just disposed,
		// and clearing the field makes a second call return early.
		SqlCommand sqlCommand = command as SqlCommand;
		if (sqlCommand != null)
		{
			sqlCommand.Cancel();
		}
		command.Dispose();
		command = null;
	}

	protected override void Dispose(bool disposing)
	{
		if (command != null)
		{
			command.Dispose();
			command = null;
		}
		base.Dispose(disposing);
	}
}
