/*
 * A BackgroundWorker that also carries a label, detail text and the last reported percentage for
 * display. It holds one disposable command so that a running database call can be stopped from
 * outside the worker. Progress events update the percentage, SetCommand registers the command, and
 * Cancel or Dispose release it.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.InteropServices;

[ComVisible(false)]
public class CancellableWorker : BackgroundWorker
{
	private IDisposable command;
	private object userState;
	private string label;
	private string detail;
	private int progressPercent;

	public CancellableWorker()
	{
		ProgressPercent = 0;
		Label = "";
		Detail = "";
		// Subscribing here makes ProgressPercent follow every ReportProgress value, so callers do
		// not set it themselves.
		ProgressChanged += new ProgressChangedEventHandler(OnProgressChanged);
	}

	private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
	{
		ProgressPercent = e.ProgressPercentage;
	}

	public object UserState
	{
		get
		{
			return userState;
		}
		set
		{
			userState = value;
		}
	}

	public string Label
	{
		get
		{
			return label;
		}
		set
		{
			label = value;
		}
	}

	public string Detail
	{
		get
		{
			return detail;
		}
		set
		{
			detail = value;
		}
	}

	public int ProgressPercent
	{
		get
		{
			return progressPercent;
		}
		set
		{
			progressPercent = value;
		}
	}

	public void SetCommand(IDisposable command)
	{
		this.command = command;
	}

	/// <summary>
	/// Only a SqlCommand is cancelled, but any held object is disposed. Clearing the field
	/// afterwards makes a second call return at once.
	/// </summary>
	public void Cancel()
	{
		if (command == null)
		{
			return;
		}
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
