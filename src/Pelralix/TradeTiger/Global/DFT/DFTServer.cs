/*
 * Builds requests for the DFT and login servers, posts them over HTTP through DFTHttpClient, and
 * hands the results to subscribers through the OnResponse, OnError and OnActivityRequest delegates
 * of one shared instance. There are two paths. SendRequest wraps a TrackerData payload in a
 * DFTAppRequest, either AES-encrypted or base64-encoded, and passes a success callback;
 * OnSuccess(string, object) then decrypts the skResp field and forwards the text.
 * SendChartDataRequest and SendAppDataRequest instead build a TTWebRequest, get the response text
 * directly from DFTHttpClient.GetResponse, decode its headers and forward a DFTWebResponse. Every
 * public send first checks the same session and configuration gate, and does nothing when that
 * check fails. Exceptions in the build and send methods are logged and become null, false or no
 * action rather than reaching the caller.
 */
using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using System.Web.Script.Serialization;
using System.Net.NetworkInformation;


namespace Pelralix.TradeTiger.Global.DFT
{
    /// <summary>
    /// This class is Responsible for communicating with DFT server
    /// All DFT communications are initiated through this service
    /// </summary>
    public sealed class DFTServer : IDisposable
    {
        /// <summary>
        /// Object instance for this class
        /// </summary>
        private static DFTServer _Instance = null;

        /// <summary>
        /// Javascript serializer Object static instance
        /// </summary>
        private static readonly JavaScriptSerializer _serializer = new JavaScriptSerializer()
        {
            MaxJsonLength = Int32.MaxValue
        };

        #region Public Response and error Handler events initiation
        /// <summary>
        /// This Event will be Fired when client get back a response to any earlies request made to DFT
        /// </summary>
        public Action<bool, string, DFTWebResponse> OnResponse;

        /// <summary>
        /// This Evet will be fired when DFT returns some error message for the request
        /// </summary>
        public event Action<TransCode, SubTransCode, string, Exception> OnError;

        //All the API calls made to DFTSever, this will be Notified
        public Action<TransCode, SubTransCode, string> OnActivityRequest;
        #endregion

        #region Private Constructor
        /// <summary>
        /// Private, so Instance is the only way to get an object; all senders and subscribers
        /// therefore share the same handler fields.
        /// </summary>
        private DFTServer()
        {

        }
        #endregion

        #region Public Instance
        /// <summary>
        /// Created lazily on first access and kept for the life of the process. OnResponse and
        /// OnActivityRequest are plain delegate fields, so assigning one with = replaces every
        /// earlier subscriber, while OnError is an event that outside code can only add to or
        /// remove from.
        /// </summary>
        public static DFTServer Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new DFTServer();
                }
                return _Instance;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Used to create a DFTAppRequest instnace by encrypting the request with AES 
        /// </summary>
        /// <param name="transCode"></param>
        /// <param name="dftObject"></param>
        /// <param name="loginID"></param>
        /// <param name="originalReq"></param>
        /// <returns></returns>
        private DFTAppRequest GetRequest(TransCode transCode, SubTransCode subTransCode, IDFTHeader dftObject, string originalReq, string loginID)
        {
            // Serializes the whole TrackerData with Json.NET and encrypts that text. The ReqID of
            // the result is the RequestID of the tracker built here, so DFTHttpClient labels the
            // request with the same id the payload carries.
            try
            {
                TrackerData tp = new TrackerData(transCode, subTransCode, dftObject, originalReq, loginID);
                string request = JsonConvert.SerializeObject(tp);

                return GetEncryptedObject(request, tp.RequestID);
            }
            catch (Exception ex)
            {
                // Any failure while building or serializing yields null, which SendRequestOverHttp
                // treats as nothing to send.
                Logger.Logger.LogWrite(Diagnostics.GeneralEvents.Reference, "Failed to create AXPos Request" ,ex);
                return null;
            }
        }

