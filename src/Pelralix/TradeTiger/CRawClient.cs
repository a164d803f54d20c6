/*
 * Manages one socket connection to either a feed server or a request server, told apart by the
 * port that SetConnId stores, and moves data between that socket and a set of queues. Incoming
 * text is rebuilt into whole messages by objSckt_OnDataIn and put on RawOutData, while raw bytes
 * go to RawInData. After each successful connect, StartProcessThread starts data threads running
 * ExchangeInfoProcess, which decompress, split and hand messages to the data processor. It also
 * starts one sender thread running ExchangeFeedDataProcess, which logs each request from
 * RawOutData1, compresses it with CompressRequest and sends it. Connect and disconnect events
 * drive status bar text, login steps and reconnect attempts through the shared TradeTigerClient,
 * MainWindow and Constants state. _port stays zero until SetConnId runs, and with zero none of the
 * port-specific branches in the event handlers match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Pelralix.RawSocket;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// RawClient (CRawClient) Class Used to Send and Recieve the Data From The Feed and Request Servers.
    /// </summary>
    public partial class CRawClient
    {
        /// <summary>
        /// The event handlers compare _port with these two values to decide whether an event
        /// belongs to the feed connection or the request connection; any other port gets only the
        /// steps shared by both.
        /// </summary>
        private const int FeedServerPort = 19345;
        private const int RequestServerPort = 19346;

        public int ConnId { get; set; }

        /// <summary>
        /// ProcessData = True    ---> Current Info Thread Will Remain Active
        /// ProcessData = False   ---> Current Info Thread Will Abort
        /// </summary>
        public bool ProcessData;

        /// <summary>
        /// Stored by SetConnId and read only when logging a failed feed connect.
        /// </summary>
        private string _clientIp; //!< Current Client IP

        /// <summary>
        /// Zero until SetConnId sets it; every socket event handler branches on it.
        /// </summary>
        private int _port; /*! < Current Conn Port */

        /// <summary>
        /// Whole text messages from the socket, plus strings from EnQueue and SetHearBeat and data
        /// that ExchangeInfoProcess puts back after trimming; the data threads read them in text
        /// mode.
        /// </summary>
        internal CQueue<string> RawOutData;
        /// <summary>
        /// Raw byte chunks received while the socket's EOL is null; the data threads read them in
        /// byte mode.
        /// </summary>
        internal CQueue<byte[]> RawInData;
        /// <summary>
        /// Outgoing requests read by the sender thread; cleared on every successful feed connect
        /// before the threads start, so requests queued before the connection are dropped.
        /// </summary>
        internal CQueue<string> RawOutData1;

        /// <summary>
        /// When StartProcessThread creates several data threads, ThreadProcessdata refers to the
        /// last one created; InfoRefreshThread is the single sender thread.
        /// </summary>
        private Thread ThreadProcessdata, InfoRefreshThread;

        /// <summary>
        /// Holds text chunks across objSckt_OnDataIn calls until a chunk flagged with EOL completes
        /// the message; only that handler touches it.
        /// </summary>
        private readonly StringBuilder _responseText = new StringBuilder();

        /// <summary>
        /// Static, so every instance shares it while checking for and creating DataLog.dicSize.
        /// </summary>
        private static readonly object DataLogCreateLock = new object();

        #region Intantiate

        //one parameter to contstructor for exchange;
        public CRawClient(string exchange)
        {
            // The queues are created before the socket handlers are attached, so a data event
            // never finds a null queue.
            RawOutData = new CQueue<string>("MSGOUT1");
            RawInData = new CQueue<byte[]>("MSGIN1");
            RawOutData1 = new CQueue<string>("MSGOUT2");
            _exchange = exchange;
            _objSckt = new RawSocketClient();
            RawOutData.ThreadAbortString = Constants.ThreadAbortString;
            RawOutData1.ThreadAbortString = Constants.ThreadAbortString;
            // Handlers are attached in the constructor, before any Connect call, so the first
            // connect result already reaches objSckt_OnConnected.
            _objSckt.OnConnected += objSckt_OnConnected;
            _objSckt.OnDataIn += objSckt_OnDataIn; /* *< For Data Recieve */
            _objSckt.OnDisconnected += objSckt_OnDisconnected;
            _objSckt.OnLog += objSckt_OnLog;
            _objSckt.OnError += objSckt_OnError;

            try
            {
                // SetProxyConfig catches and logs its own exceptions, so a bad proxy port does not
                // stop EOL and buffer setup below.
                SetProxyConfig();
                // The JIFFY feed type sets EOT as the end-of-line marker, which selects the text
                // path in objSckt_OnDataIn and ExchangeInfoProcess; any other type leaves EOL null
                // and selects the byte path.
                if (Constants.FeedDataType == Constants.FeedDataTypes.JIFFY)
                    _objSckt.EOL = Constants.EOT;
                else
                    _objSckt.EOL = null;
                // Buffer sizes are passed as one property string, made of the setting name
                // constant followed by the number: 65535 for input and 32767 for output.
                _objSckt.SetProperties(Constants.OBJ_set_in_size + ushort.MaxValue);
                _objSckt.SetProperties(Constants.OBJ_set_out_size + short.MaxValue);
            }
            catch (Exception e)
            {
                // A failure is only logged, so the object is still returned with its queues and
                // socket created.
                GeneralEvents.Reference.FatalError(Constants.CRawClient_Constructor + e);
            }
        }

        /// <summary>
        /// This constructor leaves the queues and the socket null; ClearQAfterLogOff checks each
        /// queue for null, and the other members assume they exist.
        /// </summary>
        public CRawClient()
        {
        }
        #endregion------------------------------------------

        /// <summary>
        /// Empties all three queues after log off; each queue is null-checked separately so a
        /// partly built instance still clears the others.
        /// </summary>
        public void ClearQAfterLogOff()
        {
            try
            {
                if (RawOutData != null)
                {
                    RawOutData.Clear();
                }
                if (RawInData != null)
                {
                    RawInData.Clear();
                }
                if (RawOutData1 != null)
                {
                    RawOutData1.Clear();
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.A(Constants.CRawClient_ClearQAfterLogOff, e);
            }
        }

        #region SocketEvents
        /// <summary>
        /// Only logs the sender, code and message; reconnect decisions are made in
        /// objSckt_OnDisconnected.
        /// </summary>
        private void objSckt_OnError(object sender, SocketErrorEventArgs e)
        {
            GeneralEvents.Reference.Debug(Constants.CRawClient_objSckt_OnError + sender +
                                Constants.CRawClient_objSckt_OnError_Error + e.ErrorCode +
                                Constants.CRawClient_objSckt_OnError_ErrVal + e.ErrorMessage);
        }

        /// <summary>
        /// When the socket's log text equals ServerDisconn while the network is available and the
        /// refresh session is valid, the feed server's IsSecondaryConnectionProcess flag is
        /// cleared; every log line, matching or not, is then written to the debug log.
        /// </summary>
        private void objSckt_OnLog(string e)
        {
            if (e.ToString() == Constants.ServerDisconn)
            {
                var client = TradeTigerClient.Reference;
                if (Constants.IsNetworkAvailable)
                {
                    if (client.IsValidRefreshSession)
                    {
                        GeneralEvents.Reference.Debug(Constants.CRawClient_objSckt_OnEOD);
                        client.FeedServer.IsSecondaryConnectionProcess = false;
                    }
                }
            }

            GeneralEvents.Reference.Debug(Constants.CRawClient_objSckt_OnLog_Connection + e);
        }

        /// <summary>
        /// Queues the data to be processed
        /// </summary>
        public void EnQueue(string indata)
        {
            // Goes onto RawOutData, the incoming text queue read by ExchangeInfoProcess, not onto
            // the outgoing RawOutData1.
            RawOutData.EnQueue(indata);
        }

        //method to set proxy info taken from datamodel to realtimeslayer
        public void SetProxyConfig()
        {
            try
            {
                // With no firewall type set, none of the socket's proxy settings is touched.
                if (ProxySettings.Reference.FirewallType != null)
                {
                    // The switch runs only when the mapped type differs from the socket's. For
                    // example, an unknown type string maps to prNone; if the socket is on
                    // prSocks5, the comparison differs but no case matches, so the type stays
                    // prSocks5.
                    if (getProxyType(ProxySettings.Reference.FirewallType) != _objSckt.ProxyType)
                    {
                        switch (ProxySettings.Reference.FirewallType)
                        {
                            case Constants.PROXYTYPE_NONE:
                                _objSckt.ProxyType = ProxyTypes.prNone;
                                break;
                            case Constants.PROXYTYPE_SOCKS4:
                                _objSckt.ProxyType = ProxyTypes.prSocks4;
                                break;
                            case Constants.PROXYTYPE_SOCKS5:
                                _objSckt.ProxyType = ProxyTypes.prSocks5;
                                break;
                            case Constants.PROXYTYPE_HTTP:
                                _objSckt.ProxyType = ProxyTypes.prHTTPConnect;
                                break;
                        }
                    }
                    // Host, user and the FirewallKadavusol value are each copied only when they
                    // differ from what the socket already holds.
                    if (_objSckt.ProxyHost != ProxySettings.Reference.FirewallHost)
                    {
                        _objSckt.ProxyHost = ProxySettings.Reference.FirewallHost;
                    }
                    if (_objSckt.ProxyUserID != ProxySettings.Reference.FirewallUser)
                    {
                        _objSckt.ProxyUserID = ProxySettings.Reference.FirewallUser;
                    }
                    if (_objSckt.ProxyPassword != ProxySettings.Reference.FirewallKadavusol)
                    {
                        _objSckt.ProxyPassword = ProxySettings.Reference.FirewallKadavusol;
                    }
                    // An empty port string is skipped. A non-numeric one makes Convert.ToInt32
                    // throw, and the catch logs it as fatal while keeping the settings applied
                    // before it. "8080" sets port 8080.
                    if (string.Compare(ProxySettings.Reference.FirewallPort, string.Empty) != 0)
                    {
                        if (_objSckt.ProxyPort != Convert.ToInt32(ProxySettings.Reference.FirewallPort))
                        {
                            _objSckt.ProxyPort = Convert.ToInt32(ProxySettings.Reference.FirewallPort);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.FatalError(Constants.CRawClient_Proxy_Setting1 + e);
            }
        }

        /// <summary>
        /// converting the Proxy type(Resource file) to engine desired Enum values
        /// </summary>
        private static ProxyTypes getProxyType(string _type)
        {
            var proxyType = ProxyTypes.prNone;
            if (_type != null)
            {
                switch (_type)
                {
                    case Constants.PROXYTYPE_NONE:
                        proxyType = ProxyTypes.prNone;
                        break;
                    case Constants.PROXYTYPE_SOCKS4:
                        proxyType = ProxyTypes.prSocks4;
                        break;
                    case Constants.PROXYTYPE_SOCKS5:
                        proxyType = ProxyTypes.prSocks5;
                        break;
                    case Constants.PROXYTYPE_HTTP:
                        proxyType = ProxyTypes.prHTTPConnect;
                        break;
                }
            }
            return proxyType;
        }

        /// <summary>
        /// On the feed port it clears the auth flag, requests an asynchronous feed connect if
        /// RawSocketHandler reports none, and then chooses a reconnect path by error code. On the
        /// request port it logs the code and retries within a limit. Both paths end by scheduling
        /// HideAlertPanel.
        /// </summary>
        private void objSckt_OnDisconnected(object sender, DisconnectedEventArgs e)
        {
            try
            {
                var client = TradeTigerClient.Reference;
                if (_port == FeedServerPort)
                {
                    // Codes without a named case below fall through to default.
                    Constants.SocketErrorCode disSckEvtArgs = (Constants.SocketErrorCode)e.ErrCode;
                    // Cleared so that objSckt_OnConnected, which sets it when it sends the feed
                    // auth, sees the state of a new connection.
                    Constants.IsFeedServerAuthSent = false;
                    if (!RawSocketHandler.IsFSConnected())
                    {
                        FeedSocketConnectorClass.ConnectAsynchronous();
                    }

                    switch (disSckEvtArgs)
                    {
                        // A normal close reconnects only when none of IsValidFSDisconnection,
                        // IsValidDisconnection, a missing network or IsMultipleLogin applies.
                        // objSckt_OnConnected sets IsValidFSDisconnection to true on each
                        // successful feed connect.
                        case Constants.SocketErrorCode.NOERROR:
                            CallBacks.UpdateStatusBar(Constants.CRawClient_disconnectedNS, System.Windows.Media.Brushes.Red);
                            GeneralEvents.Reference.Debug(Constants.CRawClient_disconnected_WSAEC);
                            CloseLoginWait();
                            Thread.Sleep(100);
                            if (client.IsValidFSDisconnection || Constants.IsValidDisconnection || !Constants.IsNetworkAvailable || Constants.IsMultipleLogin)
                            {
                                break;
                            }
                            GeneralEvents.Reference.Debug(Constants.CRawClient_disconnected_WSAEC1 + client.IsValidRefreshSession);
                            // After the reconnect request, GetTokenFromData is called with
                            // If_not_ALert.
                            ReconnectFeedServer(false);
                            CallBacks.GetTokenFromData(MainWindow.mainWindow, Constants.If_not_ALert, false);
                            break;
                        // A server error reconnects only with a valid refresh session, an
                        // available network, no valid-disconnection flag and AutoReconnect on.
                        // MainWindow is called directly here, so unlike ReconnectFeedServer the
                        // heartbeat timer is left running.
                        case Constants.SocketErrorCode.SOCKERRFSSERVERERROR:
                            CallBacks.UpdateStatusBar(Constants.CRawClient_SOCKERRFSSERVERERROR, System.Windows.Media.Brushes.Red);
                            GeneralEvents.Reference.Debug(Constants.CRawClient_SOCKERRFSSERVERERROR_1);
                            CloseLoginWait();
                            Thread.Sleep(100);
                            if (!client.IsValidRefreshSession || !Constants.IsNetworkAvailable || Constants.IsValidDisconnection)
                            {
                                break;
                            }
                            GeneralEvents.Reference.Debug(Constants.CRawClient_SOCKERRFSSERVERERROR_2);
                            if (_objSckt.AutoReconnect)
                            {
                                MainWindow.mainWindow.ReconnectFeedServer(false, true);
                            }
                            break;
                        // A connection reset with a valid refresh session reconnects unless log
                        // off is in progress, the network is down or the disconnection is flagged
                        // valid. Without a valid session and with no LD server available, the
                        // session is reset and a token is requested with ConnectionReset.
                        case Constants.SocketErrorCode.WSAECONNRESET:
                            CallBacks.UpdateStatusBar(Constants.CRawClient_WSAECONNRESET, System.Windows.Media.Brushes.Red);
                            GeneralEvents.Reference.Debug(Constants.CRawClient_simpleerrorcode + e.ErrCode + Constants.headerSeperator + e.ErrMsg);
                            CloseLoginWait();
                            Thread.Sleep(100);
                            if (client.IsValidRefreshSession)
                            {
                                if (Trade.IsLogOffInProgress() || !Constants.IsNetworkAvailable || Constants.IsValidDisconnection)
                                {
                                    break;
                                }
                                GeneralEvents.Reference.Debug(Constants.CRawClient_WSAECONNRESET_1);
                                ReconnectFeedServer(false);
                            }
                            else if (!Constants.IsLDAvailable)
                            {
                                GeneralEvents.Reference.Debug(Constants.CRawClient_WSAECONNRESET_2);
                                client.ResetSession();
                                CallBacks.GetTokenFromData(MainWindow.mainWindow, Constants.ConnectionReset, false);
                            }
                            break;
                        // Any other code applies the same reconnect conditions as the reset case,
                        // and only logs the flags when the session is not valid. CheckConnection
                        // then runs in every default case; its own try keeps its failures from
                        // skipping HideAlertPanel.
                        default:
                            CallBacks.UpdateStatusBar(Constants.CRawClient_SOCKERRFSSERVERERROR_Convert + e.ErrCode + Constants.headerSeperator + e.ErrMsg);
                            GeneralEvents.Reference.Debug(Constants.CRawClient_SOCKERRFSSERVERERROR1 + disSckEvtArgs + Constants.CRawClient_SOCKERRFSSERVERERROR_Convert_1 + e.ErrCode + Constants.CRawClient_SOCKERRFSSERVERERROR_Convert_1 + e.ErrMsg);
                            CloseLoginWait();
                            Thread.Sleep(100);
                            if (client.IsValidRefreshSession)
                            {
                                if (!Trade.IsLogOffInProgress() && Constants.IsNetworkAvailable && !Constants.IsValidDisconnection)
                                {
                                    GeneralEvents.Reference.Debug(Constants.CRawClient_SOCKERRFSSERVERERROR_Convert_2);
                                    ReconnectFeedServer(false);
                                }
                            }
                            else
                            {
                                GeneralEvents.Reference.Debug(Constants.CRawClient_Disconnect_State + client.IsValidRefreshSession +
                                                    Constants.CRawClient_Disconnect_State_1 + client.TradingServer.PrimSClient.IsFeedFirst +
                                                    Constants.CRawClient_Disconnect_State_2 + Trade.IsLogOffInProgress() +
                                                    Constants.CRawClient_Disconnect_State_3 + Constants.IsNetworkAvailable +
                                                    Constants.CRawClient_Disconnect_State_4 + Constants.IsValidDisconnection);
                            }
                            try
                            {
                                client.CheckConnection();
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.FatalError(Constants.CRawClient_Disconnected_Exception + ex);
                            }
                            break;
                    }
                }
                else if (_port == RequestServerPort)
                {
                    // For the request server, the code is only logged by case; the retry decision
                    // follows the switch.
                    Constants.SocketErrorCode disSckEvtArgs = (Constants.SocketErrorCode)e.ErrCode;
                    switch (disSckEvtArgs)
                    {
                        case Constants.SocketErrorCode.NOERROR:
                            GeneralEvents.Reference.Debug(Constants.REQ_disconnected_WSAEC);
                            break;
                        case Constants.SocketErrorCode.SOCKERRFSSERVERERROR:
                            GeneralEvents.Reference.Debug(Constants.REQ_SOCKERRFSSERVERERROR);
                            break;
                        case Constants.SocketErrorCode.WSAECONNRESET:
                            GeneralEvents.Reference.Debug(Constants.REQ_WSAECONNRESET + e.ErrMsg);
                            break;
                        default:
                            GeneralEvents.Reference.Debug(Constants.REQ_SOCKERRFSSERVERERROR_Convert + e.ErrCode + Constants.headerSeperator + e.ErrMsg);
                            break;
                    }

                    // Only a disconnect with an error code, while the network is up and the
                    // disconnection is not flagged valid, can retry.
                    if (disSckEvtArgs != Constants.SocketErrorCode.NOERROR && Constants.IsNetworkAvailable && Constants.IsNetworkAvailable && !Constants.IsValidDisconnection)
                    {
                        // ReconnectCount is shared with objSckt_OnConnected. Starting from 0,
                        // attempts run at counts 0 to 3; the fifth error disconnect finds 4 and
                        // calls ServerConnectionFailed. An invalid session with a count of 3 or
                        // less does nothing.
                        if (client.IsValidRefreshSession && client.ReconnectCount <= 3)
                        {
                            GeneralEvents.Reference.Debug(Constants.REQ_Reconnect + client.ReconnectCount + Constants.REQ_Reconnect_1 + client.IsValidRefreshSession);
                            client.ReconnectCount++;
                            client.FeedServer.Reconnect();
                        }
                        else if (client.ReconnectCount > 3)
                        {
                            GeneralEvents.Reference.Debug(Constants.REQ_ReconnectFailed + client.IsValidRefreshSession);
                            MainWindow.mainWindow.ServerConnectionFailed(false);
                        }
                    }
                }

                // The alert panel is a WPF element, so hiding it is queued on the main window's
                // dispatcher; this runs after every disconnect that gets this far without an
                // exception.
                MainWindow.mainWindow.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(HideAlertPanel));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.A(ex);
            }
        }

        private void objSckt_OnDataIn(object sender, DataInEventArgs e)
        {
            if (_port == FeedServerPort)
            {
                // Any data on the feed port, not only heartbeats, resets CounterFSHeartBeat to
                // zero.
                Constants.CounterFSHeartBeat = 0;
            }

            var rawData = e.Text;
            // EOL reads the socket's current marker. When it is non-null, e.Text is rebuilt into
            // messages for RawOutData; when it is null, the e.TextA bytes are queued unchanged on
            // RawInData.
            if (EOL != null)
            {
                // EOL false means the chunk has no end-of-line yet, so it is held back. On
                // true, the buffered text plus this chunk make one message, and the buffer is
                // emptied before it is queued.
                if (!e.EOL)
                {
                    _responseText.Append(rawData);
                }
                else
                {
                    // For example, a chunk "AB" with EOL false followed by "CD" with EOL true
                    // queues the single string "ABCD".
                    _responseText.Append(rawData);
                    string responseData = _responseText.ToString();
                    _responseText.Remove(0, _responseText.Length);
                    RawOutData.EnQueue(responseData);
                }
            }
            else
            {
                RawInData.EnQueue(e.TextA);
            }
        }

        /// <summary>
        /// For the feed server, a good connect clears the outgoing queue, starts the worker
        /// threads, reports the server and picks the next login step; failures update the status
        /// and may reconnect. For the request server, code 0 starts the threads and sends the
        /// connect request, and other codes retry within a limit.
        /// </summary>
        private void objSckt_OnConnected(object sender, ConnectedEventArgs e)
        {
            try
            {
                var client = TradeTigerClient.Reference;
                if (_port == FeedServerPort)
                {
                    switch ((Constants.SocketErrorCode)e.ErrCode)
                    {
                        case Constants.SocketErrorCode.NOERROR:
                            try
                            {
                                // Cleared before StartProcessThread, so the new sender thread
                                // cannot send requests queued for an earlier connection.
                                RawOutData1.Clear();
                                StartProcessThread();

                                CallBacks.UpdateStatusBar(Constants.CRawClient_OnConnect + GetFeedServerName() + Constants.CRawClient_OnConnect_1);
                                GeneralEvents.Reference.Debug(Constants.CRawClient_OnConnect + GetFeedServerName() + Constants.CRawClient_OnConnect_1);

                                // Feed auth is sent only with a valid refresh session, a SessionID
                                // above zero and a feed-first trading client; IsFeedServerAuthSent
                                // records this until objSckt_OnDisconnected clears it.
                                if (client.IsValidRefreshSession && Constants.SessionID > 0)
                                {
                                    if (client.TradingServer.PrimSClient.IsFeedFirst)
                                    {
                                        Constants.IsFeedServerAuthSent = true;
                                        client.FeedServer.SendFeedServerAuth(Constants.C3FSPassword, false);
                                    }
                                }
                                // IsValidFSDisconnection set here is one of the conditions under
                                // which the normal-close disconnect case skips reconnecting.
                                MainWindow.mainWindow.CounterFSDisconnected = 0;
                                client.IsValidFSDisconnection = true;
                                Constants.IsAlertReqSent = false;
                                // Without a valid refresh session, and only when the trading
                                // client is feed-first and the network is up, the branches below
                                // are tried in order and only the first match runs.
                                if (!client.IsValidRefreshSession)
                                {
                                    if (client.TradingServer.PrimSClient.IsFeedFirst && Constants.IsNetworkAvailable)
                                    {
                                        // Mobile OTP is sent for any SessionID of 0 or more, or
                                        // for SessionID -1 with one-time login and a non-empty
                                        // ReqValue other than KHC. For example, SessionID -1,
                                        // IsOneTimeLogin true and ReqValue "X" sends the OTP.
                                        if (Constants.SessionID > -1 || (Constants.ReqValue != Constants.KHC && (Constants.ReqValue.Length > 0 && Constants.SessionID == -1 && Constants.IsOneTimeLogin)))
                                        {
                                            CallBacks.AutoSendMobileOTP(MainWindow.mainWindow, true);
                                            GeneralEvents.Reference.Debug(Constants.CRawClient_AutoLI);
                                        }
                                        else if ((Constants.IsAutoLoggedIn && Constants.SessionID == -1) || (!Constants.IsLoginClicked && Constants.IsAutoServerSelection))
                                        {
                                            // Chosen for an auto login with SessionID -1, or for
                                            // auto server selection when login was not clicked; it
                                            // sends LoginInfo with the stay-signed-in request
                                            // built with false.
                                            MainWindow.mainWindow.ConnectClient(Constants.TradeRequest.LoginInfo, Convert.ToString(MainWindow.mainWindow.BuildStaySignInRequest(false)));
                                            GeneralEvents.Reference.Debug(Constants.CRawClient_OnConnect_LIS);
                                        }
                                        else if (Constants.IsAutoServerSelection)
                                        {
                                            // Reached only when auto server selection is on but
                                            // the previous condition did not hold, which means
                                            // login was clicked.
                                            GeneralEvents.Reference.Debug(Constants.CRawClient_OnConnect_ASSG);
                                            client.CallingAutoServerSelection();
                                        }
                                        else
                                        {
                                            // No automatic step applies, so the connection is
                                            // marked up and the login wait window closes.
                                            CallBacks.UpdateServerConnStatus(client, true);
                                            CloseLoginWait();
                                            if (Constants.IsOneTimeLogin)
                                            {
                                                LogOneTimeLoginState(Constants.CRawClient_OnConnect_OTR);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Not feed-first or no network: only the wait window
                                        // closes, plus the one-time login log.
                                        CloseLoginWait();
                                        if (Constants.IsOneTimeLogin)
                                        {
                                            LogOneTimeLoginState(Constants.CRawClient_OnConnect_OTR_1);
                                        }
                                    }
                                }
                                else if (Constants.IsOneTimeLogin)
                                {
                                    // With a valid refresh session that was not feed-first or had
                                    // no positive SessionID, a one-time login only produces the
                                    // state log.
                                    LogOneTimeLoginState(Constants.CRawClient_OnConnect_OTR_2);
                                }
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.FatalError(Constants.CRawClient_OnConnect_2 + ex);
                            }
                            break;
                        // A timeout requests a reconnect with isConnectFailure true, but only
                        // while the network is available.
                        case Constants.SocketErrorCode.WSAETIMEDOUT:
                            CallBacks.UpdateStatusBar(Constants.CRawClient_OnConnect + GetFeedServerName() + Constants.Failed, System.Windows.Media.Brushes.Red);
                            CloseLoginWait();
                            if (Constants.IsNetworkAvailable)
                            {
                                ReconnectFeedServer(true);
                            }
                            break;
                        // These three failure codes differ only in the status text, and
                        // OnConnectFailed shows that text only when the network is down.
                        case Constants.SocketErrorCode.SOCKERRFSSERVERERROR:
                            OnConnectFailed(Constants.Failed);
                            break;
                        case Constants.SocketErrorCode.WSAECONNREFUSED:
                            OnConnectFailed(Constants.CRawClient_OnConnect_WSAEC);
                            break;
                        case Constants.SocketErrorCode.WSAEHOSTUNREACH:
                            OnConnectFailed(Constants.CRawClient_OnConnect_WSAEH);
                            break;
                        // Any other code shows the error text, logs the IP and port, marks the
                        // connection down and reconnects if the network is up.
                        default:
                            CallBacks.UpdateStatusBar(Constants.CRawClient_OnConnect + GetFeedServerName() + Constants.CRawClient_OnConnect_6 + e.ErrMsg, System.Windows.Media.Brushes.Red);
                            GeneralEvents.Reference.Debug(Constants.CRawClient_OnConnect + GetFeedServerName() + Constants.CRawClient_OnConnect_7 + _clientIp +
                                                Constants.headerSeperator + _port + Constants.headerSeperator + e.ErrMsg);
                            CallBacks.UpdateServerConnStatus(client, false);
                            CloseLoginWait();
                            Thread.Sleep(100);
                            if (Constants.IsNetworkAvailable)
                            {
                                ReconnectFeedServer(true);
                            }
                            break;
                    }
                }
                else if (_port == RequestServerPort)
                {
                    // For the request server, an ErrCode of 0 means the connect succeeded.
                    int connectStatus = e.ErrCode;
                    // Cleared on success and on failure alike.
                    client.FeedServer.IsSecondaryConnectionProcess = false;
                    if (connectStatus == 0)
                    {
                        StartProcessThread();
                        // The connect request is built from the ConnId of the feed server's
                        // primary client, not from this instance's ConnId.
                        MainWindow.mainWindow.ConnectClient(Constants.FeedRequest.Connect, REQ.GetConnectRequest(client.FeedServer.PrimClient.ConnId.ToString()));
                        GeneralEvents.Reference.Debug(Constants.REQ_Connected);
                        GeneralEvents.Reference.Debug(Constants.REQ_Connected_1 + Constants.ReqValue + Constants.REQ_Connected_2 + client.FeedServer.PrimClient.ConnId);
                        CallBacks.UpdateStatusBar(Constants.CRawClient_OnConnect + GetFeedServerName() + Constants.REQ_Connected_3);
                        // A successful connect resets the retry count shared with
                        // objSckt_OnDisconnected.
                        client.ReconnectCount = 0;
                    }
                    else if (Constants.IsNetworkAvailable)
                    {
                        // A failure sleeps two seconds on the event thread, then counts the
                        // attempt first. A count of 1 to 3 after the increment retries if the
                        // session is valid; 4 or more only logs the limit.
                        Thread.Sleep(2000);
                        client.ReconnectCount++;
                        if (client.IsValidRefreshSession && client.ReconnectCount <= 3)
                        {
                            client.FeedServer.Reconnect();
                        }
                        else if (client.ReconnectCount >= 3)
                        {
                            GeneralEvents.Reference.Debug(Constants.REQ_ReconnectLimit);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.A(ex);
            }
        }
        #endregion------------------------------------------

        #region Connection Helpers

        /// <summary>
        /// The LD feed server name is shown whenever IsLDAvailable is set.
        /// </summary>
        private static string GetFeedServerName()
        {
            return Constants.IsLDAvailable ? Constants.LDFeedServerName : Constants.ServerName;
        }

        /// <summary>
        /// Does nothing when no login wait window exists.
        /// </summary>
        private static void CloseLoginWait()
        {
            if (TradeTigerClient.Reference.LoginWaitWindow != null)
            {
                TradeTigerClient.Reference.LoginWaitWindow.CloseWindow(true);
            }
        }

        /// <summary>
        /// Stops the heart beat timer and asks the main window to reconnect the feed server
        /// </summary>
        private void ReconnectFeedServer(bool isConnectFailure)
        {
            // The heartbeat timer is stopped and disabled even when AutoReconnect is off and no
            // reconnect follows. Connect turns AutoReconnect off while it disconnects, so
            // reconnect requests raised during that loop only stop the timer.
            MainWindow.mainWindow.FeedHeartBeatTimer.Stop();
            MainWindow.mainWindow.FeedHeartBeatTimer.IsEnabled = false;
            if (_objSckt.AutoReconnect)
            {
                MainWindow.mainWindow.ReconnectFeedServer(isConnectFailure, true);
            }
        }

        /// <summary>
        /// With the network up, a reconnect is requested instead of showing failureText; the text
        /// appears only when the network is down.
        /// </summary>
        private void OnConnectFailed(string failureText)
        {
            CallBacks.UpdateServerConnStatus(TradeTigerClient.Reference, false);
            CloseLoginWait();
            Thread.Sleep(100);
            if (Constants.IsNetworkAvailable)
            {
                ReconnectFeedServer(true);
            }
            else
            {
                CallBacks.UpdateStatusBar(Constants.CRawClient_OnConnect + GetFeedServerName() + failureText, System.Windows.Media.Brushes.Red);
            }
        }

        /// <summary>
        /// Reads ReqValue.Length, so it expects a non-null ReqValue; an extra line is logged when
        /// ReqValue equals KHC.
        /// </summary>
        private static void LogOneTimeLoginState(string title)
        {
            var client = TradeTigerClient.Reference;
            GeneralEvents.Reference.Debug(title + client.IsValidRefreshSession + Constants.CRawClient_OnConnect_OTS + Constants.SessionID +
                                Constants.CRawClient_OnConnect_OTI + Constants.ReqValue.Length +
                                Constants.CRawClient_OnConnect_OTF + client.TradingServer.PrimSClient.IsFeedFirst);
            if (Constants.ReqValue == Constants.KHC)
            {
                GeneralEvents.Reference.Debug(Constants.CRawClient_OnConnect_OT1 + Constants.ReqValue);
            }
        }

        /// <summary>
        /// Runs on the dispatcher thread through BeginInvoke; any failure to reach the alert panel
        /// is logged as fatal.
        /// </summary>
        private static void HideAlertPanel()
        {
            try
            {
                MainWindow.mainWindow.messageBoardControl.tbdpAlert.Visibility = Visibility.Collapsed;
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.FatalError(Constants.CRawClient_Disconnected_Exception + e);
            }
        }
        #endregion

        #region Thread Implementaion

        /// <summary>
        /// used to start the threads to process the exchange data received
        /// </summary>
        private void StartProcessThread()
        {
            // Sets ProcessData to true and starts the data threads and one sender thread. Each
            // call creates new threads without stopping those from an earlier call, and every
            // connect on either port calls it.
            try
            {
                int threadCollection = 1; //!< default creation of one process info & data thread
                if (_port == FeedServerPort)
                {
                    // The thread count is read from TS data only for the feed port. A non-numeric
                    // value or one above 5 falls back to 1, so "3" gives three threads and "7"
                    // gives one; a parsed 0 or a negative value starts no data thread.
                    if (!int.TryParse(TSData.GetTSData(Constants.TS_ProcessThreadCollection), out threadCollection) || threadCollection > 5)
                    {
                        threadCollection = 1;   //!< checking for incorrect values updation
                    }
                }
                for (int i = 0; i < threadCollection; i++)      //!< creation of thread and checking  for ALIVE status
                {
                    ThreadProcessdata = new Thread(ExchangeInfoProcess);
                    ThreadProcessdata.Name = Constants.ThreadPrcess + i;
                    ProcessData = true;
                    ThreadProcessdata.IsBackground = true;
                    ThreadProcessdata.Start();
                }
                if (ThreadProcessdata != null)
                {
                    if (ThreadProcessdata.ThreadState == ThreadState.Unstarted) //!< sanity for valid thread
                    {
                        ThreadProcessdata.IsBackground = true;
                        ThreadProcessdata.Start();
                        GeneralEvents.Reference.Debug(_exchange + Constants.TToutputStreamingStarted);
                    }
                }

                // The single sender thread reads RawOutData1; like the data threads it is a
                // background thread, so it does not keep the process alive at exit.
                InfoRefreshThread = new Thread(ExchangeFeedDataProcess);
                InfoRefreshThread.Name = Constants.ThreadInfoRef;
                if (InfoRefreshThread != null)
                {
                    if (InfoRefreshThread.ThreadState == ThreadState.Unstarted) //!< sanity for valid thread
                    {
                        InfoRefreshThread.IsBackground = true;
                        InfoRefreshThread.Start();
                    }
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.A(e);
            }
        }

        /// <summary>
        ///Connect to the host specified by the url property.
        /// </summary>
        public bool Connect()
        {
            bool retVal = false;
            try
            {
                // AutoReconnect is turned off before each Disconnect, so the socket does not
                // reconnect itself while this loop waits 500 ms at a time for it to report
                // disconnected; it is turned back on before the new Connect.
                while (_objSckt.Connected)
                {
                    _objSckt.AutoReconnect = false;
                    _objSckt.Disconnect();
                    Thread.Sleep(500);
                }
                _objSckt.AutoReconnect = true;
                // true means only that Connect was issued without an exception; connect failures
                // such as timeouts arrive later as error codes in objSckt_OnConnected.
                _objSckt.Connect();
                retVal = true;
            }
            catch (SocketException SckExp)  //!< General Socket engine exception
            {
                GeneralEvents.Reference.FatalError(Constants.SockExceptionConnect + _exchange + Constants.SockExceptionConnect_1 + SckExp.GetFullException());
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.FatalError(Constants.CRawClient_Exception + _exchange + Constants.SockExceptionConnect_1 + e.GetFullException());
            }
            return retVal;
        }

        /// <summary>
        /// Set the Inbufffer Size and Outbuffer Size
        /// </summary>
        /// <param name="sInBufferSize"> recieve buffer size</param>
        /// <param name="sOutBufferSize">send buffer size</param>
        public void SetBuffer(string sInBufferSize, string sOutBufferSize)
        {
            // The sizes are appended as given after the setting name, in the same format as the
            // constructor, without any check.
            _objSckt.SetProperties(Constants.OBJ_set_in_size + sInBufferSize);
            _objSckt.SetProperties(Constants.OBJ_set_out_size + sOutBufferSize);
        }

        /// <summary>
        /// Get and Set the accepting Data(indata)
        /// </summary>
        public bool AcceptData { set { _objSckt.AcceptData = value; } get { return _objSckt.AcceptData; } }

        /// <summary>
        /// Get and Set the indata eol
        /// </summary>
        public string EOL
        {
            get { return _objSckt.EOL; }
            // When the marker changes while data threads exist, one item goes onto the queue the
            // old mode reads: an empty byte array when leaving null, or the old marker string
            // otherwise. A data thread reading that queue then gets an item and checks the mode
            // again at the top of its loop.
            set
            {
                if (_objSckt.EOL != value)
                {
                    if (ThreadProcessdata != null)
                    {
                        if (_objSckt.EOL == null)
                        {
                            RawInData.EnQueue(new byte[0]);
                        }
                        else
                        {
                            RawOutData.EnQueue(_objSckt.EOL);
                        }
                    }
                }
                _objSckt.EOL = value;
            }
        }

        /// <summary>
        /// Used To Stop All The Threads Used By SocketEngine
        /// </summary>
        public void StopProcessThread()
        {
            try
            {
                // Each thread is aborted through Kill, and then RefreshSymbolData is called with
                // this instance and true.
                Kill(ref ThreadProcessdata);
                Kill(ref InfoRefreshThread);
                bool result = CallBacks.RefreshSymbolData(this, true);
            }
            catch (ThreadAbortException AbortExp)
            {
                GeneralEvents.Reference.FatalError(Constants.CRawClient_StopProcessThread + _exchange + Constants.CRawClient_StopProcessThread_1 + AbortExp.Message);
            }
            catch (SocketException SckExp)                     //!< General Socket engine exception
            {
                GeneralEvents.Reference.FatalError(Constants.CRawClient_SocketException + _exchange + Constants.CRawClient_StopProcessThread_1 + SckExp.Message); //!< Log
            }
            catch (Exception e)                             //!< General Exception
            {
                GeneralEvents.Reference.FatalError(Constants.CRawClient_Exception + _exchange + Constants.CRawClient_StopProcessThread_1 + e.GetFullException());
            }
        }

        #endregion---------------------------------------------------

        #region Data Process Thread Implementation

        /// <summary>This method is used to set the IP and port 
        /// addresses of the client and sets the connections id to the
        /// member variables of the class</summary>
        /// <param name="clientIp">This is the IP Adress provided by the Server</param>
        /// <param name="port">This is the port on which server is telnet for getting the connection</param>
        internal bool SetConnId(string clientIp, int port)
        {
            // IP and port are stored before registration, so _port is set even when
            // GlobalMemoryCollection.SetConnId throws; the method returns false in that case.
            bool isSetConnIdSuccess = true;
            _clientIp = clientIp;
            _port = port;
            try
            {
                isSetConnIdSuccess = GlobalMemoryCollection.SetConnId(this, clientIp, port);                   //!< Setting the conn Id by Creating Sock Eng Connection ID
            }
            catch (Exception e)                                                           //!< Exception checking and logging
            {
                isSetConnIdSuccess = false;
                GeneralEvents.Reference.FatalError(Constants.CRawClient_SetConnId + _exchange + Constants.CRawClient_SetConnId_1 +
                                    e.Message + Constants.CRawClient_desc + e.GetFullException());
            }
            return isSetConnIdSuccess;
        }

        /// <summary>
        /// resetting the connection id of the SocketEngine connection
        /// </summary>
        internal bool ResetConnId()
        {
            // Returns true only when GlobalMemoryCollection.ResetConnId does not throw; _clientIp
            // and _port keep their values.
            bool isResetConnIdSuccess = false;
            try
            {
                GlobalMemoryCollection.ResetConnId(this);
                isResetConnIdSuccess = true;
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.FatalError(Constants.CRawClient_ResetConnId + e.Message + Constants.CRawClient_desc + e.GetFullException());
            }
            return isResetConnIdSuccess;
        }

        /// <summary>
        /// Kills the specified thread.
        /// </summary>
        /// <param name="thread">The thread.</param>
        internal void Kill(ref Thread thread)
        {
            // Aborts a non-null thread; the field passed by ref is left referring to the aborted
            // thread.
            try
            {
                if (thread != null)
                {
                    thread.Abort();
                }
            }
            catch (ThreadAbortException)
            {
                GeneralEvents.Reference.FatalError(Constants.CRawClient_Abort + _exchange + Constants.CRawClient_Exchange_Thread_Abort);
            }
            catch (SocketException SckExp)     //!< General Socket engine exception
            {
                GeneralEvents.Reference.FatalError(Constants.CRawClient_SocketException + _exchange + Constants.CRawClient_Kill +
                                    SckExp.Message);       //!< Log
            }
            catch (Exception e)                    //!< General Exception
            {
                GeneralEvents.Reference.FatalError(Constants.CRawClient_Exception + _exchange + Constants.CRawClient_Kill + e.GetFullException());
            }
        }

        /// <summary>
        ///This method is used to Set the data for the selected symbol to the queue 
        /// </summary>
        /// <param name="strData">data to processed</param>
        internal void SetHearBeat(string strData)
        {
            // The string goes onto RawOutData, so the data threads process it like a message
            // received from the server.
            RawOutData.EnQueue(strData);
        }

        /// <summary>
        /// used to start the data processing thread
        /// </summary>
        private void ExchangeInfoProcess()
        {
            // Each data thread has its own CXceed instance. The loop runs while ProcessData is
            // true and checks the socket's EOL on every pass to choose text or byte mode.
            CXceed oCXceed = new CXceed();         //!< String Encryption Decryption
            string strData = null;
            while (ProcessData)
            {
                if (_objSckt.EOL != null)
                {
                    try
                    {
                        // dataLength is the length before decompression, and that is the value
                        // later passed to LogDataFile.
                        strData = RawOutData.DeQueue();        //!< retrieve data from queue
                        int dataLength = strData.Length;
                        // The abort string ends only the thread that dequeues it; other data
                        // threads keep running.
                        if (strData == Constants.ThreadAbortString) //!< Check for abort message 
                        {
                            break;
                        }
                        // Data without Request_Start is treated as a packet whose first five
                        // characters give the length of the rest. "00012" followed by 12
                        // characters is 17 long, and 17 - 5 = 12 passes. A non-numeric prefix
                        // parses as 0, and a string under five characters throws, which the
                        // generic catch logs.
                        if (!strData.StartsWith(Constants.Request_Start))
                        {
                            int indexofEOLfromBulkData = 0;
                            int.TryParse(strData.Substring(0, 5), out indexofEOLfromBulkData);
                            // On a length mismatch, leading NULs or leading '#' characters are
                            // trimmed, depending on the start constant, and the data is queued
                            // again at the end of RawOutData, behind newer messages. Other data is
                            // dropped. The logged difference is the prefix value minus the trimmed
                            // length after the prefix.
                            if (indexofEOLfromBulkData != strData.Length - 5)
                            {
                                if (strData.StartsWith(Constants.FC_Message_Starts_Real_Ins_No))
                                {
                                    strData = strData.TrimStart('\0');
                                    RawOutData.EnQueue(strData);
                                    GeneralEvents.Reference.Debug(Constants.CRawClient_Proper_Data_Start + (indexofEOLfromBulkData - (strData.Length - 5)) + Constants.CRawClient_Proper_Data_Start_1);
                                }
                                else if (strData.StartsWith(Constants.FC_Message_Starts_with_F_dot))
                                {
                                    strData = strData.TrimStart('#');
                                    RawOutData.EnQueue(strData);
                                    GeneralEvents.Reference.Debug(Constants.CRawClient_Proper_Data_Start + (indexofEOLfromBulkData - (strData.Length - 5)) + Constants.CRawClient_Proper_Data_Start_2);
                                }
                                else
                                {
                                    GeneralEvents.Reference.Debug(Constants.CRawClient_Proper_Data_Start + (indexofEOLfromBulkData - (strData.Length - 5)));
                                }
                                continue;
                            }

                            // An empty decompression result is skipped without being logged.
                            strData = oCXceed.Decompress(strData);
                            if (strData.Length <= 0)   //!< check for proper Data recieved
                            {
                                continue;
                            }
                            try
                            {
                                // A decompressed buffer that holds several messages joined by
                                // GZIPRecheivedAddSlip is split, and Request_Start is put back on
                                // each part so that it looks like a single message. Splitting on
                                // the whole separator, with empty entries removed, means only
                                // the full separator ends a part.
                                if (strData.Contains(Constants.GZIPRecheivedAddSlip))
                                {
                                    List<string> listdata = strData.Split(new[] { Constants.GZIPRecheivedAddSlip }, StringSplitOptions.RemoveEmptyEntries).ToList();
                                    if (listdata.Count > 0)
                                    {
                                        // For example, "A<sep>B<sep>" yields Request_Start+"A" and
                                        // Request_Start+"B", each passed to IntegrateSplitMessage.
                                        // The continue stops the combined string from being
                                        // processed again below; split parts skip the notifier,
                                        // the FD rewrite and LogDataFile.
                                        listdata.Select(x => Constants.Request_Start + x).ToList().ForEach(IntegrateSplitMessage);
                                        continue;
                                    }
                                }
                            }
                            catch (Exception gex)
                            {
                                GeneralEvents.Reference.FatalError(Constants.CRawClient_Proper_Data_Check_gex + gex.GetFullException() + Constants.CRawClient_gmessage + gex.Message);
                            }
                        }

                        // The notifier gets every message that reaches this point, including ones
                        // rejected by the field count check below; its exceptions are logged and
                        // processing goes on.
                        string[] strRequestMessageData = strData.Split('|');
                        OrderReportHeader orderReportHeader = OrderReportHeader.GetHeader(strRequestMessageData);
                        try
                        {
                            GeneralEvents.Notifier(GeneralEvents.Reference, Constants.Server.TTServer0, orderReportHeader, strData);
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.A(ex);
                        }

                        // For an FD message, fields 0 to 4 are kept, and fields from 5 on are
                        // joined, stripped of EOT, gzip-compressed and appended as one field
                        // before the array is split again. For example, "a|b|c|d|FD|x|y" keeps
                        // "a|b|c|d|FD|" and appends compress("x|y"). strData itself is left
                        // unchanged.
                        if (strRequestMessageData[4] == Constants.FD)
                        {
                            try
                            {
                                StringBuilder sb = new StringBuilder();
                                for (int i = 0; i <= 4; i++)
                                {
                                    sb.Append(strRequestMessageData[i] + "|");
                                }
                                int indexFD = 5;
                                string sendingFilterdData = string.Join("|", strRequestMessageData, indexFD, strRequestMessageData.Length - indexFD).Replace(Constants.EOT, "");
                                string binaryDataRequest = Utilities.GZipHelper.Compress(Encoding.Default.GetBytes(sendingFilterdData));
                                sb.Append(binaryDataRequest);
                                strRequestMessageData = sb.ToString().Split('|');
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.FatalError(Constants.CRawClient_FilterService + ex.GetFullException() + Constants.CRawClient_gmessage + ex.Message);
                            }
                        }
                        // Messages with fewer than six fields are logged and dropped.
                        if (strRequestMessageData.Length <= 5)
                        {
                            GeneralEvents.Reference.Debug(Constants.CRawClient_INVALIDDATA);
                            continue;
                        }

                        // IntegrateData receives both the field array, which may have been
                        // rewritten for FD, and the full decompressed string.
                        TradeTigerClient.Reference.DataProcessor.IntegrateData(strRequestMessageData, strData);

                        if (TradeTigerClient.Reference.TTServer != null)                //!< TTServer OBject
                        {
                            CallBacks.DwnDtaForAllEntitesEventClbck(TradeTigerClient.Reference.TTServer.ProcessFeedData, strRequestMessageData);
                        }

                        // Parsing field 7 only checks that it is numeric; LogDataFile receives the
                        // text and parses it again as a transaction code.
                        int sessionId = 0;
                        if (strRequestMessageData.Length > 7)
                        {
                            if (int.TryParse(strRequestMessageData[7], out sessionId))
                            {
                                LogDataFile(strRequestMessageData[7], dataLength);
                            }
                        }
                    }
                    catch (COMException)
                    {
                        // A COM failure calls exitDllLoadLiabratryProcess, and the loop continues
                        // with the next item.
                        bool result = CXceed.exitDllLoadLiabratryProcess();
                    }
                    catch (ThreadAbortException AbortExp)
                    {
                        GeneralEvents.Reference.Debug(Constants.CRawClient_File_exit + DateTime.Now.ToString() + Constants.CRawClient_timeinfo + _exchange + Constants.headerSeperator + AbortExp.Message);
                        // ThreadAbortException is raised again when the catch block ends, so the
                        // loop stops; setting the shared ProcessData to false also ends the loops
                        // of the other data threads and of the sender thread at their next check.
                        ProcessData = false;                                    //!< closing Infodata thread
                    }
                    catch (Exception e)
                    {
                        GeneralEvents.Reference.FatalError(Constants.CRawClient_Exception + _exchange + Constants.CRawClient_message + e.Message + Constants.CRawClient_desc + e.GetFullException());
                    }
                }
                else
                {
                    // In byte mode each array, including the empty one queued by the EOL setter,
                    // goes to ExchangeEngineConnectionStatus.
                    byte[] rawDatab = RawInData.DeQueue();
                    TradeTigerClient.Reference.DataProcessor.ExchangeEngineConnectionStatus(rawDatab);
                }
            }
        }

        /// <summary>
        /// Integrates one message taken out of a combined server packet
        /// </summary>
        internal static void IntegrateSplitMessage(string message)
        {
            // Applies the same six-field minimum, integration and TTServer callback as the main
            // loop. It is static so the ForEach can call it for each split part.
            string[] strRequestMessageData = message.Split('|');
            if (strRequestMessageData.Length <= 5)
            {
                GeneralEvents.Reference.Debug(Constants.CRawClient_INVALIDDATA_1);
                return;
            }
            TradeTigerClient.Reference.DataProcessor.IntegrateData(strRequestMessageData, message);
            if (TradeTigerClient.Reference.TTServer != null)
            {
                CallBacks.DwnDtaForAllEntitesEventClbck(TradeTigerClient.Reference.TTServer.ProcessFeedData, strRequestMessageData);
            }
        }

        /// <summary>
        /// Returns true only when the header's text is none of the ten listed codes; any exception
        /// gives false.
        /// </summary>
        private bool CheckIndexStatus(OrderReportHeader enmOrderReportHeader)
        {
            try
            {
                if ((!enmOrderReportHeader.ToString().Equals(Constants.KHC))
                    && (!enmOrderReportHeader.ToString().Equals(Constants.LT))
                    && (!enmOrderReportHeader.ToString().Equals(Constants.PC))
                    && (!enmOrderReportHeader.ToString().Equals(Constants.SWI))
                    && (!enmOrderReportHeader.ToString().Equals(Constants.UD))
                    && (!enmOrderReportHeader.ToString().Equals(Constants.UL))
                    && (!enmOrderReportHeader.ToString().Equals(Constants.UM))
                    && (!enmOrderReportHeader.ToString().Equals(Constants.CD))
                    && (!enmOrderReportHeader.ToString().Equals(Constants.BB))
                    && (!enmOrderReportHeader.ToString().Equals(Constants.NT)))
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.FatalError(Constants.CRawClient_checkForCSMStockList + e);
                return false;
            }
        }

        /// <summary>
        /// Adds the received data size to the data log of the transaction code
        /// </summary>
        public void LogDataFile(string data, int dataLength)
        {
            try
            {
                // A non-numeric code throws into the catch, which logs it; only the DataLogRequest
                // and DataLogResponse codes are recorded.
                int tranCode = Convert.ToInt32(data);
                if (tranCode == Convert.ToInt32(Constants.RequestTranCode.DataLogRequest) || tranCode == Convert.ToInt32(Constants.RequestTranCode.DataLogResponse))
                {
                    BitSize bitSize = null;
                    // Creating the dictionary is covered by its own lock, so only one thread
                    // creates it.
                    lock (DataLogCreateLock)
                    {
                        if (DataLog.dicSize == null)
                        {
                            DataLog.dicSize = new Dictionary<string, BitSize>();
                        }
                    }
                    // The dictionary itself is the lock for lookups and updates, so concurrent
                    // data threads cannot interleave an update on the same entry.
                    lock (DataLog.dicSize)
                    {
                        DataLog.dicSize.TryGetValue(data, out bitSize);
                        if (bitSize == null)
                        {
                            bitSize = new BitSize();
                            // The enum name is resolved only when an entry is first created for a
                            // code text.
                            bitSize.Name = Enum.Parse(typeof(Constants.RequestTranCode), data).ToString();
                        }
                        // Tot is replaced rather than added to: lengths of 100 and then 250 for
                        // the same code leave Tot at 250.
                        bitSize.Tot = dataLength;
                        if (DataLog.dicSize.ContainsKey(data))
                        {
                            DataLog.dicSize[data] = bitSize;
                        }
                        else
                        {
                            DataLog.dicSize.Add(data, bitSize);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.FatalError(Constants.CRawClient_LogDataFile + e);
                GeneralEvents.Reference.A(Constants.CRawClient_LogDataFile_1 + data + Constants.CRawClient_LogDataFile_2 + dataLength);
            }
        }

        /// <summary>
        /// Sends the request immediately to the server
        /// </summary>
        internal void SendRequest(string request)
        {
            // Sends on the caller's thread through SendBytes, bypassing RawOutData1 and the
            // request logging done by the sender thread. The bytes come from Encoding.Default, so
            // they depend on the runtime's default encoding.
            string compressedRequest = CompressRequest(request);
            _objSckt.SendBytes(Encoding.Default.GetBytes(compressedRequest));
        }

        /// <summary>
        /// Sends the queued requests to the server
        /// </summary>
        private void ExchangeFeedDataProcess()
        {
            // Drains RawOutData1 one request at a time, logs a short form of each request, then
            // compresses and sends it; a failed send is logged and that request is not queued
            // again.
            string strData = null;

            while (ProcessData)
            {
                try
                {
                    strData = RawOutData1.DeQueue();
                    if (strData == Constants.ThreadAbortString)
                    {
                        break;
                    }

                    // The end marker is RequestEnd, with RequestEndAlt as a fallback. Logging runs
                    // only when the marker is found after index 0; the text before it is split on
                    // '|', where field 2 is the transaction code and field 3 the request data.
                    string requestEnd = Constants.RequestEnd;
                    try
                    {
                        int endIndex = strData.IndexOf(requestEnd);
                        if (endIndex < 0)
                        {
                            requestEnd = Constants.RequestEndAlt;
                            endIndex = strData.IndexOf(requestEnd);
                        }
                        if (endIndex > 0)
                        {
                            string[] requestParts = strData.Substring(0, strData.IndexOf(requestEnd)).Split('|');
                            if (requestParts.Length > 3)
                            {
                                // A non-numeric field 2 makes Convert.ToInt32 throw into the
                                // logging catch, so logging problems never stop the request from
                                // being sent below.
                                var tranCode = (Constants.RequestTranCode)Convert.ToInt32(requestParts[2]);
                                string requestData = requestParts[3];
                                if (!string.IsNullOrEmpty(requestData))
                                {
                                    try
                                    {
                                        // Data ending in EncryptedSuffix is not logged; other data
                                        // logs its last four characters. Data shorter than three
                                        // characters, for example "ab", gives Substring a start of
                                        // -1 and throws, so the catch logs the whole value.
                                        if (requestData.Substring(requestData.Length - 3, 3) != Constants.EncryptedSuffix)
                                        {
                                            GeneralEvents.Reference.Debug(tranCode + Constants.CRawClient_RequestSent + CXceed.RightStr(requestData, 4));
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        GeneralEvents.Reference.Debug(tranCode + Constants.CRawClient_RequestSent + requestData);
                                    }
                                }
                                else
                                {
                                    GeneralEvents.Reference.Debug(tranCode + Constants.CRawClient_RequestSent_Empty);
                                }
                            }
                            else
                            {
                                // With fewer than four fields, the code is logged when field 2 is
                                // numeric; otherwise the first three characters of the raw request
                                // are logged.
                                int code = 0;
                                if (int.TryParse(requestParts[2], out code))
                                {
                                    var tranCode = (Constants.RequestTranCode)Convert.ToInt32(requestParts[2]);
                                    GeneralEvents.Reference.Debug(tranCode + Constants.CRawClient_RequestSent_NoData);
                                }
                                else
                                {
                                    GeneralEvents.Reference.Debug(Constants.CRawClient_RequestSent_Invalid + strData[0] + Constants.headerSeperator + strData[1] + Constants.headerSeperator + strData[2]);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.FatalError(Constants.CRawClient_RequestLog + ex);
                    }

                    // Every dequeued request except the abort string is compressed and sent,
                    // whatever happened during logging.
                    strData = CompressRequest(strData);
                    _objSckt.Send(Encoding.Default.GetBytes(strData));
                }
                catch (ThreadAbortException AbortExp)
                {
                    GeneralEvents.Reference.Debug(Constants.CRawClient_File_exit + DateTime.Now.ToString() + Constants.CRawClient_timeinfo + _exchange + Constants.headerSeperator + AbortExp.Message);
                    ProcessData = false;
                }
                catch (Exception e)
                {
                    GeneralEvents.Reference.FatalError(Constants.CRawClient_Exception + _exchange + Constants.CRawClient_SendConnected + _objSckt.Connected +
                                        Constants.CRawClient_SendReason + e.Message + Constants.CRawClient_desc + e.GetFullException());
                }
            }
        }

        /// <summary>
        /// Builds the compressed request packet sent to the server
        /// </summary>
        public static string CompressRequest(string sQry)
        {
            try
            {
                // TrimStart and TrimEnd remove any of the listed characters from each end, not the
                // strings as sequences.
                string request = sQry.TrimStart(Constants.RequestTrimChars.ToCharArray()).TrimEnd(Constants.EOT.ToCharArray());
                StringBuilder sb = new StringBuilder();
                CXceed oCXceed = new CXceed(Constants.CXceedKey);
                sb.Append(Constants.Request_Start).Append("|");
                sb.Append(Constants.CompressedRequestFlag).Append("|");
                string compressedData = oCXceed.Compress(request);
                // After this replacement the only EOT in the packet is the one appended last,
                // which ends the packet Request_Start|CompressedRequestFlag|data|EOT.
                compressedData = compressedData.Replace(Constants.EOT, Constants.EOTReplacement);
                sb.Append(compressedData).Append("|");
                sb.Append(Constants.EOT);
                return sb.ToString();
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.FatalError(Constants.CRawClient_CompressRequest + e);
                // On any failure the original request is returned uncompressed, and callers send
                // it as it is.
                return sQry;
            }
        }

        #endregion
    }
}
