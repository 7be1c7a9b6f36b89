using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Threading;
using System.Web;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using SSMSToolsPackB.Properties;

[GeneratedCode("System.Web.Services", "4.8.4084.0")]
[DesignerCategory("code")]
[WebServiceBinding(Name = "SsmsToolsPackServiceSoap", Namespace = "http://webservice.example/")]
public class SsmsToolsPackClient : SoapHttpClientProtocol
{
	private SendOrPostCallback ZadnjaVerzijaOperationCompleted;

	private SendOrPostCallback JaviNapakoOperationCompleted;

	private SendOrPostCallback PodajPovratnoInformacijoOperationCompleted;

	private bool useDefaultCredentialsSetExplicitly;

	public new string Url
	{
		get
		{
			return base.Url;
		}
		set
		{
			if (IsLocalFileSystemWebService(base.Url) && !useDefaultCredentialsSetExplicitly && !IsLocalFileSystemWebService(value))
			{
				base.UseDefaultCredentials = false;
			}
			base.Url = value;
		}
	}

	public new bool UseDefaultCredentials
	{
		get
		{
			return base.UseDefaultCredentials;
		}
		set
		{
			base.UseDefaultCredentials = value;
			useDefaultCredentialsSetExplicitly = true;
		}
	}

	public event VersionCompletedEventHandler ZadnjaVerzijaCompleted;

	public event JaviNapakoCompletedEventHandler JaviNapakoCompleted;

	public event FeedbackCompletedEventHandler PodajPovratnoInformacijoCompleted;

	public SsmsToolsPackClient()
	{
		Url = Settings.GetInstance().SSMSToolsPackB_SSMSToolsPackWebService_SsmsToolsPackService;
		if (IsLocalFileSystemWebService(Url))
		{
			UseDefaultCredentials = true;
			useDefaultCredentialsSetExplicitly = false;
		}
		else
		{
			useDefaultCredentialsSetExplicitly = true;
		}
	}

