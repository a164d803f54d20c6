/*
 * Connects the client to order placement, the create-plan module and the research-call feed.
 * InalizeCreatePlan maps an exchange to a segment and launches the plan window. ShowOrderWindow
 * checks the lock state, login and permission before handing an order to OrderService and posting
 * a status message. Research start-up runs once: CheckForResearchLogin guards it with a
 * lock-protected flag, UpdateResearchLogin moves it onto the UI dispatcher, and ResarchCall wires
 * ResearchMaster events to the handlers here before loading master data. The populate handlers
 * check whether each call's scrip is in a market watch for its segment and pass that flag to
 * CreateResearchCall.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using System.Security.Cryptography;
using Pelralix.TradeTiger.Tools;
using System.Windows.Resources;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.OrderReport;
using System.Windows.Threading;
using System.Windows.Forms.Integration;
using Pelralix.TradeTiger.CustomMessageBox;
using System.Windows;
using Pelralix.TradeTiger.Research.Controls;
using System.Windows.Forms;
using CMBMessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;
using MessageBoxButton = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton;
using MessageBoxIcon = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon;
using SetButtonFocus = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        #region Create Plan window

        /// <summary>
        /// Method to initialise create plan window
        /// </summary>
        /// <param name="exchangeName">represents exchange name that is launching create plan</param>
        public static PlanWindow InalizeCreatePlan(Exchange exchangeName, string tradeStyle = null)
        {
            // Any exception while reading or launching the plan is logged and reported as
            // CPNotInstalled, the same result as an unrecognised status.
            try
            {
                // The message object is handed to the module loader first, and the switch below
                // then reads its canCreatePlan field.
                Ignite.IgniteCreatePlanMsg igniteCreatePlanMsg = SharedClasses.GetCreatePlan();
                bool? retval = TTModuleLoader.InvokeCreatePlan(igniteCreatePlanMsg);
                // Only CPOpened launches a window. CPNotInstalled and CPFailed are passed back
                // unchanged, and any other value falls through to CPNotInstalled.
                switch (igniteCreatePlanMsg.canCreatePlan)
                {
                    case PlanWindow.CPNotInstalled:
                        return PlanWindow.CPNotInstalled;
                    case PlanWindow.CPOpened:
                        string exchangeSegment = string.Empty;
                        // Maps each exchange pair to one segment constant; for example,
                        // Exchange.NFO gives DERIVATIVE_NS. An exchange not listed here leaves
                        // exchangeSegment empty, and the window is still launched with that empty
                        // segment.
                        switch (exchangeName)
                        {
                            case Exchange.BC:
                            case Exchange.BCM:
                                exchangeSegment = LocalConstants.CASH;
                                break;
                            case Exchange.NC:
                            case Exchange.NCF:
                                exchangeSegment = LocalConstants.CASH_NS;
                                break;
                            case Exchange.NF:
                            case Exchange.NFO:
                                exchangeSegment = LocalConstants.DERIVATIVE_NS;
                                break;
                            case Exchange.MX:
                            case Exchange.MXO:
                                exchangeSegment = LocalConstants.DERIVATIVE_BSE;
                                break;
                        }

                        // The plan window is parented to the main window, and tradeStyle is passed
                        // through as given, which is null by default.
                        CreatePlanWindow.LaunchCreatePlan2(MainWindow.Reference, exchangeSegment, tradeStyle);

                        return PlanWindow.CPOpened;
                    case PlanWindow.CPFailed:
                        return PlanWindow.CPFailed;
                    default:
                        return PlanWindow.CPNotInstalled;
                }
            }
            catch (Exception ex)
            {
                //Log Error
                GeneralEvents.Reference.LogException(ex);
                return PlanWindow.CPNotInstalled;
            }

        }

        #endregion Create Plan window
        /// <summary>
        /// Method to show Order window 
        /// </summary>
        /// <param name="orderBook">OrderInformation object presenting order details</param>
        /// <param name="isActive">bool value does order window need to be activated</param>
        public void ShowOrderWindow(OrderInfo orderBook, bool isActive)
        {
            try
            {
                // A new standard order for a user of type G returns silently here. This happens
                // before the lock, login or permission checks, so no window or message appears. A
                // null orderBook skips this guard and carries on.
                if (null != orderBook && Constants.NewOrderStatus.IsNew == orderBook.OrderStatus && (Constants.OrderType.StandardOrder == orderBook.OrderType && Constants.UserType.G == SharedClasses.GetUserType()))
                {
                    return;
                }
                // Two paths follow. An unlocked terminal goes straight to the checks and
                // placement, while a locked one must first pass UnLock.
                if (!Constants.IsTerminalLocked)
                {
                    // When this check returns false the order is not processed and LOGIN_REQUIRED
                    // is shown instead.
                    if (TermsNConditionsNotAccepted())
                    {
                        // The eligibility check applies only when the window is to be activated,
                        // so calls with isActive false skip it.
                        if (isActive && !EligibleToShowOrderwindow(orderBook))
                        {
                            return;
                        }
                        // OrderService decides whether this order may be shown. A refusal shows
                        // PERMISSION_DENIED as a warning with the first button focused.
                        if (OrderService.IsShowOrderWindow(orderBook))
                        {
                            // The scrip is refreshed before the window is shown or the order
                            // placed, so both see the updated scrip. With isActive false nothing
                            // is brought to the front, but the order is still placed below.
                            UpdateOrderScrip(orderBook); if (isActive)
                            {
                                MainWindow.Reference.ShowWindow(LocalConstants.REFERENCE);
                                ShowOrderToUI(orderBook);
                            }
                            // For F&O orders the expiry-click state is cleared every time, but the
                            // button state is updated only when the window is being activated.
                            if (ClientUtils.GetOrderTradeType(orderBook) == Constants.OrderTradeType.FnO)
                            {
                                OrderService.expClicked = false;
                                if (isActive) OrderService.UpdateExpButtonClicked(Constants.OrderType.StandardOrder);
                            }
                            // The order segment is set from the cash segment before PlaceOrder,
                            // whatever the order's trade type.
                            ClientUtils.UpdateOrderSegment(orderBook, GetExchSegment(Constants.SegmentType.Cash));
                            OrderService.PlaceOrder(orderBook);
                            // The status text depends on the global ESP quote setting. YES reports
                            // the order as placed, ORDERCONFIG reports it as sent, and null or any
                            // other value shows no message. For example, a ShortOrder under
                            // ORDERCONFIG shows the order type followed by ORDERSENT.
                            switch (orderBook.OrderType)
                            {
                                case Constants.OrderType.StandardOrder:
                                case Constants.OrderType.ShortOrder:
                                    string ESPGlobal = ESPqouteasperglobalsettings.GetGlobalESPquote();
                                    if (ESPGlobal != null && string.Equals(ESPGlobal, LocalConstants.YES))
                                    {
                                        MainWindow.Reference.ShowStatusMessage(LocalConstants.REFERENCE, orderBook.OrderType + LocalConstants.PLACED_SUCCESSFULLY);
                                    }
                                    else if (ESPGlobal != null && string.Equals(ESPGlobal, LocalConstants.ORDERCONFIG))
                                    {
                                        MainWindow.Reference.ShowStatusMessage(LocalConstants.REFERENCE, orderBook.OrderType + LocalConstants.ORDERSENT);
                                    }
                                    break;
                                // The five mutual-fund types share one fixed message rather than
                                // prefixing the order type. Order types not listed in this switch
                                // get no status message.
                                case Constants.OrderType.MFRebalance:
                                case Constants.OrderType.MFPurchase:
                                case Constants.OrderType.MFRedemption:
                                case Constants.OrderType.MFPhysicalRedemption:
                                case Constants.OrderType.MFConversionSwitch:
                                    ESPGlobal = ESPqouteasperglobalsettings.GetGlobalESPquote();
                                    if (ESPGlobal != null && string.Equals(ESPGlobal, LocalConstants.YES))
                                    {
                                        MainWindow.Reference.ShowStatusMessage(LocalConstants.REFERENCE, LocalConstants.MF_ORDER_PLACED_SUCCESSFULLY);
                                    }
                                    else if (ESPGlobal != null && string.Equals(ESPGlobal, LocalConstants.ORDERCONFIG))
                                    {
                                        MainWindow.Reference.ShowStatusMessage(LocalConstants.REFERENCE, LocalConstants.MF_ORDERSENT);
                                    }
                                    break;
                            }
                            if (isActive)
                            {
                                OrderService.ActivateOrderWinow();
                            }
                        }
                        else
                        {
                            var retValue = CMBMessageBox.Show(LocalConstants.PERMISSION_DENIED, SharedClasses.GetResourceManager(), MessageBoxButton.OK, MessageBoxIcon.Warning, SetButtonFocus.First);
                        }
                    }
                    else
                    {
                        var retValue = CMBMessageBox.Show(LocalConstants.LOGIN_REQUIRED, SharedClasses.GetResourceManager());
                    }
                }
                else
                {
                    // UnLock sets IsUnlockSucces on the main window, and only a successful unlock
                    // continues. The flag is reset to false at the end of this branch, so the next
                    // call must unlock again.
                    UnLock();
                    if (MainWindow.Reference.IsUnlockSucces)
                    {
                        // On this path eligibility is checked before the login check, the reverse
                        // of the order on the unlocked path.
                        if (isActive && !EligibleToShowOrderwindow(orderBook))
                        {
                            return;
                        }
                        if (TermsNConditionsNotAccepted())
                        {
                            if (OrderService.IsShowOrderWindow(orderBook))
                            {
                                // On this path the window is always shown and the F&O expiry state
                                // is always updated, whatever the value of isActive.
                                UpdateOrderScrip(orderBook);
                                MainWindow.Reference.ShowWindow(LocalConstants.REFERENCE);
                                ShowOrderToUI(orderBook);
                                if (ClientUtils.GetOrderTradeType(orderBook) == Constants.OrderTradeType.FnO)
                                {
                                    OrderService.expClicked = false;
                                    OrderService.UpdateExpButtonClicked(Constants.OrderType.StandardOrder);
                                }
                                OrderService.PlaceOrder(orderBook);
                                // Only StandardOrder, ShortOrder, MFRebalance and
                                // MFPhysicalRedemption get a status message on this path, each
                                // worded as the order type followed by the result text. The other
                                // mutual-fund types show none.
                                switch (orderBook.OrderType)
                                {
                                    case Constants.OrderType.StandardOrder:
                                    case Constants.OrderType.ShortOrder:
                                    case Constants.OrderType.MFRebalance:
                                    case Constants.OrderType.MFPhysicalRedemption:
                                        string ESPGlobal = ESPqouteasperglobalsettings.GetGlobalESPquote();
                                        if (ESPGlobal != null && string.Equals(ESPGlobal, LocalConstants.YES))
                                        {
                                            MainWindow.Reference.ShowStatusMessage(LocalConstants.REFERENCE, orderBook.OrderType + LocalConstants.PLACED_SUCCESSFULLY);
                                        }
                                        else if (ESPGlobal != null && string.Equals(ESPGlobal, LocalConstants.ORDERCONFIG))
                                        {
                                            MainWindow.Reference.ShowStatusMessage(LocalConstants.REFERENCE, orderBook.OrderType + LocalConstants.ORDERSENT);
                                        }
                                        break;
                                }
                                if (isActive)
                                {
                                    OrderService.ActivateOrderWinow();
                                }
                            }
                            else
                            {
                                var retValue = CMBMessageBox.Show(LocalConstants.PERMISSION_DENIED, SharedClasses.GetResourceManager(), MessageBoxButton.OK, MessageBoxIcon.Warning, SetButtonFocus.First);
                            }
                        }
                        else
                        {
                            // This login message uses OK, the warning icon and first-button focus,
                            // whereas the unlocked path passes only the text and resource manager.
                            var retValue = CMBMessageBox.Show(LocalConstants.LOGIN_REQUIRED, SharedClasses.GetResourceManager(), MessageBoxButton.OK, MessageBoxIcon.Warning, SetButtonFocus.First);
                        }
                        MainWindow.Reference.IsUnlockSucces = false;
                    }
                }
            }
            catch (Exception ex)
            {
                //Log Error
                GeneralEvents.Reference.LogException(ex);
            }
        }

        /// <summary>
        /// Method to  check whether to show Order window
        /// </summary>
        public static bool IsShowOrderWindow()
        {
            // Returns true only for EQ, CM or TT clients that meet their own condition. Any other
            // client type, or an exception, gives false.
            try
            {
                bool isTrue = false;
                switch (SharedClasses.GetClientTypeFromUserType())
                {
                    case Constants.User.EQ:
                        // EQ users qualify when the block trade id for their trading id is above
                        // zero. A null settings model, or a result of zero or below, leaves isTrue
                        // false.
                        if (SharedClasses.UserSettingsModel != null && SharedClasses.GetBlockTradeID(SharedClasses.UserSettingsModel.UserInfo.TradingId) > 0)
                        {
                            isTrue = true;
                        }
                        break;
                    case Constants.User.CM:
                        // CM users get the same block trade test, applied to the technical user
                        // settings.
                        if (SharedClasses.GetTechnicalUserSettingsModel != null && SharedClasses.GetBlockTradeID(SharedClasses.GetTechnicalUserSettingsModel.UserInfo.TradingId) > 0)
                        {
                            isTrue = true;
                        }
                        break;
                    case Constants.User.TT:
                        // TT users qualify through technical access with advanced orders enabled
                        // or, failing that, through the block trade test on the technical
                        // settings. The early return gives the same true result as setting isTrue.
                        if (SharedClasses.IsTechnicalEnabled() && Global.UserSettings.Reference.IsAdvanceOrderEnabled)
                        {
                            isTrue = true;
                        }
                        else if (SharedClasses.GetTechnicalUserSettingsModel != null && SharedClasses.GetBlockTradeID(SharedClasses.GetTechnicalUserSettingsModel.UserInfo.TradingId) > 0)
                        {
                            return true;
                        }
                        break;
                }
                return isTrue;
            }
            catch (Exception ex)
            {
                //Log Error
                GeneralEvents.Reference.LogException(ex);
            }
            return false;
        }

        #region Fundamental data&Research calls

        /// <summary>
        /// Sends getID unchanged through the shared DataSyncProxy instance, with the same false
        /// flag that the subscription request below uses.
        /// </summary>
        private void InitialScripGet(string getID)
        {
            DataSyncProxy.GetInstance().SendRequest(getID, false);
        }

        #region Research Call method

        private void ResarchCall()
        {
            try
            {
                // Each event and its Base variant are bound to the same handler, so both sources
                // reach one code path. Handlers are attached before the exchanges are updated and
                // master data is loaded, so events raised during the load are received.
                ResearchMaster.OBJResearchMasterHolder.OnMasterLoadCompletd += new ResearchMaster.OnMasterLoadCompletedHandler(TradeTigerClient_OnMasterLoadCompleted);
                ResearchMaster.OBJResearchMasterHolder.OnMasterLoadCompletedBase += new ResearchMaster.OnMasterLoadCompletedHandler(TradeTigerClient_OnMasterLoadCompleted);
                ResearchMaster.OBJResearchMasterHolder.OnScripRequest += new OnScripReqHandler(OBJResearchMasterHolder_OnScripReq);
                ResearchMaster.OBJResearchMasterHolder.OnScripRequestBase += new OnScripReqHandler(OBJResearchMasterHolder_OnScripReq);
                ResearchMaster.OBJResearchMasterHolder.OnPopulateResearcCall += TradeTigerClient_OnPopulateResearcCall;
                ResearchMaster.OBJResearchMasterHolder.OnPopulateResearcCallBase += TradeTigerClient_OnPopulateResearcCall;
                ResearchMaster.OBJResearchMasterHolder.OnHighlightCall += TradeTigerClient_OnHighlightCall;
                ResearchMaster.OBJResearchMasterHolder.OnHighlightCallBase += TradeTigerClient_OnHighlightCall;
                ResearchMaster.OBJResearchMasterHolder.OnScripAdd += TradeTigerClient_OnScripAdd;
                ResearchMaster.OBJResearchMasterHolder.OnScripAddBase += TradeTigerClient_OnScripAdd;
                ResearchMaster.OBJResearchMasterHolder.OnScripInMarketWatch += TradeTigerClient_OnScripInMarketWatch;
                ResearchMaster.OBJResearchMasterHolder.OnScripInMarketWatchBase += TradeTigerClient_OnScripInMarketWatch;
                // Exchanges are updated first, then master data is loaded, and the subscribe call
                // is requested last.
                ResearchMaster.OBJResearchMasterHolder.UpdateExchanges();
                ResearchMaster.OBJResearchMasterHolder.LoadMasterData();
                ResearchMaster.OBJResearchMasterHolder.GetSubscribeCall();
            }
            catch (Exception ex) { GeneralEvents.Reference.LogException("Error in ResarchCall " + ex); }
        }
        /// <summary>
        /// ResearchMaster Method to update research login
        /// </summary>
        public void UpdateResearchLogin()
        {
            try
            {
                // ResarchCall is made to run on the main window's dispatcher thread. From another
                // thread it is queued with BeginInvoke, and this method returns before ResarchCall
                // has run. On the UI thread it runs at once.
                if (SMProxy.GetCurrentDispatcher() != MainWindow.Reference.Dispatcher)
                {
                    MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (System.Threading.ThreadStart)delegate
                    {
                        ResarchCall();
                    });
                }
                else
                {
                    ResarchCall();
                }
            }
            catch (Exception ex) { GeneralEvents.Reference.LogException(ex); }
        }

        /// <summary>
        /// Method to indicate AdvResearch call comes
        /// </summary>
        /// <param name="call"></param>
        private void TradeTigerClient_OnPopulateResearcCall(AdvancedResearchCall call)
        {
            // The flag is declared outside the loop. If the lookup for one entry throws, the
            // exception is logged and that entry is passed on with the previous entry's flag, or
            // with false for the first entry.
            bool _Isexchange = false;

            AdvancedResearchCall data = (AdvancedResearchCall)call;
            // CreateResearchCall is called once per ResearchCallBaseData entry, each time with the
            // whole call object and that entry's flag. An empty list creates nothing.
            foreach (ResearchCallBaseData callbaseData in data.ResearchCallData)
            {
                try
                {
                    // The flag is true only when the scrip code is a key in the segment's
                    // ScripInMarketWatch and its value holds at least one element. For example, NC
                    // with the code present and two entries gives true, while a code that is
                    // present but empty, or absent, gives false. A segment other than NC, BC, NF,
                    // MX or NX always gives false.
                    switch (ClientUtils.GetSegment(callbaseData.SegType))
                    {
                        case "NC":
                            //check for exchange

                            _Isexchange = this.FeedServerExchanges.NCExchange.ScripInMarketWatch.ContainsKey(callbaseData.ScripCode) ? this.FeedServerExchanges.NCExchange.ScripInMarketWatch[callbaseData.ScripCode].ToList().Count > 0 ? true : false : false;
                            break;
                        case "BC":
                            //check for exchange

                            _Isexchange = this.FeedServerExchanges.BCExchange.ScripInMarketWatch.ContainsKey(callbaseData.ScripCode) ? this.FeedServerExchanges.BCExchange.ScripInMarketWatch[callbaseData.ScripCode].ToList().Count > 0 ? true : false : false;
                            break;
                        case "NF":
                            //check for exchange
                            _Isexchange = this.FeedServerExchanges.NFExchange.ScripInMarketWatch.ContainsKey(callbaseData.ScripCode) ? this.FeedServerExchanges.NFExchange.ScripInMarketWatch[callbaseData.ScripCode].ToList().Count > 0 ? true : false : false;
                            break;
                        case "MX":
                            //check for exchange
                            _Isexchange = this.FeedServerExchanges.MXExchange.ScripInMarketWatch.ContainsKey(callbaseData.ScripCode) ? this.FeedServerExchanges.MXExchange.ScripInMarketWatch[callbaseData.ScripCode].ToList().Count > 0 ? true : false : false;
                            break;
                        case "NX":
                            //check for exchange
                            _Isexchange = this.FeedServerExchanges.NXExchange.ScripInMarketWatch.ContainsKey(callbaseData.ScripCode) ? this.FeedServerExchanges.NXExchange.ScripInMarketWatch[callbaseData.ScripCode].ToList().Count > 0 ? true : false : false;
                            break;
                        default:
                            _Isexchange = false;
                            break;
                    }
                }
                catch (Exception ex) { GeneralEvents.Reference.LogException(ex); }

                ResearchMaster.OBJResearchMasterHolder.CreateResearchCall(_Isexchange, data);
            }
        }
        /// <summary>
        /// Method to indicate Sample Research call comes
        /// </summary>
        /// <param name="e"></param>
        private void TradeTigerClient_OnPopulateResearcCall(SimpleResearchCall e)
        {
            bool _Isexchange = false;
            try
            {

                // This is the same market-watch test as in the advanced handler, applied to the
                // single scrip of a simple call. If the lookup throws, CreateResearchCall is
                // skipped and only the error is logged.
                switch (ClientUtils.GetSegment(e.SegType))
                {
                    case "NC":
                        //check for exchange
                        _Isexchange = this.FeedServerExchanges.NCExchange.ScripInMarketWatch.ContainsKey(e.ScripCode) ? this.FeedServerExchanges.NCExchange.ScripInMarketWatch[e.ScripCode].ToList().Count > 0 ? true : false : false;
                        break;
                    case "BC":
                        //check for exchange
                        _Isexchange = this.FeedServerExchanges.BCExchange.ScripInMarketWatch.ContainsKey(e.ScripCode) ? this.FeedServerExchanges.BCExchange.ScripInMarketWatch[e.ScripCode].ToList().Count > 0 ? true : false : false;
                        break;
                    case "NF":
                        //check for exchange
                        _Isexchange = this.FeedServerExchanges.NFExchange.ScripInMarketWatch.ContainsKey(e.ScripCode) ? this.FeedServerExchanges.NFExchange.ScripInMarketWatch[e.ScripCode].ToList().Count > 0 ? true : false : false;
                        break;
                    case "MX":
                        //check for exchange
                        _Isexchange = this.FeedServerExchanges.MXExchange.ScripInMarketWatch.ContainsKey(e.ScripCode) ? this.FeedServerExchanges.MXExchange.ScripInMarketWatch[e.ScripCode].ToList().Count > 0 ? true : false : false;
                        break;
                    case "NX":
                        //check for exchange
                        _Isexchange = this.FeedServerExchanges.NXExchange.ScripInMarketWatch.ContainsKey(e.ScripCode) ? this.FeedServerExchanges.NXExchange.ScripInMarketWatch[e.ScripCode].ToList().Count > 0 ? true : false : false;
                        break;
                    default:
                        _Isexchange = false;
                        break;
                }
                ResearchMaster.OBJResearchMasterHolder.CreateResearchCall(_Isexchange, e);
            }
            catch (Exception ex) { GeneralEvents.Reference.LogException(ex); }
        }

        /// <summary>
        /// Method to update Call Snapshot
        /// </summary>
        /// <param name="strCallID"></param>
        /// <param name="strWindowName"></param>
        private void TradeTigerClient_OnHighlightCall(string strCallID, string strWindowName)
        {
            // Routes the call id to the watch control named by strWindowName. A null control or an
            // unknown window name does nothing.
            switch (strWindowName)
            {
                case LocalConstants.CALLHIGHLIGHT_WATCH:
                    if (null != UCResearchWatch) UCResearchWatch.CloseAndUpdateMessageBoxChild(strCallID);
                    break;
                case LocalConstants.CALLHIGHLIGHT_STRATEGYWATCH:
                    if (null != UCStrategyWat) UCStrategyWat.CloseAndUpdateMessageBoxChild(strCallID);
                    break;
                case LocalConstants.CALLHIGHLIGHT_COMM:
                    if (null != UCCommWat) UCCommWat.CloseAndUpdateMessageBoxChild(strCallID);
                    break;
                case LocalConstants.CALLHIGHLIGHT_CURRENCYFUNDAMENTAL:
                    if (null != UCCurrFundWatch) UCCurrFundWatch.CloseAndUpdateMessageBoxChild(strCallID);
                    break;
                case LocalConstants.CALLHIGHLIGHT_CURRENCYTECHNICAL:
                    if (null != UCCurrTechWatch) UCCurrTechWatch.CloseAndUpdateMessageBoxChild(strCallID);
                    break;
            }
        }

        /// <summary>
        /// Method to update subscribe calls
        /// </summary>
        public void CheckForResearchLogin()
        {
            bool _IsInitializeCalls = false;
            // The lock makes the test and the set of IsReserchCallsInitialized a single step. With
            // two concurrent callers only the first sees false and starts research, and the second
            // skips it. The flag is not reset here, so later calls do nothing.
            lock (Constants.ReserchCallsInitializeLocker)
            {
                if (!Constants.IsReserchCallsInitialized)
                {
                    Constants.IsReserchCallsInitialized = true;
                    _IsInitializeCalls = true;
                }
                else
                {
                    _IsInitializeCalls = false;
                }
            }
            if (_IsInitializeCalls)
            {
                // UpdateResearchLogin runs outside the lock, so the dispatcher hop and event
                // wiring do not hold it.
                UpdateResearchLogin();
            }
        }
        /// <summary>
        /// Method to send the research calls subscription request
        /// </summary>
        public void SendResearchSubscriptionRequest()
        {
            try
            {
                // The header is filled first and then attached to the subscribe data before
                // serialising. Numeric codes are written as strings, and the order type combines
                // 15003 with RESREQUESTTYPE through FormatRequestCode.
                OrderReportHeader orderRecord = SharedClasses.GetOrderInfoHeader();
                orderRecord.SetSessionId(Constants.SessionID.ToString());
                orderRecord.SetUcc(15011.ToString());
                orderRecord.SetOrderType(ClientUtils.FormatRequestCode(15003.ToString(), LocalConstants.RESREQUESTTYPE));
                orderRecord.SetExchange(LocalConstants.RESEXCHANGE);
                orderRecord.SetSegment(LocalConstants.ORDOTHERS);
                orderRecord.SetSubSegment(LocalConstants.ORDOTHERS);
                orderRecord.SetOption(string.Empty);
                orderRecord.SetStyle(LocalConstants.STYLE);
                ResearchSubscribeData data = SharedClasses.GetResearchSubscribeData();
                data.SetHeader(orderRecord);
                // Currency users are identified by their client exchange id with an empty branch
                // id. Other users send the CPU id as the branch id and an empty user id. Both
                // kinds send the CPU id as the session.
                if (SharedClasses.GetUserType() == Constants.UserType.CURRENCY)
                {
                    data.SetBranchId(string.Empty);
                    data.SetUserId(SharedClasses.GetClientExchageId());
                    data.SetUserSes(SharedClasses.GetCPUId());
                }
                else
                {
                    data.SetBranchId(SharedClasses.GetCPUId());
                    data.SetUserId(string.Empty);
                    data.SetUserSes(SharedClasses.GetCPUId());
                }
                // Member id, trading password, UCC, segment and option get the same fixed values
                // for every user type.
                data.SetMemberId(Constants.Zero);
                data.SetTrdPass(string.Empty);
                data.SetUcc(Constants.Zero);
                data.SetSegment(LocalConstants.ORDOTHERS);
                data.SetOption(string.Empty);
                // The request is sent as the string form of the data object. A failure is logged
                // with the CALLSUBSCRIBE prefix, the message and the stack trace, and the request
                // is not retried.
                DataSyncProxy.GetInstance().SendRequest(data.ToString(), false);
            }
            catch (Exception exception)
            {

                GeneralEvents.Reference.LogException(LocalConstants.CALLSUBSCRIBE + exception.Message + exception.StackTrace);
            }

        }
        #endregion Research Call method

        #endregion
    }
}
