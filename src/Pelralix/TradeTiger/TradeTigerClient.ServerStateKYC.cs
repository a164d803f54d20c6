using System;
using System.IO;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TraderLibrary;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        private void SaveReminder(string reminder)
        {
            // Delegates to Utils.SaveReminder with this window as the first argument; the string
            // is passed through unchanged.
            Utils.SaveReminder(this, reminder);
        }

        /// <summary>
        /// Maps a link name to its URL and opens it in the in-app browser. AlgoTradeing is the one
        /// case that returns early, opening the manual through its own call and never reaching the
        /// lock check. A name with no case leaves url empty, and that empty url is still passed to
        /// the browser.
        /// </summary>
        private void OpenLink(Constants.LinkName linkName, Constants.BrowserOption browserOption)
        {
            try
            {
                string url = string.Empty;
                switch (linkName)
                {
                    case Constants.LinkName.CndOrderwithBracketDemo:
                        url = WebLinks.LinkCndOrderBracketDemo;
                        break;
                    case Constants.LinkName.TrailingSL:
                        url = WebLinks.LinkTSL;
                        break;
                    case Constants.LinkName.GTDWebPage:
                        url = WebLinks.LinkMyGTD;
                        break;
                    case Constants.LinkName.BKTCALLS:
                        url = WebLinks.LinkBKTOrder;
                        break;
                    case Constants.LinkName.BKTTSLPage:
                        url = WebLinks.LinkBKTTSL;
                        break;
                    case Constants.LinkName.AlgoTradeing:
                        Utils.OpenAlgoUserManualDocumentation(TradeTigerClient.Reference);
                        return;
                }
                // While the terminal is locked, the page opens only after the unlock recorded
                // through SaveReminder succeeds.
                if (!Constants.IsTerminalLocked)
                {
                    WebLinks.OpenBrowserWindow(TradeTigerClient.Reference, url, "Pelralix Trade Tiger", browserOption.ToString());
                }
                else
                {
                    SaveReminder("Window Location5");
                    if (MainWindow.Reference.IsUnlockSucces)
                    {
                        WebLinks.OpenBrowserWindow(TradeTigerClient.Reference, url, "Pelralix Trade Tiger", browserOption.ToString());
                        // The success flag is cleared after one use, so a single unlock opens at
                        // most one page and the next locked request has to unlock again.
                        MainWindow.Reference.IsUnlockSucces = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed, so a bad link never propagates to the
                // caller.
                Logger.Logger.GetLoggerInstance().LogError(ex);
            }
        }

        /// <summary>
        /// Terminates the terminal with a buy or sell warning depending on the order's trade type.
        /// ETBuy is grouped with Buy, and both MF exit sells are grouped with Sell. Any other type
        /// returns without acting.
        /// </summary>
        private void ShowTradeWarning(OrderInfo orderInfo)
        {
            switch (Utils.OrderTradeTypes(orderInfo))
            {
                case Constants.OrderTradeType.Buy:
                case Constants.OrderTradeType.ETBuy:
                    Utils.TerminateTerminal(TradeTigerClient.Reference, MessageInfo.TradeWarningBuy);
                    break;
                case Constants.OrderTradeType.Sell:
                case Constants.OrderTradeType.MFEx90Sell:
                case Constants.OrderTradeType.MFEx365_360Sell:
                    Utils.TerminateTerminal(TradeTigerClient.Reference, MessageInfo.TradeWarningSell);
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Only url and path are used; name and type are accepted but ignored. A download failure
        /// is logged, not rethrown.
        /// </summary>
        private void DownloadDocument(string name, string path, string type, string url)
        {
            try
            {
                Utils.DownloadFCDocument(url, path);
            }
            catch (Exception ex)
            {
                Logger.Logger.GetLoggerInstance().LogError(ex);
            }
        }

        /// <summary>
        /// Builds a NormalOrder window and wires its events to this client. OnTickReq and
        /// OnOrderTradeConfirm both route to TradeReqSendFromNormalOrder.
        /// </summary>
        internal void TestPreProcessing()
        {
            try
            {
                this.oNormalOrderWindow = new NormalOrder();
                // The multiple-scrip handler is created first and attached last, after the other
                // subscriptions.
                NormalOrder.OnMultipleScripAddedHanlder hanlder = new NormalOrder.OnMultipleScripAddedHanlder(this.MultipleScripAddedFromMFOrderWindow);
                this.oNormalOrderWindow.WindowSize += new NormalOrder.OnWindowSizewHandler(this.UpdateWindowSize);
                this.oNormalOrderWindow.OnScripReq += new NormalOrder.OnReqForOrderHandler(this.callScripWindow);
                this.oNormalOrderWindow.OnOrderTradeConfirm += new NormalOrder.OnOrderTradeConfirmationHandler(this.TradeReqSendFromNormalOrder);
                this.oNormalOrderWindow.OnTickReq += new NormalOrder.OnTickReqForOrderHandler(this.TradeReqSendFromNormalOrder);
                this.oNormalOrderWindow.OnMultipleScripAdded += hanlder;
            }
            catch (Exception ex)
            {
                Logger.Logger.GetLoggerInstance().LogError(ex);
            }
        }

        internal void TestPreProcessing2()
        {
            try
            {
                // Each call creates a new terms window and subscribes to it, replacing the field's
                // previous instance.
                this.oTermsnConditionWindow = new UCTermsAndCondition();
                this.oTermsnConditionWindow.OnScripReq += new UCTermsAndCondition.OnRequestHandler(this.oTermsnConditionWindow_OnScripReq);
            }
            catch (Exception ex)
            {
                Logger.Logger.GetLoggerInstance().LogError(ex);
            }
        }

        private void oTermsnConditionWindow_OnScripReq(string scriptRecon)
        {
            try
            {
                // Forwards the terms window's request to the SM client, passing false as the
                // second argument.
                this.SMClient.SendRequest(scriptRecon, false);
            }
            catch (Exception ex)
            {
                Logger.Logger.GetLoggerInstance().LogError(ex);
            }
        }

        /// <summary>
        /// Returns true only when both the TM and SM primary channels are in the Opened state. A
        /// null TMClient or SMClient yields false. A null PrimClient or PrimSClient is not caught
        /// here and throws.
        /// </summary>
        public bool IsServerConnected()
        {
            bool flag = false;
            if (this.TMClient != null && (CommunicationState.Opened == this.TMClient.PrimClient.State && this.SMClient != null) && CommunicationState.Opened == this.SMClient.PrimSClient.State)
                flag = true;
            return flag;
        }

        public bool IsAnySingleServerConnected()
        {
            bool flag = false;
            try
            {
                // The && binds tighter than ||, so this is true when either client is non-null
                // with its primary channel Opened.
                if (this.TMClient != null && CommunicationState.Opened == this.TMClient.PrimClient.State || this.SMClient != null && CommunicationState.Opened == this.SMClient.PrimSClient.State)
                    flag = true;
            }
            catch (Exception)
            {
                // Any exception while reading channel state is treated as not connected.
                return false;
            }
            return flag;
        }

        /// <summary>
        /// On trading-server disconnect, expired GTD orders are deleted and the feed side is logged
        /// off before the UI clean-up runs.
        /// </summary>
        public void OnTradingServerDisconn()
        {
            try
            {
                NormalOrder.DeleteExpiredGTD();
                this.FeedServerLoggedOff();
                try
                {
                    // AfterTMClientDisConnect is run on the application dispatcher. It is called
                    // directly when already on that thread, otherwise through a synchronous
                    // Invoke, so this method returns only after the clean-up has finished.
                    if (Application.Current.Dispatcher == Dispatcher.CurrentDispatcher)
                    {
                        TradeTigerClient.Reference.AfterTMClientDisConnect();
                    }
                    else
                    {
                        Application.Current.Dispatcher.Invoke(new Action(() => TradeTigerClient.Reference.AfterTMClientDisConnect()), DispatcherPriority.Normal);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Logger.GetLoggerInstance().LogEvents("OnTradingServerDisconn App.Current<:<" + ex.Message + ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetLoggerInstance().LogEvents("OnTradingServerDisconn<:<" + ex.Message + ":>:>" + ex.StackTrace);
            }
        }

        /// <summary>
        /// An uncompiled copy of FeedServerLoggedOn with its steps that read names nothing declares, in their order; the
        /// compiled FeedServerLoggedOn holds the others.
        /// </summary>
        public void FeedServerLoggedOn()
        {
            try
            {
                Utils.EnableHeartBeat(TradeTigerClient.Reference.TimerFSHeartBeat, true);
                TimerManager.StartHeartBeatTimer(TradeTigerClient.Reference.TimerFSHeartBeat);
                this.CloseReconnectionAlert();
                if (WorkSpaces.Default.HideRibbon == true)
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new ThreadStart(this.HideRibbonOnClick));
                }
                // The reconnection timer is stopped so that it does not start another attempt now
                // that the session is up.
                StopReconnectionTimer();
                if (Constants.IsValidDisconnection)
                {
                    this.SetReconnectionButtonEnable(false);
                    TradeTigerWindows.GetTradeTigerDllsOpenStatus(TradeTigerClient.Reference, "MarketWatch", false);
                    // Market data is queued at Normal priority and index subscriptions at
                    // Background priority, so on the dispatcher the watch data is restored before
                    // the indices.
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(this.SubscribeMarketDataOnReconnection));
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new ThreadStart(this.SubscribeIndexOnReconnection));
                    this.GetNetPosition();
                    CommonRequest.SendNetworthdata(TradeTigerClient.Reference);

                    // A scrip-mapper request or AIS request left pending is resent only if one was
                    // saved before the drop.
                    if (this.HttpCallScripaddMsg != null)
                    {
                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new ThreadStart(() => this.SendFeedReqtoScripMapper(this.HttpCallScripaddMsg)));
                    }
                    if (this.AISReq != null)
                    {
                        Feed.SendRequest(this.AISReq);
                    }
                    if (FeedWaitWindow.FdWaitAlert != null)
                        FeedWaitWindow.FdWaitAlert.CloseAlert(true);
                    if (this.IndicesGrid != null)
                        this.IndicesGrid.RefreshGrid();
                }
                else
                {
                    TimerManager.ResetDisconnectAlert(TradeTigerClient.Reference);
                    this.SetReconnectionButtonEnable(true);
                    // DumpFCfile runs only when neither HFfeed nor HFOrder reports a connection;
                    // otherwise the two states are logged.
                    if (!HFfeed.IsConnect && (!HFOrder.IsConnect))
                        DumpFCfile();
                    else
                        Logger.Logger.GetLoggerInstance().LogEvents("***---- Either Feed or Order Connected but Ever HFfeed.IsConnect : " + HFfeed.IsConnect.ToString() + " HFOrder.IsConnect : " + HFOrder.IsConnect.ToString());
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new ThreadStart(this.LoggedInInitializations));
                    try
                    {
                        // The Excel add-in app has no news panels, so news is requested only for
                        // panels that already exist.
                        if (Constants.AppID != Constants.AppIDs.IGNITE_Excel_App)
                        {
                            if (TradeTigerClient.Reference.MarketWatchWindows != null)
                                RequestToServer(TradeTigerClient.Reference, Constants.NewsNeventsModuleType.Market_Watch);
                            if (TradeTigerClient.Reference.NewCA != null)
                                RequestToServer(TradeTigerClient.Reference, Constants.NewsNeventsModuleType.CA_NEWS_RELEVANT);
                            if (TradeTigerClient.Reference.NewEarnings != null)
                                RequestToServer(TradeTigerClient.Reference, Constants.NewsNeventsModuleType.EARNINGS_NEWS_RELEVANT);
                            if (TradeTigerClient.Reference.NewMacro != null)
                                RequestToServer(TradeTigerClient.Reference, Constants.NewsNeventsModuleType.GLOBAL_EVENTS_NEWS_RELEVANT);
                            if (TradeTigerClient.Reference.NewIpo != null)
                                RequestToServer(TradeTigerClient.Reference, Constants.NewsNeventsModuleType.IPO_NEWS_RELEVANT);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Logger.GetLoggerInstance().LogEvents(ExceptionUtility.FormatException(ex));
                    }
                }
                // From here on the steps run on both paths, reconnect and first login.
                this.AddReqForNonMandatoryFields();
                this.AddResForNonMandatoryFields();
                this.AddInitReqForNonMandatoryFields();
                this.AddReqForLimitationOnOrderFields();
                this.AddResForLimitationOnOrderFields();
                this.AddInitReqForLimitationOnOrderFields();
                // The JSON is built by concatenating the connection flag, a label and the server
                // name with a trailing quote and brace. It is sent to the feed web view after the
                // stored responses are reset.
                string json = string.Concat(Convert.ToString(Constants.FeedConnectionFlag), "Web View Response For Feed", Constants.FeedServerName, "\"}");
                Utils.ResetWebViewResponse(Utils.WebViewResponses);
                Utils.SendJsonResponse(Utils.FeedWebView, json, 256);
                this.ConnectFeedToHost();
                this.RepeatLastOrder();
                // The UI controls can be touched only on the dispatcher thread, so from another
                // thread the updates are queued in the background.
                if (!Application.Current.Dispatcher.CheckAccess())
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new ThreadStart(() =>
                    {
                        if (Constants.AppID != Constants.AppIDs.IGNITE_Excel_App)
                            MainWindow.Reference.RGCapGainRpts.Visibility = Visibility.Visible;
                        TradeTigerClient.Reference.ControlEnvironmentCheckBox.IsChecked = AppSettings.Default.controlEnvironMent;
                    }));
                }
                else
                {
                    if (Constants.AppID != Constants.AppIDs.IGNITE_Excel_App)
                        MainWindow.Reference.RGCapGainRpts.Visibility = Visibility.Visible;
                    TradeTigerClient.Reference.ControlEnvironmentCheckBox.IsChecked = AppSettings.Default.controlEnvironMent;
                }
                CommonRequest.SendOPMarginSegmentwise(TradeTigerClient.Reference);
                CommonRequest.SendSOPMarginSegmentwise(TradeTigerClient.Reference);
                RequestInfoCommand.SendRequest_CDSL(TradeTigerClient.Reference);
                this.isSaveOnLoggoff = false;
                MenuSetting.MenuSettingsOnFeedConnected(TradeTigerClient.Reference);
                if (Constants.AppID != Constants.AppIDs.IGNITE_Excel_App)
                {
                    // This uses a synchronous Invoke, unlike the neighbouring BeginInvoke calls,
                    // so SendMyAccADBASI has completed before the portfolio callbacks are
                    // assigned.
                    if (!Application.Current.Dispatcher.CheckAccess())
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new ThreadStart(this.SendMyAccADBASI));
                    else
                        this.SendMyAccADBASI();
                }
                // The callbacks are assigned with =, not +=, so a repeated log-on replaces them
                // instead of stacking duplicate handlers.
                ReportServices.PortfolioCustomData.OnCrudPortfolio = new Action<Constants.TradeRequestTranCode, ResponseAddNewPortfolio>(this.OnPortfolioCrud);
                ReportServices.PortfolioCustomData.OnCrudStocks = new Action<Constants.TradeRequestTranCode, ResponseDelPortfolio>(this.OnPortfolioStocksCrud);
                ReportServices.PortfolioData.OnDataCompleted = new Action<Constants.TradeRequestTranCode>(this.OnPortfolioDataCompleted);

                // The market status request and EOD items are sent only while cm is false.
                if (!this.cm)
                {
                    MarketStatusRequest.SendRequestToServer(null);
                    if (!Application.Current.Dispatcher.CheckAccess())
                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new ThreadStart(this.SendEODITEm));
                    else
                        this.SendEODITEm();
                }
                if (TradeTigerClient.Reference.AddScripWindow != null)
                {
                    if (!Application.Current.Dispatcher.CheckAccess())
                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new ThreadStart(() => GetPriceAlert(TradeTigerClient.Reference.AddScripWindow)));
                    else
                        GetPriceAlert(TradeTigerClient.Reference.AddScripWindow);
                }

                Constants.ExceptionCount = ExceptionCount;
                try
                {
                    // Off the dispatcher thread, only the core version fetch is queued. The Excel
                    // kill prompt runs only when this code is already on the dispatcher thread and
                    // the app is the Excel add-in.
                    if (!Application.Current.Dispatcher.CheckAccess())
                    {
                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new System.Threading.ThreadStart(this.FetchCoreVersionCode));
                    }
                    else if (Constants.AppID == Constants.AppIDs.IGNITE_Excel_App)
                    {
                        if (RegistryOperations.GetAddInLocation() == "NotKill")
                        {
                            // Choosing Retry kills Excel; Cancel leaves it running.
                            if (CustomMessageBox.CustomMessageBox.Show(WebLinks.CommOptionMsg, Constants.AppTitle
                                    , CustomMessageBox.CustomMessageBox.MessageBoxButton.RetryCancel
                                    , CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Retry)
                            {
                                this.KillExcel();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Logger.GetLoggerInstance().LogEvents("Post GetPriceAlert Issues<:<" + ex.Message + ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetLoggerInstance().LogEvents("FeedServerLoggedOn<:<" + ex.Message + ":>:>" + ex.StackTrace);
            }

            // These four UI steps are queued even when the block above threw, because they sit
            // outside its try. Equal Normal priority keeps them in this order.
            System.Windows.Threading.DispatcherOperation call_TimerToRemoveBroadCastText = Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(this.BindFormField));
            System.Windows.Threading.DispatcherOperation call_CallPendingLoginFormHandle = Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Threading.ThreadStart(this.CallPendingLoginFormHandle));
            System.Windows.Threading.DispatcherOperation call_BlockOrUnblockExchange = Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Threading.ThreadStart(this.BlockOrUnblockExchange));
            System.Windows.Threading.DispatcherOperation call_BlockOrUnblockProduct = Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Threading.ThreadStart(this.BlockOrUnblockProduct));
        }

        /// <summary>
        /// For retail clients, the re-KYC popup is shown when any of the four re-KYC flags is set.
        /// </summary>
        public void ShowReKYC()
        {
            try
            {
                if (Constants.UserType == Constants.UserType.RetailClient)
                {
                    var reKYCFlag = GetReKycFlags();

                    if (reKYCFlag.Item1 || reKYCFlag.Item2 || reKYCFlag.Item3 || reKYCFlag.Item4)
                    {
                        ReKYCPopup reKYCPopup = ShowReKyCPopup(reKYCFlag);
                        reKYCPopup.SetOwner(TradeTigerClient.Reference);
                        reKYCPopup.OnOpenLink = OnReKYCPopupLinkClick;

                        // The popup is shown once non-modally and then again through ShowDialog.
                        // Message boxes raised meanwhile are parented to it.
                        var dialogResult = reKYCPopup.Show();
                        CustomMessageBox.TradeTigerMessageBox.SetCurrentParent = reKYCPopup;
                        var dialogResultWithNull = reKYCPopup.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetLoggerInstance().LogEvents("ShowReKYC" + ExceptionUtility.FormatException(ex));
            }
            // The message-box parent is reset after the try block, whether or not it succeeded, so
            // later boxes do not attach to the closed popup.
            CustomMessageBox.TradeTigerMessageBox.SetCurrentParent = null;
        }

        /// <summary>
        /// Dispatches a popup link key to its action. A null or unknown key does nothing.
        /// </summary>
        private void OnReKYCPopupLinkClick(string clickedType)
        {
            try
            {
                if (clickedType != null)
                {
                    switch (clickedType)
                    {
                        case "mrERLPAN":
                            WebLinks.OpenBrowserWindow(TradeTigerClient.Reference, WebLinks.PANAadhaarLink, "Pelralix Trade Tiger", WebLinks.OpenNewWindow);
                            break;

                        case "NomineeUpdate":
                            // A null nominee response and an API failure both show the same error
                            // prefix, but only the failure appends the API message.
                            var nomineeDetails = ReKYCPopup.GetNomineeDetails();
                            if (nomineeDetails != null)
                            {
                                if (ReKYCPopup.IsNomineeUpdateApiFailure(nomineeDetails) == SucessFailure.Sucess)
                                {
                                    WebLinks.OpenBrowserWindow(TradeTigerClient.Reference,
                                        $"{ReKYCPopup.ReKYCPopUpInfoLinks(nomineeDetails)}", "Pelralix Trade Tiger", WebLinks.OpenNewWindow);
                                }
                                else
                                {
                                    CustomMessageBox.CustomMessageBox.Show("Nominee Details API Error for your client Id. Message : " + ReKYCPopup.ReKYCPopUpNomApiFailure(nomineeDetails), Messages.OfflineOperationTitle);
                                    Logger.Logger.GetLoggerInstance().LogActionButtonResponse("Nominee Details API Error for your client Id. Message : " + ReKYCPopup.ReKYCPopUpNomApiFailure(nomineeDetails));
                                }
                            }
                            else
                            {
                                CustomMessageBox.CustomMessageBox.Show("Nominee Details API Error for your client Id. Message : ", Messages.OfflineOperationTitle);
                                Logger.Logger.GetLoggerInstance().LogActionButtonResponse("Nominee Details API Error for your client Id. Message : ");
                            }
                            break;

                        case "S1CToReKYC":
                            this.CKYCKRAOpenLink();
                            break;

                        case "S2OptOutOfNominee":
                            this.NomineeOptOutSubmit();
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetLoggerInstance().LogEvents("OnReKYCPopupLinkClick" + ExceptionUtility.FormatException(ex));
            }
        }

        /// <summary>
        /// In the new KYC flow, the URL is built from the dormancy token and a per-user link, and
        /// only INA and SKS users get one. In the old flow, the built value is posted to kycLink as
        /// the body. Either way, nothing opens when the result is empty.
        /// </summary>
        public void ProcessKYC()
        {
            try
            {
                string link = string.Empty;

                if (Constants.IsNewKYC)
                {
                    if (Weblinks.GetCurrentUser == Constants.User.INA)
                    {
                        link = Utils.ProcessKYCUrl(TradeTigerClient.Reference, WebLinks.PreDormancyToken, WebLinks.DormancyNormalLink);
                    }
                    else if (Weblinks.GetCurrentUser == Constants.User.SKS)
                    {
                        link = Utils.ProcessKYCUrl(TradeTigerClient.Reference, WebLinks.PreDormancyToken, WebLinks.DormancyPBLink);
                    }
                    if (!string.IsNullOrEmpty(link))
                    {
                        WebLinks.OpenBrowserWindow(TradeTigerClient.Reference, link, "Pelralix Trade Tiger", WebLinks.OpenNewWindow);
                    }
                }
                else
                {
                    link = Utils.ProcessKYCUrl(TradeTigerClient.Reference, null, null);
                    if (!string.IsNullOrEmpty(link))
                    {
                        Utils.PostInPelralixBrowser(TradeTigerClient.Reference, WebLinks.kycLink, "Pelralix Trade Tiger", link);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetLoggerInstance().LogEvents("ProcessKYC" + ExceptionUtility.FormatException(ex));
            }
        }

        /// <summary>
        /// To show Nominee screen when nominee details are not updated
        /// </summary>
        private void OpenNomineeOnDemand()
        {
            try
            {
                // The prompt appears only for INA users who have neither a nominee on record nor
                // an opt-out.
                if (Constants.User.INA == Weblinks.GetCurrentUser)
                {
                    if (!IsNomineeAvailable)
                    {
                        if (!IsNomineeOptedOut)
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxButton buttons = CustomMessageBox.CustomMessageBox.MessageBoxButton.NakNik;
                            // Only the Nik result goes on to fetch the nominee details.
                            if (CustomMessageBox.CustomMessageBox.Show(MessageInfo.NomineeMsg, Constants.AppTitle, buttons) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Nik)
                            {
                                var nomineeDetails = ReKYCPopup.GetNomineeDetails();
                                if (nomineeDetails != null)
                                {
                                    if (ReKYCPopup.IsNomineeUpdateApiFailure(nomineeDetails) == SucessFailure.Sucess)
                                    {
                                        WebLinks.OpenBrowserWindow(TradeTigerClient.Reference, ReKYCPopup.ReKYCPopUpInfoLinks(nomineeDetails), "Pelralix Trade Tiger", WebLinks.OpenNewWindow);
                                    }
                                    else
                                    {
                                        CustomMessageBox.CustomMessageBox.Show("Nominee Details API Error for your client Id. Message : " + ReKYCPopup.ReKYCPopUpNomApiFailure(nomineeDetails), Messages.OfflineOperationTitle);
                                        Logger.Logger.GetLoggerInstance().LogActionButtonResponse("Nominee Details API Error for your client Id. Message : " + ReKYCPopup.ReKYCPopUpNomApiFailure(nomineeDetails));
                                    }
                                }
                                else
                                {
                                    CustomMessageBox.CustomMessageBox.Show("Nominee Details API Error for your client Id. Message : ", Messages.OfflineOperationTitle);
                                    Logger.Logger.GetLoggerInstance().LogActionButtonResponse("Nominee Details API Error for your client Id. Message : ");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetLoggerInstance().LogEvents("OpenNomineeOnDemand" + ExceptionUtility.FormatException(ex));
            }
        }

        /// <summary>
        /// Show Message regarding PAN - Aadhaar Link
        /// </summary>
        public void ShowPANAadhaarLinkMsg()
        {
            try
            {
                if (Constants.User.INA == Weblinks.GetCurrentUser)
                {
                    if (!PanAadhaarLinkFlag)
                    {
                        string message = Messages.GetPanAadhaarMessage(WebLinks.PANAadhaarLink);

                        CustomMessageBox.CustomMessageBox.MessageBoxButton buttons = CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo;
                        // The result is read but not acted on; the box only informs the user.
                        CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show(message, Constants.AppTitle, buttons);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetLoggerInstance().LogEvents("ShowPANAadhaarLinkMsg" + ExceptionUtility.FormatException(ex));
            }
        }
    }
}