	[SoapDocumentMethod("http://webservice.example/ZadnjaVerzija", RequestNamespace = "http://webservice.example/", ResponseNamespace = "http://webservice.example/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
	public string ZadnjaVerzija()
	{
		return (string)Invoke("ZadnjaVerzija", new object[0])[0];
	}

	public void ZadnjaVerzijaAsync()
	{
		ZadnjaVerzijaAsync(null);
	}

	public void ZadnjaVerzijaAsync(object userState)
	{
		if (ZadnjaVerzijaOperationCompleted == null)
		{
			ZadnjaVerzijaOperationCompleted = OnZadnjaVerzijaOperationCompleted;
		}
		InvokeAsync("ZadnjaVerzija", new object[0], ZadnjaVerzijaOperationCompleted, userState);
	}

	private void OnZadnjaVerzijaOperationCompleted(object arg)
	{
		if (this.ZadnjaVerzijaCompleted != null)
		{
			InvokeCompletedEventArgs invokeCompletedEventArgs = (InvokeCompletedEventArgs)arg;
			this.ZadnjaVerzijaCompleted(this, new VersionCompletedEventArgs(invokeCompletedEventArgs.Results, invokeCompletedEventArgs.Error, invokeCompletedEventArgs.Cancelled, invokeCompletedEventArgs.UserState));
		}
	}

	[SoapDocumentMethod("http://webservice.example/JaviNapako", RequestNamespace = "http://webservice.example/", ResponseNamespace = "http://webservice.example/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
	public bool JaviNapako(string user, string licence)
	{
		return (bool)Invoke("JaviNapako", new object[2] { user, licence })[0];
	}

	public void JaviNapakoAsync(string user, string licence)
	{
		JaviNapakoAsync(user, licence, null);
	}

	public void JaviNapakoAsync(string user, string licence, object userState)
	{
		if (JaviNapakoOperationCompleted == null)
		{
			JaviNapakoOperationCompleted = OnJaviNapakoOperationCompleted;
		}
		InvokeAsync("JaviNapako", new object[2] { user, licence }, JaviNapakoOperationCompleted, userState);
	}

	private void OnJaviNapakoOperationCompleted(object arg)
	{
		if (this.JaviNapakoCompleted != null)
		{
			InvokeCompletedEventArgs invokeCompletedEventArgs = (InvokeCompletedEventArgs)arg;
			this.JaviNapakoCompleted(this, new JaviNapakoCompletedEventArgs(invokeCompletedEventArgs.Results, invokeCompletedEventArgs.Error, invokeCompletedEventArgs.Cancelled, invokeCompletedEventArgs.UserState));
		}
	}

	[SoapDocumentMethod("http://webservice.example/PodajPovratnoInformacijo", RequestNamespace = "http://webservice.example/", ResponseNamespace = "http://webservice.example/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
	public bool PodajPovratnoInformacijo(string poruka)
	{
		return (bool)Invoke("PodajPovratnoInformacijo", new object[1] { poruka })[0];
	}

	public void PodajPovratnoInformacijoAsync(string poruka)
	{
		PodajPovratnoInformacijoAsync(poruka, null);
	}

	public void PodajPovratnoInformacijoAsync(string poruka, object userState)
	{
		if (PodajPovratnoInformacijoOperationCompleted == null)
		{
			PodajPovratnoInformacijoOperationCompleted = OnPodajPovratnoInformacijoOperationCompleted;
		}
		InvokeAsync("PodajPovratnoInformacijo", new object[1] { poruka }, PodajPovratnoInformacijoOperationCompleted, userState);
	}

	private void OnPodajPovratnoInformacijoOperationCompleted(object arg)
	{
		if (this.PodajPovratnoInformacijoCompleted != null)
		{
			InvokeCompletedEventArgs invokeCompletedEventArgs = (InvokeCompletedEventArgs)arg;
			this.PodajPovratnoInformacijoCompleted(this, new FeedbackCompletedEventArgs(invokeCompletedEventArgs.Results, invokeCompletedEventArgs.Error, invokeCompletedEventArgs.Cancelled, invokeCompletedEventArgs.UserState));
		}
	}

	public new void CancelAsync(object userState)
	{
		base.CancelAsync(userState);
	}

	private bool IsLocalFileSystemWebService(string url)
	{
		if (url == null || url == string.Empty)
		{
			return false;
		}
		Uri uri = new Uri(url);
		if (uri.Port < 1024 || string.Compare(uri.Host, "localHost", StringComparison.OrdinalIgnoreCase) != 0)
		{
			return false;
		}
		return true;
	}
}

[GeneratedCode("System.Web.Services", "4.8.4084.0")]
[DesignerCategory("code")]
public class VersionCompletedEventArgs : AsyncCompletedEventArgs
{
	private object[] results;

	internal VersionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
		: base(exception, cancelled, userState)
	{
		this.results = results;
	}

	public string Version
	{
		get
		{
			RaiseExceptionIfNecessary();
			return (string)results[0];
		}
	}
}

[GeneratedCode("System.Web.Services", "4.8.4084.0")]
[DesignerCategory("code")]
public class JaviNapakoCompletedEventArgs : AsyncCompletedEventArgs
{
	private object[] results;

	internal JaviNapakoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
		: base(exception, cancelled, userState)
	{
		this.results = results;
	}

	public bool Result
	{
		get
		{
			RaiseExceptionIfNecessary();
			return (bool)results[0];
		}
	}
}

[GeneratedCode("System.Web.Services", "4.8.4084.0")]
[DesignerCategory("code")]
public class FeedbackCompletedEventArgs : AsyncCompletedEventArgs
{
	private object[] results;

	internal FeedbackCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
		: base(exception, cancelled, userState)
	{
		this.results = results;
	}

	public bool Result
	{
		get
		{
			RaiseExceptionIfNecessary();
			return (bool)results[0];
		}
	}
}
