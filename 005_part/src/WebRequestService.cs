using System.Collections.Specialized;
using System.Net;
using System.Text;

/// <summary>
/// Talks to the add-in's web service: the latest version and the error report upload. Nothing is
/// sent unless RegistryReader.IsRegistryAvailable allows it.
/// </summary>
public class WebRequestService
{
    public enum RequestResult
    {
        Success,
        Failure,
        Unavailable
    }

    private static WebRequestService instance = new WebRequestService();
    private string baseUrl;

    public static WebRequestService Instance
    {
        get { return instance; }
    }

    protected WebRequestService()
    {
        this.baseUrl = RegistryReader.DefaultKeyPath + "//h";
    }

    /// <summary>
    /// The latest published version as text; empty, with Failure, when the call is not allowed.
    /// Download errors reach the caller.
    /// </summary>
    public RequestResult FetchTextResult(out string text)
    {
        text = "";
        if (!RegistryReader.IsRegistryAvailable())
            return RequestResult.Failure;
        using (WebClient client = new WebClient())
        {
            client.Proxy = WebRequest.GetSystemWebProxy();
            text = client.DownloadString(this.baseUrl + "upload.aspx?r=getcurrentversion");
        }
        return RequestResult.Success;
    }

    /// <summary>
    /// Posts the text HTML-encoded as the form field "sqlCmd". Success needs a reply that reads as
    /// true; any other reply is Unavailable. Network errors reach the caller.
    /// </summary>
    public RequestResult SubmitValue(string text)
    {
        if (!RegistryReader.IsRegistryAvailable())
            return RequestResult.Failure;
        using (WebClient client = new WebClient())
        {
            client.Proxy = WebRequest.GetSystemWebProxy();
            NameValueCollection values = new NameValueCollection();
            values.Add("sqlCmd", WebUtility.HtmlEncode(text));
            bool accepted;
            if (bool.TryParse(Encoding.UTF8.GetString(client.UploadValues(this.baseUrl + "/v2/upload/", "POST", values)), out accepted) && accepted)
                return RequestResult.Success;
        }
        return RequestResult.Unavailable;
    }
}
