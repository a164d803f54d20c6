/*
 * Handles the server side of the socket API. Raw packets from the listener are checked, their
 * two-byte code at offset 4 is read, and listed codes go through ProcessOrderType to per-request
 * handlers; while kd is false, every request but login gets a pending-login reply instead.
 * Connection events reset per-session state: a new connection replays and clears the depth and
 * feed lists, and a disconnect either drops the extra socket or tells the single client it was
 * disconnected. Permission texts fill ConnectXClients and SubBrkClients by server user type, and
 * indices data arriving as a string array is packed into an IndiceResponse and sent to the first
 * connection.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Text;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.DataModel;
using System.Timers;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    public partial class TTServer
    {
        /// <summary>
        /// Builds a message-type 27 IndiceResponse from fixed positions of a string array: 5 is the
        /// index code, 6 the index value, 8 is parsed as an integer, and 9 onward hold the figures,
        /// so the array needs at least 23 entries; a shorter array or an unparsable field throws,
        /// the catch logs it and nothing is sent.
        /// </summary>
        private void SendIndicesResponse(string[] strarrIndicesdata)
        {
            try
            {
                IndiceResponse objInd = new IndiceResponse();
                int iIndicesSymbol = 0;
                iIndicesSymbol = Convert.ToInt32(strarrIndicesdata[8]);
                // decplaces is the base offset of the figures block, not a digit count; decplaces
                // + 13 reaches entry 22.
                int decplaces = 9;
                objInd.SetMessageType(27);
                objInd.SetMarketPer(strarrIndicesdata[decplaces]);
                objInd.SetOpenVal(strarrIndicesdata[decplaces + 1]);
                objInd.IndexCode = strarrIndicesdata[5];
                // Only the index code equal to BSEINDICEVALUE keeps four decimals; every other
                // code is rounded to two. Math.Round uses banker's rounding, so "101.125" becomes
                // 101.12 at two places but stays 101.125 at four.
                if (objInd.IndexCode != Constants.BSEINDICEVALUE)
                {
                    objInd.SetHighVal(Math.Round(Convert.ToDouble(strarrIndicesdata[decplaces + 2]), 2));
                    objInd.SetLowVal(Math.Round(Convert.ToDouble(strarrIndicesdata[decplaces + 3]), 2));
                    objInd.SetChangeVal(Math.Round(Convert.ToDouble(strarrIndicesdata[decplaces + 4]), 2));
                    objInd.SetCloseVal(Math.Round(Convert.ToDouble(strarrIndicesdata[decplaces + 5]), 2));
                    objInd.SetLDVal(Math.Round(Convert.ToDouble(strarrIndicesdata[decplaces + 6]), 2));
                    objInd.SetTodaysHigh(Math.Round(Convert.ToDouble(strarrIndicesdata[decplaces + 7]), 2));
                    objInd.SetTodaysLow(Math.Round(Convert.ToDouble(strarrIndicesdata[decplaces + 8]), 2));
                    objInd.SetYHVal(Math.Round(Convert.ToDouble(strarrIndicesdata[decplaces + 9]), 2));
                }
                else
                {
                    objInd.SetHighVal(Math.Round(Convert.ToDouble(strarrIndicesdata[decplaces + 2]), 4));
                    objInd.SetLowVal(Math.Round(Convert.ToDouble(strarrIndicesdata[decplaces + 3]), 4));
                    objInd.SetChangeVal(Math.Round(Convert.ToDouble(strarrIndicesdata[decplaces + 4]), 4));
                    objInd.SetCloseVal(Math.Round(Convert.ToDouble(strarrIndicesdata[decplaces + 5]), 4));
                    objInd.SetLDVal(Math.Round(Convert.ToDouble(strarrIndicesdata[decplaces + 6]), 4));
                    objInd.SetTodaysHigh(Math.Round(Convert.ToDouble(strarrIndicesdata[decplaces + 7]), 4));
                    objInd.SetTodaysLow(Math.Round(Convert.ToDouble(strarrIndicesdata[decplaces + 8]), 4));
                    objInd.SetYHVal(Math.Round(Convert.ToDouble(strarrIndicesdata[decplaces + 9]), 4));
                }
                // These three are parsed with Convert.ToInt32, so a decimal text such as "1.5"
                // throws FormatException here and the whole response is dropped.
                objInd.SetDifference(Convert.ToInt32(strarrIndicesdata[decplaces + 10]));
                objInd.SetCalAverage(Convert.ToInt32(strarrIndicesdata[decplaces + 11]));
                objInd.SetIndicesCalculation(Convert.ToInt32(strarrIndicesdata[decplaces + 12]));
                // Entry 22 and entry 6 are passed on as text without parsing.
                objInd.SetIndexconstitu(strarrIndicesdata[decplaces + 13]);
                objInd.SetIndiceValue(strarrIndicesdata[6]);
                // The response goes to the key of the first entry in ConnList, not to a particular
                // requester; with ConnList empty, FirstOrDefault yields the default pair and its
                // default key.
                ServerListener.SendDataToID(ServerListener.ConnList.FirstOrDefault().Key, objInd.StructToByte());
                APILogger.Instance.Info("SendIndicesResponse: " + objInd.GetStructInfo());
                // The tracker gets a copy only when tracker and settings both exist and IsGeneral
                // is set; IsSimple picks GetStructInfo text over ToString.
                if (APITracker.Reference != null)
                {
                    if (APISettings.Reference != null)
                    {
                        if (APISettings.Reference.IsGeneral)
                        {
                            if (APISettings.Reference.IsSimple)
                                APITracker.Reference.SentData(objInd.GetStructInfo());
                            else
                                APITracker.Reference.SentData(objInd.ToString());
                        }
                    }
                }               
            }
            catch (Exception ex)
            {
                APILogger.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Splits the text of aData on underscores and sets ConnectXClients for the Trader or
        /// APIDealer server type; a null aData throws inside the try, the status bar shows it and
        /// ConnectXClients stays null.
        /// </summary>
        public void UpdateAPIAlgoList(Object aData)
        {
            try
            {
                // Clearing first means a failure before any assignment, or a server type outside
                // the two handled, leaves ConnectXClients null rather than holding the earlier
                // list.
                ConnectXClients = null;
                string[] strallowedtype = aData.ToString().Split(new char[] { '_' });
                // For a Trader, "ALL" as the first token grants the full list even if more tokens
                // follow. For any server type other than Trader or APIDealer, ConnectXClients stays null.
                if (Constants.apiservertype == Constants.UserType.Trader)
                {
                    // Only the first token is trimmed for this test, so " ALL " passes, while
                    // "all" does not because Equals is case-sensitive.
                    if (strallowedtype[0].Trim().Equals("ALL") == true)
                    {
                        ConnectXClients = UserInfo.APIDLLCodeOrderList;
                    }
                    else
                    {
                        // Tokens are copied as split, untrimmed and including empty ones: "A__B"
                        // gives "A", "", "B". For a Trader a lone NONE is not special and is
                        // passed on like any other token.
                        List<string> ordertype = new List<string>();
                        for (int i = 0; i < strallowedtype.Length; i++)
                        {
                            ordertype.Add(strallowedtype[i]);
                        }
                        ConnectXClients = UserInfo.APIDLLCodeOrderList;
                        // ConnectXClients is first set to UserInfo.APIDLLCodeOrderList, the same
                        // starting point as the full-access branch, and then handed with the user
                        // name and tokens to Utilities.ChangetheDictionary.
                        Utilities.ChangetheDictionary(ConnectXClients, UserInfo.UserName, ordertype);
                    }

                }
                else if (Constants.apiservertype == Constants.UserType.APIDealer)
                {
                    // For an APIDealer, "ALL" or NONE count only as a single token. "ALL_X" is
                    // treated as an ordinary list that happens to contain "ALL", and NONE alone
                    // leaves ConnectXClients null.
                    if (strallowedtype.Length == 1 && (strallowedtype[0].Trim().Equals("ALL") || strallowedtype[0].Trim().Equals(Constants.NONE)))
                    {
                        if (strallowedtype[0].Trim().Equals("ALL") == true)
                        {
                            ConnectXClients = UserInfo.APIDLLCodeOrderList;
                        }
                        else
                        {
                            ConnectXClients = null;
                        }
                    }
                    else
                    {
                        List<string> ordertype = new List<string>();
                        for (int i = 0; i < strallowedtype.Length; i++)
                        {
                            ordertype.Add(strallowedtype[i]);
                        }
                        ConnectXClients = UserInfo.APIDLLCodeOrderList;
                        Utilities.ChangetheDictionary(ConnectXClients, UserInfo.UserName, ordertype);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.DisplayStatus("Error in UpdateAPIList", ex);
            }
        }

        /// <summary>
        /// Follows the same rules as UpdateAPIAlgoList but fills SubBrkClients and splits the text
        /// on the characters of Constants.OrderToken instead of underscores; failures show the same
        /// "Error in UpdateAPIList" status text.
        /// </summary>
        public void UpdateAPIUserRightsList(Object sdata)
        {
            try
            {
                SubBrkClients = null;
                // String.Split with a char array treats each character as a separator on its own,
                // so a multi-character OrderToken splits on any of its characters, not on the
                // whole sequence.
                string[] struserrights = sdata.ToString().Split(Constants.OrderToken.ToCharArray());

                if (Constants.apiservertype == Constants.UserType.Trader)
                {
                    if (struserrights[0].Trim().Equals("ALL") == true)
                    {
                        SubBrkClients = UserInfo.APIDLLCodeOrderList;
                    }
                    else
                    {
                        List<string> Userrights = new List<string>();
                        for (int i = 0; i < struserrights.Length; i++)
                        {
                            Userrights.Add(struserrights[i]);
                        }
                        SubBrkClients = UserInfo.APIDLLCodeOrderList;
                        Utilities.ChangetheDictionary(SubBrkClients, UserInfo.UserName, Userrights);
                    }

                }
                else if (Constants.apiservertype == Constants.UserType.APIDealer)
                {
                    // For an APIDealer a single NONE token leaves SubBrkClients null, the same as
                    // the reset above.
                    if (struserrights.Length == 1 && (struserrights[0].Trim().Equals("ALL") || struserrights[0].Trim().Equals(Constants.NONE)))
                    {
                        if (struserrights[0].Trim().Equals("ALL") == true)
                        {
                            SubBrkClients = UserInfo.APIDLLCodeOrderList;
                        }
                        else
                        {
                            SubBrkClients = null;
                        }
                    }
                    else
                    {
                        List<string> Userrights = new List<string>();
                        for (int i = 0; i < struserrights.Length; i++)
                        {
                            Userrights.Add(struserrights[i]);
                        }
                        SubBrkClients = UserInfo.APIDLLCodeOrderList;
                        Utilities.ChangetheDictionary(SubBrkClients, UserInfo.UserName, Userrights);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.DisplayStatus("Error in UpdateAPIList", ex);
            }
        }
        internal void dpi()
        { }
        /// <summary>
        /// Reads the OrdStreamAction user option as an integer and treats any nonzero value as
        /// true: "0" gives false, "1" or "2" gives true. A missing key or a value Convert.ToInt32
        /// cannot parse, such as "yes", gives true, while a null value converts to 0 and so gives
        /// false. The result is also left in kq.
        /// </summary>
        bool IsOkToFlush
        {
            get
            {
                if (UserInfo.dicUserOption.ContainsKey(Constants.OrdStreamAction))
                {
                    try
                    {
                        kq = Convert.ToBoolean(Convert.ToInt32(UserInfo.dicUserOption[Constants.OrdStreamAction]));
                    }
                    catch (Exception)
                    {
                        kq = true;
                    }
                }
                else
                {
                    kq = true;
                }
                return kq;
            }
        }
        public void StartListening()
        {
            // _StartServer(true) is called only when ServerListener is not already running, so repeated calls
            // do nothing.
            if (ServerListener.Listening == false)
            {
                ServerListener.Listening = true;
            }
        }
        private void _socketlistener__OnOrderRaw(object obj, SocketDataInEventArgs e)
        {
            // The code field sits at bytes 4-5, so a null packet or one shorter than six bytes is
            // logged and dropped before any parsing.
            if (e == null || e.TextB == null || e.TextB.Length < 6)
            {
                APILogger.Instance.Info("_socketlistener__OnOrderRaw: incomplete packet received");
                return;
            }
            byte[] bpacketsize = new byte[] { e.TextB[4], e.TextB[5] };
            // BitConverter reads in the machine's byte order; on a little-endian host bytes 0x1B,
            // 0x00 give 27. Despite its name, packetsize holds the request code that selects the
            // handler below.
            int packetsize = BitConverter.ToInt16(bpacketsize, 0);
            // This block only logs: it reads bytes 0-3 as a 32-bit number and bytes 6-15 as text
            // with nulls trimmed, then logs the packet length, the code, that text and the thread
            // id. A packet of 6 to 15 bytes makes BlockCopy throw, the catch shows it, and
            // processing still continues.
            try
            {
                int seqno = 0;
                bpacketsize = new byte[] { e.TextB[0], e.TextB[1], e.TextB[2], e.TextB[3] };
                int sequenceno = BitConverter.ToInt32(bpacketsize, 0);
                seqno = seqno + 4;
                bpacketsize = new byte[10];
                Buffer.BlockCopy(e.TextB, 6, bpacketsize, 0, bpacketsize.Length);
                string startnum = APIEncoding.Reference.GetString(bpacketsize).Trim(new char[] { '\0' });
                APILogger.Instance.Info("Sequence No: " + e.TextB.Length.ToString() + " seqno: " + packetsize.ToString() + " startnum: " + startnum + " packetsize : " + Thread.CurrentThread.ManagedThreadId.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.DisplayStatus(null, "_socketlistener__OnOrderRaw: " + ex.Message + "::" + ex.StackTrace);
            }
            try
            {
                // Every packet is also read as a ScripMasterReq to look at SMAlgoTypeSrNo; for the
                // listed values under either checked app id, the code and the text "OrderStatus"
                // go to ProcessOrderType, and the return skips the switch below.
                ScripMasterReq dummydata = _DeSerializeRequests_Scrip(e.TextB);
                if (Constants.AppID == Constants.AppIDs.ODIN)
                {
                    if (dummydata.SMAlgoTypeSrNo == "15661" || dummydata.SMAlgoTypeSrNo == "15666")
                    {
                        ProcessOrderType((short)packetsize, "OrderStatus");
                        return;
                    }
                }
                if (Constants.AppID == Constants.AppIDs.APEX)
                {
                    if (dummydata.SMAlgoTypeSrNo == "15646" || dummydata.SMAlgoTypeSrNo == "15651" || dummydata.SMAlgoTypeSrNo == "15656" || dummydata.SMAlgoTypeSrNo == "MIMI" || dummydata.SMAlgoTypeSrNo == "15671" || dummydata.SMAlgoTypeSrNo == "15676")
                    {
                        ProcessOrderType((short)packetsize, "OrderStatus");
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failed deserialization is logged and shown, and the packet still goes on to
                // the switch.
                APILogger.Instance.Error(ex.ToString());
                GeneralEvents.Reference.DisplayStatus(this, ex.ToString());
            }
            // From this handler only the codes listed here reach ProcessOrderType; any other code
            // is dropped without a log entry. The list matches the cases ProcessOrderType handles,
            // with 15 and 16 accepted but doing nothing there.
            switch (packetsize)
            {
                case 1:
                case 2:
                case 11:
                case 15:
                case 16:
                case 21:
                case 22:
                case 23:
                case 24:
                case 25:
                case 27:
                case 31:
                case 32:
                case 33:
                case 34:
                case 35:
                case 36:
                case 41:
                case 42:
                case 43:
                case 44:
                case 45:
                case 46:
                case 47:
                case 48:
                case 49:
                case 50:
                case 51:
                case 52:
                case 53:
                case 54:
                case 61:
                case 62:
                case 63:
                    ProcessOrderType(packetsize, e.TextB);
                    break;
            }
        }
        /// <summary>
        /// Here reqID is a connection id, unlike ProcessOrderType where it is a request code. For
        /// any message other than RequestLogin, while kd is false, the response text is overwritten
        /// with Constants.Successful; the struct is then sent to reqID in every case.
        /// </summary>
        private void ProcessTransferOrder(int reqID, BaseData req)
        {
            if (req.GetMessageType() != (int)Constants.APIResponseMessage.RequestLogin)
            {
                if (!kd)
                {
                    req.SetResponseMessage(Constants.Successful);
                }
            }
            ServerListener.SendDataToID(reqID, req.StructToByte());
        }
        private void ProcessOrderType(int reqID, byte[] request)
        {

            // While kd is false, any request other than LoginRequest is answered with a
            // LoginPending reply sent to the first connection in ConnList and is not dispatched; a
            // login request always goes on to the switch.
            if (reqID != (int)Constants.APIooRequest.LoginRequest)
            {
                if (!kd)
                {
                    LoginResponse dummylogin = new LoginResponse();
                    dummylogin.Message = Constants.Successful;
                    dummylogin.SetStatusCode(Constants.LoginPending);
                    dummylogin.SetMessageType((int)Constants.APIResponseMessage.RequestLogin);
                    ServerListener.SendDataToID(ServerListener.ConnList.FirstOrDefault().Key, dummylogin.StructToByte());//Pending Login
                    APILogger.Instance.Info("ProcessOrderType : " + dummylogin.GetStructInfo());
                    if (APITracker.Reference != null)
                    {
                        if (APISettings.Reference != null)
                        {
                            if (APISettings.Reference.IsGeneral)
                            {
                                if (APISettings.Reference.IsSimple)
                                    APITracker.Reference.SentData("ProcessOrderType: " + (dummylogin != null ? dummylogin.ToString() : null));
                                else
                                    APITracker.Reference.SentData("ProcessOrderType: " + (dummylogin != null ? dummylogin.ToString() : null));
                            }
                        }
                    }
                    return;
                }
            }
            // The ids are APIConstants.TransCode's; each goes to the handler the program holds for
            // it: 61-63 (charts) share the graph handler, and the reports 31-36 and 41-54 share the
            // report request handler. Ids 24 and 25 differ only in the flag passed to
            // MarketDepthRequest. The bracket orders 15 and 16 have no handler here.
            switch (reqID)
            {
                case 1:
                    ProcessRequest(request);
                    break;
                case 2:
                    ProcessLogOff(request);
                    break;
                case 61:
                case 62:
                case 63:
                    ProcessGraphRequest(request);
                    break;
                case 24:
                    MarketDepthRequest(request, true);
                    break;
                case 25:
                    MarketDepthRequest(request, false);
                    break;
                case 31:
                case 32:
                case 33:
                case 34:
                case 35:
                case 36:
                case 41:
                case 42:
                case 43:
                case 44:
                case 45:
                case 46:
                case 47:
                case 48:
                case 49:
                case 50:
                case 51:
                case 52:
                case 53:
                case 54:
                    OnRequestReceived(request);
                    break;
                case 11:
                    POST_REPLY_MESSAGE(request);
                    break;
                case 15:
                case 16:
                    break;
                case 21:
                    C(request);
                    break;
                case 22:
                    ReceivedTickRequest(request);
                    break;
                case 23:
                    RemoveUnInterestedRequest(request);
                    break;
                case 27:
                    IndiceRequest(request);
                    break;
            }

        }

        public void Disconnect()
        {
            try
            {
                // kd is cleared before the server is stopped, and SubBrkClients is reset even when the server
                // was not running.
                kd = false;
                if (ServerListener.Listening)
                {
                    ServerListener.Listening = false;
                }
                SubBrkClients = null;
            }
            catch (Exception ex)
            {
                // Errors while stopping are logged and shown but not rethrown, so callers never
                // see them.
                APILogger.Instance.Error(ex.ToString());
                GeneralEvents.Reference.DisplayStatus(this, ex.ToString());
            }
        }
        #region SocketListnerEvents
        /// <summary>
        /// Runs for each new connection and resets session state, so the new client starts with no
        /// subscriptions and no authorised clients. sender.ToString() is called, so sender must not
        /// be null; e may be null, and the status text then shows 0.
        /// </summary>
        internal void _socketlistener__OnServerConnected(object sender, SocketConnectionEventArgs e)
        {
            GeneralEvents.Reference.DisplayStatus(this, "_socketlistener__OnServerConnected :" + (e != null ? e.ConnectionId : 0).ToString());
            if (sender.ToString().Equals(Constants.ListenerEventHandler))
            {
                APILogger.Instance.Info("Listener Event Handler Caught");
            }
            APILogger.Instance.Info("_socketlistener__OnServerConnected :" + (e != null ? e.ConnectionId : 0).ToString());
            // With kd cleared, the new client's requests get the pending-login reply from
            // ProcessOrderType until kd is set again.
            kd = false;
            if (prepaidClients.Count > 0)
            {
                prepaidClients.Clear();
            }
            kr.Clear();
            // Entries in LstRepeatCount and FeedSubscribed are segment id and token in one string:
            // "AB1234" gives segment "AB" and token "1234". An entry shorter than two characters
            // throws ArgumentOutOfRangeException, which is not caught here. Each depth entry goes
            // to DepthRequest with false, and the result is discarded.
            for (int i = 0; i < LstRepeatCount.Count; i++)
            {
                string settostaleonsub = LstRepeatCount[i];
                MarketDepthRequest objMarketDepthRequest = new MarketDepthRequest();
                objMarketDepthRequest.SetsegementID(settostaleonsub.Substring(0, 2));
                objMarketDepthRequest.SetToken(settostaleonsub.Substring(2));
                MarketDepthRequest dummydpreq = objMarketDepthRequest;
                MarketDepthVO dummydepth = DepthRequest(dummydpreq, false);
            }
            List<MarketWatchItem> consolidatedMWatchItem = new List<MarketWatchItem>();
            for (int i = 0; i < FeedSubscribed.Count; i++)
            {
                string temptoken = FeedSubscribed[i];
                consolidatedMWatchItem.Add(new MarketWatchItem { SegmentID = temptoken.Substring(0, 2), Token = temptoken.Substring(2) });
            }
            // All feed entries go to ServerData in a single call with false and the APIServer
            // module, and only when there is at least one. The lists are cleared only after both
            // loops have read them; clearing earlier would skip these calls.
            if (consolidatedMWatchItem.Count > 0)
            {
                ServerData(consolidatedMWatchItem, false, Constants.TTModules.APIServer);
            }
            FeedSubscribed.Clear();
            LstRepeatCount.Clear();
            AuthClients.Clear();
            kp = false;
            try
            {
                // calltoUpdateData runs on the calling thread before LooptoSenddata is queued; an
                // exception from either is logged and shown and does not stop the grid refresh
                // below.
                if (ttBulkPlace != null)
                {
                    ttBulkPlace.calltoUpdateData();
                    // This is marshalled through the dispatcher because LooptoSenddata runs on
                    // ttBulkPlace's UI thread.
                    ttBulkPlace.Dispatcher.BeginInvoke(new ThreadStart(LooptoSenddata), new object[0]);
                }
            }
            catch (Exception ex)
            {
                APILogger.Instance.Error(ex.ToString());
                GeneralEvents.Reference.DisplayStatus(this, ex.ToString());
            }
            // The grid refresh is queued on the settings control's own dispatcher, so this handler
            // does not wait for it.
            APISettingsControl.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() => APISettingsControl.Reference.refreshgrid()));
        }
        /// <summary>
        /// e is used without a null check. When more than one connection is listed, the connection
        /// named by e is told OrderRouterConErr, its socket is shut down and removed from ConnList,
        /// and no grid refresh follows. Otherwise the sole client gets DisConnectedErr, this
        /// handler does not remove it from ConnList, and the grid refresh is queued. Both replies
        /// carry message type 0 and status MultileLogin.
        /// </summary>
        private void _socketlistener__OnServerDisconnected(Object sender, SocketConnectionEventArgs e)
        {
            GeneralEvents.Reference.DisplayStatus(this, "_socketlistener__OnServerDisconnected :" + e.ConnectionId.ToString());
            APILogger.Instance.Info("_socketlistener__OnServerDisconnected :" + e.ConnectionId.ToString());
            LoginResponse deferlogout = new LoginResponse();
            deferlogout.SetMessageType(0);
            if (ServerListener.ConnList.Count > 1)
            {
                deferlogout.SetStatusCode(Constants.MultileLogin);
                deferlogout.Message = Constants.OrderRouterConErr;
                ServerListener.SendDataToID(e.ConnectionId, deferlogout.StructToByte());
                // The reply is sent before Shutdown because a socket shut down for both directions
                // can no longer send; Disconnect(false) means the socket cannot be reused.
                ServerListener.ConnList[e.ConnectionId].workSocket.Shutdown(SocketShutdown.Both);
                ServerListener.ConnList[e.ConnectionId].workSocket.Disconnect(false);
                bool removeStatus = ServerListener.ConnList.Remove(e.ConnectionId);
                APILogger.Instance.Info(Constants.OrderRouterConErr);
                return;
            }
            deferlogout.SetStatusCode(Constants.MultileLogin);
            deferlogout.Message = Constants.DisConnectedErr;
            APILogger.Instance.Info(Constants.DisConnectedErr);
            ServerListener.SendDataToID(e.ConnectionId, deferlogout.StructToByte());
            APISettingsControl.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() => APISettingsControl.Reference.refreshgrid()));
        }
        #endregion SocketListnerEvents
        #region PrivateMethods

        /// <summary>
        /// Joins the physical addresses of the network interfaces into one comma-separated string,
        /// keeping only those whose text is longer than four characters, which skips interfaces
        /// that report an empty address.
        /// </summary>
        private static string GetMACAddress()
        {
            string address = string.Empty;
            try
            {
                NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
                if (networkInterfaces != null && networkInterfaces.Length >= 1)
                {
                    foreach (NetworkInterface networkInterface in networkInterfaces)
                    {
                        PhysicalAddress phy = networkInterface.GetPhysicalAddress();
                        if (address.ToString() != null)
                        {
                            if (phy.ToString().Length > 4)
                            {
                                address = address + phy.ToString() + ",";
                            }
                        }
                    }
                    // Over 50 characters the string is cut to its first 51, which can end inside
                    // an address; five 12-character addresses give 65 characters, and the cut
                    // keeps exactly the first four without a trailing comma. At 50 or fewer only
                    // the trailing comma is removed.
                    if (address.Length > 50)
                    {
                        address = address.Remove(51);
                    }
                    else
                    {
                        // When no interface qualified, address is empty and Remove(-1) throws
                        // ArgumentOutOfRangeException; the catch reports it and the empty string
                        // is returned. With no interfaces at all, the empty string is returned
                        // untouched.
                        address = address.Remove(address.Length - 1);
                    }
                }
            }
            catch (Exception ex) { GeneralEvents.Reference.DisplayStatus("Error in GetMACAddress", ex); }
            return address;
        }
        #endregion
    }

}
