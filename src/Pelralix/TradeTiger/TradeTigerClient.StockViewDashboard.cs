using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using IOrder = Pelralix.TradeTiger.OrderServices.IOrder;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.SmartSearch;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Threading;
using static ActiproSoftware.Windows.Controls.Docking.DockSite;
namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        public void InitializeSmartSerachData()
        {
            #region Smart Search
            try
            {
                // FAQ loading starts on a background task, and the tables below are created while
                // it runs.
                Task.Factory.StartNew(SearchData.LoadFAQsFromExcel);

                #region dt FAQ Define
                cp = new DataTable("dtFAQ_Define");
                DataColumn dataColumn = cp.Columns.Add("faq_question", typeof(string));
                DataColumn dataColumn1 = cp.Columns.Add("faq_definition", typeof(string));
                DataColumn dataColumn2 = cp.Columns.Add("related_question", typeof(string));
                DataColumn dataColumn3 = cp.Columns.Add("app_module_name", typeof(string));
                DataColumn dataColumn4 = cp.Columns.Add("priority", typeof(int));
                DataColumn dataColumn5 = cp.Columns.Add("score", typeof(double));
                DataColumn dataColumn6 = cp.Columns.Add("keywords", typeof(string));
                DataColumn dataColumn7 = cp.Columns.Add("market_to_use", typeof(string));
                DataColumn dataColumn8 = cp.Columns.Add("how_to_use", typeof(string));
                DataColumn dataColumn9 = cp.Columns.Add("DOE", typeof(System.DateTime));

                #endregion

                #region dt FAQ How To Use
                cq = new DataTable("dtFAQ_HowToUse");
                DataColumn dataColumn10 = cq.Columns.Add("faq_question", typeof(string));
                DataColumn dataColumn11 = cq.Columns.Add("faq_definition", typeof(string));
                DataColumn dataColumn12 = cq.Columns.Add("related_question", typeof(string));
                DataColumn dataColumn13 = cq.Columns.Add("app_module_name", typeof(string));
                DataColumn dataColumn14 = cq.Columns.Add("window_name", typeof(string));
                DataColumn dataColumn15 = cq.Columns.Add("keywords", typeof(string));
                DataColumn dataColumn16 = cq.Columns.Add("input_type", typeof(string));
                DataColumn dataColumn17 = cq.Columns.Add("output_type", typeof(string));
                DataColumn dataColumn18 = cq.Columns.Add("step_message", typeof(string));
                DataColumn dataColumn19 = cq.Columns.Add("step_message_regional", typeof(string));
                DataColumn dataColumn20 = cq.Columns.Add("step_img_path", typeof(string));
                #endregion

                #region dt External Links
                cr = new DataTable("dtExternalLinks");
                DataColumn dataColumn21 = cr.Columns.Add("faq_question", typeof(string));
                DataColumn dataColumn23 = cr.Columns.Add("related_question", typeof(string));
                DataColumn dataColumn24 = cr.Columns.Add("app_module_name", typeof(int));
                DataColumn dataColumn25 = cr.Columns.Add("deviation_percentage", typeof(double));
                DataColumn dataColumn26 = cr.Columns.Add("point_considered", typeof(double));
                DataColumn dataColumn27 = cr.Columns.Add("warning_message", typeof(double));
                DataColumn dataColumn28 = cr.Columns.Add("warning_message_regional", typeof(string));
                DataColumn dataColumn29 = cr.Columns.Add("window_open_name", typeof(string));
                #endregion
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogError(global::TradeTiger.StringTable.Get(31466) + ex.Message + global::TradeTiger.StringTable.Get(440) + ex.StackTrace);
            }
            #endregion
        }

        private void HandleOnNewBtnClickForWorldIndices(string customerId)
        {
            try
            {
                // If the window does not exist or is not loaded yet, it is loaded from scratch.
                // Only an already loaded window has its data refreshed in place.
                if (MainWindow.Reference.ToolWndWorldIndices != null)
                {
                    if (!MainWindow.Reference.ToolWndWorldIndices.IsLoaded)
                    {
                        MainWindow.Reference.LoadWorldIndices(customerId, false);
                        return;
                    }

                    IEnumerable<WorldIndice> wrldIndicesData = TradeTigerClient.Reference.GetWrldIndicesData();
                    // Replaces the shared collection rather than editing it, so views bound to the
                    // old instance must bind to the new one.
                    Global.Constants.ObservableWorldIndices = new ObservableCollection<WorldIndice>(wrldIndicesData);
                }
                else
                {
                    MainWindow.Reference.LoadWorldIndices(customerId, false);
                }
            }
            catch (Exception ex0)
            {
                Logger.Logger.Reference.LogError(global::TradeTiger.StringTable.Get(31523) + ex0.Message + global::TradeTiger.StringTable.Get(440) + ex0.StackTrace);
            }

        }

        private System.Data.DataRow[] GetChildOrderData_SP(string orderid)
        {
            try
            {
                DataRow[] drow = null;
                // When the new FO report is off, this returns null, the same as when the child
                // table is missing.
                if (Constants.IsNewFOReport)
                {
                    if (((PreRequest)CRM.Reference.oNFOrders).dtNFOrderReportChild_Single != null)
                    {
                        
                            // The order id is placed straight into the filter expression with no
                            // quoting, so it must be a numeric value for the expression to parse.
                            drow = ((PreRequest)CRM.Reference.oNFOrders).dtNFOrderReportChild_Single.Select("OrderID =" + orderid);
                        
                    }
                    else
                    {
                        return null;
                    }
                }
                return drow;               
            }

            catch (Exception ex)
            {
                Logger.Logger.Reference.LogError(global::TradeTiger.StringTable.Get(31617) + ex.Message + global::TradeTiger.StringTable.Get(440) + ex.StackTrace);
            }

            return null;
        }

        public void FetchNPSData()
        {
            try
            {
                // Only retail users take part in the daily survey; every other user type returns
                // without touching the file.
                if (UserInfo.UserType == Constants.UserType.RETAIL_USER)
                {
                    // The file lives one folder above the local app data folder, so it is shared
                    // by every profile kept under that parent.
                    string npsSqlStorePath = FoldersPath.Reference.NPSFolderPath + @"\..\loginInfo.sql";

                    bool isLocalDBOld = false;
                    if (File.Exists(npsSqlStorePath))
                    {
                        using (FileStream fileStream = File.Open(npsSqlStorePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                        {
                            // Only a single DateTime may be deserialized from the file; the binder
                            // rejects every other type, so a file holding anything else throws and
                            // is logged by the catch below instead of being turned into objects.
                            BinaryFormatter formatter = new BinaryFormatter { Binder = new DateTimeOnlyBinder() };
                            System.DateTime fileCreatedTime = (System.DateTime)formatter.Deserialize(fileStream);
                            System.DateTime dateToCheck = fileCreatedTime.Date;
                            // The file holds a timestamp of the last survey check. If its date
                            // equals today's exchange date, the survey has already run today and
                            // is not queued again; any other date, or a missing file, lets it run.
                            if (dateToCheck.Equals(Constants.ExchangeTime.Date))
                            {
                                isLocalDBOld = true;
                            }

                            fileStream.Close();
                        }
                    }

                    if (isLocalDBOld == false)
                    {

                        // The survey runs on a pool thread so login is not held up; false is
                        // passed as its state argument.
                        ThreadPool.QueueUserWorkItem(new WaitCallback(MainWindow.Reference.NpsSurvey), (bool)false);
                    }

                }
            }
            catch (Exception e)
            {
                Logger.Logger.Reference.LogError(global::TradeTiger.StringTable.Get(31703) + e.Message + global::TradeTiger.StringTable.Get(440) + e.StackTrace);
            }
        }

        private void StockViewSubscription(Constants.eCRUD subsType, StockViewDashBoard scripObj)
        {
            try
            {

                switch (subsType)
                {
                    case Constants.eCRUD.ADD:
                        // The subscription key is exchange + instrument + scrip code joined with
                        // no separator, e.g. "NSE" + "EQ" + "2885" gives "NSEEQ2885". The same
                        // concatenation must be used on add and delete or the set will drift from
                        // the live feed.
                        if (!StockBoard.StockViewCoreData.Reference.LTPriceSubscription.Contains(scripObj.Exch.ToString() + scripObj.ExchInst.ToString() + scripObj.ScripCode.ToString()))
                        {
                            MarketWatchItem marketWatchItem = new MarketWatchItem();
                            marketWatchItem.UniqueIndice = scripObj.Exch.ToString() + scripObj.ExchInst.ToString();
                            marketWatchItem.ScripCode = scripObj.ScripCode.ToString();
                            this.SendMarketWatchRequest(marketWatchItem, true, Constants.TTModules.Stockview);
                            // Recorded only after the request was sent, so a failure in
                            // SendMarketWatchRequest leaves the key out and a later ADD will try
                            // again.
                            StockBoard.StockViewCoreData.Reference.LTPriceSubscription.Add((string)marketWatchItem.UniqueIndice + marketWatchItem.ScripCode);
                        }
                        break;
                    case Constants.eCRUD.DELETE:
                        MarketWatchItem marketWatchItemUnsubscribe = new MarketWatchItem();
                        marketWatchItemUnsubscribe.UniqueIndice = scripObj.Exch.ToString() + scripObj.ExchInst.ToString();
                        marketWatchItemUnsubscribe.ScripCode = scripObj.ScripCode.ToString();
                        // The unsubscribe request is sent even when the key is not in the set, so
                        // a DELETE for an unknown scrip still reaches the feed.
                        var UnSub = this.SendMarketWatchRequest(marketWatchItemUnsubscribe, false, Constants.TTModules.Stockview);

                        // Removing from the local set only when present keeps a duplicate DELETE
                        // from throwing and the set from holding stale keys.
                        if (StockBoard.StockViewCoreData.Reference.LTPriceSubscription.Contains(marketWatchItemUnsubscribe.UniqueIndice + marketWatchItemUnsubscribe.ScripCode))
                        {
                            StockBoard.StockViewCoreData.Reference.LTPriceSubscription.Remove((string)marketWatchItemUnsubscribe.UniqueIndice + marketWatchItemUnsubscribe.ScripCode);
                        }
                        break;
                }

            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogException(ex);
            }

        }

        private void RefreshStockViewDashBoard()
        {
            try
            {
                // The dashboard refreshes only once core data has loaded; before that the call
                // does nothing.
                if (MainWindow.Reference.IsCoreDataLoaded)
                {
                    if (UcStockViewDashBoard != null)
                    {
                        StockViewCoreData_OnRefreshDashBoard(TradeTigerClient.Reference.UcStockViewDashBoard);
                    }

                    Logger.Logger.Reference.LogWriteText("TradeTigerClient StockViewCoreData_OnRefreshDashBoard End ");
                }

            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogException(ex);
            }
        }

        private void UpdateStockViewOrderReqResp(Constants.TradeRequestTranCode tranCode)
        {
            try
            {
                string outputData = null;
                // The dashboard service update must run on the UI thread; Invoke blocks until it
                // finishes, so the requests below always follow it.
                MainWindow.Reference.Dispatcher.Invoke(() =>
                {
                    Utilities.Reference.ExecuteServices(Constants.eServices.UPDATE, "DASHBOARD", TTSession.Reference.CustomerId, "", "", "", "");
                });

                switch (tranCode)
                {
                    // After the broadcast step the session id is sent as an SV_USER_LOGIN request;
                    // that login's reply comes back through this method and triggers the download
                    // requests below.
                    case Constants.TradeRequestTranCode.TC_RID_BROADCAST:
                        int SessionID = Constants.SessionID;
                        outputData = SessionID.ToString();
                        this.RequestforStockView(false, Constants.TradeRequestTranCode.SV_USER_LOGIN, GenerateStockViewDashboardReqData(outputData), 1);
                        break;
                    // Each request carries the newest timestamp already held locally, so the
                    // server sends only newer quotes, trades, alerts, research and tips. The
                    // status codes after each send mark that step as requested; their order
                    // follows the request order.
                    case Constants.TradeRequestTranCode.SV_USER_LOGIN:
                        long maxQuoteUpdatedTime = TTSession.Reference.MaxQuoteUpdatedTime;
                        outputData = maxQuoteUpdatedTime.ToString();
                        this.RequestforStockView(false, Constants.TradeRequestTranCode.SV_MAX_QUOTE_PGR_DOWNLOAD, GenerateStockViewDashboardReqData(outputData), 1);
                        maxQuoteUpdatedTime = TTSession.Reference.MaxTradeUpdatedTime;
                        outputData = maxQuoteUpdatedTime.ToString();
                        this.RequestforStockView(false, Constants.TradeRequestTranCode.TRADE_VWMAXTIMESTAMP, GenerateStockViewDashboardReqData(outputData), 1);
                        TTSession.Reference.UpdateStockViewRequestStatus(20058);
                        outputData = TTSession.Reference.MaxTradeAlertUpdatedTime;
                        this.RequestforStockView(false, Constants.TradeRequestTranCode.TC_RDALERT_BROADCAST, GenerateStockViewDashboardReqData(outputData), 1);
                        TTSession.Reference.UpdateStockViewRequestStatus(20057);
                        maxQuoteUpdatedTime = TTSession.Reference.MaxResearchUpdatedTime;
                        outputData = maxQuoteUpdatedTime.ToString();
                        this.RequestforStockView(false, Constants.TradeRequestTranCode.RESEARCHREQ, GenerateStockViewDashboardReqData(outputData), 1);
                        TTSession.Reference.UpdateStockViewRequestStatus(20052);

                        maxQuoteUpdatedTime = TTSession.Reference.MaxTradeTipsUpdatedTime;
                        outputData = maxQuoteUpdatedTime.ToString();
                        this.RequestforStockView(false, Constants.TradeRequestTranCode.TC_RDTIPS_BROADCAST, GenerateStockViewDashboardReqData(outputData), 1);
                        TTSession.Reference.UpdateStockViewRequestStatus(20068);

                        outputData = TTSession.Reference.MarketStatus.ToString();
                        this.RequestforStockView(false, Constants.TradeRequestTranCode.MARKET_STATUS, GenerateStockViewDashboardReqData(outputData), 1);
                        TTSession.Reference.UpdateStockViewRequestStatus(20056);

                        outputData = TTSession.Reference.NSEFOPreOpenStatus.ToString();
                        this.RequestforStockView(false, Constants.TradeRequestTranCode.BRODCASTFNOPREOPEN, GenerateStockViewDashboardReqData(outputData), 1);
                        // Set only after every download request has been sent, so processing does
                        // not begin on a partial set.
                        Constants.IsProcessStockViewRequest = true;

                        // On a fresh login the market watch is requested elsewhere; here it is
                        // requested again only when the session is not new.
                        if (!Constants.IsFreshLogin)
                        {
                            TTSession.Reference.RequestForMarketWatch(true);
                        }
                        break;

                    case Constants.TradeRequestTranCode.SV_TOP_ORDERS:
                        outputData = TTSession.Reference.TOPOrdersStatus;
                        this.RequestforStockView(false, Constants.TradeRequestTranCode.SV_TOP_ORDERS, GenerateStockViewDashboardReqData(outputData), 1);
                        break;
                    case Constants.TradeRequestTranCode.SV_CM_SEGMENT:
                        outputData = TTSession.Reference.CMStatus;
                        this.RequestforStockView(false, Constants.TradeRequestTranCode.SV_CM_SEGMENT, GenerateStockViewDashboardReqData(outputData), 1);
                        break;
                    case Constants.TradeRequestTranCode.SV_NSE_FO_SEGMENT:
                        outputData = TTSession.Reference.NSEFOStatus;
                        this.RequestforStockView(false, Constants.TradeRequestTranCode.SV_NSE_FO_SEGMENT, GenerateStockViewDashboardReqData(outputData), 1);
                        break;
                    case Constants.TradeRequestTranCode.TC_RDALERT_BROADCAST:
                        outputData = TTSession.Reference.MaxTradeAlertUpdatedTime.ToString();
                        this.RequestforStockView(false, Constants.TradeRequestTranCode.TC_RDALERT_BROADCAST, GenerateStockViewDashboardReqData(outputData), 1);
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogException(ex);
                // Set in the failure path too, so one failed request does not leave stock-view
                // processing stuck off.
                Constants.IsProcessStockViewRequest = true;
            }
        }

        private void RequestForStockView(Constants.TradeRequestTranCode tranCode, string outputData)
        {
            string str = GenerateStockViewDashboardReqData(outputData);
            this.RequestforStockView(false, tranCode, str, 1, 1);
        }

        private void SendMarketWatchRequestforMultipleScrip(bool isSubscribe, List<MarketWatchItem> _LtpPrice)
        {
            try
            {
                List<MarketWatchItem> marketWatchItems = this.SendMarketWatchRequest_Multiple(_LtpPrice, isSubscribe, Constants.TTModules.Stockview);
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogException(ex);
            }
        }

        /// <summary>
        /// Builds "id|clientId|data". Retail users send their RimsId as the first field and
        /// everyone else sends the fixed value 2704, e.g. "R123|C456|1700000000". Returns null if
        /// building the string throws.
        /// </summary>
        private static string GenerateStockViewDashboardReqData(string reqData)
        {
            try
            {
                if (UserInfo.UserType == Constants.UserType.RETAIL_USER)
                {
                    return string.Concat(new string[] { UserInfo.RimsId, "|", Constants.ClientId, "|", reqData });
                }
                else
                {
                    return string.Concat(new string[] { "2704", "|", Constants.ClientId, "|", reqData });
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogException(ex);
            }
            return null;
        }

        /// <summary>
        /// Builds "clientId|maxScripMasterUpdatedTime", e.g. "C456|1700000000", with no user-type
        /// prefix.
        /// </summary>
        internal string GenerateStockViewDashboardReqData()
        {
            try
            {
                string sFilterRequest = string.Empty;
                string args = Constants.ClientId + "|";
                long result = TTSession.Reference.MaxScripMasterUpdatedTime;
                return args + result.ToString();
            }

            catch (Exception ex)
            {
                Logger.Logger.Reference.LogException(ex);
            }

            return null;
        }

        /// <summary>
        /// Sends one stock-view request. A trade-server request is the report header followed by
        /// the data and a closing "|". Any other request wraps the same header in a messenger
        /// header for routing first. In both cases the payload must already be pipe-delimited.
        /// </summary>
        public void RequestforStockView(bool isTradeServerRequest, Constants.TradeRequestTranCode transCode, string actualData, int noofRecords = 1, int totalrecord = 1)
        {
            try
            {
                string request = string.Empty;
                OrderReportHeader header = new OrderReportHeader();
                header.RequestId = Constants.SessionID.ToString();
                int val = (int)transCode;
                header.TransCode = val.ToString();
                header.ClientId = Utilities.Reference.ConvertToArgument(Constants.ClientId);
                header.Version = "1.0";
                header.ServiceId = "2029";
                header.TotalRecord = totalrecord.ToString();
                header.MoreRecords = string.Empty;
                header.RefClientID = Constants.ClientId;

                if (isTradeServerRequest)
                {
                    request = header.ToString();
                    // A trailing "|" always ends the payload, so the last field is delimited like
                    // every other field.
                    request = request + actualData + "|";
                    RequestHandler.Reference.SendRequest(request, false);
                    if (Constants.IsLogReqRes)
                        Logger.Logger.Reference.LogWriteText(global::TradeTiger.StringTable.Get(31875) + request);
                }
                else
                {
                    MessengerHeader msgHeader = new MessengerHeader();
                    msgHeader.ORH = header;
                    msgHeader.RoutingKey = "HOCLient";
                    msgHeader.ClientID = Constants.ClientId;
                    msgHeader.CenterID = "1";
                    msgHeader.NoOfRec = noofRecords.ToString();
                    msgHeader.TotalRecord = totalrecord.ToString();
                    msgHeader.MoreRecords = string.Empty;
                    msgHeader.MessageCode = "2704";
                    msgHeader.MessageType = "2704";
                    msgHeader.UserType = "2704";
                    msgHeader.CoLoc = string.Empty;
                    msgHeader.InstanceId = string.Empty;
                    request = msgHeader.ToString();
                    request = request + actualData + "|";
                    RequestHandler.Reference.SendRequest(request, false);
                    if (Constants.IsLogReqRes)
                        Logger.Logger.Reference.LogWriteText(global::TradeTiger.StringTable.Get(31875) + request);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogException(global::TradeTiger.StringTable.Get(31915), ex);
            }
        }

        public void StockViewPositionLockUnlock()
        {
            try
            {
                var loadedToolWindows = MainWindow.Reference.akp.ToolWindows;
                foreach (ToolWindow toolWindow in loadedToolWindows)
                {
                    // The window name up to the first underscore is compared with a resource
                    // string. Every window that does not match calls the unlock routine, so with
                    // several such windows it runs more than once.
                    if (!toolWindow.Name.Split(new char[] { '_' })[0].Equals(global::TradeTiger.StringTable.Get(31819)))
                    {
                        TTSession.Reference.LockUnlockStockViewPosition(false);
                    }
                }
            }

            catch (Exception ex)
            {
                Logger.Logger.Reference.LogError(global::TradeTiger.StringTable.Get(32088) + ex.Message + global::TradeTiger.StringTable.Get(440) + ex.StackTrace);
            }
        }

        /// <summary>
        /// This function will determine whether the user is StockView user or not.
        /// </summary>
        /// <returns>
        /// True if user is StockView user.
        /// Exception : Default Value ie. false.
        /// </returns>
        public bool IsStockViewUser()
        {
            try
            {
                // && binds tighter than ||. The user qualifies when any of these holds: a dealer
                // flagged for stock view, a research user, or a user who has both the stock-view
                // module and its billing type.
                if (UserInfo.UserType == Constants.UserType.DEALER_USER && UserInfo.IsUserStockView
                    || UserInfo.UserType == Constants.UserType.RESEARCH_USER
                    || UserHaveModule(UserInfo.DicModule, Constants.eAccessModule.STOCKVIEW_TERMINAL)
                    && UserHaveBillingType(UserInfo.DicModule, Constants.eAccessModule.STOCKVIEW_TERMINAL))
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogException(ex);
            }

            return false;
        }

        private void ScripDetailsResearch(string formName, string researchCallStatus)
        {
            Utility.ModuleRecall(TradeTigerClient.Reference, formName, researchCallStatus, false, null, Constants.TTModules.Stockview);
        }

        /// <summary>
        /// This Event is invoked when user clicks on the header of the UCOrderButton on the bulk order panel.
        /// </summary>
        /// <param name="menu">
        /// This Parameter is provided to recognize the functionality for which 
        /// Menu is clicked.
        /// </param>
        private void UcrossSettings_OnShowBulkOrderSettings(BulkOrderFunctionalities menu)
        {
            try
            {
                switch (menu)
                {
                    case BulkOrderFunctionalities.SELL_OFFSET_FOR_MIS_FILTER_POSITION:
                        Utility.ModuleRecall(this, global::TradeTiger.StringTable.Get(24822));
                        break;
                    case BulkOrderFunctionalities.SHOW_DISCLOSEDQTY_PCT_OR_QTY:
                        MainWindow.Reference.ShowDisclosedQtyCalculator(false);
                        break;
                    case BulkOrderFunctionalities.SHOW_COVER_ORDER_RANGE_PER_SCRIP_WINDOW:
                        MainWindow.Reference.ShowCoverOrderWindow(0, false);
                        break;
                }
            }
            catch (Exception ex)
            {
                nspring.Logger.Reference.LogError(ex.ToString());
            }
        }

        private void InternalOrderInvokeMethod(string tag, Constants.BrowserOption browserOption, string url, string customerCode)
        {
            try
            {
                // While the terminal is locked, the user is asked to unlock first. The service
                // opens only if the unlock succeeded, and the success flag is then cleared so it
                // cannot be used for a later call.
                if (!Constants.IsTerminalLocked)
                {
                    MainWindow.Reference.ExecuteServicesViaEXE(tag, customerCode, browserOption == Constants.BrowserOption.OpenSecureView ? WebLinks.OpenSecure : WebLinks.OpenNewWindow);
                }
                else
                {
                    Utility.ShowXamMessageBoxPopUp(this, global::TradeTiger.StringTable.Get(11873));
                    if (MainWindow.Reference.IsUnlockSucces)
                    {
                        MainWindow.Reference.ExecuteServicesViaEXE(tag, customerCode, browserOption == Constants.BrowserOption.OpenSecureView ? WebLinks.OpenSecure : WebLinks.OpenNewWindow);
                        MainWindow.Reference.IsUnlockSucces = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogException(ex);
            }
        }
    }
}
