/*
 * Sends an HTTP request to a URI and returns the response body as a UTF-8 string, or null on
 * failure. A static constructor runs once, before the type is first used, and sets process-wide
 * ServicePointManager state: TLS 1.2 only, and a certificate callback that accepts a server only
 * when its certificate has no policy errors and its subject matches a listed name. Before each
 * request, Send checks the cached ClientInfo session and calls DFTSessionValidatorRequest when
 * that session is missing, stale or tied to another MAC address. A response from a URI containing
 * "sessionvalidator" stores the XSK-Auth header that later requests send. OnWebResponse
 * subscribers are kept in a delegate field that is updated without locks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

using Pelralix.TradeTiger.Global;

using Pelralix.TradeTiger.Global.DFT;

namespace Pelralix.PridaNia.Global.DFT
{
    public partial class WebServiceRequest
    {
        /// <summary>
        /// Backing field for OnWebResponse, updated in the accessors below through compare-exchange
        /// loops.
        /// </summary>
        private Func<string, object, bool?> onWebResponse;
        /// <summary>
        /// Names the certificate callback accepts; filled once in the static constructor.
        /// </summary>
        private static List<string> commonNames;

        static WebServiceRequest()
        {
            commonNames = new List<string>
            {
                "cloud.broker.example",
                "dft.broker.example",
                "apidft.broker.example",
                "demo-dft.broker.example",
                "session.broker.example",
                "demo-session.broker.example",
                "online.broker.example",
                "api.broker.example",
                "connect.broker.example",
                "testconnect.broker.example"
            };
            // The callback is global, so it judges every ServicePointManager-based HTTPS
            // connection in the process, not only those made by this class.
            ServicePointManager.ServerCertificateValidationCallback = delegate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
            {
                bool result = false;
                try
                {
                    if (sslPolicyErrors != SslPolicyErrors.None)
                    {
                        return false;
                    }
                    if (certificate != null)
                    {
                        if (!string.IsNullOrWhiteSpace(certificate.Subject))
                        {
                            // string.Equals is ordinal and case-sensitive against the whole
                            // Subject string, so the subject must equal a list entry exactly.
                            result = commonNames.Any(e => string.Equals(certificate.Subject, e));
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any exception is logged and leaves result false, so the certificate is
                    // rejected.
                    GeneralEvents.Reference.ErrorEvent("WebServiceRequest", e);
                }
                return result;
            };
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        }

        public event Func<string, object, bool?> OnWebResponse
        {
            add
            {
                // Combines onto a snapshot and publishes it only if the field still holds that
                // snapshot; if another thread changed the field first, it retries with the newer
                // value.
                Func<string, object, bool?> func = onWebResponse;
                Func<string, object, bool?> func2;
                do
                {
                    func2 = func;
                    Func<string, object, bool?> value2 = (Func<string, object, bool?>)Delegate.Combine(func2, value);
                    func = Interlocked.CompareExchange(ref onWebResponse, value2, func2);
                }
                while (func != func2);
            }
            remove
            {
                // Same retry loop as add, so a concurrent add or remove is never lost.
                Func<string, object, bool?> func = onWebResponse;
                Func<string, object, bool?> func2;
                do
                {
                    func2 = func;
                    Func<string, object, bool?> value2 = (Func<string, object, bool?>)Delegate.Remove(func2, value);
                    func = Interlocked.CompareExchange(ref onWebResponse, value2, func2);
                }
                while (func != func2);
            }
        }

        public string Send(string uri, HttpMethod httpMethod = HttpMethod.GET, string contentType = "text/plain", string data = null)
        {
            try
            {
                try
                {
                    // Revalidation runs when the session ID or token is missing, the session date
                    // is not the exchange date, or the stored ID differs from this machine's MAC
                    // address.
                    if (ClientInfo.InfoSID == null || ClientInfo.TokenDetails == null || ClientInfo.SessionDate.Date != Constants.ExchangeTime.Date || ClientInfo.InfoSID != Utility.MacAddress())
                    {
                        DFTSessionValidatorRequest();
                        GeneralEvents.Reference.InfoEvent(this, "Send method true");
                    }
                }
                catch (Exception e)
                {
                    // A failed revalidation aborts the send and returns null without contacting
                    // uri.
                    GeneralEvents.Reference.InfoEvent(this, "Send method exception - " + e.ToString());
                    return null;
                }

                var httpWebRequest = WebRequest.Create(uri);
                // Bypasses caches so every call reaches the server.
                httpWebRequest.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
                // Sent once a sessionvalidator response has supplied the token.
                if (Constants.XSKAuth != null)
                    httpWebRequest.Headers.Add("XSK-Auth", Constants.XSKAuth);
                httpWebRequest.ContentType = contentType;
                httpWebRequest.Proxy = WebRequest.GetSystemWebProxy();
                // 50,000 ms, which is 50 seconds, covering GetRequestStream and GetResponse.
                httpWebRequest.Timeout = 50000;
                httpWebRequest.Method = httpMethod.ToString();
                // check post data are available or not in POST http request
                if (data != null)
                {
                    // POST http body append correct format of data 
                    var bytes = Encoding.UTF8.GetBytes(data);
                    using (var requestStream = httpWebRequest.GetRequestStream())
                    {
                        requestStream.Write(bytes, 0, bytes.Length);
                    }
                }
                GeneralEvents.Reference.InfoEvent(this, "Uri : " + uri);
                // GetResponse throws WebException for error status codes, which sends control to
                // the outer catch and gives a null result.
                var httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                GeneralEvents.Reference.InfoEvent(this, "URI : " + uri);
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                var responseStream = httpWebResponse.GetResponseStream();
                // Limits each stream Read separately from the request Timeout.
                responseStream.ReadTimeout = 50000;
                var buffer = new byte[5120000];
                int tempSize = 0;
                // Stores the auth token for later requests; other URIs leave Constants.XSKAuth
                // unchanged.
                if (uri.Contains("sessionvalidator"))
                {
                    Constants.XSKAuth = httpWebResponse.GetResponseHeader("XSK-Auth");
                }
                // loop read till gets stream response
                while (true)
                {
                    // Each Read appends at offset tempSize until it returns 0 at end of stream;
                    // tempSize then holds the byte count to decode.
                    if ((tempSize / buffer.Length) * 100 >= 90)
                    {
                        Array.Resize(ref buffer, 10240000);
                    }
                    // read chunk of bytes
                    var chunk = responseStream.Read(buffer, tempSize, buffer.Length - tempSize);
                    // continue chunk length equal 0 then stop the reading stream   
                    if (chunk == 0)
                        break;
                    // add chunk size to response stream size
                    tempSize += chunk;
                }
                GeneralEvents.Reference.InfoEvent(this, "Response Size= " + tempSize);
                // convert response byte array to string and return it
                return Encoding.UTF8.GetString(buffer, 0, tempSize);
            }
            catch (Exception e)
            {
                // Timeouts, error statuses and read failures are all logged here; closing the
                // WebException's response frees its connection.
                GeneralEvents.Reference.InfoEvent(this, "Send failed sender=" + uri + ", exception=" + e.ToString() +
                    ". Voila is down. Will attempt re-connect after 5 seconds");
                (e as WebException)?.Response?.Close();
            }
            // Reached only through the catch, so null always means the request failed.
            return null;
        }
    }
}
