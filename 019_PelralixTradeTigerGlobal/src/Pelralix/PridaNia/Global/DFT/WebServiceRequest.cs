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
        private Func<string, object, bool?> onWebResponse;
        private static List<string> commonNames;

        static WebServiceRequest()
        {
            // Every host this client contacts over HTTPS must have a matching entry here, or its
            // certificate is rejected.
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
            // Process-wide hook: it decides certificate acceptance for every HTTPS call in the
            // application, not only for this class. A certificate passes only when the platform
            // reports no policy errors and its Subject string exactly equals an entry in
            // commonNames.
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
                            // The match is ordinal and case-sensitive. A Subject that differs from
                            // an entry in any character, including extra attributes, is rejected.
                            result = commonNames.Any(e => string.Equals(certificate.Subject, e));
                        }
                    }
                }
                catch (Exception e)
                {
                    GeneralEvents.Reference.ErrorEvent("WebServiceRequest", e);
                }
                return result;
            };
            // Set once at type initialization. The send methods set it again before each response
            // read, so later code that changes the protocol is overridden on the next call.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        }

        public event Func<string, object, bool?> OnWebResponse
        {
            add
            {
                // Lock-free add: the new list is swapped in only if no other thread has changed
                // the field since it was read. Otherwise the loop retries with the fresh value, so
                // no concurrent subscription is lost.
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
                // Same compare-and-swap retry as add, so concurrent removals and additions cannot
                // overwrite each other.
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
                    // The session is renewed when the session id or token is missing, when the
                    // session date is not the exchange day, or when the hardware id no longer
                    // matches the stored one. A renewal failure still lets the request go ahead,
                    // because the validator catches its own errors.
                    if (ClientInfo.InfoSID == null || ClientInfo.TokenDetails == null || ClientInfo.SessionDate.Date != Constants.ExchangeTime.Date || ClientInfo.InfoSID != SID.GetHexSID())
                    {
                        DFTSessionValidatorRequest();
                        GeneralEvents.Reference.InfoEvent(this, "Send method true");
                    }
                }
                catch (Exception e)
                {
                    // Only exceptions thrown while checking the session end here. They abort the
                    // send and return null.
                    GeneralEvents.Reference.InfoEvent(this, "Send method exception - " + e.ToString());
                    return null;
                }

                var httpWebRequest = WebRequest.Create(uri);
                httpWebRequest.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
                // The token from the last sessionvalidator response goes on every request once it
                // exists. Before the first validation the header is left off.
                if (Constants.XSKAuth != null)
                    httpWebRequest.Headers.Add("XSK-Auth", Constants.XSKAuth);
                httpWebRequest.ContentType = contentType;
                httpWebRequest.Proxy = WebRequest.GetSystemWebProxy();
                httpWebRequest.Timeout = 50000;
                httpWebRequest.Method = httpMethod.ToString();
                // check post data are available or not in POST http request
                if (data != null)
                {
                    // POST http body append correct format of data 
                    var bytes = Encoding.UTF8.GetBytes(data);
                    // The body is written before GetResponse, so the request is sent with its
                    // payload. A null body sends none, whatever the method.
                    httpWebRequest.GetRequestStream().Write(bytes, 0, bytes.Length);
                }
                GeneralEvents.Reference.InfoEvent(this, "Uri : " + uri);
                var httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                GeneralEvents.Reference.InfoEvent(this, "URI : " + uri);
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                var responseStream = httpWebResponse.GetResponseStream();
                responseStream.ReadTimeout = 50000;
                var buffer = new byte[5120000];
                int tempSize = 0;
                // A call to the validator URL through Send only refreshes the token. Unlike
                // SendSessionValidator, it does not update the stored session id or date.
                if (uri.Contains("sessionvalidator"))
                {
                    Constants.XSKAuth = httpWebResponse.GetResponseHeader("XSK-Auth");
                }
                // loop read till gets stream response
                while (true)
                {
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
                GeneralEvents.Reference.InfoEvent(this, "Send failed sender=" + uri + ", exception=" + e.ToString() +
                    ". Voila is down. Will attempt re-connect after 5 seconds");
            }
            return null;
        }

        //Response handler for Session validator request     
        public string SendSessionValidator(string uri, HttpMethod httpMethod = HttpMethod.GET, string contentType = "text/plain", string data = null)
        {
            try
            {
                var httpWebRequest = WebRequest.Create(uri);
                httpWebRequest.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
                if (Constants.XSKAuth != null)
                {
                    httpWebRequest.Headers.Add("XSK-Auth", Constants.XSKAuth);
                }
                httpWebRequest.ContentType = contentType;
                httpWebRequest.Proxy = WebRequest.GetSystemWebProxy();
                httpWebRequest.Timeout = 10000;
                httpWebRequest.Method = httpMethod.ToString();
                // check post data are available or not in POST http request
                if (data != null)
                {
                    // POST http body append correct format of data 
                    var bytes = Encoding.UTF8.GetBytes(data);
                    httpWebRequest.GetRequestStream().Write(bytes, 0, bytes.Length);
                    GeneralEvents.Reference.InfoEvent(this, "POST Data Size= " + bytes.Length);
                }
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                var httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                var responseStream = httpWebResponse.GetResponseStream();
                responseStream.ReadTimeout = 20000;
                var buffer = new byte[512000];
                int tempSize = 0;
                // Order matters: the token must be stored before VerifyExchangeTime reads it, and
                // SessionDate is taken from the exchange time only after that call has run.
                if (uri.Contains("sessionvalidator"))
                {
                    Constants.XSKAuth = httpWebResponse.GetResponseHeader("XSK-Auth");
                    ClientInfo.InfoSID = SID.GetHexSID();
                    ClientInfo.VerifyExchangeTime(Constants.XSKAuth);
                    ClientInfo.SessionDate = Constants.ExchangeTime.Date;
                }
                // loop read till gets stream response
                while (true)
                {
                    // read chunk of bytes
                    var chunk = responseStream.Read(buffer, tempSize, buffer.Length - tempSize);
                    // continue chunk length equal 0 then stop the reading stream   
                    if (chunk == 0)
                        break;
                    // add chunk size to response stream size
                    tempSize += chunk;
                }

                // convert response byte array to string and return it
                return Encoding.UTF8.GetString(buffer, 0, tempSize);
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.InfoEvent(this, "Send failed exception=" + e.ToString());
                return null;
            }
        }


        /// <summary>
        /// Builds and sends the renewal. The payload is LZMA-compressed, then Base64-encrypted,
        /// wrapped in an AppRequest, encrypted again with DftAES and wrapped once more. Failures
        /// are only logged, so callers cannot tell that the renewal failed.
        /// </summary>
        public static void DFTSessionValidatorRequest()
        {
            try
            {
                var url = string.Empty;
                //session validator request body + header
                var demo = SessionValidator.SessionValidatorReq();
                string transCode = "DFT001";
                // Each request id is made unique per user and machine by the millisecond
                // timestamp, for example user "ab" gives "abS-<sid>-1700000000000".
                var requestID = ClientInfo.Username + "S-" + SID.GetHexSID() + "-" + (long)FTISUtilities.CurrentMilliseconds();
                url = Constants.SessionValidatorURI;
                var reqData = SessionValidator.Base64Encrypt(LZMACompress.Compress(demo, true, true, true));
                var req = new AppRequest
                {
                    transCode = transCode,
                    apiKey = "",
                    reqData = reqData,
                    reqID = requestID
                };

                string strAppReq = SerializeObj.Serialize(req);
                var chksum = DftAES.Encrypt(strAppReq);
                // request DFT Request
                var appReq = new DFTRequestParent { DFTRequest = new DFTRequest { skReq = chksum } };
                String str = SerializeObj.Serialize(appReq);
                // Session state is updated inside SendSessionValidator. The response body itself
                // is not used here.
                var res = new WebServiceRequest().SendSessionValidator(url, HttpMethod.POST, ContentType.Text_Json, str);
                GeneralEvents.Reference.InfoEvent(null, "Request for " + str);
                GeneralEvents.Reference.InfoEvent(null, "Request DFT sent successfully.");
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.InfoEvent(null, "Send failed exception=" + e.ToString());
            }
        }

        /// <summary>
        /// The session check and any renewal run synchronously on the caller's thread. Only the
        /// HTTP exchange is queued to the thread pool.
        /// </summary>
        public void SendAsync(CallBackDelegate callback, string uri, HttpMethod httpMethod = HttpMethod.GET, string contentType = "text/plain", string data = null, object methodParam = null)
        {
            try
            {
                if (ClientInfo.InfoSID == null || ClientInfo.TokenDetails == null || ClientInfo.SessionDate.Date != Constants.ExchangeTime.Date || ClientInfo.InfoSID != SID.GetHexSID())
                {
                    DFTSessionValidatorRequest();
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.ErrorEvent(this, e.ToString());
            }
            // The arguments travel as one tuple because WaitCallback takes a single state object.
            var tupleData = Tuple.Create(callback, uri, httpMethod, contentType, data, methodParam);
            bool response = ThreadPool.QueueUserWorkItem(new WaitCallback(state =>
            {
                // The guard always passes, since tupleData always has this type.
                if (!(state is Tuple<CallBackDelegate, string, HttpMethod, string, string, object> tuple))
                    return;
                try
                {

                    var httpWebRequest = WebRequest.Create(tuple.Item2);
                    if (Constants.XSKAuth != null)
                        httpWebRequest.Headers.Add("XSK-Auth", Constants.XSKAuth);
                    httpWebRequest.ContentType = tuple.Item4;
                    httpWebRequest.Proxy = WebRequest.GetSystemWebProxy();
                    httpWebRequest.Timeout = 10000;
                    httpWebRequest.Method = tuple.Item3.ToString();
                    // check post data are available or not in POST http request
                    if (tuple.Item5 != null)
                    {
                        // POST http body append correct format of data 
                        var bytes = Encoding.UTF8.GetBytes(tuple.Item5);
                        httpWebRequest.GetRequestStream().Write(bytes, 0, bytes.Length);
                    }
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    GeneralEvents.Reference.InfoEvent(this, "WebRequest Gets Response stream");

                    var httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                    GeneralEvents.Reference.InfoEvent(this, "URI : " + tuple.Item2);
                    var responseStream = httpWebResponse.GetResponseStream();
                    responseStream.ReadTimeout = 10000;
                    var buffer = new byte[512000];
                    int tempSize = 0;
                    if (tuple.Item2.Contains("sessionvalidator"))
                    {
                        Constants.XSKAuth = httpWebResponse.GetResponseHeader("XSK-Auth");
                    }
                    // loop read till gets stream response
                    while (true)
                    {
                        // read chunk of bytes
                        var chunk = responseStream.Read(buffer, tempSize, buffer.Length - tempSize);
                        // continue chunk length equal 0 then stop the reading stream   
                        if (chunk == 0)
                            break;
                        // add chunk size to response stream size
                        tempSize += chunk;
                    }
                    // The callback runs on a pool thread, not on the caller's thread.
                    tuple.Item1.Invoke(Encoding.UTF8.GetString(buffer, 0, tempSize), tuple.Item6); //  return string
                    GeneralEvents.Reference.InfoEvent(this, "Response Size= " + tempSize);
                }
                catch (Exception e)
                {
                    GeneralEvents.Reference.ErrorEvent(this, "Send failed sender=" + tuple.Item2 + ", exception=" + e.ToString());
                    // On failure the callback still runs exactly once, with null for both the
                    // response and methodParam.
                    tuple.Item1.Invoke(null, null);
                }
            }), tupleData);
        }

        /// <summary>
        /// Receives the response text, or null on failure, together with the caller's methodParam.
        /// </summary>
        public delegate void CallBackDelegate(string state, object obj);
    }
}
