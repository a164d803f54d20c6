/*
 * Builds and sends index-feed subscriptions, server requests and post-login setup for the trading
 * client. The index methods turn indices into MarketWatchItem exchange/token pairs and pass each
 * batch to Sending.AddTTModuleAndCidToIndiceFeed, tagged with a TTModules value. The other
 * requests are either ╚-delimited strings assembled here or links fetched from helpers, and each
 * is passed to TradeTigerLayer.TTServer.GetInstance(this).SendRequest. InitializeTTserver sets the
 * TTServer field that SendMultipleIndicesSubRequest reads through this.TTServer.eServer, so it has
 * to run first. Startup work is queued on MainWindow's dispatcher, and most methods log exceptions
 * through GeneralEvents rather than rethrow them.
 */
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TraderLibrary;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Subscribes the fixed index set for the running app flavour. `list` holds one item (token
        /// 3109) and `nse` holds six (13665, 13676, 13689, 13692, 13697, 13702). Default sends the
        /// six, AD sends the one, and TT sends all seven. Any other AppID sends nothing. Every item
        /// uses exchange "NC" and subscribes (true). These are the same tokens that
        /// SendMultipleIndicesSubRequest maps exchanges onto.
        /// </summary>
        public void IndicesRequest()
        {
            try
            {
                List<MarketWatchItem> list = new List<MarketWatchItem>();

                MarketWatchItem marketWatchItem1 = new MarketWatchItem();
                marketWatchItem1.Exchange = "NC";
                marketWatchItem1.Token = "3109";
                list.Add(marketWatchItem1);

                List<MarketWatchItem> nse = new List<MarketWatchItem>();

                MarketWatchItem marketWatchItem2 = new MarketWatchItem();
                marketWatchItem2.Exchange = "NC";
                marketWatchItem2.Token = "13665";
                nse.Add(marketWatchItem2);

                MarketWatchItem marketWatchItem3 = new MarketWatchItem();
                marketWatchItem3.Exchange = "NC";
                marketWatchItem3.Token = "13676";
                nse.Add(marketWatchItem3);

                MarketWatchItem marketWatchItem4 = new MarketWatchItem();
                marketWatchItem4.Exchange = "NC";
                marketWatchItem4.Token = "13689";
                nse.Add(marketWatchItem4);

                MarketWatchItem marketWatchItem5 = new MarketWatchItem();
                marketWatchItem5.Exchange = "NC";
                marketWatchItem5.Token = "13692";
                nse.Add(marketWatchItem5);

                MarketWatchItem marketWatchItem6 = new MarketWatchItem();
                marketWatchItem6.Exchange = "NC";
                marketWatchItem6.Token = "13697";
                nse.Add(marketWatchItem6);

                MarketWatchItem marketWatchItem7 = new MarketWatchItem();
                marketWatchItem7.Exchange = "NC";
                marketWatchItem7.Token = "13702";
                nse.Add(marketWatchItem7);

                if (Constants.AppID == Constants.AppIDs.Default)
                {
                    List<MarketWatchItem> marketWatchItems = Sending.AddTTModuleAndCidToIndiceFeed(this, nse, true, Constants.TTModules.WatchListIndiceModule);
                }
                else if (Constants.AppID == Constants.AppIDs.AD)
                {
                    List<MarketWatchItem> marketWatchItems = Sending.AddTTModuleAndCidToIndiceFeed(this, list, true, Constants.TTModules.WatchListIndiceModule);
                }
                else if (Constants.AppID == Constants.AppIDs.TT)
                {
                    // AddRange puts the single 3109 item after the six in `nse`, so TT sends seven
                    // items in one call.
                    nse.AddRange(list);
                    List<MarketWatchItem> marketWatchItems = Sending.AddTTModuleAndCidToIndiceFeed(this, nse, true, Constants.TTModules.WatchListIndiceModule);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(ex);
            }
        }
        /// <summary>
        /// Gathers the feed items for a whole collection of indices and sends them as one batch
        /// after the loop. ScripIndex and ContractIndex entries also each get their own simple
        /// request, which is the only place IsReset is used. A null collection throws inside the
        /// try and is logged as fatal, with nothing sent.
        /// </summary>
        public void SendMultipleIndicesSubRequest(ObservableCollection<IIndices> lstIndices, bool IsSubScribe, bool IsReset)
        {
            try
            {
                List<MarketWatchItem> marketWatchItems = new List<MarketWatchItem>();
                // Reset on every pass so an item mapped for an earlier index is never added again
                // for a later one.
                MarketWatchItem marketWatchItem1 = null;
                foreach (IIndices index in lstIndices)
                {
                    marketWatchItem1 = null;
                    if (index is ScripIndex || index is ContractIndex)
                    {
                        // The exchange short name picks one fixed "NC" token. For example, "NF" or
                        // "NFIL" maps to 13676 and "BC" maps to 3109. An exchange with no case
                        // here leaves the item null, so only the index's own item further down
                        // gets added.
                        switch (index.ExchShortName)
                        {
                            case "NC":
                            case "NCIL":
                                {
                                    MarketWatchItem marketWatchItem2 = new MarketWatchItem();
                                    marketWatchItem2.Exchange = "NC";
                                    marketWatchItem2.Token = "13665";
                                    marketWatchItem1 = marketWatchItem2;
                                    break;
                                }
                            case "NF":
                            case "NFIL":
                                {
                                    MarketWatchItem marketWatchItem2 = new MarketWatchItem();
                                    marketWatchItem2.Exchange = "NC";
                                    marketWatchItem2.Token = "13676";
                                    marketWatchItem1 = marketWatchItem2;
                                    break;
                                }
                            case "BC":
                                {
                                    MarketWatchItem marketWatchItem2 = new MarketWatchItem();
                                    marketWatchItem2.Exchange = "NC";
                                    marketWatchItem2.Token = "3109";
                                    marketWatchItem1 = marketWatchItem2;
                                    break;
                                }
                            case "YN":
                            case "YNIL":
                                {
                                    // Takes the text after the first space. For "X CUR", IndexOf
                                    // gives 1 and the result is "CUR". A name with no space gives
                                    // IndexOf -1, so Substring(0) returns the whole name, which
                                    // matches a case only if the name itself is CUR, CDX, MCX or
                                    // MFX. A null IndexName throws and aborts the whole batch.
                                    string showIndice = index.IndexName.Substring(index.IndexName.IndexOf(' ') + 1);
                                    if (showIndice != null)
                                    {
                                        switch (showIndice)
                                        {
                                            case "CUR":
                                                {
                                                    MarketWatchItem marketWatchItem2 = new MarketWatchItem();
                                                    marketWatchItem2.Exchange = "NC";
                                                    marketWatchItem2.Token = "13689";
                                                    marketWatchItem1 = marketWatchItem2;
                                                    break;
                                                }
                                            case "CDX":
                                                {
                                                    MarketWatchItem marketWatchItem2 = new MarketWatchItem();
                                                    marketWatchItem2.Exchange = "NC";
                                                    marketWatchItem2.Token = "13697";
                                                    marketWatchItem1 = marketWatchItem2;
                                                    break;
                                                }
                                            case "MCX":
                                                {
                                                    MarketWatchItem marketWatchItem2 = new MarketWatchItem();
                                                    marketWatchItem2.Exchange = "NC";
                                                    marketWatchItem2.Token = "13702";
                                                    marketWatchItem1 = marketWatchItem2;
                                                    break;
                                                }
                                            case "MFX":
                                                {
                                                    MarketWatchItem marketWatchItem2 = new MarketWatchItem();
                                                    marketWatchItem2.Exchange = "NC";
                                                    marketWatchItem2.Token = "13692";
                                                    marketWatchItem1 = marketWatchItem2;
                                                    break;
                                                }
                                        }
                                    }
                                    break;
                                }
                        }
                        if (marketWatchItem1 != null)
                        {
                            marketWatchItems.Add(marketWatchItem1);
                        }
                        // This goes out for every scrip or contract index, whether or not a mapped
                        // token was found, and directly to the server's eServer.
                        Sending.SendSimpleIndicesSubRequest(this.TTServer.eServer, index, IsSubScribe, IsReset);
                    }
                    // This is a separate check, not an else branch. Each child of a currency index
                    // adds its own ExchangeForMap/ExToken pair.
                    if (index is CurrencyIndex currencyIndex)
                    {
                        foreach (CurrencyChildIndices currencyChildIndices in currencyIndex.CurrencyChildIndices)
                        {
                            List<MarketWatchItem> marketWatchItem3 = marketWatchItems;
                            MarketWatchItem marketWatchItem2 = new MarketWatchItem();
                            marketWatchItem2.Exchange = currencyChildIndices.ExchangeForMap;
                            marketWatchItem2.Token = currencyChildIndices.ExToken;
                            marketWatchItem3.Add(marketWatchItem2);
                        }
                    }
                    // Every index, of any type, also adds its own exchange and scrip code. Whether
                    // Contains detects a duplicate depends on how MarketWatchItem defines
                    // equality.
                    MarketWatchItem marketWatchItem = new MarketWatchItem();
                    marketWatchItem.Exchange = index.ExchShortName;
                    marketWatchItem.Token = index.ScripCode;
                    marketWatchItem1 = marketWatchItem;
                    if (!marketWatchItems.Contains(marketWatchItem1))
                    {
                        marketWatchItems.Add(marketWatchItem1);
                    }
                }
                // A single call subscribes or unsubscribes everything that was gathered. An empty
                // input collection passes an empty list.
                List<MarketWatchItem> marketWatchItems1 = Sending.AddTTModuleAndCidToIndiceFeed(this, marketWatchItems, IsSubScribe, Constants.TTModules.WatchListIndiceModule);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogFatal("TradeTigerClient-SendMultipleIndicesSubRequest().ex: " + ex);
            }
        }

        /// <summary>
        /// Sends one subscribe or unsubscribe for the index's own exchange/scrip code. A currency
        /// index additionally resends the shared Lists.currencyMarketWatchItems batch with the same
        /// IsSubScribe flag. A null Index throws on the first property read and is logged.
        /// </summary>
        public void SendSingleIndexSubReq(IIndices Index, bool IsSubScribe)
        {
            try
            {
                MarketWatchItem marketWatchItem = new MarketWatchItem();
                marketWatchItem.Exchange = Index.ExchShortName;
                marketWatchItem.Token = Index.ScripCode;
                MarketWatchItem indiceItem = marketWatchItem;
                bool SubRequest = Sending.SendSubOrUnSubIndexRequest(this, indiceItem, IsSubScribe, Constants.TTModules.WatchListIndiceModule);
                if (Index is CurrencyIndex)
                {
                    List<MarketWatchItem> marketWatchItems = Sending.AddTTModuleAndCidToIndiceFeed(this, Lists.currencyMarketWatchItems, IsSubScribe, Constants.TTModules.WatchListIndiceModule);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(ex);
            }
        }
        /// <summary>
        /// Forwards the same hit data to each of the two view models that exists. Either one may be
        /// null and is then skipped.
        /// </summary>
        private void RefillIndicesData(List<IgniteHitList> CurrentHitList, List<int> HitIds, int HitTokenId)
        {
            if (igniteHitsVM != null)
                igniteHitsVM.RefillIndicesData(CurrentHitList, HitIds, HitTokenId);
            if (UcIgniteHitListUpdateVM != null)
                UcIgniteHitListUpdateVM.RefillIndicesData(CurrentHitList, HitIds, HitTokenId);
        }
        /// <summary>
        /// The null guard means the instance is fetched and the three static event handlers are
        /// attached only on the first call, so repeated calls do not attach duplicate handlers.
        /// StartTTServer runs on every call.
        /// </summary>
        public void InitializeTTserver()
        {
            try
            {
                if (TTServer == null)
                {
                    TTServer = TradeTigerLayer.TTServer.GetInstance();
                    TradeTigerLayer.TTServer.OnDataRequest += new TradeTigerLayer.TTServer.OnDataRequestHandler(TTServer_ev_DataRequestHandler);

                    TradeTigerLayer.TTServer.OnMarketDepth += new TradeTigerLayer.TTServer.OnMarketDepthHandler(TTServer_ev_MarketDepthHandler);
                    TradeTigerLayer.TTServer.ev_SendRzFeedRequest += new TradeTigerLayer.TTServer.SendFeedRequest(TTServer_ev_SendRzFeedRequest);
                }
                TTServer.StartTTServer();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogFatal(ex.Message + ", e.StackTrace: " + ex.StackTrace);
            }
        }
        /// <summary>
        /// The first three steps run synchronously. The rest are only queued. Background outranks
        /// ContextIdle in the WPF dispatcher, so the pending/rejected request and the scrip master
        /// download run before RequestDefaultIndices, even though that was queued first.
        /// </summary>
        private void InitializeAfterLogin()
        {
            GeneralUtilities.UpdateTimeStatus(MainWindow.Reference, true, false);
            SetLastSessionClient();
            SetSimLmt();
            MainWindow.Reference.Dispatcher.InvokeAsync(RequestDefaultIndices, System.Windows.Threading.DispatcherPriority.ContextIdle);
            // When that flag is set and the window's RequestType is 0, it is closed by calling its
            // close-button handler directly with null arguments.
            if (Constants.IsRohitScannerCallWatchOpen)
            {
                if (RohitScanner.vmRohitScanner.RequestType == 0)
                    RohitScanner.btnClose_Click(null, null);
            }
            MainWindow.Reference.Dispatcher.InvokeAsync(RaiseGetPendingRejectedRequest, System.Windows.Threading.DispatcherPriority.Background);

            // This try covers only the queuing call. The download itself runs later on the
            // dispatcher, outside this block.
            try
            {
                MainWindow.Reference.Dispatcher.InvokeAsync(MFMarketWatch.MFMarketWatchClientEx.BackGroundScripMasterDownload, System.Windows.Threading.DispatcherPriority.Background);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(ex);
            }
        }

        /// <summary>
        /// Restores the client saved as DefaultClient by selecting it by position in the order view
        /// and raising a "ClientChange:&lt;UserID&gt;" event to the order window. The flag is set
        /// to true and the ID is cleared before the search, so they stay that way if no UserID
        /// matches. A null list throws inside the try and is logged.
        /// </summary>
        public void SetLastSessionClient(List<AdminUserInfo> customerList)
        {
            if (!string.IsNullOrWhiteSpace(TTConfigurationSettings.GetInstance().DefaultClient))
            {
                if (TTConfigurationSettings.GetInstance().DefaultClient.Length > 0)
                {
                    try
                    {
                        DataHelper.GetInstance().SetIsLastSessionClient(true);
                        DataHelper.GetInstance().SetLastSessionClientID(string.Empty);

                        AdminUserInfo lastSessionClient = customerList.FirstOrDefault(A => A.UserID == TTConfigurationSettings.GetInstance().DefaultClient);
                        if (lastSessionClient != null)
                        {
                            // IndexOf finds the first match, which is the same item FirstOrDefault
                            // returned, so duplicate UserIDs resolve to the earliest entry.
                            int SelectedIndex = customerList.IndexOf(lastSessionClient);
                            MainWindow.Reference.SendOrderView(SelectedIndex);
                            TradeTigerLayer.TTServer.RaiseDataMapperEvent("ClientChange:" + lastSessionClient.UserID, Constants.TrdOrderWindow);
                        }
                    }
                    catch (Exception x)
                    {
                        GeneralEvents.Reference.LogError("Error while setting last session client", x);
                    }
                }
            }
        }

        /// <summary>
        /// The auto-refresh close check runs at most once, because isFirstLmtUpdate is cleared
        /// afterwards. The flag is cleared even when a close message was sent or the inner
        /// conversion threw. The welcome-screen update runs on every call while SimWelcomeScrn
        /// exists.
        /// </summary>
        private void UpdateLimitsLabel(Object source)
        {
            try
            {
                if (GlobalLib.GetInstance().MyLimits.isFirstLmtUpdate)
                {
                    if (TTConfigurationSettings.GetInstance().AutoRefreshAppID == "1")
                    {
                        try
                        {
                            // This conversion comes before the file check, so if it throws,
                            // neither close message is sent. The inner catch logs it and the flag
                            // is still cleared.
                            Constants.CashCCB = System.Convert.ToInt32(GlobalLib.GetInstance().MyLimits.cashLmt);
                            // When the disable file exists, the app closes only if the file was
                            // not last written on today's date; with no file it always closes. Both
                            // compare dates as dd-MM-yyyy.
                            if (File.Exists(Path.Combine(Constants.AllUsersPath, "DisableAutoRefresh.txt")))
                            {
                                DateTime dtT1_FileModify = File.GetLastWriteTime(Path.Combine(Constants.AllUsersPath, "DisableAutoRefresh.txt"));
                                if (dtT1_FileModify.ToString("dd-MM-yyyy") != DateTime.Now.ToString("dd-MM-yyyy"))
                                {
                                    Closing.SendAppCloseMsg(MainWindow.Reference, "Closing due to refresh");
                                }
                            }
                            else
                            {
                                Closing.SendAppCloseMsg(MainWindow.Reference, "Closing due to refresh");
                            }
                        }
                        catch (System.Exception ex)
                        {
                            GeneralEvents.Reference.LogError(ex);
                        }
                    }
                    GlobalLib.GetInstance().MyLimits.isFirstLmtUpdate = false;
                }
                // CashCCB is refreshed again here because this block runs on later calls, where
                // the first-update branch is skipped.
                if (SimWelcomeScrn != null)
                {
                    Constants.CashCCB = System.Convert.ToInt32(GlobalLib.GetInstance().MyLimits.cashLmt);
                    SimWelcomeScrn.UpdateLimitsLabel();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(ex);
            }
        }
        /// <summary>
        /// Builds one ╚-separated request and sends it with no try block, so exceptions reach the
        /// caller. Every builderN variable refers to the same builder2 instance, because Append
        /// returns its receiver. The feed text appears twice: first as fetched, then with "0" if it
        /// is empty. With an empty feed and session S, the result is "4╚S╚╚0╚20╚&lt;exchange date
        /// dd-MM-yyyy&gt;╚0".
        /// </summary>
        private void SendSessionFeedRequest()
        {
            string AppLogFeed;
            int exceptionFeed;
            StringBuilder builder2;
            exceptionFeed = 3040;
            // The feed id is passed by ref, so the call may change exceptionFeed. Its value is not
            // read again here.
            AppLogFeed = StringBuilderLib.GetStringFeedFromSB(ref exceptionFeed);
            builder2 = new StringBuilder();
            StringBuilder ServicesLogFeed = builder2.Append("4").Append("╚");

            StringBuilder builder = builder2.Append(Constants.SessionID).Append("╚");
            StringBuilder builder7 = builder2.Append(AppLogFeed).Append("╚")
                         .Append((string.IsNullOrEmpty(AppLogFeed) ? "0" : AppLogFeed))
                         .Append("╚");
            StringBuilder builder3 = builder2.Append("20").Append("╚");
            StringBuilder builder4 = builder2.Append(Constants.ExchangeTime.ToString("dd-MM-yyyy"))
                         .Append("╚");
            StringBuilder builder6 = builder2.Append("0");
            TradeTigerLayer.TTServer.GetInstance(this).SendRequest(builder2.ToString(), false);
        }

        public void RaiseSplitOrderRequest()
        {
            // The location is fetched before the try, so an exception from GetSplitInfoDownLoc
            // reaches the caller instead of being logged. A non-blank value is sent as the request
            // string unchanged.
            string SplitOrderDownLoc = GlobalLib.GetInstance().GetSplitInfoDownLoc();
            try
            {
                if (!string.IsNullOrWhiteSpace(SplitOrderDownLoc))
                {
                    TradeTigerLayer.TTServer.GetInstance(this).SendRequest(SplitOrderDownLoc, false);
                }
                else
                {
                    GeneralEvents.Reference.Debug("Split Order Request Not Sended, Split Info DownLoad text file Not Downloaded");
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(ex);
            }
        }

        public void RaiseScurityBANRequest()
        {
            // This fetch is also outside the try. Blank or null URLs are only logged at debug
            // level.
            string download_SecurityBAN = ReportServices.XMLReportServices.Get_SecurityBANUrl();
            try
            {
                if (!string.IsNullOrWhiteSpace(download_SecurityBAN))
                {
                    TradeTigerLayer.TTServer.GetInstance(this).SendRequest(download_SecurityBAN, false);
                }
                else
                {
                    GeneralEvents.Reference.Debug("SecurityBanReq is Not Sended, Security BAN text file Not Downloaded");
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(ex);
            }
        }

        /// <summary>
        /// Uses the same field layout as the session request, except that the date field is
        /// replaced by "0.0". With an empty feed and session S, the result is "4╚S╚╚0╚20╚0.0╚0".
        /// </summary>
        public void RaiseScripMapRequest()
        {
            try
            {
                StringBuilder builder = new StringBuilder();
                string scripMapFeed, scripMapFeedValue;
                int scripMapFeedId = 3036;
                scripMapFeed = StringBuilderLib.GetStringFeedFromSB(ref scripMapFeedId);
                scripMapFeedValue = (string.IsNullOrEmpty(scripMapFeed) ? "0" : scripMapFeed);
                StringBuilder builder1 = builder.Append("4").Append("╚");
                StringBuilder builder2 = builder.Append(Constants.SessionID).Append("╚");
                StringBuilder builder3 = builder.Append(scripMapFeed).Append("╚");
                StringBuilder builder4 = builder.Append(scripMapFeedValue).Append("╚");
                StringBuilder builder5 = builder.Append("20").Append("╚");
                StringBuilder builder6 = builder.Append("0").Append(".").Append("0").Append("╚");
                StringBuilder builder7 = builder.Append("0");
                TradeTigerLayer.TTServer.GetInstance(this).SendRequest(builder.ToString(), false);
            }
            catch (Exception err)
            {
                GeneralEvents.Reference.LogError(err);
            }
        }

        public void RequestForCorporateAction()
        {
            // Only the exact empty string is skipped here. A null or whitespace link is still
            // passed to SendRequest, unlike the IsNullOrWhiteSpace check in the split-order and
            // security-ban requests.
            string corporateActionLink = DownloadDataHelper.GetInstance().GetSingleCorporateActionLinkFromAllCorporate();

            try
            {
                if (!(string.Equals(corporateActionLink, string.Empty)))
                {
                    TradeTigerLayer.TTServer.GetInstance(this).SendRequest(corporateActionLink, false);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(ex);
            }
        }

        public void RequestForChartNewsAndEvents(Constants.ShortExCode exCode)
        {
            // The exchange code chooses which link is requested. As with the corporate-action
            // request, only string.Empty is filtered out.
            string exchangeFileLink = DownloadDataHelper.GetInstance().GetExchangeFileLinkForChartNewsAndEvents(exCode);
            try
            {
                if (!(string.Equals(exchangeFileLink, string.Empty)))
                {
                    TradeTigerLayer.TTServer.GetInstance(this).SendRequest(exchangeFileLink, false);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(ex);
            }
        }

        public void DynamicDataUpdate()
        {
            // Stores the check result in the shared flag that DynamicUpdate reads, so this must
            // run first for an update to be acted on.
            Constants.IsBeingUpdated = GeneralUtilities.CheckForUpdate();
        }

        /// <summary>
        /// The app shuts down only when an update is flagged, DynamicRep is on and the user is in
        /// Dealer mode. In that case the report layouts are saved and the save button is enabled
        /// first. The return skips the collapse, while every other path hides the save button.
        /// </summary>
        public void DynamicUpdate()
        {
            try
            {
                if (Constants.IsBeingUpdated)
                {
                    if (CSettingDetail.GetInstance().DynamicRep == true)
                    {
                        if (GlobalLib.GetInstance().GetCurrentAppUserMode() == Constants.User.Dealer)
                        {
                            MainWindow.Reference.SaveAllReportLayout(false);
                            GeneralUtilities.SetIsEnabled(MainWindow.Reference.btnReportPanelSave, true);
                            Application.Current.Shutdown();
                            return;
                        }
                    }
                }
                GeneralUtilities.SetVisibility(MainWindow.Reference.btnReportPanelSave, Visibility.Collapsed);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogFatal("Update notify issue : " + ex.Message);
            }
        }
        /// <summary>
        /// Unlike the index methods in this class, this passes TTModules.WatchListModule.
        /// </summary>
        private void SendSubOrUnSubFeed(List<MarketWatchItem> marketwatchItem)
        {
            DevelopmentLib.GetDataFromCleanOrFile.GetDataFromCleanUp(this, marketwatchItem, TTModules.WatchListModule);
        }
        /// <summary>
        /// A null or unrecognised module name does nothing. For "WatchList", a refresh is sent only
        /// when the new report mode is on, and always with false as the last argument.
        /// </summary>
        private void RefreshModuleReport(string moduleName, string Token)
        {
            try
            {
                if (moduleName != null)
                {
                    switch (moduleName)
                    {
                        case "PosSqOff":
                        case "PosReverse":
                            {
                                if (ReportHelper.IsOrdPosReportInRowOpenMode(MainWindow.Reference))
                                    break;
                                else
                                    return;
                            }

                        case "WatchList":
                            {
                                if (Constants.IsNewReport)
                                    FeedHelper.SendRefreshWatchListRequest(MainWindow.Reference, Token, false);
                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(ex);
            }
        }

        /// <summary>
        /// Hands the control name and brush to the data-mapper event instead of touching the
        /// control here.
        /// </summary>
        private void SetLabelColor(string lblControlName, System.Windows.Media.Brush brush)
        {
            try
            {
                TradeTigerLayer.TTServer.RaiseDataMapperEvent(lblControlName, brush);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(ex);
            }
        }

        /// <summary>
        /// Any value other than ForeColor selects the back brush. Either brush is applied through
        /// SetLabelForegroundColor.
        /// </summary>
        private void SetLabelColor(string lblControlName, BrushColor BrushColor)
        {
            try
            {
                Brush RetBrushSettings = null;
                if (BrushColor == BrushColor.ForeColor)
                    RetBrushSettings = TTLib.BrushSettings.GetInstance().LabelFore_Brush;
                else
                    RetBrushSettings = TTLib.BrushSettings.GetInstance().LabelBack_Brush;

                Feed.SetLabelForegroundColor(lblControlName, RetBrushSettings);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(ex);
            }
        }

        /// <summary>
        /// BeginInvoke only queues the update on the UI thread, so the catch sees failures to
        /// queue, not failures inside UpdateSMSProgressOnGloblLib.
        /// </summary>
        private void UpdateSMSProgress()
        {
            try
            {
                MainWindow.Reference.Dispatcher.BeginInvoke(
                    new Action(UpdateSMSProgressOnGloblLib), System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogFatal("SMS progress update error: " + ex.Message + ", e.StackTrace: " + ex.StackTrace);
            }
        }
        /// <summary>
        /// The lambda captures name and appends its string form to the loading text when it runs on
        /// the UI thread.
        /// </summary>
        private void UpdateSplashText(ReportsName name)
        {
            try
            {
                MainWindow.Reference.Dispatcher.BeginInvoke(
                                 new Action(() =>
                                 {
                                     BlockUi.GetInstance().UpdateSplashText(AppLanguages.LoadingReports + name);
                                 }), System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogFatal("Report Ready" + ex.Message + ", e.StackTrace: " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Goes through TradeTigerClient.GetInstance() rather than this, and always passes false.
        /// </summary>
        private void RefreshSelectedReport(string SelectedTabName)
        {
            try
            {
                TradeTigerClient.GetInstance().RefreshReport(SelectedTabName, false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogFatal("ReportTabSelectionChanged issue : " + ex);
            }
        }
        /// <summary>
        /// The bitwise OR passes both module values in one argument, so the batch is tagged for the
        /// indices watch list and the plain watch list together.
        /// </summary>
        private void SendIndicesSubRequest(List<MarketWatchItem> MarketwatchItems, bool IsSubScribe)
        {
            try
            {
                List<MarketWatchItem> sendingResult = Sending.AddTTModuleAndCidToIndiceFeed(this, MarketwatchItems, IsSubScribe, Constants.TTModules.WatchListIndiceModule | Constants.TTModules.WatchListModule);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(ex);
            }
        }
        /// <summary>
        /// Only drops this client's reference. Nothing is closed or disposed here.
        /// </summary>
        public void NullifyResearchPopupAlertToolNew()
        {
            this.ResearchPopupAlertTool = null;
        }
    }
}
