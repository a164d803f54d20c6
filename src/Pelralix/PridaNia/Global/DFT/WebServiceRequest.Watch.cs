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
                    using (var requestStream = httpWebRequest.GetRequestStream())
                    {
                        requestStream.Write(bytes, 0, bytes.Length);
                    }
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
                    ClientInfo.InfoSID = Utility.MacAddress();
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
                (e as WebException)?.Response?.Close();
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
                var demo = new SessionValidatorRequest();
                string transCode = "DFT001";
                // Each request id is made unique per user and machine by the millisecond
                // timestamp, for example user "ab" gives "abS-<sid>-1700000000000".
                var requestID = ClientInfo.Username + "S-" + Utility.MacAddress() + "-" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                url = Constants.SessionValidatorURI;
                var reqData = Convert.ToBase64String(LZMACompress.Compress(demo, true, true, true));
                var req = new AppRequest
                {
                    transCode = transCode,
                    apiKey = "",
                    reqData = reqData,
                    reqID = requestID
                };

                string strAppReq = JsonParser.ConvertToString(req);
                var chksum = DftAES.Encrypt(strAppReq);
                // request DFT Request
                var appReq = new DFTRequestParent { DFTRequest = new DFTRequest { skReq = chksum } };
                String str = JsonParser.ConvertToString(appReq);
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
                if (ClientInfo.InfoSID == null || ClientInfo.TokenDetails == null || ClientInfo.SessionDate.Date != Constants.ExchangeTime.Date || ClientInfo.InfoSID != Utility.MacAddress())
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
                        using (var requestStream = httpWebRequest.GetRequestStream())
                        {
                            requestStream.Write(bytes, 0, bytes.Length);
                        }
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
                    (e as WebException)?.Response?.Close();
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
