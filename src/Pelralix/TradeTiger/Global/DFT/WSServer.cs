/*
 * Wraps one web socket connection, reached through the lazily created Instance, that sends JSON
 * requests and turns hex-encoded binary replies into events. Outgoing requests from
 * SendRequestToDFT are read from a serialized BidOffer, built into request structures by
 * TradeTigerFnOUtility and passed to Send, which serializes them to JSON and, when asked, replaces
 * that with the hex form of DataProcessor.B's result. Incoming hex goes through
 * CreateReceiveStructObject into a trans code, an error code and a payload; Receive handles
 * connection control codes itself and re-serializes feed and order data for OnDataReceived. A
 * CONNECT reply marks the client connected, cancels any pending retry and starts a heartbeat
 * thread, while Disconnect(short) with a code other than 1000 on a live connection queues up to
 * three login retries on the thread pool, with cts shared as the guard between the two paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Media;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Pelralix.TradeTiger.Global.Common;
using BSConverter = Pelralix.TradeTiger.Global.DFT.BSConverter;

namespace Pelralix.TradeTiger.Global.DFT
{
    public class WSServer
    {
        /// <summary>
        /// Socket that every connect, send and leave call goes through; each use in this class
        /// checks it for null first, so a null socket turns those calls into logged no-ops or false
        /// results.
        /// </summary>
        readonly WebSocket _ws;
        /// <summary>
        /// Raised from Receive with the server type from GetServerType and the re-serialized
        /// payload; handlers run on whatever thread delivered the message.
        /// </summary>
        public event Action<Constants.Server, string> OnDataReceived;
        public event Action<string, Brush> OnLogMsgBoard;
        /// <summary>
        /// Heartbeat thread; SendConnectionRequests starts a new one only when this is null or not
        /// active, so at most one runs from that path.
        /// </summary>
        Thread _thHeartBeat;
        /// <summary>
        /// Passed unchanged with the data to DataProcessor.B on send and DataProcessor.C on
        /// receive; this class only hands them over.
        /// </summary>
        byte[] _lzmaProperites, _iV;
        /// <summary>
        /// Raised by the retry loop: true once the socket is alive again, false when the loop ends
        /// with the socket still not alive.
        /// </summary>
        public event Action<bool> OnReconnect;
        /// <summary>
        /// Set true only by a CONNECT reply while the socket is alive; every path through
        /// Disconnect(short) sets it false.
        /// </summary>
        public bool IsConnected { get; private set; }
        /// <summary>
        /// Non-null only while a retry loop is queued or running; Disconnect(short) skips queueing
        /// another while it is set, and a CONNECT reply cancels, disposes and clears it.
        /// </summary>
        private CancellationTokenSource cts = null;
        /// <summary>
        /// Upper bound on login attempts per retry loop, set to 3 each time a loop is queued.
        /// </summary>
        int iRetryCount;

        private static WSServer _instance;

        /// <summary>
        /// Created on first read and reused afterwards; the null check has no lock around it.
        /// </summary>
        public static WSServer Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new WSServer();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Starts the socket if one exists; any exception is logged rather than thrown, so the
        /// caller gets no failure signal.
        /// </summary>
        public void Connect()
        {
            try
            {
                Logger.Logger.LogWrite(GeneralEvents.Reference, this, "DFT Connecting...");

                if (_ws != null)
                    _ws.StartWebSocket();
                else
                    Logger.Logger.LogWrite(GeneralEvents.Reference, this, "DFT WS is null...Invalid/Empty URL");
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "WSServer.Connect", ex);
            }
        }

        /// <summary>
        /// Public disconnect only sends a LogOut request; local state such as IsConnected and the
        /// heartbeat thread is reset by Disconnect(short), not here.
        /// </summary>
        public void Disconnect()
        {
            try
            {
                Logger.Logger.LogWrite(GeneralEvents.Reference, this, $"Disconnecting server...");
                SendWSRequestConnDisConn(TradeTigerFnOUtility.WSActionType.LogOut);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "WSServer.Disconnect", ex);
            }
        }
        /// <summary>
        /// Handles loss of the connection: stops the heartbeat thread, then either queues a retry
        /// loop and returns, or marks the client disconnected and logs a normal close.
        /// </summary>
        void Disconnect(short nErrCode)
        {
            try
            {
                Log("Disconnect(), nErrCode: " + nErrCode.ToString(), Brushes.Black);

                // The heartbeat thread is stopped first so it does not keep sending heartbeats
                // while the connection is down or being retried.
                if (_thHeartBeat != null)
                {
                    if (_thHeartBeat.IsActive())
                    {
                        _thHeartBeat.Join_();
                        _thHeartBeat = null;
                    }
                }

                // A retry is queued only when the code is not 1000, no retry is already pending
                // (cts is null) and the client was connected; for example, code 1006 on a
                // connected client queues a retry, while any code on a client that never got a
                // CONNECT reply just falls through to the normal close.
                if (nErrCode != 1000 && cts == null)
                {
                    if (IsConnected)
                    {
                        IsConnected = false;

                        // Each new loop gets three attempts, spaced by a 3 second wait, so it
                        // gives up after about 6 seconds of waiting if the socket never comes
                        // alive.
                        iRetryCount = 3;
                        cts = new CancellationTokenSource();
                        // The token rather than cts is passed, so the loop can observe
                        // cancellation even after cts is cleared and disposed by a CONNECT reply.
                        ThreadPool.QueueUserWorkItem(new WaitCallback(StartRetry), cts.Token);
                        // Returning here leaves the normal-close log below for the cases where no
                        // retry is started.
                        return;
                    }
                }

                IsConnected = false;
                Logger.Logger.LogWrite(GeneralEvents.Reference, this, $"DFT Diconnected Normally");
            }
            catch (Exception ex)
            {
                IsConnected = false;
                Logger.Logger.LogError(GeneralEvents.Reference, "WSServer.Disconnect", ex);
            }
        }

        /// <summary>
        /// Returns true only when the socket is alive, reqData yields a BidOffer and its TransCode
        /// is one of the handled codes; unknown codes, a null BidOffer or any exception give false.
        /// </summary>
        public bool SendRequestToDFT(string reqData)
        {
            try
            {
                if (_ws == null || !_ws.IsAlive())
                    return false;

                // The BidOffer's AppID is passed on as the action type, and its Object payload is
                // read as the type named by ObjectType.
                BidOffer objRequestString = CommonHelper.BinaryDeSerialize<BidOffer>(reqData);
                if (objRequestString != null)
                {
                    switch (objRequestString.TransCode)
                    {
                        case WSTransCode.FULL:
                            ScripData[] arrScrip = CommonHelper.BinaryDeSerialize<ScripData[]>(objRequestString.ObjectType, objRequestString.Object);
                            // FULL passes 0 as the full-or-partial flag and no trans codes, so
                            // only the base list from FillArrRequestSubscribe is sent.
                            SendWSRequestFeed(objRequestString.AppID, 0, arrScrip);
                            break;
                        case WSTransCode.GRAPH_HEAD:
                            ScripData[] arrScrip1 = CommonHelper.BinaryDeSerialize<ScripData[]>(objRequestString.ObjectType, objRequestString.Object);
                            // GRAPH_HEAD uses the same scrip request as FULL but with flag 1.
                            SendWSRequestFeed(objRequestString.AppID, 1, arrScrip1);
                            break;
                        case WSTransCode.DEPTH:
                        case WSTransCode.BID_OFFER:
                        case WSTransCode.DPR:
                        case WSTransCode.PCR:
                            ScripData[] arrScrip2 = CommonHelper.BinaryDeSerialize<ScripData[]>(objRequestString.ObjectType, objRequestString.Object);
                            // These four codes share one path; the incoming code itself is
                            // appended as the single extra subscription entry.
                            SendWSRequestFeed(objRequestString.AppID, 0, arrScrip2, objRequestString.TransCode);
                            break;
                        case WSTransCode.MKTSTATUS:
                            string[] arrExchange = CommonHelper.BinaryDeSerialize<string[]>(objRequestString.ObjectType, objRequestString.Object);
                            SendWSMktStatusRequestFeed(arrExchange);
                            break;
                        default:
                            return false;
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "WSServer.SendRequestToPersistent", ex);
            }

            return false;
        }
        void SendWSRequestConnDisConn(TradeTigerFnOUtility.WSActionType actionType)
        {
            try
            {
                if (actionType == TradeTigerFnOUtility.WSActionType.LogIn || actionType == TradeTigerFnOUtility.WSActionType.LogOut)
                {
                    Logger.Logger.LogWrite(GeneralEvents.Reference, this, $"Send(), Con/DisCon: {actionType.ToString()}");
                    bool blnIsBidOfferConn = actionType == TradeTigerFnOUtility.WSActionType.LogIn ? true : false;

                    WSRequestStruct<WSConnReqStruct> objNewAuthReq = TradeTigerFnOUtility.GetWSRequestObject(actionType, TradeTigerFnOUtility.GetTokenInfo(blnIsBidOfferConn), "");
                    if (objNewAuthReq != null)
                        Send(objNewAuthReq, true);
                    else
                        Logger.Logger.LogWrite(GeneralEvents.Reference, this, $"SendConnReq(), objNewAuthReq Empty: {actionType.ToString()}");
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "WSServer.SendWSRequestConnDisConn", ex);
            }
        }
        /// <summary>
        /// Builds one feed request for the given scrips: a base list from FillArrRequestSubscribe,
        /// plus one WSSubscribe per trans code, all sharing the same feed structure.
        /// </summary>
        void SendWSRequestFeed(TradeTigerFnOUtility.WSActionType actionType, short nFullOrPartial, ScripData[] objScripData, params WSTransCode[] arrWSTransCode)
        {
            try
            {
                // An empty params array is not null, so a call with no trans codes still sends the
                // base list.
                if (objScripData == null || arrWSTransCode == null)
                    return;

                // Stays null for any action type other than Subscribe or Unsubscribe, and that
                // null is then carried into every added entry.
                WSFeedDataStruct objWSFeedDataStruct = null;
                if (actionType == TradeTigerFnOUtility.WSActionType.Subscribe)
                {
                    objWSFeedDataStruct = TradeTigerFnOUtility.GetReqScripStructSubscribe(nFullOrPartial, objScripData);
                }
                else if (actionType == TradeTigerFnOUtility.WSActionType.Unsubscribe)
                {
                    objWSFeedDataStruct = TradeTigerFnOUtility.GetReqScripStructUnsubscribe(objScripData);
                }

                List<WSSubscribe> lst = TradeTigerFnOUtility.FillArrRequestSubscribe();
                foreach (var itemTransCodes in arrWSTransCode)
                {
                    lst.Add(new WSSubscribe(itemTransCodes, objWSFeedDataStruct));
                }

                // Log text lists each entry's trans code, then every scrip as code-dash-segment
                // flag; for example two scrips A and B on segment 1 read "A-1 B-1", joined by
                // Constants.SPC.
                String strMessage = $"{string.Join(Constants.SPC, lst.Select(p => { return p.TransCode; }))}, Scrips {string.Join(Constants.SPC, objScripData.Select(p => { return $"{p.ScripCode}-{p.SegmentFlag}"; }))}";
                WSRequestStruct<WSFeed> objNewReq = TradeTigerFnOUtility.GetSendWSRequestFeed(actionType, TradeTigerFnOUtility.GetArrayRequestSubscribe(lst), strMessage);

                if (objNewReq != null)
                    Send(objNewReq, true);
                else
                    Logger.Logger.LogWrite(GeneralEvents.Reference, this, $"SendWSRequestDepthFeed(), objNewReq Empty: {WSTransCode.DEPTH.ToString()}");
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "WSServer.SendWSRequestFeed", ex);
            }
        }

        /// <summary>
        /// Sends one market status request for the given exchanges, mapped through
        /// MarketFeedUtility.ArrExchange before the request structure is built.
        /// </summary>
        void SendWSMktStatusRequestFeed(string[] arrExchange)
        {
            try
            {
                // A null arrExchange makes string.Join throw here, which the catch logs, so
                // nothing is sent.
                string strMessage = $"{WSTransCode.MKTSTATUS.ToString()} Feed, Exchange {string.Join(Constants.SPC, arrExchange)}";
                WSRequestStruct<WSFeed> objNewReq = TradeTigerFnOUtility.GetSendWSRequestFeed(TradeTigerFnOUtility.WSActionType.MktStatus, TradeTigerFnOUtility.MktStatusReqStruct(MarketFeedUtility.ArrExchange(arrExchange)), strMessage);

                if (objNewReq != null)
                    Send(objNewReq, true);
                else
                    Logger.Logger.LogWrite(GeneralEvents.Reference, this, $"SendWSRequestDepthFeed(), objNewReq Empty: {WSTransCode.MKTSTATUS.ToString()}");
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "WSServer.SendWSMktStatusRequestFeed", ex);
            }
        }

        /// <summary>
        /// Sends a connection-sync request whose data comes from Constants.GetConnSyncInfo,
        /// converted to a string by CommonHelper and wrapped by TradeTigerFnOUtility.
        /// </summary>
        void SendWSRequestConnSync(TradeTigerFnOUtility.WSActionType actionType)
        {
            try
            {
                WSRequestStruct<WSFeed> objNewReq = TradeTigerFnOUtility.GetSendWSRequestFeed(actionType, TradeTigerFnOUtility.ConnSyncReqStruct(TradeTigerFnOUtility.GetConnSyncData(CommonHelper.ToConnSyncString(Constants.GetConnSyncInfo()))), "");

                if (objNewReq != null)
                    Send(objNewReq, true);
                else
                    Logger.Logger.LogWrite(GeneralEvents.Reference, this, $"SendWSRequestConnSync(), objNewReq Empty: {actionType.ToString()}");
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "WSServer.SendWSRequestConnSync", ex);
            }
        }

        /// <summary>
        /// Serializes any request to compact JSON and writes it to the socket; every caller in this
        /// class passes true for blnIsEncrypt.
        /// </summary>
        void Send(object objNewReq, bool blnIsEncrypt)
        {
            try
            {
                // Null members are left out of the JSON rather than written as null.
                string strMessage = JsonConvert.SerializeObject(objNewReq, Formatting.None, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                if (!string.IsNullOrWhiteSpace(strMessage))
                {
                    if (blnIsEncrypt)
                    {
                        // The UTF bytes and the two stored arrays go to DataProcessor.B; a null
                        // result leaves the plain JSON text in strMessage, which is then sent as
                        // is.
                        byte[] arrBytes = DataProcessor.B(StringEncoding.UTF.GetBytes(strMessage), _lzmaProperites, _iV);
                        if (arrBytes != null)
                            strMessage = arrBytes.ToHexadecimal();
                    }
                    if (_ws != null)
                        _ws.Send(strMessage);
                }
                else
                    Logger.Logger.LogWrite(GeneralEvents.Reference, this, $"Send(), Message Empty");
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "WSServer.Send", ex);
            }
        }

        /// <summary>
        /// Decodes one hex message and routes it by trans code: the five control codes are handled
        /// here, other codes are re-serialized and passed to OnDataReceived.
        /// </summary>
        void Receive(String hexString)
        {
            try
            {
                // A null result, from empty or unparsable input, makes the TransCode read below
                // throw, and the catch logs it.
                BidOffer objReceiveString = CreateReceiveStructObject(hexString);
                Int32 index = 0;
                if (VaildateResponse(objReceiveString.TransCode))
                {
                    // The payload is parsed before the error check so that both the success logs
                    // and the error log can show its contents.
                    BidOffer objOBJResponse = BSConverter.ConvertToStructPropWS<BidOffer>(objReceiveString.Object, ref index);
                    if (objReceiveString.ErrorCode == WSErrorCode.Success)
                    {
                        switch (objReceiveString.TransCode)
                        {
                            case WSTransCode.CONNECT:
                                // IsConnected is set only when the socket is also alive, so a
                                // CONNECT reply on a dead socket leaves it false.
                                if (_ws != null)
                                    if (_ws.IsAlive())
                                        IsConnected = true;
                                if (cts != null)
                                {
                                    // Cancelling wakes the retry loop's 3 second wait and ends the
                                    // loop at its next token check; clearing cts lets a later
                                    // Disconnect(short) queue a fresh loop.
                                    cts.Cancel();
                                    cts.Dispose();
                                    cts = null;
                                }

                                Log("Connected", Brushes.Green);
                                // Starts the heartbeat thread after each CONNECT; a thread that is
                                // still active is kept.
                                SendConnectionRequests();
                                break;
                            case WSTransCode.DISCONNECT:
                                Logger.Logger.LogWrite(GeneralEvents.Reference, this, $"WSTransCode.DISCONNECT, Check when....");
                                if (_ws != null)
                                    _ws.Leave();
                                else
                                    Logger.Logger.LogWrite(GeneralEvents.Reference, this, $"_ws: Null/Empty");

                                break;
                            case WSTransCode.SUBSCRIBE:
                                Logger.Logger.LogWrite(GeneralEvents.Reference, this, $"Receive(), TransCode: {objReceiveString.TransCode}, Subscribe {BSConverter.GetString(objOBJResponse)}");
                                break;
                            case WSTransCode.UNSUBSCRIBE:
                                Logger.Logger.LogWrite(GeneralEvents.Reference, this, $"Receive(), TransCode: {objReceiveString.TransCode}, Unsubscribe {BSConverter.GetString(objOBJResponse)}");
                                break;
                            case WSTransCode.HEARTBEAT:
                                Logger.Logger.LogWrite(GeneralEvents.Reference, this, $"Receive(), HeartBeat End, {Constants.ExchangeTime.ToExchangeString()}");
                                break;
                        }
                    }
                    else
                    {
                        Logger.Logger.LogWrite(GeneralEvents.Reference, this, $"Receive(), ErrorCode: {objReceiveString.ErrorCode.ToString()}, Data: {BSConverter.GetString(objOBJResponse)}");
                    }
                }
                else
                {
                    // Data replies with a non-success error code are only logged and never reach
                    // OnDataReceived.
                    if (objReceiveString.ErrorCode == WSErrorCode.Success)
                    {
                        String strData = String.Empty;
                        switch (objReceiveString.TransCode)
                        {
                            case WSTransCode.FULL:
                            case WSTransCode.LTP:
                            case WSTransCode.QUOTE:
                                strData = CommonHelper.BinarySerialize<WSFeedResponse>(objReceiveString.Object);
                                break;
                            case WSTransCode.DEPTH:
                                strData = CommonHelper.BinarySerialize<WSDepthResponse>(objReceiveString.Object);
                                break;
                            case WSTransCode.BID_OFFER:
                                strData = CommonHelper.BinarySerialize<WSBidOfferResponse>(objReceiveString.Object);
                                break;
                            case WSTransCode.DPR:
                                strData = CommonHelper.BinarySerialize<WSDprResponse>(objReceiveString.Object);
                                break;
                            case WSTransCode.PCR:
                                strData = CommonHelper.BinarySerialize<WSPcrResponse>(objReceiveString.Object);
                                break;
                            case WSTransCode.MKTSTATUS:
                                strData = CommonHelper.BinarySerialize<WSMktStatusResponse>(objReceiveString.Object);
                                break;
                            case WSTransCode.CASH_ORDERACK:
                                strData = CommonHelper.BinarySerialize<CashOrderAckResponse>(objReceiveString.Object);
                                break;
                            case WSTransCode.FO_ORDERACK:
                                strData = CommonHelper.BinarySerialize<FOOrderAckResponse>(objReceiveString.Object);
                                break;
                            case WSTransCode.FO_TRADE_CONFIRMATION:
                            case WSTransCode.FO_ADV_TRADE_CONFIRMATION:
                                strData = CommonHelper.BinarySerialize<FOTradeConfirmationResponse>(objReceiveString.Object);
                                break;
                        }
                        if (!String.IsNullOrWhiteSpace(strData))
                            SendReceivedMsgToMainWindow(objReceiveString.TransCode, strData);
                    }
                    else
                    {
                        Logger.Logger.LogWrite(GeneralEvents.Reference, this, $"Receive(), ErrorCode: {objReceiveString.ErrorCode.ToString()}");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "WSServer.Receive", ex);
            }
        }
        /// <summary>
        /// Forwards data with Feed or Trade chosen by GetServerType; exceptions from handlers are
        /// caught and logged here.
        /// </summary>
        void SendReceivedMsgToMainWindow(WSTransCode transCode, string strData)
        {
            try
            {
                if (OnDataReceived != null)
                    OnDataReceived(GetServerType(transCode), strData);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "WSServer.SendReceivedMsgToMainWindow", ex);
            }
        }

        /// <summary>
        /// Writes to the file log and, when subscribed, to OnLogMsgBoard with the given brush,
        /// which may be null.
        /// </summary>
        void Log(string this_msg, Brush clr = null)
        {
            try
            {
                Logger.Logger.LogWrite(GeneralEvents.Reference, this, this_msg);
                if (OnLogMsgBoard != null)
                    OnLogMsgBoard(this_msg, clr);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "WSServer.Log", ex);
            }
        }

        void SetReconnect(bool blnIsTrue)
        {
            try
            {
                if (OnReconnect != null)
                    OnReconnect(blnIsTrue);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "WSServer.SetReconnect", ex);
            }
        }

        /// <summary>
        /// Parses the hex text into a BidOffer: a 2-byte compression flag, then from the remaining
        /// bytes a 2-byte trans code, a 2-byte error code and the rest as payload.
        /// </summary>
        BidOffer CreateReceiveStructObject(String hexString)
        {
            try
            {
                // Dashes become spaces and are trimmed only at the ends, so inner separators stay
                // in the text and are read as part of the two-character pairs below.
                hexString = hexString.Replace('-', ' ').Trim();
                IEnumerable<Int32> arrRange = Enumerable.Range(0, hexString.Length);
                // Each even index starts a two-character pair read as base 16, so "0001FF" gives
                // the bytes 00, 01, FF; an odd length makes the last Substring throw and the
                // method returns null.
                Byte[] arrHex = arrRange.Where(x => x % 2 == 0).Select(c => Convert.ToByte(hexString.Substring(c, 2), 16)).ToArray();

                if (arrHex != null && arrHex.Length > 0)
                {
                    // The two bytes are reversed before BitConverter so they read as big-endian on
                    // a little-endian machine: bytes 00 01 become 01 00, which gives 1.
                    Int16 compressed = BitConverter.ToInt16(arrHex.Take(2).Reverse().ToArray(), 0);
                    Byte[] actualArrHex = null;
                    // Only a flag of exactly 1 sends the rest through DataProcessor.C; any other
                    // value keeps the bytes as they are.
                    if (compressed == 1)
                    {
                        actualArrHex = DataProcessor.C(arrHex.Skip(2).ToArray(), _lzmaProperites, _iV);
                    }
                    else
                    {
                        actualArrHex = arrHex.Skip(2).ToArray();
                    }

                    BidOffer objBidOffer = new BidOffer();
                    Byte[] arrHexBytes1 = actualArrHex.Take(2).Reverse().ToArray();
                    objBidOffer.TransCode = (WSTransCode)BitConverter.ToInt16(arrHexBytes1, 0);

                    Byte[] arrHexBytes2 = actualArrHex.Skip(2).Take(2).Reverse().ToArray();
                    objBidOffer.ErrorCode = (WSErrorCode)BitConverter.ToInt16(arrHexBytes2, 0);

                    // Everything after the first four bytes is the payload; with fewer than four
                    // bytes the two fields read from missing bytes, BitConverter throws and null
                    // is returned.
                    objBidOffer.Object = actualArrHex.Skip(4).ToArray();
                    return objBidOffer;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "WSServer.CreateReceiveStructObject", ex);
            }

            return null;
        }
        /// <summary>
        /// True for the five control codes that Receive handles locally, false for every data code.
        /// </summary>
        Boolean VaildateResponse(WSTransCode transCode)
        {
            if (transCode == WSTransCode.CONNECT || transCode == WSTransCode.HEARTBEAT || transCode == WSTransCode.SUBSCRIBE || transCode == WSTransCode.UNSUBSCRIBE || transCode == WSTransCode.DISCONNECT)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Starts the background heartbeat thread unless one is already active; being a background
        /// thread, it does not keep the process alive.
        /// </summary>
        void SendConnectionRequests()
        {
            try
            {
                if (_thHeartBeat != null)
                {
                    if (_thHeartBeat.IsActive())
                        return;
                }

                _thHeartBeat = new Thread(HeartBeat);
                _thHeartBeat.IsBackground = true;
                _thHeartBeat.Start();
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "WSServer.SendConnectionRequests", ex);
            }
        }
        /// <summary>
        /// Sends a heartbeat every 50 seconds, the first one 50 seconds after start, until the
        /// thread is aborted or an exception ends the loop.
        /// </summary>
        void HeartBeat()
        {
            try
            {
                while (true)
                {
                    Thread.Sleep(50000);
                    SendHeartBeatToTTServer();
                }
            }
            catch (ThreadAbortException)
            { }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "WSServer.HeartBeat", ex);
            }
        }
        /// <summary>
        /// Builds an empty WSHeartBeat request and sends it through Send with the same encoding as
        /// every other request.
        /// </summary>
        void SendHeartBeatToTTServer()
        {
            try
            {
                WSRequestStruct<WSHeartBeat> objNewReq = TradeTigerFnOUtility.GetSendWSRequestHB(TradeTigerFnOUtility.WSActionType.HeartBeat, new WSHeartBeat(), "");
                if (objNewReq != null)
                {
                    Send(objNewReq, true);
                    Logger.Logger.LogWrite(GeneralEvents.Reference, this, $"Send(), HeartBeat Sent, {Constants.ExchangeTime.ToExchangeString()}");
                }
                else
                    Logger.Logger.LogWrite(GeneralEvents.Reference, this, $"SendConnReq(), objNewReq: Empty");
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "WSServer.SendHeartBeatToTTServer", ex);
            }
        }
        /// <summary>
        /// The two order acknowledgement codes and both trade confirmation codes go to Trade; every
        /// other code, including unknown ones, defaults to Feed.
        /// </summary>
        private Constants.Server GetServerType(WSTransCode transCode)
        {
            Constants.Server server = Constants.Server.Feed;
            if (transCode == WSTransCode.CASH_ORDERACK || transCode == WSTransCode.FO_ORDERACK ||
                transCode == WSTransCode.FO_ADV_TRADE_CONFIRMATION || transCode == WSTransCode.FO_TRADE_CONFIRMATION)
            {
                server = Constants.Server.Trade;
            }
            return server;
        }
        /// <summary>
        /// Retry loop run on a thread pool thread: each pass checks for cancellation, sends a LogIn
        /// request, waits 100 ms, and stops early if the socket is alive, after iRetryCount passes,
        /// or when the token is cancelled.
        /// </summary>
        private void StartRetrycount(object obj)
        {
            try
            {
                int s = 0;
                while (true)
                {
                    CancellationToken token = (CancellationToken)obj;
                    if (token.IsCancellationRequested)
                        break;

                    // With iRetryCount 3, attempts start at roughly 0, 3.1 and 6.2 seconds; after
                    // the third the count reaches 3 and the loop ends without a further wait.
                    Log("Trying to reconnect...", null);
                    ReConnectToTT();
                    Logger.Logger.LogWrite(GeneralEvents.Reference, this, $"WSServer.StartRetrycount: WaitHandle.Set");
                    Thread.Sleep(100);
                    if (_ws != null)
                    {
                        if (_ws.IsAlive())
                        {
                            Logger.Logger.LogWrite(GeneralEvents.Reference, this, $"--------Connected-------");
                            // Success here means only that the socket reports alive after 100 ms;
                            // IsConnected stays false until a CONNECT reply arrives in Receive.
                            SetReconnect(true);
                            break;
                        }
                    }
                    s++;

                    if (s >= iRetryCount)
                    {
                        Log("Could not connect, retried 3 times.", null);
                        break;
                    }

                    // The wait returns early when the token is cancelled, so a CONNECT reply
                    // during the wait ends the loop at the next pass's token check.
                    bool rr = token.WaitHandle.WaitOne(3000);
                }

                // Runs after every way out of the loop, cancellation included, so
                // OnReconnect(false) fires whenever the socket is still not alive at the end.
                if (_ws != null)
                {
                    if (!_ws.IsAlive())
                        SetReconnect(false);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "WSServer.StartRetrycount", ex);
            }
        }

        /// <summary>
        /// A reconnect attempt is a LogIn request on the existing socket; no new socket is created
        /// here.
        /// </summary>
        void ReConnectToTT()
        {
            SendWSRequestConnDisConn(TradeTigerFnOUtility.WSActionType.LogIn);
        }

        private void StartRetry(object obj)
        {
            // The token is taken from cts when the work item is queued, so a CONNECT reply
            // clearing cts before this runs does not affect it.
            StartRetrycount(obj);
        }
    }
}
