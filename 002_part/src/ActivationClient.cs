/*
 * Talks to a remote web API through one shared instance made in a static constructor. Its base
 * address is RegistrySettings.DefaultKey followed by "api/Template/", and each method appends its
 * own endpoint name. Every method first checks RegistrySettings.IsEnabled and returns Failed, with
 * no network traffic, when it is false. RegisterKey and ActivateKey post the key as a form field
 * and return Success only when the response body parses as true, otherwise Pending. FetchStatus
 * hands back the downloaded text unchanged. WebClient errors are not caught and reach the caller.
 */
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Web;

public class ActivationClient
{
        private static ActivationClient instance;
        private string baseAddress;

        static ActivationClient()
        {
            instance = new ActivationClient();
        }

        public static ActivationClient Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The strings are joined with no separator, so DefaultKey has to end where "api/Template/"
        /// can follow directly.
        /// </summary>
        protected ActivationClient()
        {
            baseAddress = RegistrySettings.DefaultKey + "api/Template/";
        }

        public ActivationClient.ActivationResult RegisterKey(string key)
        {
            if (!RegistrySettings.IsEnabled())
            {
                return ActivationResult.Failed;
            }

            string address = baseAddress + "VoteJson";

            using (var client = new WebClient())
            {
                client.Proxy = WebRequest.GetSystemWebProxy();

                NameValueCollection values = new NameValueCollection();
                // The key is HTML-encoded here and then form-URL-encoded by UploadValues, so a key
                // a<b reaches the server as a&lt;b before URL encoding.
                string encodedKey = HttpUtility.HtmlEncode(key);

                values.Add("key", encodedKey);

                byte[] response = client.UploadValues(address, "POST", values);

                bool accepted;

                client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";

                // A body of false, or one TryParse cannot read such as an empty body, falls
                // through to Pending rather than Failed.
                if (bool.TryParse(Encoding.UTF8.GetString(response), out accepted))
                {
                    if (accepted)
                    {
                        return ActivationResult.Success;
                    }
                }
            }

            return ActivationResult.Pending;
        }

        public ActivationClient.ActivationResult ActivateKey(string key)
        {
            if (!RegistrySettings.IsEnabled())
            {
                return ActivationResult.Failed;
            }

            // Same flow as RegisterKey; only the endpoint name differs.
            string address = baseAddress + "DeleteCommentJson";

            using (var client = new WebClient())
            {
                client.Proxy = WebRequest.GetSystemWebProxy();

                NameValueCollection values = new NameValueCollection();
                string encodedKey = HttpUtility.HtmlEncode(key);

                values.Add("key", encodedKey);

                byte[] response = client.UploadValues(address, "POST", values);

                bool accepted;

                client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";

                if (bool.TryParse(Encoding.UTF8.GetString(response), out accepted))
                {
                    if (accepted)
                    {
                        return ActivationResult.Success;
                    }
                }
            }

            return ActivationResult.Pending;
        }

        public ActivationClient.ActivationResult FetchStatus(out string status)
        {
            string empty = string.Empty;

            // Assigned before the enabled check so the out parameter also has a value on the
            // Failed path.
            status = empty;

            if (RegistrySettings.IsEnabled()==false)
            {
                return ActivationResult.Failed;
            }

            string address = baseAddress + "GetList";

            using (var client = new WebClient())
            {
                client.Proxy = WebRequest.GetSystemWebProxy();
                status = client.DownloadString(address);
            }

            return ActivationResult.Success;
        }

        /// <summary>
        /// Failed is returned only when RegistrySettings.IsEnabled is false; Pending means the
        /// request completed but the body was not true.
        /// </summary>
        public enum ActivationResult
        {
            Success,
            Failed,
            Pending,
        }
}
