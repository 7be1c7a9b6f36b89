/// <summary>
/// Background API
/// </summary>
public class ServiceClient
{
	/// <summary>
	/// Background API result
	/// </summary>
	public enum ServiceResult
	{
		/// <summary>
		/// The call has succeeded
		/// </summary>
		Success,
		/// <summary>
		/// The call could not be made
		/// </summary>
		Failure,
		/// <summary>
		/// The service did not accept the call
		/// </summary>
		Unavailable
	}

	/// <summary>
	/// Static singleton object
	/// </summary>
	private static ServiceClient instance = new ServiceClient();

	/// <summary>
	/// Calling URL
	/// </summary>
	private string serviceUrl;

	/// <summary>
	/// Get singleton object
	/// </summary>
	public static ServiceClient Instance
	{
		// The single instance is created by the static field initializer, and the constructor is
		// protected, so callers reach the object only through this property.
		get { return instance; }
	}

	/// <summary>
	/// Constructor
	/// </summary>
	protected ServiceClient()
	{
		// Every request URL is this base plus a suffix added by each method.
		serviceUrl = RegistryHelper.RegistryPath + EmbeddedResourceLoader.GetDataValue(16150);
	}

	/// <summary>
	/// Send registration data
	/// </summary>
	public ServiceResult SendRegistration(string data)
	{
		string lVersion;
		System.Collections.Specialized.NameValueCollection lValues;
		byte[] lReturn;
		bool lRead;
		// If the registry can't be accessed, the method returns Failure without making any network
		// call.
		if (RegistryHelper.CanAccessRegistry() == false)
		{
			return ServiceResult.Failure;
		}

		string lUrl = serviceUrl + EmbeddedResourceLoader.GetDataValue(16233);
		using (System.Net.WebClient lClient = new System.Net.WebClient())
		{
			// Requests go through the system's configured proxy.
			lClient.Proxy = System.Net.WebRequest.GetSystemWebProxy();
			lClient.Headers[System.Net.HttpRequestHeader.UserAgent] = EmbeddedResourceLoader.GetDataValue(16241);
			// The payload is HTML-encoded and posted as a single form field.
			lVersion = System.Net.WebUtility.HtmlEncode(data);
			lValues = new System.Collections.Specialized.NameValueCollection();
			lValues.Add(EmbeddedResourceLoader.GetDataValue(16253), lVersion);
			// UploadValues returns the response body as bytes. Network errors are not caught here,
			// so they reach the caller as exceptions.
			lReturn = lClient.UploadValues(lUrl, EmbeddedResourceLoader.GetDataValue(16250), lValues);
			// The body, decoded as UTF-8, must parse as a boolean. "true" gives Success, while
			// "false" or any other text, such as "OK", gives Unavailable.
			if (bool.TryParse(System.Text.Encoding.UTF8.GetString(lReturn), out lRead) == true)
			{
				if (lRead == false)
				{
					return ServiceResult.Unavailable;
				}
			}
			else
			{
				return ServiceResult.Unavailable;
			}
		}

		return ServiceResult.Success;
	}

	/// <summary>
	/// Send feedback data
	/// </summary>
	public ServiceResult SendFeedback(string data)
	{
		string lVersion;
		System.Collections.Specialized.NameValueCollection lValues;
		byte[] lReturn;
		bool lRead;
		if (RegistryHelper.CanAccessRegistry() == false)
		{
			return ServiceResult.Failure;
		}

		// This uses the same protocol as SendRegistration, with a different URL suffix, user
		// agent, field name and method value.
		string lUrl = serviceUrl + EmbeddedResourceLoader.GetDataValue(16211);
		using (System.Net.WebClient lClient = new System.Net.WebClient())
		{
			lClient.Proxy = System.Net.WebRequest.GetSystemWebProxy();
			lClient.Headers[System.Net.HttpRequestHeader.UserAgent] = EmbeddedResourceLoader.GetDataValue(14512);
			lVersion = System.Net.WebUtility.HtmlEncode(data);
			lValues = new System.Collections.Specialized.NameValueCollection();
			lValues.Add(EmbeddedResourceLoader.GetDataValue(14482), lVersion);
			lReturn = lClient.UploadValues(lUrl, EmbeddedResourceLoader.GetDataValue(14517), lValues);
			if (bool.TryParse(System.Text.Encoding.UTF8.GetString(lReturn), out lRead) == true)
			{
				if (lRead == false)
				{
					return ServiceResult.Unavailable;
				}
			}
			else
			{
				return ServiceResult.Unavailable;
			}
		}

		return ServiceResult.Success;
	}

	/// <summary>
	/// Download the version info
	/// </summary>
	public ServiceResult DownloadVersionInfo(out string versionInfo)
	{
		// versionInfo is preset to a default, so the caller still gets a value when Failure is
		// returned.
		versionInfo = EmbeddedResourceLoader.GetDataValue(14570);
		if (RegistryHelper.CanAccessRegistry() == false)
		{
			return ServiceResult.Failure;
		}

		string lUrl = serviceUrl + EmbeddedResourceLoader.GetDataValue(14562);
		using (System.Net.WebClient lClient = new System.Net.WebClient())
		{
			lClient.Proxy = System.Net.WebRequest.GetSystemWebProxy();
			// The body is returned as-is. Success here only means the download raised no
			// exception; the content is not checked.
			versionInfo = lClient.DownloadString(lUrl);
		}

		return ServiceResult.Success;
	}
}
