using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Builds a messaging-server request for the given stock idea transaction code and sends
        /// it. The header values are the same fixed set used by every request in this file.
        /// </summary>
        public void SendStockIdeaRequest(TradeRequestTranCode transCode)
        {
            OrderReportHeader orderReportHeader = new OrderReportHeader();

            orderReportHeader.SharedMemoryKey = Constants.SessionID.ToString();
            orderReportHeader.TransCode = ((int)transCode).ToString();
            // MsgLength is not a computed length. It is the transaction code text with a fixed
            // suffix appended, and every request in this file builds it the same way.
            orderReportHeader.MsgLength = ((int)transCode).ToString() + 13985.ToString();
            orderReportHeader.EntityID = 17351.ToString();
            orderReportHeader.UserID = 13689.ToString();
            orderReportHeader.LoginID = 13689.ToString();
            orderReportHeader.Filler2 = Convert.ToString(string.Empty);
            orderReportHeader.Filler3 = 13985.ToString();

            MessengerHeader messengerHeader = new MessengerHeader();

            messengerHeader.TradeTigerHeader = orderReportHeader;
            messengerHeader.FeedTransCode = 56698.ToString();
            // The inner header repeats the transaction code of the outer header. The Ignite
            // requests copy it from orderReportHeader.TransCode so the two cannot drift apart.
            messengerHeader.TransCode = ((int)transCode).ToString();
            messengerHeader.MarketPicSize = Utilities.TStamp;
            messengerHeader.EntityID = 17351.ToString();
            messengerHeader.UserID = 13689.ToString();
            messengerHeader.LoginID = 13689.ToString();
            messengerHeader.ClientID = Convert.ToString(string.Empty);
            messengerHeader.FilterMask = 2704.ToString();
            messengerHeader.VersionNo = 2704.ToString();
            messengerHeader.Compression = 2704.ToString();
            messengerHeader.Encoding = 3103.ToString();
            messengerHeader.Filler2 = 3103.ToString();
            messengerHeader.Filler3 = Convert.ToString(string.Empty);
            messengerHeader.Filler4 = Convert.ToString(string.Empty);
            MessagingServerRequest messagingServerRequest = new MessagingServerRequest();

            messagingServerRequest.MessengerHeader = messengerHeader;
            messagingServerRequest.Timestamp = Utilities.TStamp;

            // The message is sent as its ToString() text, so field order is decided by the request
            // type's ToString.
            this.MessengerConnection.SendMessage(messagingServerRequest.ToString(), false);
        }

        /// <summary>
        /// Asks for research data changed since the last stored create and update dates.
        /// subscribedata is passed through unchanged.
        /// </summary>
        public void SentDeltaDownloadRequest(string subscribedata)
        {
            OrderReportHeader orderReportHeader = new OrderReportHeader();
            orderReportHeader.SharedMemoryKey = Constants.SessionID.ToString();
            orderReportHeader.TransCode = 15003.ToString();
            orderReportHeader.MsgLength = 15003.ToString() + 13985.ToString();
            orderReportHeader.EntityID = 17351.ToString();
            orderReportHeader.UserID = 13689.ToString();
            orderReportHeader.LoginID = 13689.ToString();
            orderReportHeader.Filler2 = string.Empty;
            orderReportHeader.Filler3 = 13985.ToString();

            MessengerHeader messengerHeader = new MessengerHeader();
            messengerHeader.TradeTigerHeader = orderReportHeader;
            messengerHeader.FeedTransCode = 56698.ToString();
            messengerHeader.TransCode = 15003.ToString();
            messengerHeader.MarketPicSize = Utilities.TStamp;
            messengerHeader.EntityID = 17351.ToString();
            messengerHeader.UserID = 13689.ToString();
            messengerHeader.LoginID = 13689.ToString();
            messengerHeader.ClientID = Convert.ToString(string.Empty);
            messengerHeader.FilterMask = 2704.ToString();
            messengerHeader.VersionNo = 2704.ToString();
            messengerHeader.Compression = 2704.ToString();
            messengerHeader.Encoding = 3103.ToString();
            messengerHeader.Filler2 = 3103.ToString();
            messengerHeader.Filler3 = string.Empty;
            messengerHeader.Filler4 = string.Empty;

            ResearchLoginHeader researchLoginHeader = new ResearchLoginHeader();

            researchLoginHeader.TradeTigerHeader = messengerHeader;
            researchLoginHeader.Timestamp = Utilities.TStamp;
            researchLoginHeader.TradeTigerFeedTransCode = 56705.ToString();
            // The user type is derived from the executing user's branch id.
            researchLoginHeader.UserType = ((int)ResearchLoginHeader.GetUserTypeByBranchID(Utilities.ExecutingUserBranchID)).ToString();
            // These stored maximum dates make the server send only the rows after them. If they
            // are not moved forward after a download, the same rows are requested again.
            researchLoginHeader.MaxUpdateDate = TimeManagement.ObjTimeManagement.MaxUpdateDate;
            researchLoginHeader.MaxCreateDate = TimeManagement.ObjTimeManagement.MaxCreateDate;
            researchLoginHeader.SubscribeData = subscribedata;

            this.MessengerConnection.SendMessage(researchLoginHeader.ToString(), false);
        }

        public void SentIgniteDeltaDownloadRequest()
        {
            // The request goes out only if at least one of the three Ignite modules is present and
            // enabled. A module key that is missing counts as disabled rather than throwing.
            if ((UserInfo.DicModule.ContainsKey(eAccessModule.Ignite) && UserInfo.DicModule[eAccessModule.Ignite]) ||
                (UserInfo.DicModule.ContainsKey(eAccessModule.IgniteF_O) && UserInfo.DicModule[eAccessModule.IgniteF_O]) ||
                (UserInfo.DicModule.ContainsKey(eAccessModule.IgniteDataFeed) && UserInfo.DicModule[eAccessModule.IgniteDataFeed]))
            {
                OrderReportHeader orderReportHeader = new OrderReportHeader();

                orderReportHeader.SharedMemoryKey = Constants.SessionID.ToString();
                orderReportHeader.TransCode = 16052.ToString();
                orderReportHeader.MsgLength = 16052.ToString() + 13985.ToString();
                orderReportHeader.EntityID = 17351.ToString();
                orderReportHeader.UserID = 13689.ToString();
                orderReportHeader.LoginID = 13689.ToString();
                orderReportHeader.Filler2 = string.Empty;
                orderReportHeader.Filler3 = 13985.ToString();

                MessengerHeader messengerHeader = new MessengerHeader();

                messengerHeader.TradeTigerHeader = orderReportHeader;
                messengerHeader.FeedTransCode = 26997.ToString();
                messengerHeader.TransCode = orderReportHeader.TransCode;
                messengerHeader.MarketPicSize = Utilities.TStamp;
                messengerHeader.EntityID = 17351.ToString();
                messengerHeader.UserID = 13689.ToString();
                messengerHeader.LoginID = 13689.ToString();
                messengerHeader.ClientID = Convert.ToString(string.Empty);
                messengerHeader.FilterMask = 2704.ToString();
                messengerHeader.VersionNo = 2704.ToString();
                messengerHeader.Compression = 2704.ToString();
                messengerHeader.Encoding = 3103.ToString();
                messengerHeader.Filler2 = 3103.ToString();
                messengerHeader.Filler3 = string.Empty;
                messengerHeader.Filler4 = string.Empty;

                IgniteLoginHeader igniteRequest = new IgniteLoginHeader();

                igniteRequest.TradeTigerHeader = messengerHeader;
                igniteRequest.Timestamp = Utilities.TStamp;
                igniteRequest.MaxProductID = TimeManagement.ObjTimeManagement.IgniteMaxProductID;
                // The subscribe text is built in order: the max call ids, then the created and
                // updated date pair from IgniteMaxCreatedUpdatedDateTime with fixed separators
                // between them, then one "code," entry per enabled module. The server reads the
                // fields by position, so their order must not change.
                string subscribeData = TimeManagement.ObjTimeManagement.IgniteSubscribeMaxIgniteCallIDs + 2809.ToString();
                var igniteDetails = TimeManagement.ObjTimeManagement.IgniteMaxCreatedUpdatedDateTime;
                subscribeData = string.Concat(new string[] { subscribeData, 56710.ToString(), igniteDetails.Item1, 56725.ToString(), igniteDetails.Item2, 56742.ToString() });

                // Ignite and IgniteF_O share one subscription code, so it is added only once even
                // when both modules are enabled.
                if ((UserInfo.DicModule.ContainsKey(eAccessModule.Ignite) && UserInfo.DicModule[eAccessModule.Ignite]) ||                   
                   (UserInfo.DicModule.ContainsKey(eAccessModule.IgniteF_O) && UserInfo.DicModule[eAccessModule.IgniteF_O]))
                {
                   // string.Concat(object, object, object) turns the int into its decimal text, so
                   // this appends "17,".
                   subscribeData = string.Concat(subscribeData, 17, ",");
                }

                if (UserInfo.DicModule.ContainsKey(eAccessModule.IgniteDataFeed))
                {
                    if (UserInfo.DicModule[eAccessModule.IgniteDataFeed])
                    {
                        // If both subscription codes are added, the tail reads "17,34," before the
                        // trim below.
                        subscribeData = string.Concat(subscribeData, 34, ",");
                    }
                }

                //for send protocol ,string will end with ',' is not supported hence removing.
                subscribeData = subscribeData.TrimEnd(',');
                // After TrimEnd, the example tail above becomes "...17,34". If no module code was
                // added, nothing ends in a comma and the string is left as it was.
                igniteRequest.SubscribeData = subscribeData;
                this.MessengerConnection.SendMessage(igniteRequest.ToString(), false);
            }
        }

        internal void ProcessIgniteSlowAndFastCall(string str)
        {
            IgniteServiceSlowAndFastCall igniteServiceSlowAndFastCall = new IgniteServiceSlowAndFastCall();

            // The payload is comma separated after one trailing '|' is trimmed: field 0 is the
            // product id, field 1 the trigger, field 2 the product type. Fewer than three fields
            // throws IndexOutOfRangeException, and a non-numeric id throws FormatException;
            // nothing here catches either.
            string[] strArray = str.TrimEnd('|').Split(',');

            int igniteProductId = Convert.ToInt32(strArray[0]);
            // Enum.Parse accepts either a member name or a numeric string, and a value with no
            // matching name is still accepted as a number without throwing.
            igniteServiceSlowAndFastCall.TriggerType = (eTrigger)Enum.Parse(typeof(eTrigger), strArray[1]);
            eIgniteProductType iSigniteProductType = (eIgniteProductType)Enum.Parse(typeof(eIgniteProductType), strArray[2]);

            // Product types other than Call and Index fall through the switch, so nothing is
            // stored and no view update is dispatched.
            switch (iSigniteProductType)
            {
                case eIgniteProductType.Call:
                    {
                        // The previous call is read before the dictionary entry is overwritten on
                        // the next line, so the update handler can compare the old state with the
                        // new one. Swapping these two lines would make the previous and current
                        // values identical.
                        igniteServiceSlowAndFastCall.PreviousIgniteCallIg = GlobalDictionaries.IgniteCallIDWiseIgniteCalls(Constants.TT, igniteProductId).FirstOrDefault();
                        // The trigger text is stored, not the whole payload. The indexer adds the
                        // id if it is missing and replaces it if it is already there, so repeated
                        // pushes for one id keep only the latest trigger.
                        GlobalDictionaries.IgniteCallIDWiseIgniteCallsData[Constants.TT][igniteProductId] = strArray[1];
                        // Invoke blocks this thread until the UI thread has run the update, so
                        // pushes are applied in the order they arrive.
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(igniteServiceSlowAndFastCall.UpdateIgniteCall));
                        break;
                    }
                case eIgniteProductType.Index:
                    {
                        // As with calls, the previous index is read before the stored value is
                        // replaced below.
                        igniteServiceSlowAndFastCall.PreviousIgniteIndex = GlobalDictionaries.IgniteIDWiseIgniteIndex(Constants.TT, igniteProductId);
                        GlobalDictionaries.IgniteCallIDWiseIgniteIndexData[Constants.TT][igniteProductId] = strArray[1];
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(igniteServiceSlowAndFastCall.UpdateIgniteIndex));
                        break;
                    }
            }
        }

        /// <summary>
        /// Hit list delta request. The subscribe data is the max hit list ids followed by the max
        /// hit list detail id, with fixed separators between them.
        /// </summary>
        public void SentIgniteHitListDeltaDownloadRequest()
        {
            OrderReportHeader orderReportHeader = new OrderReportHeader();

            orderReportHeader.SharedMemoryKey = Constants.SessionID.ToString();
            orderReportHeader.TransCode = 16058.ToString();
            orderReportHeader.MsgLength = 16058.ToString() + 13985.ToString();
            orderReportHeader.EntityID = 17351.ToString();
            orderReportHeader.UserID = 13689.ToString();
            orderReportHeader.LoginID = 13689.ToString();
            orderReportHeader.Filler2 = string.Empty;
            orderReportHeader.Filler3 = 13985.ToString();

            MessengerHeader messengerHeader = new MessengerHeader();

            messengerHeader.TradeTigerHeader = orderReportHeader;
            messengerHeader.FeedTransCode = 26997.ToString();
            messengerHeader.TransCode = orderReportHeader.TransCode;
            messengerHeader.MarketPicSize = Utilities.TStamp;
            messengerHeader.EntityID = 17351.ToString();
            messengerHeader.UserID = 13689.ToString();
            messengerHeader.LoginID = 13689.ToString();
            messengerHeader.ClientID = Convert.ToString(string.Empty);
            messengerHeader.FilterMask = 2704.ToString();
            messengerHeader.VersionNo = 2704.ToString();
            messengerHeader.Compression = 2704.ToString();
            messengerHeader.Encoding = 3103.ToString();
            messengerHeader.Filler2 = 3103.ToString();
            messengerHeader.Filler3 = string.Empty;
            messengerHeader.Filler4 = string.Empty;

            IgniteLoginHeader igniteHitListRequest = new IgniteLoginHeader();

            igniteHitListRequest.TradeTigerHeader = messengerHeader;
            igniteHitListRequest.Timestamp = Utilities.TStamp;
            igniteHitListRequest.MaxProductID = TimeManagement.ObjTimeManagement.IgniteHitListMaxProductID;
            string subscribeData = TimeManagement.ObjTimeManagement.IgniteHitListMaxIgniteCallsHitListIDs + 2809.ToString();

            subscribeData = string.Concat(subscribeData, 56763.ToString(), TimeManagement.ObjTimeManagement.IgniteHitListMaxIgniteMaxHitListDetailID);
            igniteHitListRequest.SubscribeData = subscribeData;
            this.MessengerConnection.SendMessage(igniteHitListRequest.ToString(), false);
        }

        /// <summary>
        /// The same stored value is sent as both MaxProductID and SubscribeData.
        /// </summary>
        public void SentIgniteHitListAlertDeltaDownloadRequest()
        {
            OrderReportHeader orderReportHeader = new OrderReportHeader();

            orderReportHeader.SharedMemoryKey = Constants.SessionID.ToString();
            orderReportHeader.TransCode = 16064.ToString();
            orderReportHeader.MsgLength = 16064.ToString() + 13985.ToString();
            orderReportHeader.EntityID = 17351.ToString();
            orderReportHeader.UserID = 13689.ToString();
            orderReportHeader.LoginID = 13689.ToString();
            orderReportHeader.Filler2 = string.Empty;
            orderReportHeader.Filler3 = 13985.ToString();

            MessengerHeader messengerHeader = new MessengerHeader();

            messengerHeader.TradeTigerHeader = orderReportHeader;
            messengerHeader.FeedTransCode = 26997.ToString();
            messengerHeader.TransCode = orderReportHeader.TransCode;
            messengerHeader.MarketPicSize = Utilities.TStamp;
            messengerHeader.EntityID = 17351.ToString();
            messengerHeader.UserID = 13689.ToString();
            messengerHeader.LoginID = 13689.ToString();
            messengerHeader.ClientID = Convert.ToString(string.Empty);
            messengerHeader.FilterMask = 2704.ToString();
            messengerHeader.VersionNo = 2704.ToString();
            messengerHeader.Compression = 2704.ToString();
            messengerHeader.Encoding = 3103.ToString();
            messengerHeader.Filler2 = 3103.ToString();
            messengerHeader.Filler3 = string.Empty;
            messengerHeader.Filler4 = string.Empty;

            IgniteLoginHeader igniteAlertRequest = new IgniteLoginHeader();

            igniteAlertRequest.TradeTigerHeader = messengerHeader;
            igniteAlertRequest.Timestamp = Utilities.TStamp;
            igniteAlertRequest.MaxProductID = TimeManagement.ObjTimeManagement.IgniteHitListAlertMaxProductID;
            igniteAlertRequest.SubscribeData = TimeManagement.ObjTimeManagement.IgniteHitListAlertMaxProductID;
            this.MessengerConnection.SendMessage(igniteAlertRequest.ToString(), false);
        }

        /// <summary>
        /// As with the hit list alert request, MaxProductID and SubscribeData both carry the same
        /// stored value.
        /// </summary>
        public void SentIgniteCallsAlertDeltaDownloadRequest()
        {
            OrderReportHeader orderReportHeader = new OrderReportHeader();

            orderReportHeader.SharedMemoryKey = Constants.SessionID.ToString();
            orderReportHeader.TransCode = 16054.ToString();
            orderReportHeader.MsgLength = 16054.ToString() + 13985.ToString();
            orderReportHeader.EntityID = 17351.ToString();
            orderReportHeader.UserID = 13689.ToString();
            orderReportHeader.LoginID = 13689.ToString();
            orderReportHeader.Filler2 = string.Empty;
            orderReportHeader.Filler3 = 13985.ToString();
            MessengerHeader messengerHeader = new MessengerHeader();

            messengerHeader.TradeTigerHeader = orderReportHeader;
            messengerHeader.FeedTransCode = 26997.ToString();
            messengerHeader.TransCode = orderReportHeader.TransCode;
            messengerHeader.MarketPicSize = Utilities.TStamp;
            messengerHeader.EntityID = 17351.ToString();
            messengerHeader.UserID = 13689.ToString();
            messengerHeader.LoginID = 13689.ToString();
            messengerHeader.ClientID = Convert.ToString(string.Empty);
            messengerHeader.FilterMask = 2704.ToString();
            messengerHeader.VersionNo = 2704.ToString();
            messengerHeader.Compression = 2704.ToString();
            messengerHeader.Encoding = 3103.ToString();
            messengerHeader.Filler2 = 3103.ToString();
            messengerHeader.Filler3 = string.Empty;
            messengerHeader.Filler4 = string.Empty;
            IgniteLoginHeader igniteAlertRequest = new IgniteLoginHeader();

            igniteAlertRequest.TradeTigerHeader = messengerHeader;
            igniteAlertRequest.Timestamp = Utilities.TStamp;
            igniteAlertRequest.MaxProductID = TimeManagement.ObjTimeManagement.IgniteCallsAlertMaxProductID;
            igniteAlertRequest.SubscribeData = TimeManagement.ObjTimeManagement.IgniteCallsAlertMaxProductID;
            this.MessengerConnection.SendMessage(igniteAlertRequest.ToString(), false);
        }

        /// <summary>
        /// Returns the current timestamp followed by a fixed separator and the alert branch id.
        /// </summary>
        private string GetIgniteCallsAlertData()
        {
            string igniteCallsAlert = Utilities.TStamp + 2809.ToString();
            long igniteAlertBranchid = TimeManagement.ObjTimeManagement.IgniteAlertBranchid;

            igniteCallsAlert = igniteCallsAlert + igniteAlertBranchid.ToString();
 
            return igniteCallsAlert;
        }

        /// <summary>
        /// This message is only the order report header text plus the alert data and the "||IdPush"
        /// suffix, without a MessengerHeader, unlike the other requests here. LoginID is not set on
        /// the header. A failure is logged and the send is skipped.
        /// </summary>
        public void RequestforIgniteCoreData()
        {
            try
            {
                string messageText = string.Empty;
                OrderReportHeader orderReportHeader = new OrderReportHeader();
                orderReportHeader.SharedMemoryKey = Constants.SessionID.ToString();
                orderReportHeader.TransCode = 16074.ToString();
                orderReportHeader.MsgLength = orderReportHeader.TransCode + 13985.ToString();
                orderReportHeader.EntityID = 17351.ToString();
                orderReportHeader.UserID = 13689.ToString();
                orderReportHeader.Filler2 = string.Empty;
                orderReportHeader.Filler3 = 13985.ToString();
                messageText = orderReportHeader.ToString();
                string igniteData = this.GetIgniteCallsAlertData();
                messageText = string.Concat(messageText, igniteData, "||IdPush");
                this.MessengerConnection.SendMessage(messageText, false);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.WriteLog("Ignite Summary Base Data Service Log", ex);
            }
        }

        /// <summary>
        /// The confirmation notification is shown only when IsSelfTradeExists holds for the order.
        /// Exceptions are logged so an alert failure does not reach the caller.
        /// </summary>
        private void ShowNewOrderAlert(OrderInfo oi)
        {
            try
            {
                if (Utilities.IsSelfTradeExists(oi))
                {
                    //New Order Alert
                    Utilities.ShowConformationNotification(this, oi, true);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.WriteLog("TradingAlertsForNewOrders", ex);
            }
        }

        private void HandleExchangeResponse(IOrder order, Tick tick)
        {
            try
            {
                // The trailing 0 is passed through to OrderCallBack as is.
                Utilities.OrderCallBack(this, order, tick, OrderInvoke.ExchangeResponseCallBack, 0);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.WriteLog("TradingAlertsForNewOrders", ex);
            }
        }

        /// <summary>
        /// The subscription is closed on the calling thread, and only then is the field cleared.
        /// The clearing is marshalled to the UI thread when needed, because the control is owned by
        /// that thread.
        /// </summary>
        public void ClearTradeCalcualtor()
        {
            try
            {
                if (UCTradeCalculator != null)
                {
                    TradeCalculatorServices.CloseSubscription(UCTradeCalculator);
                    // Invoke is used only from a background thread. When already on the UI thread
                    // the field is set directly, which avoids going through the dispatcher.
                    if (Application.Current.Dispatcher.Thread != Thread.CurrentThread)
                    {
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate
                        {
                            UCTradeCalculator = null;
                        });
                    }
                    else
                    {
                        UCTradeCalculator = null;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.WriteError(ex.ToString());
            }
        }

        public void ClearRelativeStrength()
        {
            try
            {
                if (UcRelativeStrength != null)
                {
                    if (Application.Current.Dispatcher.Thread != Thread.CurrentThread)
                    {
                        // Closing the subscription, cleaning the dictionary and clearing the field
                        // all run together on the UI thread, in that order, so the view is dropped
                        // only after its data has been cleaned.
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate
                        {
                            RelativeStrengthServices.CloseSubscription();
                            RelativeStrengthServices.CleanRelativeStrengthGlobalDictionary();
                            UcRelativeStrength = null;
                        });
                    }
                    else
                    {
                        RelativeStrengthServices.CloseSubscription();
                        RelativeStrengthServices.CleanRelativeStrengthGlobalDictionary();
                        UcRelativeStrength = null;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.WriteError(ex.ToString());
            }
        }

        public void ClearIgnitePerformanceData()
        {
            try
            {
                // The shared dictionaries are cleared on the calling thread before the views are
                // released, even when none of the views exist.
                GlobalDictionaries.IgniteGroupDetailsProductDetails.Clear();
                GlobalDictionaries.IgniteGroupDetailsIgniteIndex.Clear();

                if (this.IgnitePerformanceView != null)
                {
                    if (Application.Current.Dispatcher.Thread != Thread.CurrentThread)
                    {
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate
                        {
                            this.IgnitePerformanceView = null;
                        });
                    }
                    else
                    {
                        this.IgnitePerformanceView = null;
                    }
                }

                // Each view is checked and released on its own, so clearing works no matter which
                // subset of them is open.
                if (this.IgniteIndexPerformanceView != null)
                {
                    if (Application.Current.Dispatcher.Thread != Thread.CurrentThread)
                    {
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate
                        {
                            this.IgniteIndexPerformanceView = null;
                        });
                    }
                    else
                    {
                        this.IgniteIndexPerformanceView = null;
                    }
                }

                if (UCIgniteClientSummary != null)
                {
                    if (Application.Current.Dispatcher.Thread != Thread.CurrentThread)
                    {
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate
                        {
                            UCIgniteClientSummary = null;
                        });
                    }
                    else
                    {
                        UCIgniteClientSummary = null;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.WriteError(ex.ToString());
            }
        }
        /// <summary>
        /// Dispose Research Calls Data
        /// </summary>
        public void DisposeResearchCallsData()
        {
            try
            {
                // When research is disabled, the grid data is removed and the state flag is
                // cleared before the refresh. When it is enabled, the flag is set and the calls
                // data is loaded again.
                if (!Global.UserSettings.Reference.EnableResearch)
                {
                    ResearchServices.DisposeResearchGridDataFromDictionaries(this);
                    Constants.IsResearchPreviousState = false;

                    GlobalMethods.Refreshresearch(this);
                }
                else if (Global.UserSettings.Reference.EnableResearch == true)
                {
                    Constants.IsResearchPreviousState = true;
                    ResearchServices.GetResearchCallsData(this);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.WriteError(ex.Message + ex.StackTrace);
            }
        }
    }
}