        /// <summary>
        /// Used to create DFT APP request object by encrypting the request with AES 
        /// </summary>
        /// <param name="dftObject"></param>
        /// <param name="originalReq"></param>
        /// <param name="loginID"></param>
        /// <returns></returns>
        private DFTAppRequest GetRequest(TransCode transCode, SubTransCode subTransCode, IDFTRequest dftObject, string originalReq, string loginID)
        {
            // Same steps as the IDFTHeader overload; only the TrackerData constructor chosen
            // differs.
            try
            {
                TrackerData tp = new TrackerData(transCode, subTransCode, dftObject, originalReq, loginID);
                string request = JsonConvert.SerializeObject(tp);

                return GetEncryptedObject(request, tp.RequestID);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(Diagnostics.GeneralEvents.Reference,  "Failed to create DFT request that should be encrypted ",ex);
                return null;
            }
        }

        /// <summary>
        /// used to create DFTApp object by not encrypting the request = used for login request ONLY
        /// </summary>
        /// <param name="dftObject"></param>
        /// <param name="originalReq"></param>
        /// <param name="loginID"></param>
        /// <returns></returns>
        private DFTAppRequest GetRequestNonEncrypted(TransCode transCode, SubTransCode subTransCode, IDFTRequest dftObject, string originalReq, string loginID)
        {
            // Skips AES: the tracker goes to GetRequestObject(TrackerData, string), which puts
            // base64 of the bytes from TrackerHelper.GetTrackerDataNonEncrypted into skReq instead
            // of JSON text.
            try
            {
                TrackerData tp = new TrackerData(transCode, subTransCode, dftObject, originalReq, loginID);
                return GetRequestObject(tp, tp.RequestID);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(Diagnostics.GeneralEvents.Reference,"Failed to create Login Request based on DFT request: TransCode:  ",ex);
                return null;
            }
        }

        /// <summary>
        /// Header variant of the non-encrypted builder; SendRequest with an IDFTHeader uses it for
        /// every call with isAESReq false, with no ShouldHandleByMT check.
        /// </summary>
        private DFTAppRequest GetRequestNonEncrypted(TransCode transCode, SubTransCode subTransCode, IDFTHeader dftObject, string originalReq, string loginID)
        {
            try
            {
                TrackerData tp = new TrackerData(transCode, subTransCode, dftObject, originalReq, loginID);
                return GetRequestObject(tp, tp.RequestID);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(Diagnostics.GeneralEvents.Reference, "Failed to create Login Request based on DFT request: TransCode:  ",ex);
                return null;
            }
        }

        /// <summary>
        /// used to create web request for DFT
        /// </summary>
        /// <param name="transCode"></param>
        /// <param name="dftObject"></param>
        /// <param name="loginID"></param>
        /// <param name="originalReq"></param>
        /// <returns></returns>
        private TTWebRequest GetWebRequest(TransCode transCode, SubTransCode subTransCode, object dftObject, string originalReq, string loginID)
        {
            // Accepts either payload interface by testing dftObject at runtime; IDFTHeader is
            // tested first, so an object implementing both is tracked as a header. If dftObject is
            // null or implements neither, tp stays null, GetRequestObject returns null and the
            // caller's send returns false. This is what happens in SendAppDataRequest for every
            // code pair other than Feed with PRE_OHLC.
            try
            {
                TrackerData tp = null;

                IDFTHeader dftHeader = dftObject as IDFTHeader;
                IDFTRequest dftRequest = dftObject as IDFTRequest;

                if (dftHeader != null)
                {
                    tp = new TrackerData(transCode, subTransCode, dftHeader, originalReq, loginID);
                }
                else if (dftRequest != null)
                {

                    tp = new TrackerData(transCode, subTransCode, dftRequest, originalReq, loginID);
                }

                TTWebRequest wRequest = GetRequestObject(tp);

                return wRequest;
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(Diagnostics.GeneralEvents.Reference,"Failed to create Web request based on DFT request: TransCode:  ", ex);
                return null;
            }
        }

