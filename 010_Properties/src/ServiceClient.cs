/*
 * Posts feedback and reports to, and downloads text from, a web service whose base address comes
 * from a registry-derived key name. One instance is created in the static constructor and exposed
 * through Instance. Each call first checks RegistryReader.CheckRegistryFlag and returns Failed,
 * with no network traffic, when that check is false.
 */
using System.Collections.Specialized;
using System.Net;
using System.Text;

public class ServiceClient
{
    /// <summary>
    /// Failed means the registry check refused the call; Unavailable means the server replied with
    /// something other than a true boolean.
    /// </summary>
    public enum SendResult
    {
        Success,
        Failed,
        Unavailable
    }

    private static ServiceClient instance;

    public static ServiceClient Instance => instance;

    private string baseUrl;

    static ServiceClient()
    {
        instance = new ServiceClient();
    }

    protected ServiceClient()
    {
        baseUrl = RegistryReader.DefaultKeyName + StringTable.fd(9994);
    }

    public SendResult SendFeedback(string text)
    {
        if (!RegistryReader.CheckRegistryFlag())
            return SendResult.Failed;

        string address = baseUrl + StringTable.fd(10037);
        using (WebClient webClient = new WebClient())
        {
            webClient.Proxy = WebRequest.GetSystemWebProxy();
            webClient.Headers[HttpRequestHeader.ContentType] = StringTable.fd(10022);
            // The text is HTML-encoded before UploadValues form-encodes it, so the service
            // receives HTML-encoded text.
            string encoded = WebUtility.HtmlEncode(text);
            NameValueCollection values = new NameValueCollection();
            values.Add(StringTable.fd(10017), encoded);
            byte[] response = webClient.UploadValues(address, StringTable.fd(10056), values);
            bool accepted;
            // Only a response body that bool.TryParse reads as true counts as accepted. Network
            // errors from WebClient are not caught here and reach the caller.
            if (!bool.TryParse(Encoding.UTF8.GetString(response), out accepted) || !accepted)
                return SendResult.Unavailable;
        }

        return SendResult.Success;
    }

    public SendResult SendReport(string text)
    {
        if (!RegistryReader.CheckRegistryFlag())
            return SendResult.Failed;

        string address = baseUrl + StringTable.fd(10063);
        using (WebClient webClient = new WebClient())
        {
            webClient.Proxy = WebRequest.GetSystemWebProxy();
            webClient.Headers[HttpRequestHeader.ContentType] = StringTable.fd(10132);
            string encoded = WebUtility.HtmlEncode(text);
            NameValueCollection values = new NameValueCollection();
            values.Add(StringTable.fd(10092), encoded);
            byte[] response = webClient.UploadValues(address, StringTable.fd(10089), values);
            bool accepted;
            if (!bool.TryParse(Encoding.UTF8.GetString(response), out accepted) || !accepted)
                return SendResult.Unavailable;
        }

        return SendResult.Success;
    }

    public SendResult FetchText(out string result)
    {
        string text = StringTable.fd(10166);

        // result is set before the registry check, so it holds this default when Failed is
        // returned. This method never returns Unavailable.
        result = text;
        if (!RegistryReader.CheckRegistryFlag())
            return SendResult.Failed;

        string requestUri = baseUrl + StringTable.fd(10174);
        using (WebClient webClient = new WebClient())
        {
            webClient.Proxy = WebRequest.GetSystemWebProxy();
            result = webClient.DownloadString(requestUri);
        }

        return SendResult.Success;
    }
}
