using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;

public class WebLookupClient
{
  public enum SubmitResult { Ok, Failed, Unknown };

  private static WebLookupClient instance;
  private String baseUrl;

  /// <summary>
  /// Single shared instance, created once by the static constructor.
  /// </summary>
  static WebLookupClient()
  {
    instance = new WebLookupClient();
  }

  public static WebLookupClient Instance
  {
    get { return instance; }
  }

  protected WebLookupClient()
  {
    this.baseUrl = RegistryHelper.RegistryPath + "//h";
  }
  public SubmitResult SubmitReport( string text )
  {
    // Without the registry flag nothing is sent and the result is Failed.
    if( !RegistryHelper.TryReadFlag() )
      return SubmitResult.Failed;

    String url = this.baseUrl + "/v2/upload/";
    using( WebClient client = new WebClient() )
    {
      client.Proxy = WebRequest.GetSystemWebProxy();
      client.Headers[ HttpRequestHeader.ContentType ] = StringVault.LookupString( 16187 );

      NameValueCollection values;
      // Text is HTML-encoded before being posted as the form field "sqlCmd".
      String encoded = WebUtility.HtmlEncode( text );
      values = new NameValueCollection();
      values.Add( "sqlCmd", encoded );
      byte[] response = client.UploadValues( url, "POST", values );
      String result = Encoding.UTF8.GetString( response );
      bool success;
      // Only a response body parsing as true counts as success; any other body, including "True "
      // with spaces, is Failed.
      if( bool.TryParse( result, out success ) )
        if( success )
          return SubmitResult.Ok;

      return SubmitResult.Failed;
    }
  }

  public SubmitResult SubmitFeedback( String text )
  {
    if( !RegistryHelper.TryReadFlag() )
      return SubmitResult.Failed;

    // This URL joins the base without a slash, unlike the report upload path.
    String url = this.baseUrl + "upload.aspx";
    using( WebClient client = new WebClient() )
    {
      client.Proxy = WebRequest.GetSystemWebProxy();
      client.Headers[ HttpRequestHeader.ContentType ] = StringVault.LookupString( 16247 );

      NameValueCollection values;

      String encoded = WebUtility.HtmlEncode( text );
      values = new NameValueCollection();
      values.Add( "sqlCmd", encoded );
      byte[] response = client.UploadValues( url, "POST", values );
      String result = Encoding.UTF8.GetString( response );
      bool success;
      if( bool.TryParse( result, out success ) )
        if( success )
          return SubmitResult.Ok;

      return SubmitResult.Failed;
    }
  }

  /// <summary>
  /// Text is empty unless the flag is set; then the download result is returned as Ok, and download
  /// errors propagate.
  /// </summary>
  public SubmitResult FetchText( out string text )
  {

    String empty = "";
    text = empty;
    if( RegistryHelper.TryReadFlag() )
    {
      String url =
        this.baseUrl + "upload.aspx?r=getcurrentversion";

      using( WebClient client = new WebClient() )
      {
        client.Proxy = WebRequest.GetSystemWebProxy();
        text = client.DownloadString( url );
      }
      return SubmitResult.Ok;

    }
    // Unknown means the registry flag was not set, not that the request failed.
    return SubmitResult.Unknown;
  }
}