        /// <summary>
        /// Deserialize the response string into DFTWebResponse
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        private DFTWebResponse GetDeserializedWebResponse(string response)
        {
            // Empty input gives null. Otherwise the JSON is read with JsonParser, and each
            // non-empty header field is decoded from base64, passed through
            // TrackerHelper.EncryptDecrypt, and read back as a 32-bit integer written in decimal,
            // replacing the field's text. This reverses the trans-code encoding done in
            // GetRequestObject(TrackerData).
            try
            {
                if (String.IsNullOrEmpty(response))
                {
                    return null;
                }
                DFTWebResponse objResponse = JsonParser.ConverToObject<DFTWebResponse>(response);

                // A header that decodes to fewer than four bytes makes BitConverter.ToInt32 throw,
                // and the catch then returns null for the whole response.
                if (!string.IsNullOrEmpty(objResponse.reqIDHeader))
                {
                    byte[] decodedHeader = Convert.FromBase64String(objResponse.reqIDHeader);
                    // The transformed bytes are read from this same array, so EncryptDecrypt has
                    // to work on it in place.
                    TrackerHelper.EncryptDecrypt(decodedHeader);
                    // BitConverter reads in the machine's byte order, the same order GetBytes used
                    // when the request's trans code was encoded.
                    objResponse.reqIDHeader = BitConverter.ToInt32(decodedHeader, 0).ToString();
                }
                if (!string.IsNullOrEmpty(objResponse.responseHeader))
                {
                    byte[] decodedHeader = Convert.FromBase64String(objResponse.responseHeader);
                    TrackerHelper.EncryptDecrypt(decodedHeader);
                    objResponse.responseHeader = BitConverter.ToInt32(decodedHeader, 0).ToString();
                }
                return objResponse;
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(Diagnostics.GeneralEvents.Reference,"Failed to de-serialize the response from DFT",ex);
                return null;
            }
        }
        #endregion
        #region GetEncryptedObject
        /// <summary>
        ///  encrypt the request with AES and create DFT headers REQID/RESPID
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private DFTAppRequest GetEncryptedObject(string request, string reqId)
        {
            try
            {
                // Encrypts with the DftAES key from WebServiceRequest. A null or empty result
                // falls through to return null, so nothing is sent for this request.
                string encryptedRequest = CryptoHelper.Encrypt(WebServiceRequest.DftAES, request);

                if (!string.IsNullOrEmpty(encryptedRequest))
                {
                    return new DFTAppRequest()
                    {

                        DFTRequest = new DFTRequest()
                        {
                            skReq = encryptedRequest
                        },

                        ReqID = reqId
                    };
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(Diagnostics.GeneralEvents.Reference, "Failed to create encrypted DFT request",ex);
            }
            return null;
        }
        #endregion
        #region GetRequestObject

        /// <summary>
        /// used to create DFT app request object - for non encrypted request = used for login request only
        /// </summary>
        /// <param name="tp"></param>
        /// <param name="reqID"></param>
        /// <returns></returns>
        private DFTAppRequest GetRequestObject(TrackerData tp, string reqID)
        {
            try
            {
                // The three true flags pass unchanged to TrackerHelper.GetTrackerDataNonEncrypted.
                // Its bytes travel as base64 in skReq, the same field the encrypted path fills
                // with cipher text.
                string request = Convert.ToBase64String(TrackerHelper.GetTrackerDataNonEncrypted(tp, true, true, true));

                return new DFTAppRequest()
                {
                    DFTRequest = new DFTRequest()
                    {
                        skReq = request
                    },

                    ReqID = reqID
                };
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(Diagnostics.GeneralEvents.Reference,"Failed to create DFT Request",ex);
                return null;
            }
        }

        /// <summary>
        /// Used to create the object used for communication between Login server and Client
        /// </summary>
        /// <param name="tp">Tracker parameters used for creating Bse/NseRequest</param>
        /// <returns>TTWebRequest Login Serverrequest wrap used for transporting information</returns>
        private TTWebRequest GetRequestObject(TrackerData tp)
        {
            try
            {
                // A null tracker comes from GetWebRequest when the payload matched neither
                // interface.
                if (tp == null)
                {
                    return null;
                }

                // TransCodeData must hold decimal integer text, or Convert.ToInt32 throws and the
                // method returns null. For example, "5" becomes the int 5, then four bytes in
                // machine order; those bytes are transformed by EncryptDecrypt and base64-encoded
                // into eight characters.
                byte[] reqIDEncodedData = BitConverter.GetBytes(Convert.ToInt32(tp.TransCodeData));

                TrackerHelper.EncryptDecrypt(reqIDEncodedData);

                // Overwrites the tracker's own field, so a TrackerData must pass through this
                // method only once; a second pass would try to parse the base64 text as an
                // integer.
                tp.TransCodeData = Convert.ToBase64String(reqIDEncodedData);

                TTWebRequest wRequest = new TTWebRequest()
                {
                    AppRequest = new AppRequest()
                    {
                        transCode = tp.TransCodeData,
                        reqData = tp.RequestData,
                        reqID = tp.RequestID,
                    }
                };

                return wRequest;
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(Diagnostics.GeneralEvents.Reference, "Failed to create Login Request that should not be encrypted ", ex);
                return null;
            }

        }
        #endregion

        /// <summary>
        /// Used to check whether the request should be sent to MT or BSE
        /// </summary>
        /// <param name="transCode"></param>
        /// <returns></returns>
        private bool ShouldHandleByMT(TransCode transCode)
        {
            // True for Login, SessionValidator and TWOFAOTP, and false for every other code.
            // SendRequest with an IDFTRequest consults it only when isAESReq is false, and then
            // builds no request for these three codes, so this class sends nothing for them.
            bool retValue = false;
            try
            {
                if (transCode != TransCode.Login)
                {
                    if (transCode == TransCode.SessionValidator ||
                        transCode == TransCode.TWOFAOTP)
                    {
                        retValue = true;
                    }
                    else
                    {
                        retValue = false;

                    }
                }
                else
                {
                    retValue = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(Diagnostics.GeneralEvents.Reference,"Failed to determine whether to call DFT or Login server",ex);
            }
            return retValue;
        }

        #region Public Interfaces

        public void SendRequest(TransCode transCode, IDFTRequest dftObject, string loginID, bool isAESReq, string originalReq, SubTransCode subTransCode = SubTransCode.NONE, string reqId = null)
        {
            try
            {
                // Same gate as every public send. The call returns without sending or reporting
                // anything if the URI or the session is missing, if the date of ExchangeClosedUpto
                // is on or after the date of Constants.ExchangeTime, or if the URI differs from
                // the session's LogInID.
                if (GlobalConfig.TradeTigerUri == null
                    || Singleton<UserSession>.Instance == null
                    || GlobalConfig.ExchangeClosedUpto.Date >= Constants.ExchangeTime.Date
                    || GlobalConfig.TradeTigerUri != Singleton<UserSession>.Instance.LogInID)
                {
                    return;
                }

                // Stays null for a non-AES request whose code ShouldHandleByMT accepts;
                // SendRequestOverHttp then ignores it.
                DFTAppRequest dftRequest = null;
                if (isAESReq)
                {
                    dftRequest = GetRequest(transCode, subTransCode, dftObject, originalReq, loginID);
                }
                else if(!ShouldHandleByMT(transCode))
                {
                    dftRequest = GetRequestNonEncrypted(transCode, subTransCode, dftObject, originalReq, loginID);
                }
                SendRequestOverHttp(transCode, subTransCode, dftRequest, loginID);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(Diagnostics.GeneralEvents.Reference,"Failed to Simply Send DFT Request",ex);
            }
        }

        /// <summary>
        /// used to send a request to DFT server and check the datas with DFT/login server
        /// </summary>
        /// <param name="transCode">Trans Code</param>
        /// <param name="dftObject">dft object which has the request strings</param>
        /// <param name="loginID">login id of the user</param>
        /// <param name="isAESReq">whether to sned the data as encryped data</param>
        /// <param name="originalReq">Json string equivalent for the DFT object</param>
        /// <param name="state">used for download progress function</param>
        public void SendRequest(TransCode transCode, IDFTHeader dftObject, string loginID, bool isAESReq, string originalReq, SubTransCode subTransCode = SubTransCode.NONE, OnDownloadProgress onDownloadProgress = null, object state = null)
        {
            try
            {
                if (GlobalConfig.TradeTigerUri == null
                    || Singleton<UserSession>.Instance == null
                    || GlobalConfig.ExchangeClosedUpto.Date >= Constants.ExchangeTime.Date
                    || GlobalConfig.TradeTigerUri != Singleton<UserSession>.Instance.LogInID)
                {
                    return;
                }

                DFTAppRequest dftRequest = null;

                // Unlike the IDFTRequest overload, a non-AES header request is always built and
                // sent base64-encoded, whatever its trans code.
                if (isAESReq)
                {
                    dftRequest = GetRequest(transCode, subTransCode, dftObject, originalReq, loginID);
                }
                else
                {
                    dftRequest = GetRequestNonEncrypted(transCode, subTransCode, dftObject, originalReq, loginID);
                }

                // onDownloadProgress and state travel inside the NRequest to DFTHttpClient and are
                // not used in this class.
                SendRequestOverHttp(transCode, subTransCode, dftRequest, loginID, onDownloadProgress, state);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(Diagnostics.GeneralEvents.Reference,"Failed to Simply Send DFT Request",ex);
            }
        }

        #region Chart Request Methods

        /// <summary>
        /// used to prepare the charts 
        /// </summary>
        /// <param name="chartRequestID"></param>
        /// <param name="data"></param>
        /// <param name="oriRequest"></param>
        /// <param name="intervalType"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public bool SendChartDataRequest(ChartRequestID chartRequestID, string[] data,
                    string oriRequest, ChartIntervalType intervalType = ChartIntervalType.Ticks, object state = null, string reqId = "")
        {
            try
            {
                // Same gate as SendRequest, reported as false.
                if (GlobalConfig.TradeTigerUri == null
                    || Singleton<UserSession>.Instance == null
                    || GlobalConfig.ExchangeClosedUpto.Date >= Constants.ExchangeTime.Date
                    || GlobalConfig.TradeTigerUri != Singleton<UserSession>.Instance.LogInID)
                {
                    return false;
                }

                // Null only when data is null. An unrecognized chartRequestID still yields a tuple
                // with a null object and SubTransCode.NONE, which GetWebRequest turns into null
                // and the send turns into false.
                Tuple<object, SubTransCode> requestObject = GetChartRequestObject(chartRequestID, data, intervalType, reqId);

                if (requestObject == null)
                {
                    return false;
                }

                object wsObject = requestObject.Item1;
                SubTransCode subTransCode = requestObject.Item2;

                // Tracking uses the session's LogInID, not an id supplied by the caller.
                TTWebRequest wRequest = GetWebRequest(TransCode.ChartData, subTransCode, wsObject, oriRequest, Singleton<UserSession>.Instance.LogInID);
                // The response is read within this call, and the result is true only when a
                // response arrived, parsed and was passed to OnResponse.
                return SendRequestOverHttp(TransCode.ChartData, subTransCode, wRequest, Singleton<UserSession>.Instance.LogInID, null, state);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(Diagnostics.GeneralEvents.Reference,"Failed to Send Chart Request",ex);
            }
            return false;
        }

        /// <summary>
        /// For App Data Request = OHLC for Pre Open ONLY
        /// </summary>
        /// <param name="tCode"></param>
        /// <param name="sTCode"></param>
        /// <param name="data"></param>
        /// <param name="oriRequest"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public bool SendAppDataRequest(TransCode tCode, SubTransCode sTCode, string[] data,
           string oriRequest, object state = null, string reqId = "")
        {
            try
            {
                if (GlobalConfig.TradeTigerUri == null
                    || Singleton<UserSession>.Instance == null
                    || GlobalConfig.ExchangeClosedUpto.Date >= Constants.ExchangeTime.Date
                    || GlobalConfig.TradeTigerUri != Singleton<UserSession>.Instance.LogInID)
                {
                    return false;
                }

                object wsObject = null;

                // Only Feed with PRE_OHLC gets a payload. For any other pair wsObject stays null
                // and the method returns false without contacting the server.
                if (tCode == TransCode.Feed && sTCode == SubTransCode.PRE_OHLC)
                {
                    wsObject = Pelralix.TradeTiger.Communication.IDFTHeader.GetChartRequestObject(data);
                }


                TTWebRequest wRequest = GetWebRequest(tCode, sTCode, wsObject, oriRequest, Singleton<UserSession>.Instance.LogInID);
                return SendRequestOverHttp(tCode, sTCode, wRequest, Singleton<UserSession>.Instance.LogInID, null, state);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(Diagnostics.GeneralEvents.Reference, "Failed to Send Chart Request", ex);
            }
            return false;
        }

