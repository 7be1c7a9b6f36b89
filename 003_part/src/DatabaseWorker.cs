/*
 * Runs background work while holding a payload object, a title, a label and the latest progress
 * percent for whatever shows the job. One disposable resource can be attached with SetResource so
 * the job can be stopped: CancelCommand cancels it first when it is a SqlCommand, then disposes it
 * and clears it. Dispose disposes any remaining resource the same way, without cancelling, before
 * the base disposal.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.InteropServices;

[ComVisible(false)]
public class DatabaseWorker : BackgroundWorker
{
	private IDisposable resource;

	private object payload;

	private string label;

	private string title;

	private int percent;

	public DatabaseWorker()
	{
		this.Percent = 0;
		this.Title = "";
		this.Label = "";
		// Percent follows each ReportProgress call, so readers can poll it instead of handling the
		// event.
		this.ProgressChanged += this.OnProgressChanged;
	}

	private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
	{
		this.Percent = e.ProgressPercentage;
	}

	public object Payload
	{
		get
		{
			return this.payload;
		}
		set
		{
			this.payload = value;
		}
	}

	public string Label
	{
		get
		{
			return this.label;
		}
		set
		{
			this.label = value;
		}
	}

	public string Title
	{
		get
		{
			return this.title;
		}
		set
		{
			this.title = value;
		}
	}

	public int Percent
	{
		get
		{
			return this.percent;
		}
		set
		{
			this.percent = value;
		}
	}

	public void SetResource(IDisposable resource)
	{
		this.resource = resource;
	}

	public void CancelCommand()
	{
		IDisposable disposable = this.resource;
		if (disposable != null)
		{
			SqlCommand sqlCommand = this.resource as SqlCommand;
			if (sqlCommand != null)
			{
				sqlCommand.Cancel();
			}
			this.resource.Dispose();
			// Clearing the field makes a second CancelCommand or a later Dispose do nothing.
			this.resource = null;
		}
	}

	protected override void Dispose(bool disposing)
	{
		IDisposable disposable = this.resource;
		if (disposable != null)
		{
			this.resource.Dispose();
			this.resource = null;
		}
		base.Dispose(disposing);
	}
}
