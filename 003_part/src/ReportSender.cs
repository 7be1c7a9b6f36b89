/*
 * Sends report text and feedback to a web service and downloads text from it, through one instance
 * built by the static constructor. Each URL is a service root fixed in the constructor plus a
 * per-call path. Every call returns Failed without touching the network when the registry check
 * fails. Posts count as successful only when the reply parses as true.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;

public class ReportSender
{
    #region Fields

    private static ReportSender instance;
    private string serviceRoot;

    #endregion Fields

    #region Constructors

    static ReportSender()
    {
        ReportSender.instance = new ReportSender();
    }

    protected ReportSender()
    {
        this.serviceRoot = RegistryHelper.RegistryValueName + StringTable.fe(39562);
    }

    #endregion Constructors

    #region Properties

    public static ReportSender Instance
    {
        get
        {
            return ReportSender.instance;
        }
    }

    #endregion Properties

    #region Methods

    public ReportSender.SendResult SubmitReport(string text)
    {
        if (!RegistryHelper.CanAccessRegistry())
        {
            return ReportSender.SendResult.Failed;
        }

        string requestUri = this.serviceRoot + StringTable.fe(39557);

        using (var wc = new WebClient())
        {
            wc.Proxy = WebRequest.GetSystemWebProxy();
            // The text is HTML-encoded here, and UploadValues then URL-encodes the form field, so
            // after form decoding the server sees the HTML-encoded text.
            string content = System.Net.WebUtility.HtmlEncode(text);

            NameValueCollection data = new NameValueCollection();
            data.Add("content", content);
            wc.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
            byte[] response = wc.UploadValues(requestUri, "POST", data);
            var success = false;
            // Boolean.TryParse accepts replies such as "True" or " false ". Anything else,
            // including an empty body, counts as failure, just like an explicit false.
            if (!Boolean.TryParse(System.Text.Encoding.UTF8.GetString(response), out success) || !success)
            {
                return ReportSender.SendResult.Failed;
            }
        }

        return ReportSender.SendResult.Succeeded;
    }

    public ReportSender.SendResult SubmitFeedback(string comment)
    {
        if (!RegistryHelper.CanAccessRegistry())
        {
            return ReportSender.SendResult.Failed;
        }

        string requestUri = this.serviceRoot + StringTable.fe(39631);

        using (var wc = new WebClient())
        {
            wc.Proxy = WebRequest.GetSystemWebProxy();
            string content = System.Net.WebUtility.HtmlEncode(comment);

            NameValueCollection data = new NameValueCollection();
            // The request has the same shape as in SubmitReport, but the comment travels in a
            // differently named form field.
            data.Add("columnset", content);
            wc.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
            byte[] response = wc.UploadValues(requestUri, "POST", data);
            var success = false;
            if (!Boolean.TryParse(System.Text.Encoding.UTF8.GetString(response), out success) || !success)
            {
                return ReportSender.SendResult.Failed;
            }
        }

        return ReportSender.SendResult.Succeeded;
    }

    public ReportSender.SendResult DownloadText(out string text)
    {
        // The out value is preset from the string table, so callers get text even when the
        // registry check fails.
        text = StringTable.fe(34054);

        if (!RegistryHelper.CanAccessRegistry())
        {
            return ReportSender.SendResult.Failed;
        }

        string requestUri = string.Concat(this.serviceRoot, StringTable.fe(34174));

        using (var wc = new WebClient())
        {
            wc.Proxy = WebRequest.GetSystemWebProxy();
            // Network errors from DownloadString are not caught here and propagate to the caller,
            // so reaching the return means the download completed.
            text = wc.DownloadString(requestUri);
        }

        return ReportSender.SendResult.Succeeded;
    }

    public enum SendResult : int
    {
        Succeeded = 0,
        Failed = 1,
        Skipped = 2,
    }
    #endregion Methods
}