        /// <summary>
        /// used to create the request for charting
        /// </summary>
        /// <param name="chartRequestID"></param>
        /// <param name="data"></param>
        /// <param name="intervalType"></param>
        /// <returns></returns>
        public Tuple<object, SubTransCode> GetChartRequestObject(ChartRequestID chartRequestID, string[] data, ChartIntervalType intervalType = ChartIntervalType.Ticks, string reqId = "")
        {
            // Null data returns null before anything else; this is the only null result.
            if (data == null)
            {
                return null;
            }

            object chartObj = null;
            SubTransCode subTransCode = SubTransCode.NONE;
            try
            {
                switch (chartRequestID)
                {
                    case ChartRequestID.Intraday:
                    case ChartRequestID.Daily:
                    case ChartRequestID.History:
                    case ChartRequestID.SpecificDaily:
                    case ChartRequestID.SpecificHistory:

                        // Specific daily and specific history charts share GetAppRequestObject and
                        // break early, skipping the plain-chart mapping below.
                        if (chartRequestID == ChartRequestID.SpecificDaily ||
                            chartRequestID == ChartRequestID.SpecificHistory)
                        {
                            subTransCode = chartRequestID == ChartRequestID.SpecificDaily ?
                                            SubTransCode.SPECIFIC_DAILY_CHART : SubTransCode.SPECIFIC_HISTORY_CHART;
                            chartObj = GetAppRequestObject(intervalType, data, reqId);
                            break;
                        }
                        // Of the remaining three, Daily maps to DAILY_CHART, Intraday to
                        // INTRADAY_CHART and History to HISTORY_CHART; only intraday uses the
                        // separate intraday builder.
                        subTransCode = chartRequestID == ChartRequestID.Daily ?
                                            SubTransCode.DAILY_CHART : chartRequestID == ChartRequestID.Intraday ?
                                            SubTransCode.INTRADAY_CHART : SubTransCode.HISTORY_CHART;

                        if (subTransCode == SubTransCode.INTRADAY_CHART)
                        {
                            chartObj = GetIntradayAppRequestObject(intervalType, data, reqId);
                        }
                        else
                        {
                            chartObj = GetAppRequestObject(intervalType, data, reqId);
                        }

                        break;
                    case ChartRequestID.Pivot:
                        subTransCode = SubTransCode.PIVOT_DATA;
                        chartObj = GetPivotAppRequestObject(data, reqId);
                        break;
                    case ChartRequestID.OpenInterest:
                        subTransCode = SubTransCode.OI_DATA;
                        chartObj = GetOIAppRequestObject(data, reqId);
                        break;
                    case ChartRequestID.CustomerOIChart:
                        subTransCode = SubTransCode.CUSTOM_OI_DATA;
                        chartObj = GetCustomOIAppRequestObject(data, reqId);
                        break;
                    case ChartRequestID.DeliveryQty:
                        subTransCode = SubTransCode.DELIVERY_QTY_PER;
                        chartObj = GetDeliveryQtyAppRequestObj(data, reqId);
                        break;
                    case ChartRequestID.PutCallRatio:
                        subTransCode = SubTransCode.PUTCALL_RATIO;
                        chartObj = GetPutCallRatioAppRequestObject(data, reqId);
                        break;
                    case ChartRequestID.CorporateAction:
                        subTransCode = SubTransCode.CORPORATEACTION_DATA;
                        chartObj = GetCorporateActionAppRequestObject(data, reqId);
                        break;
                    case ChartRequestID.Volatility:
                        subTransCode = SubTransCode.VOLATILITY;
                        chartObj = GetVolatilityAppRequestObject(data, reqId);
                        break;
                    case ChartRequestID.IV:
                        subTransCode = SubTransCode.IV_DATA;
                        chartObj = GetIVAppRequestObject(data, reqId);
                        break;
                    // Contract charts pass fixed interval and chart types and ignore the
                    // intervalType argument: daily uses Daily with History, and intraday uses
                    // Ticks with Intraday under HISTORY_FUT_CONTRACT_CHART.
                    case ChartRequestID.DailyContract:
                        subTransCode = SubTransCode.DAILY_FUT_CONTRACT_CHART;
                        chartObj = GetContractAppRequestObj(ChartIntervalType.Daily, ChartType.History, data, reqId);
                        break;
                    case ChartRequestID.IntradayContract:
                        subTransCode = SubTransCode.HISTORY_FUT_CONTRACT_CHART;
                        chartObj = GetContractAppRequestObj(ChartIntervalType.Ticks, ChartType.Intraday, data, reqId);
                        break;
                }
            }
            catch (Exception ex)
            {
                // If a builder throws, chartObj stays null while subTransCode may already be set,
                // and the tuple is still returned.
                Logger.Logger.LogWrite(Diagnostics.GeneralEvents.Reference,"Failed to create chart - request object",ex);
            }

            return new Tuple<object, SubTransCode>(chartObj, subTransCode);
        }

