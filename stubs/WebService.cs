// Stands in for the add-in's web service (version check, feedback, error report), on this
// machine: a plain HttpListener at the address given (the setting "WebServiceUrl", 127.0.0.1).
// A GET is answered with the version text given; every POST is answered "false", so no report,
// registration or licence is ever accepted. It counts the requests it receives.
using System;
using System.Net;
using System.Text;
using System.Threading;

public sealed class WebServiceStandIn : IDisposable
{
    private readonly HttpListener listener = new HttpListener();
    private readonly string version;
    private int requests;

    public WebServiceStandIn(string prefix, string version)
    {
        this.version = version;
        listener.Prefixes.Add(prefix);
        listener.Start();
        listener.BeginGetContext(OnRequest, null);
    }

    public int Requests => requests;

    private void OnRequest(IAsyncResult result)
    {
        HttpListenerContext context;
        try { context = listener.EndGetContext(result); }
        catch (Exception) { return; }
        Interlocked.Increment(ref requests);
        listener.BeginGetContext(OnRequest, null);
        byte[] body = Encoding.UTF8.GetBytes(context.Request.HttpMethod == "GET" ? version : "false");
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }

    public void Dispose() => listener.Close();
}
