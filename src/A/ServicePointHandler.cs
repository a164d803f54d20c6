/*
 * Sends HTTP requests described by NUD values, either one at a time through a shared queue on
 * thread-pool threads or synchronously for a direct result. AddRequest enqueues a request and,
 * when the queue was empty, starts HandleRequest. Each HandleRequest sends its body, then removes
 * itself from the queue head and starts the next request before reading its own response, so
 * bodies go out in queue order while responses can download at the same time. Results and failures
 * reach the caller through the request's callbacks. Login and session-validation responses pass a
 * header value to ERD.A.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Cache;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.DFT;

namespace A
{
    internal static class ServicePointHandler
    {
        /// <summary>
        /// Resource names that ValidateServerCertificate compares against the certificate; a
        /// certificate passes only if it matches one of these entries.
        /// </summary>
        private static List<string> trustedCertificates;

        /// <summary>
        /// Shared FIFO of pending asynchronous requests, locked on itself. The head is the request
        /// whose body is being sent, and it stays queued until HandleRequest hands off to the next
        /// one.
        /// </summary>
        private static Queue<NUD> requestQueue;

        /// <summary>
        /// This class only counts and clears this queue, always under its own lock.
        /// </summary>
        private static Queue<NUD> auxiliaryQueue;

        /// <summary>
        /// Runs once, before the class is first used. The callback and protocol it sets are
        /// process-wide ServicePointManager settings, so they also apply to web requests made
        /// elsewhere in the process. A failure here is logged, not rethrown.
        /// </summary>
        static ServicePointHandler()
        {
            // Four entries. The order matters little, because Any stops at the first match.
            trustedCertificates = new List<string>
            {
                "Pelralix.TradeTiger.Global.CA.cer",
                "Pelralix.TradeTiger.Global.SmartApi.cer",
                "Pelralix.TradeTiger.Global.SmartApiClass1.cer",
                "Pelralix.TradeTiger.Global.Pelralix-Root.cer"
            };
            requestQueue = new Queue<NUD>();
            auxiliaryQueue = new Queue<NUD>();
            try
            {
                ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertificate;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            }
            catch (Exception ex)
            {
                EHE.A(GeneralEvents.Reference, "ServicePointHandler", ex);
            }
        }

        /// <summary>
        /// Lets callers queue requests from any thread. Only the call that finds the queue empty
        /// starts a worker; later requests wait to be started by the running HandleRequest chain.
        /// </summary>
        public static void AddRequest(NUD request)
        {
            try
            {
                lock (requestQueue)
                {
                    // Must be read before Enqueue. An empty queue means no HandleRequest chain is
                    // running, so this call has to start one.
                    bool isIdle = requestQueue.Count == 0;
                    requestQueue.Enqueue(request);
                    // Logs only while the backlog is large, for example when the 16th item is
                    // added and the count becomes 16.
                    if (requestQueue.Count > 15)
                    {
                        AXD.A(GeneralEvents.Reference, "ServicePointHandler", "Requests in queue " + requestQueue.Count.ToString());
                    }
                    if (isIdle)
                    {
                        AXD.A(GeneralEvents.Reference, "ServicePointHandler", "ADD : Request[" + request.A.ToString() + ":" + request.ajy.ToString());
                        // Passes the request by value as the work-item state. HandleRequest later
                        // compares it with the queue head to decide whether it still owns the
                        // head.
                        ThreadPool.QueueUserWorkItem(HandleRequest, request);
                    }
                }
            }
            catch (Exception ex)
            {
                EHE.A(GeneralEvents.Reference, "Seq Queue Exception", ex);
            }
        }

        /// <summary>
        /// Ignores chain and sslPolicyErrors. The result depends only on KIJ.A of the certificate
        /// being non-empty and XAE.A matching it against a listed name. A null certificate, an
        /// empty KIJ.A result or any exception gives false.
        /// </summary>
        internal static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            bool isTrusted = false;
            try
            {
                if (certificate != null && !string.IsNullOrEmpty(KIJ.A(certificate)))
                {
                    isTrusted = trustedCertificates.Any(certificateName => XAE.A(KIJ.A(certificate), certificateName));
                }
            }
            catch (Exception ex)
            {
                EHE.A(GeneralEvents.Reference, "ServicePointHandler", ex);
            }
            return isTrusted;
        }

        /// <summary>
        /// Runs on a thread-pool thread for the request at the queue head. nextRequestStarted
        /// records whether the hand-off under the lock has happened, so the finally block does not
        /// repeat it after a later failure.
        /// </summary>
        private static void HandleRequest(object state)
        {
            NUD current = (NUD)state;
            bool nextRequestStarted = false;
            try
            {
                // Called with the URL before the request object is created.
                ServerUtility.A(new Uri(current.akb));
                WebRequest webRequest = WebRequest.Create(current.akb);
                if (NWI.A() != null)
                {
                    webRequest.Headers.Add(ServerConstant.ajt, NWI.A());
                }
                VFE.A(webRequest, current.akd.ToString());
                HFI.A(webRequest, PJJ.A());
                PIJ.A(webRequest, QIJ.A());
                XFE.A(webRequest, current.akc.ToString());
                // Writes the body only when akd's text is non-empty. Note that SendRequest checks
                // B for null instead.
                if (!string.IsNullOrEmpty(current.akd.ToString()))
                {
                    byte[] requestBytes = GBE.A().GetBytes(current.B);
                    AXD.A(GeneralEvents.Reference, "ServicePointHandler", "Req. : " + current.A.ToString() + ":" + current.ajy.ToString());
                    using (Stream requestStream = webRequest.GetRequestStream())
                    {
                        requestStream.Write(requestBytes, 0, requestBytes.Length);
                    }
                    AXD.A(GeneralEvents.Reference, "ServicePointHandler", "Reqest end.  : " + current.A.ToString() + ":" + current.ajy.ToString());
                    ByteInfo.A(ReqResType.Request, requestBytes.Length);
                }

                // The hand-off happens after the body is written and before GetResponse. This lets
                // the next queued request start uploading while this one waits for its response.
                lock (requestQueue)
                {
                    // The head of the queue is dequeued only when it is the current request; if
                    // ClearRequestQueue ran meanwhile, nothing is dequeued.
                    if (requestQueue.Count > 0 && requestQueue.Peek().Equals(current))
                    {
                        requestQueue.Dequeue();
                        AXD.A(GeneralEvents.Reference, "ServicePointHandler", "Request dequeued " + current.A.ToString() + ":" + current.ajy.ToString());
                        if (requestQueue.Count > 0)
                        {
                            NUD nextRequest = requestQueue.Peek();
                            AXD.A(GeneralEvents.Reference, "ServicePointHandler", "Starting next request " + nextRequest.A.ToString() + ":" + nextRequest.ajy.ToString());
                            ThreadPool.QueueUserWorkItem(HandleRequest, nextRequest);
                        }
                    }
                    // Set even when the head no longer matched, for example after
                    // ClearRequestQueue. In that case nothing is dequeued or started, and the next
                    // AddRequest on an empty queue starts a new chain.
                    nextRequestStarted = true;
                }

                using (HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse())
                {
                    Stream responseStream = webResponse.GetResponseStream();
                    // Limits each Read on the response stream to 20 seconds. A timeout surfaces as
                    // an exception caught below.
                    responseStream.ReadTimeout = 20000;
                    byte[] buffer = null;
                    int totalRead = 0;
                    string contentLengthHeader = MIJ.A(webResponse, ServerConstant.aju);
                    // Stays -1 when the header is missing or empty. Later, -1 makes the progress
                    // callback report raw byte counts instead of percentages.
                    long contentLength = -1L;
                    if (!string.IsNullOrEmpty(contentLengthHeader))
                    {
                        contentLength = WME.A(contentLengthHeader);
                    }
                    // With no usable length, uses a fixed 5,120,000-byte buffer. Otherwise the
                    // buffer gets 1,024 bytes of slack over the declared length, for example 2,000
                    // becomes 3,024.
                    if (contentLength <= 0)
                    {
                        buffer = new byte[5120000];
                    }
                    else
                    {
                        buffer = new byte[1024L + contentLength];
                    }
                    int nextProgressStep = 0;
                    while (true)
                    {
                        // Reads into the space left in the buffer. Once the buffer is full, the
                        // count is zero, Read returns 0, and the loop stops.
                        int bytesRead = responseStream.Read(buffer, totalRead, buffer.Length - totalRead);
                        if (bytesRead == 0)
                        {
                            break;
                        }
                        totalRead += bytesRead;
                        try
                        {
                            if (current.akg != null)
                            {
                                if (contentLength == -1L)
                                {
                                    current.akg(totalRead, current.akh);
                                }
                                else
                                {
                                    // Reports progress in 10-point steps. With a length of 1,000
                                    // and 250 bytes read, percent is 25 and the callback fires (0
                                    // ≤ 25), so the step becomes 10. At 260 bytes, 26 ≥ 10 fires
                                    // again and the step becomes 20.
                                    int percent = (int)((double)totalRead / contentLength * 100.0);
                                    if (percent >= nextProgressStep || percent >= 100)
                                    {
                                        nextProgressStep += 10;
                                        current.akg(percent, current.akh);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Exceptions from the progress callback are logged so the download
                            // continues.
                            EHE.A(GeneralEvents.Reference, "HandleRequest : OnDownloadStatusHandler", ex);
                        }
                    }
                    AXD.A(GeneralEvents.Reference, "ServicePointHandler", "Resp. : " + current.A.ToString() + ":" + current.ajy.ToString() + " : " + totalRead.ToString());
                    ByteInfo.A(ReqResType.Response, totalRead);
                    string responseText = GBE.A().GetString(buffer, 0, totalRead);
                    // Only login-type and session-validator responses pass the ajt header value to
                    // ERD.A. This happens before the response callback runs.
                    if (CarriesSessionToken(current.A, current.ajy))
                    {
                        ERD.A(MIJ.A(webResponse, ServerConstant.ajt));
                    }
                    // Delivers the decoded text together with the request's own ake value, back to
                    // the request's callback.
                    current.ajz(responseText, current.ake);
                }
            }
            catch (WebException ex)
            {
                // Logs the part of the URL that OXE.A takes from the index KJJ.A returns. This
                // only happens when that index lies inside the string, which keeps OXE.A from
                // getting an index past the end.
                int index = KJJ.A(current.akb, ServerConstant.ahy, 4);
                if (current.akb.Length > index)
                {
                    AXD.A(GeneralEvents.Reference, "ServicePointHandler", "Req. : " + HYE.A(OXE.A(current.akb, index), ServerConstant.ahy, ServerConstant.ahz));
                }
                // Keep-alive failures get extra logging. When the doubly nested inner exception's
                // text contains the pooled-connection phrase (case-insensitive), a short note is
                // added.
                if (ex.Status == WebExceptionStatus.KeepAliveFailure)
                {
                    string pooledConnectionMessage = "unable to reconnect request on pooled connection";
                    if (ex.InnerException != null && ex.InnerException.InnerException != null)
                    {
                        string detail = HHE.A(HXD.A(DYD.A(ex.InnerException.InnerException)), pooledConnectionMessage, StringComparison.CurrentCultureIgnoreCase) ? " Could not connect on pooled connection" : "";
                        AXD.A(GeneralEvents.Reference, "ServicePointHandler", "WebPageNotAvailable " + DYD.A(ex.InnerException.InnerException) + detail);
                    }
                    else
                    {
                        AXD.A(GeneralEvents.Reference, "ServicePointHandler", "WebPageNotAvailableEx " + DYD.A(ex));
                    }
                }
                // The error callback is skipped for UAT and SignalAndEvent transactions, even when
                // one is set.
                if (current.aka != null && CanReportError(current.A))
                {
                    current.aka(current.A, current.ajy, current.C, ex);
                }
                if (ex.Response != null)
                {
                    // Closes the error response, if there is one, so its connection is released.
                    ex.Response.Close();
                }
            }
            catch (TimeoutException ex)
            {
                int index = KJJ.A(current.akb, ServerConstant.ahy, 4);
                if (current.akb.Length > index)
                {
                    AXD.A(GeneralEvents.Reference, "ServicePointHandler", "TimeOut Req. : " + HYE.A(OXE.A(current.akb, index), ServerConstant.ahy, ServerConstant.ahz));
                }
                if (current.aka != null && CanReportError(current.A))
                {
                    current.aka(current.A, current.ajy, current.C, ex);
                }
            }
            catch (Exception ex)
            {
                int index = KJJ.A(current.akb, ServerConstant.ahy, 4);
                if (current.akb.Length > index)
                {
                    AXD.A(GeneralEvents.Reference, "ServicePointHandler", "Exception. Req. : " + HYE.A(OXE.A(current.akb, index), ServerConstant.ahy, ServerConstant.ahz));
                }
                if (current.aka != null && CanReportError(current.A))
                {
                    current.aka(current.A, current.ajy, current.C, ex);
                }
            }
            finally
            {
                // Runs only if the failure came before the hand-off. Dequeuing the failed head and
                // starting the next request here keeps one failed request from stalling the rest
                // of the queue.
                if (!nextRequestStarted)
                {
                    lock (requestQueue)
                    {
                        if (requestQueue.Count > 0 && requestQueue.Peek().Equals(current))
                        {
                            requestQueue.Dequeue();
                            AXD.A(GeneralEvents.Reference, "ServicePointHandler", "Request queued " + current.A.ToString() + ":" + current.ajy.ToString());
                            if (requestQueue.Count > 0)
                            {
                                NUD nextRequest = requestQueue.Peek();
                                AXD.A(GeneralEvents.Reference, "ServicePointHandler", "Next Request " + nextRequest.A.ToString() + ":" + nextRequest.ajy.ToString());
                                ThreadPool.QueueUserWorkItem(HandleRequest, nextRequest);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the caller's thread with a 15-second request timeout and does not use the queue.
        /// It returns the decoded body, or an empty string when the request is null or anything
        /// throws.
        /// </summary>
        public static string SendRequest(NUD? request)
        {
            string result;
            try
            {
                if (!request.HasValue)
                {
                    result = string.Empty;
                }
                else
                {
                    NUD current = request.Value;
                    WebRequest webRequest = WebRequest.Create(current.akb);
                    // Disables caching so each call reaches the server.
                    webRequest.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
                    if (NWI.A() != null)
                    {
                        webRequest.Headers.Add(ServerConstant.ajt, NWI.A());
                    }
                    VFE.A(webRequest, current.akd.ToString());
                    HFI.A(webRequest, PJJ.A());
                    PIJ.A(webRequest, QIJ.A());
                    webRequest.Timeout = 15000;
                    XFE.A(webRequest, current.akc.ToString());
                    // Writes the body whenever B is non-null, including an empty string, which
                    // sends zero bytes.
                    if (current.B != null)
                    {
                        byte[] requestBytes = GBE.A().GetBytes(current.B);
                        AXD.A(GeneralEvents.Reference, "ServicePointHandler", "Req. : " + current.A.ToString() + ":" + current.ajy.ToString());
                        using (Stream requestStream = webRequest.GetRequestStream())
                        {
                            requestStream.Write(requestBytes, 0, requestBytes.Length);
                        }
                        AXD.A(GeneralEvents.Reference, "ServicePointHandler", "Reqest end.  : " + current.A.ToString() + ":" + current.ajy.ToString());
                    }
                    using (HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse())
                    {
                        Stream responseStream = webResponse.GetResponseStream();
                        // Fixed 512,000-byte buffer with a 10-second read timeout. Bytes past the
                        // buffer's end are not read, because the final Read asks for zero bytes.
                        responseStream.ReadTimeout = 10000;
                        byte[] buffer = new byte[512000];
                        int totalRead = 0;
                        // Here the session header is handed to ERD.A before the body is read. In
                        // HandleRequest this happens after the body is read.
                        if (CarriesSessionToken(current.A, current.ajy))
                        {
                            ERD.A(MIJ.A(webResponse, ServerConstant.ajt));
                        }
                        while (true)
                        {
                            int bytesRead = responseStream.Read(buffer, totalRead, buffer.Length - totalRead);
                            if (bytesRead == 0)
                            {
                                break;
                            }
                            totalRead += bytesRead;
                        }
                        result = GBE.A().GetString(buffer, 0, totalRead);
                    }
                }
            }
            catch (WebException ex)
            {
                // request.Value is reached only after a request was present, because the null case
                // returns before anything can throw.
                NUD current = request.Value;
                // Unlike HandleRequest, this path calls the error callback without the
                // CanReportError filter.
                if (current.aka != null)
                {
                    current.aka(current.A, current.ajy, current.C, ex);
                }
                EHE.A(GeneralEvents.Reference, "ServicePointHandler-AllocateRequest", ex);
                int index = KJJ.A(current.akb, ServerConstant.ahy, 4);
                if (current.akb.Length > index)
                {
                    AXD.A(GeneralEvents.Reference, "ServicePointHandler-AllocateRequest", "Exception. Req. : " + HYE.A(OXE.A(current.akb, index), ServerConstant.ahy, ServerConstant.ahz));
                }
                if (ex.Response != null)
                {
                    ex.Response.Close();
                }
                result = string.Empty;
            }
            catch (Exception ex)
            {
                NUD current = request.Value;
                EHE.A(GeneralEvents.Reference, "ServicePointHandler-AllocateRequest", ex);
                int index = KJJ.A(current.akb, ServerConstant.ahy, 4);
                if (current.akb.Length > index)
                {
                    AXD.A(GeneralEvents.Reference, "ServicePointHandler-AllocateRequest", "Exception. Req. : " + HYE.A(OXE.A(current.akb, index), ServerConstant.ahy, ServerConstant.ahz));
                }
                result = string.Empty;
            }
            return result;
        }

        /// <summary>
        /// Sends the request like SendRequest, but reads only a response header and never the body.
        /// It returns true when WAE.A of that header matches "show_maintenance_banner" under TCE.A.
        /// A missing request, missing header or any failure gives false.
        /// </summary>
        public static bool IsMaintenanceBannerRequested(NUD? request)
        {
            bool showBanner = false;
            try
            {
                if (request.HasValue)
                {
                    NUD current = request.Value;
                    ServerUtility.A(new Uri(current.akb));
                    WebRequest webRequest = WebRequest.Create(current.akb);
                    webRequest.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
                    if (NWI.A() != null)
                    {
                        webRequest.Headers.Add(ServerConstant.ajt, NWI.A());
                    }
                    VFE.A(webRequest, current.akd.ToString());
                    HFI.A(webRequest, PJJ.A());
                    PIJ.A(webRequest, QIJ.A());
                    webRequest.Timeout = 15000;
                    XFE.A(webRequest, current.akc.ToString());
                    if (current.B != null)
                    {
                        byte[] requestBytes = GBE.A().GetBytes(current.B);
                        using (Stream requestStream = webRequest.GetRequestStream())
                        {
                            requestStream.Write(requestBytes, 0, requestBytes.Length);
                        }
                    }
                    using (HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse())
                    {
                        string headerValue = MIJ.A(webResponse, ServerConstant.ajv);
                        // The string.IsNullOrEmpty check prevents WAE.A from getting an empty or
                        // missing header value.
                        if (!string.IsNullOrEmpty(headerValue) && TCE.A(WAE.A(headerValue), "show_maintenance_banner"))
                        {
                            AXD.A(GeneralEvents.Reference, "HandleSynRequest", "Maintenance Banner Received");
                            showBanner = true;
                        }
                    }
                }
            }
            catch (WebException ex)
            {
                NUD current = request.Value;
                if (current.aka != null)
                {
                    current.aka(current.A, current.ajy, current.C, ex);
                }
                EHE.A(GeneralEvents.Reference, "ServicePointHandler-AllocateRequest", ex);
                int index = KJJ.A(current.akb, ServerConstant.ahy, 4);
                if (current.akb.Length > index)
                {
                    AXD.A(GeneralEvents.Reference, "HandleSynRequest", "Exception. Req. : " + HYE.A(OXE.A(current.akb, index), ServerConstant.ahy, ServerConstant.ahz));
                }
                if (ex.Response != null)
                {
                    ex.Response.Close();
                }
            }
            catch (Exception ex)
            {
                NUD current = request.Value;
                EHE.A(GeneralEvents.Reference, "ServicePointHandler-AllocateRequest", ex);
                int index = KJJ.A(current.akb, ServerConstant.ahy, 4);
                if (current.akb.Length > index)
                {
                    AXD.A(GeneralEvents.Reference, "HandleSynRequest", "Exception. Req. : " + HYE.A(OXE.A(current.akb, index), ServerConstant.ahy, ServerConstant.ahz));
                }
            }
            return showBanner;
        }

        /// <summary>
        /// Takes the same lock as AddRequest and HandleRequest, so the count matches a consistent
        /// queue state.
        /// </summary>
        internal static int GetRequestQueueCount()
        {
            lock (requestQueue)
            {
                return requestQueue.Count;
            }
        }

        internal static int GetAuxiliaryQueueCount()
        {
            lock (auxiliaryQueue)
            {
                return auxiliaryQueue.Count;
            }
        }

        /// <summary>
        /// Drops all pending requests. A HandleRequest that is already running then finds its own
        /// request missing at the head, so it starts no successor.
        /// </summary>
        internal static void ClearRequestQueue()
        {
            lock (requestQueue)
            {
                requestQueue.Clear();
            }
        }

        internal static void ClearAuxiliaryQueue()
        {
            lock (auxiliaryQueue)
            {
                auxiliaryQueue.Clear();
            }
        }

        /// <summary>
        /// Returns false only for UAT and SignalAndEvent. Every other transaction code allows the
        /// asynchronous error callback.
        /// </summary>
        private static bool CanReportError(TransCode transCode)
        {
            if (transCode == TransCode.UAT || transCode == TransCode.SignalAndEvent)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// True for the five login subcodes under TransCode.Login, and for any SessionValidator
        /// request regardless of subcode. Any other Login subcode gives false.
        /// </summary>
        private static bool CarriesSessionToken(TransCode transCode, SubTransCode subTransCode)
        {
            if (transCode == TransCode.Login)
            {
                return subTransCode == SubTransCode.LOGIN
                    || subTransCode == SubTransCode.LOGIN_WITH_OTP
                    || subTransCode == SubTransCode.VALIDATE_LOGIN_OTP
                    || subTransCode == SubTransCode.LOGIN_WITH_TOTP
                    || subTransCode == SubTransCode.VALIDATE_LOGIN_TOTP;
            }
            return transCode == TransCode.SessionValidator;
        }

        /// <summary>
        /// Its shape, a string and an object, matches how ajz is called with the response text and
        /// ake.
        /// </summary>
        public delegate void ResponseCallback(string state, object obj);

        /// <summary>
        /// Its parameters match how aka is called: the transaction code, the subcode, the request's
        /// C value and the caught exception.
        /// </summary>
        public delegate void ErrorCallback(TransCode trans, SubTransCode subTransCode, string reqId, Exception exception);
    }
}