        #endregion

        #endregion

        #region SendRequestOverHttp

        /// <summary>
        /// Used to send web request to login server
        /// </summary>
        /// <param name="dftRequest">request to be send to login server</param>
        private void SendRequestOverHttp(TransCode transCode, SubTransCode subTransCode, DFTAppRequest dftRequest, string loginID = "", OnDownloadProgress onDownloadProgress = null, object state = null)
        {
            try
            {
                // A null request, from any failed builder or from the ShouldHandleByMT branch, is
                // dropped: no HTTP call, no activity notice and no error event.
                if (dftRequest != null)
                {
                    // JavaScriptSerializer is set with MaxJsonLength at Int32.MaxValue, so large
                    // payloads are not rejected by its default length limit.
                    string strRequest = _serializer.Serialize(dftRequest);
                    // Login goes out without an authorization value; every other code sends
                    // Constants.AUTHORIZATION joined with the string form of the current
                    // UserSession.
                    string authorization = transCode != TransCode.Login ? Constants.AUTHORIZATION + Singleton<UserSession>.Instance : null;
                    // The reply is not read here: the NSuccess and NOnError wrappers route the
                    // outcome back to OnSuccess(string, object) and OnRequestError.
                    DFTHttpClient.SendRequest(new NRequest(transCode, subTransCode, new DFTHttpClient.NSuccess(OnSuccess), EnumManager.GetEnumName(transCode, subTransCode), dftRequest.ReqID, HttpMethod.POST, DFTContentType.Json, strRequest, authorization, new DFTHttpClient.NOnError(OnRequestError), onDownloadProgress, state));
                    // The activity notice carries the serialized request and fires right after the
                    // hand-off to DFTHttpClient.
                    if (OnActivityRequest != null)
                    {
                        OnActivityRequest.SafeInvoke(transCode, subTransCode, strRequest);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(Diagnostics.GeneralEvents.Reference,"Failed to Send Chart Request", ex);
            }
        }

        /// <summary>
        /// used to connect to login server over http call
        /// </summary>
        /// <param name="wRequest">The request object</param>
        /// <param name="state">User state object to identify the response</param>
        private bool SendRequestOverHttp(TransCode transCode, SubTransCode subTransCode, TTWebRequest wRequest, string loginID = "", OnDownloadProgress onDownloadProgress = null, object state = null)
        {
            try
            {
                // Null means GetWebRequest could not build a request, so the method returns false
                // before any network call.
                if (wRequest == null)
                {
                    return false; ;
                }

                //try serializing the request string
                string strRequest = JsonConvert.SerializeObject(wRequest);
                // reqId is null when AppRequest is missing; it labels the request for
                // DFTHttpClient and for the bandwidth log.
                string reqId = wRequest.AppRequest == null ? null : wRequest.AppRequest.reqID;

                // This path has no success callback: GetResponse returns the response text to this
                // method, and errors go through OnRequestError.
                string response = DFTHttpClient.GetResponse(new NRequest(transCode, subTransCode, EnumManager.GetEnumName(transCode, subTransCode), reqId, strRequest, HttpMethod.POST, DFTContentType.Json, new DFTHttpClient.NOnError(OnRequestError), null, null));

                if (OnActivityRequest != null)
                {
                    OnActivityRequest.SafeInvoke(transCode, subTransCode, strRequest);
                }

                // An empty reply, or one that fails to parse, returns false without raising
                // OnResponse here.
                if (!String.IsNullOrEmpty(response))
                {
                    DFTWebResponse wResponse = GetDeserializedWebResponse(response);

                    if (wResponse != null)
                    {
                        LogHelper.LogDownloadBandwidth(wResponse, reqId);
                        // Forwards a null response string with isOpen false, so listeners get the
                        // decoded DFTWebResponse instead of decrypted text.
                        OnSuccess(null, false, wResponse);
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(Diagnostics.GeneralEvents.Reference,"Failed to Send Request to Login Server", ex);
            }
            return false;
        }

        #endregion

        #region CallBack Methods

        /// <summary>
        /// This method will be called on getting back a sucessful response from the web request
        /// </summary>
        /// <param name="response">Response string</param>
        /// <param name="e"></param>
        void OnSuccess(string response, Object e)
        {
            // Callback given to DFTHttpClient by SendRequestOverHttp(DFTAppRequest). The body is
            // read as a DFTResponse, its skResp is decrypted with the same DftAES key used to
            // encrypt the request, and the plain text is forwarded with isOpen false and no
            // DFTWebResponse.
            try
            {

                // An empty response is only logged; processing continues, and any exception that
                // follows is caught and logged below.
                if (String.IsNullOrEmpty(response))
                {
                    Logger.Logger.LogWrite(Diagnostics.GeneralEvents.Reference, "Response string is null to OnResponse - Success..", "");
                }

                //call response handler with deserialized object
                DFTResponse oResponse = JsonParser.ConverToObject<DFTResponse>(response);
                string respStr = CryptoHelper.Decrypt(WebServiceRequest.DftAES, oResponse.skResp);
                // Nothing is forwarded when skResp is null or empty.
                if (!string.IsNullOrEmpty(oResponse.skResp))
                {
                    OnSuccess(respStr, false, null);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(Diagnostics.GeneralEvents.Reference,"On Sucess, Failed to Serialized the response", ex);
            }
        }

        /// <summary>
        /// Used to return the response object to the ResponseHandler
        /// </summary>
        /// <param name="responseString"></param>
        private void OnSuccess(string responseString, bool isOpen, DFTWebResponse dftResponse)
        {
            // Both send paths end here. The callback path passes decrypted text with a null
            // DFTWebResponse; the request-response path passes a null string with the parsed
            // DFTWebResponse.
            try
            {
                //pass the response to response handler for futher processing
                if (OnResponse != null)
                {
                    //invoke the delegate with web response and deserialized response string and track info object
                    OnResponse.SafeInvoke(isOpen, responseString, dftResponse);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(Diagnostics.GeneralEvents.Reference,"On Sucess, Failed to notify listener",ex);
            }
        }
        /// <summary>
        /// Forwards transport errors from DFTHttpClient to OnError subscribers; with none
        /// subscribed, the error is dropped without logging.
        /// </summary>
        void OnRequestError(TransCode transCode, SubTransCode subTransCode, string requestString, Exception exception)
        {
            if (OnError != null)
            {
                OnError.SafeInvoke(transCode,subTransCode, requestString, exception);
            }
        }
        #endregion

        public void Dispose()
        {
            try
            {
                // Only suppresses finalization: no handlers are cleared, and Instance keeps
                // returning this same object afterwards.
                GC.SuppressFinalize(this);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(Diagnostics.GeneralEvents.Reference,"Failed to Dispose DFTServer Instance", ex);
            }
        }
    }
}
