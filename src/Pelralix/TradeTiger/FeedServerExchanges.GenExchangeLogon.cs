using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.ScripMasterDownloader;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.MarketWatch;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        private void ParseMdlttDetails(string[] values)
        {
            try
            {
                if (values == null)
                    return;

                // Field 12 carries the news-event type. A non-numeric value makes Convert.ToInt32
                // throw, and fewer than 13 fields throws IndexOutOfRange; both are caught and
                // logged, not rethrown. Unknown types fall to default and are ignored.
                switch (Convert.ToInt32(values[12]))
                {
                    case (int)NewsEventsTypes.LATEST_NEWS:
                        NewsandEventsNew.LatestNews.HandleStageResult(NewsandEventsNew.LatestNews.refernce, values);
                        break;
                    case (int)NewsEventsTypes.MEETINGS:
                        NewsandEventsNew.Meetings.HandleStageResult(NewsandEventsNew.Meetings.refernce, values);
                        break;
                    case (int)NewsEventsTypes.RESULTS:
                        TradeTiger.NewsandEventsNew.Earnings.HandleStageResult(NewsandEventsNew.Earnings.refernce, values);
                        break;

                    case (int)NewsEventsTypes.FY_DIVIDENDS:
                        NewsandEventsNew.CorporateActions.HandleStageResult(NewsandEventsNew.CorporateActions.refernce, values);
                        break;
                    case (int)NewsEventsTypes.MACRO:
                        NewsandEventsNew.MacroEvents.HandleStageResult(NewsandEventsNew.MacroEvents.refernce, values);
                        break;

                    // Four event types share one handler, so a change to CorporateActions3X
                    // affects all of them.
                    case (int)NewsEventsTypes.INTERIM_DIVIDENDS:
                    case (int)NewsEventsTypes.DIVIDENDS:
                    case (int)NewsEventsTypes.SPECIAL_DIVIDENDS:
                    case (int)NewsEventsTypes.ANNOUNCEMENT:
                        NewsandEventsNew.CorporateActions3X.HandleStageResult(NewsandEventsNew.CorporateActions3X.refernce, values);
                        break;
                    case (int)NewsEventsTypes.INDUSTRY_NEWS:
                        NewsandEventsNew.IndustryNews.HandleStageResult(NewsandEventsNew.IndustryNews.refernce, values);
                        break;
                    // Unlike the other handlers, this one is called without a panel reference.
                    case (int)NewsEventsTypes.COMEPANY_UPDATES:
                        NewsandEventsNew.CompanyActions.HandleStageResult(values);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteError(Constants.LogMessages.EXCHNG_NEWS_PARSE_ERROR + exception.Message);
            }
        }

        private void GenExchange_OnLogonFailed(string message)
        {
            // The timer is stopped first. A secondary connection attempt only logs the failure,
            // while the primary connection is rebuilt.
            Utils.StopTimer(FederationProxy.GetInstance());

            if (FederationProxy.GetInstance().IsSecondaryConnectionProcess)
            {
                GeneralEvents.Reference.WriteLog(Constants.LogMessages.EXCHG_LOGON_FAILED);
            }
            else
            {
                FederationProxy.GetInstance().ReBuildConnection();
            }
        }

        private void GenExchange_OnExchangeStatus(object sender, Constants.ExCode exCode)
        {
            Utils.FireNSEMarketStatus(UDPFederationProxy.GetInstance(), GetExchange(GEExchange));
        }

        private void GenExchange_OnMasterData(object sender, string[] values)
        {
            try
            {
                ScripMasterDownloader.MasterDateItem masterDateItem;

                string cmdString = string.Empty;
                bool IsTradeServerStatus = true;


                // Values arrive as pairs: even index holds the exchange code, the next index holds
                // the symbol code. Stepping by 2 relies on an even length; an odd length makes
                // values[index + 1] throw, and the catch below then drops every remaining pair.
                for (int index = 0; index < values.Length; index = index + 2)
                {
                    string exch = Pelralix.TradeTiger.OrderReport.Utils.GetString(values[index]);
                    // These exchanges are skipped entirely for the TradeTigerIsec app, so no scrip
                    // master entry or log line is produced for them.
                    if ((exch == Constants.EXCH_NCM || exch == Constants.EXCH_BCM || exch == Constants.EXCH_NFO ||
                         exch == Constants.EXCH_BFO || exch == Constants.EXCH_RNX || exch == Constants.EXCH_RMX ||
                         exch == Constants.EXCH_NCD) && Constants.AppID == Constants.AppIDs.TradeTigerIsec)
                    {
                        continue;
                    }

                    // The PelralixBB app likewise skips these two exchanges.
                    if ((exch == Constants.EXCH_MXF || exch == Constants.EXCH_NXF) && Constants.AppID == Constants.AppIDs.PelralixBB)
                    {
                        continue;
                    }

                    // An exchange code matching none of these branches keeps cmdString and
                    // IsTradeServerStatus from the previous pair, or the empty string and true on
                    // the first pair, so the new scrip is filed under that exchange.
                    if (exch == Constants.EXCH_NCM)
                    {
                        cmdString = Constants.EXCH_NCM;
                        // Any status other than Offline counts as the trade server being up, so an
                        // unset or unknown status is passed on as true.
                        IsTradeServerStatus = (Constants.CurrentCapsTradingStatus == Constants.TradeStatus.Offline ? false : true);
                    }
                    else if (exch == Constants.EXCH_BCM)
                    {
                        cmdString = Constants.EXCH_BCM;
                        IsTradeServerStatus = (Constants.BCMTradingStatus == Constants.TradeStatus.Offline ? false : true);
                    }
                    else if (exch == Constants.EXCH_NFO)
                    {
                        cmdString = Constants.EXCH_NFO;
                        IsTradeServerStatus = (Constants.NFOTradingStatus == Constants.TradeStatus.Offline ? false : true);
                    }
                    else if (exch == Constants.EXCH_BFO)
                    {
                        cmdString = Constants.EXCH_BFO;
                        IsTradeServerStatus = (Constants.BFOTradingStatus == Constants.TradeStatus.Offline ? false : true);
                    }
                    else if (exch == Constants.EXCH_MXF)
                    {
                        cmdString = Constants.EXCH_MXF;
                        IsTradeServerStatus = (Constants.CurrentMcxTradingStatus == Constants.TradeStatus.Offline ? false : true);
                    }
                    else if (exch == Constants.EXCH_NXF)
                    {
                        cmdString = Constants.EXCH_NXF;
                        IsTradeServerStatus = (Constants.NXFTradingStatus == Constants.TradeStatus.Offline ? false : true);
                    }
                    else if (exch == Constants.EXCH_RNX)
                    {
                        cmdString = Constants.EXCH_RNX;
                        IsTradeServerStatus = (Constants.RNXTradingStatus == Constants.TradeStatus.Offline ? false : true);
                    }
                    else if (exch == Constants.EXCH_RMX)
                    {
                        cmdString = Constants.EXCH_RMX;
                        // This exchange takes its status from the NSE currency status field rather
                        // than a field of its own name.
                        IsTradeServerStatus = (Constants.CurrentNseCurrTradingStatus == Constants.TradeStatus.Offline ? false : true);
                    }
                    else if (exch == Constants.EXCH_NCD)
                    {
                        cmdString = Constants.EXCH_NCD;
                        IsTradeServerStatus = (Constants.NCDTradingStatus == Constants.TradeStatus.Offline ? false : true);
                    }

                    // A new item is built per pair; previousSymbolCode 0 and isNewScrip true mark
                    // it as an addition, not a replacement of an existing code.
                    masterDateItem = new ScripMasterDownloader.MasterDateItem();
                    masterDateItem.symbolCode = Utils.GetLong(values[index + 1]);
                    masterDateItem.previousSymbolCode = 0;
                    masterDateItem.exchange = cmdString;
                    masterDateItem.isNewScrip = true;

                    MasterDownloaderUtils.UpdateAddNewCompanies(Constants.CurrentUserInfo.MasterDownloaderWindow, masterDateItem, IsTradeServerStatus);

                    string logMsg = Constants.LogMessages.MASTER_TOUCHLINE_MESSAGE;
                    string scripName = Utils.GetScripNameStringWithExchange(masterDateItem);
                    GeneralEvents.Reference.WriteLog(logMsg + scripName + ", " + "SymbolCode: " + masterDateItem.symbolCode);
                    
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteError(Constants.LogMessages.MASTER_UPDATE_PARSE_ERROR + exception);
            }
        }

        private void GenExchange_OnWsMarketMessages(object sender, ExchMessage response)
        {
            UDPFederationProxy.GetInstance().msgClient.msgQueue.Add(response);
        }

        private void GenExchange_OnWsMarketMessageString(object sender, string message)
        {
            try
            {
                // The message is added to the board asynchronously on the UI thread, so this
                // returns before the message is shown.
                DispatcherOperation dispatcherOperation = MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                                                            (ThreadStart)delegate()
                                                            {
                                                                UDPFederationProxy.GetInstance().MessageBoard.AddMessageToBoard(message);
                                                            }
                                                        );
                // Off the UI thread, marking is queued behind the add at the same priority, so it
                // runs after the message exists. On the UI thread it runs at once, before the
                // queued add has executed.
                if (MainWindow.Reference.Dispatcher.Thread != System.Threading.Thread.CurrentThread)
                {
                    DispatcherOperation dispatcherMessageActivation = MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                                                                (ThreadStart)delegate()
                                                                {
                                                                    UDPFederationProxy.GetInstance().MessageBoard.MarkNewMessageOnBoard(message);
                                                                }
                                                            );
                }
                else
                {
                    UDPFederationProxy.GetInstance().MessageBoard.MarkNewMessageOnBoard(message);
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteError(Constants.LogMessages.MRKT_MSG_STRG_ERROR + exception);
            }
        }

        private void GenExchange_OnLogonSuccess(object sender)
        {
            GeneralEvents.Reference.WriteLog(Constants.LogMessages.LOGON_SUCCESSFUL);

            Utils.StopTimer(FederationProxy.GetInstance());
        }

        public void GenExchange_OnLogoffSuccess(object sender)
        {
            try
            {
                GeneralEvents.Reference.WriteLog(Constants.LogMessages.LOGOFF_SUCCESSFULL);
                Utils.StopTimer(FederationProxy.GetInstance());
                
                // Subscriptions are cleared before market status is updated and the cached status
                // strings are emptied. All eight exchanges must be kept in each of the three
                // lists.
                ISO.AWTrader.Common.RemoveAllFromScripList(NCExchange.ScripSubscriptionList);
                ISO.AWTrader.Common.RemoveAllFromScripList(NFExchange.ScripSubscriptionList);
                ISO.AWTrader.Common.RemoveAllFromScripList(RNExchange.ScripSubscriptionList);
                ISO.AWTrader.Common.RemoveAllFromScripList(BCExchange.ScripSubscriptionList);
                ISO.AWTrader.Common.RemoveAllFromScripList(MXExchange.ScripSubscriptionList);
                ISO.AWTrader.Common.RemoveAllFromScripList(RMExchange.ScripSubscriptionList);
                ISO.AWTrader.Common.RemoveAllFromScripList(NXExchange.ScripSubscriptionList);
                ISO.AWTrader.Common.RemoveAllFromScripList(BFExchange.ScripSubscriptionList);

                Utils.UpdateMarketStatus(GetExchange(BFExchange));
                Utils.UpdateMarketStatus(GetExchange(NCExchange));
                Utils.UpdateMarketStatus(GetExchange(BCExchange));
                Utils.UpdateMarketStatus(GetExchange(NFExchange));
                Utils.UpdateMarketStatus(GetExchange(RNExchange));
                Utils.UpdateMarketStatus(GetExchange(MXExchange));
                Utils.UpdateMarketStatus(GetExchange(RMExchange));
                Utils.UpdateMarketStatus(GetExchange(NXExchange));

                Constants.NCMktStatus = String.Empty;
                Constants.NFMktStatus = String.Empty;
                Constants.BCMktStatus = String.Empty;
                Constants.BFMktStatus = String.Empty;
                Constants.MXMktStatus = String.Empty;
                Constants.RMMktStatus = String.Empty;
                Constants.NXMktStatus = String.Empty;
                Constants.RNMktStatus = String.Empty;

                FederationProxy.GetInstance().ClearUp();

                // Only B3Trade users back up the configuration; OpenServicesOnDisconnection
                // restores it after a dropped feed.
                if (Constants.CurrentUserType == Constants.UserType.B3Trade)
                {
                    bool isPsearch = ConfigurationManager.UpdateAndBackupProperty(Constants.B3NonCurDirectory + @"Configuration.XML");
                }

                // Every serialized alert scrip is removed with false passed as the second
                // argument.
                foreach (var symbolCode in (AlertList.SerializedAlerts))
                    DeleteScripAndAlert(symbolCode, false);

                UDPFederationProxy.DeleteSubscription(MarketWatchViewModel.AllScrips);

            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteError(Constants.LogMessages.EXCHNG_LOGOFF_ERROR + exception);
            }
        }

        public void ClearSubscriptionList()
        {
            try
            {
                // Counts are logged before clearing so the log shows what the lists held at the
                // time.
                GeneralEvents.Reference.WriteLog(Constants.LogMessages.SCRIP_LIST_COUNTS
                    + Constants.MASTER_NCM + " : " + NCExchange.ScripSubscriptionList.Count + ", "
                    + Constants.MASTER_BCM + " : " + BCExchange.ScripSubscriptionList.Count + ", "
                    + Constants.MASTER_NFO + " : " + NFExchange.ScripSubscriptionList.Count + ", "
                    + Constants.MASTER_BFO + " : " + BFExchange.ScripSubscriptionList.Count + ", "
                    + Constants.MASTER_MXF + " : " + MXExchange.ScripSubscriptionList.Count + ", "
                    + Constants.MASTER_NXF + " : " + NXExchange.ScripSubscriptionList.Count + ", "
                    + Constants.MASTER_RNX + " : " + RNExchange.ScripSubscriptionList.Count + ", "
                    + Constants.MASTER_RMX + " : " + RMExchange.ScripSubscriptionList.Count);
                // Unlike logoff, this also clears each exchange's market-watch scrips and leaves
                // market status alone.
                ISO.AWTrader.Common.RemoveAllFromScripList(NCExchange.ScripSubscriptionList);
                ISO.AWTrader.Common.RemoveAllFromScripList(NFExchange.ScripSubscriptionList);
                ISO.AWTrader.Common.RemoveAllFromScripList(RNExchange.ScripSubscriptionList);
                ISO.AWTrader.Common.RemoveAllFromScripList(BCExchange.ScripSubscriptionList);
                ISO.AWTrader.Common.RemoveAllFromScripList(MXExchange.ScripSubscriptionList);
                ISO.AWTrader.Common.RemoveAllFromScripList(RMExchange.ScripSubscriptionList);                
                ISO.AWTrader.Common.RemoveAllFromScripList(NXExchange.ScripSubscriptionList);
                ISO.AWTrader.Common.RemoveAllFromScripList(BFExchange.ScripSubscriptionList);
                ClearScripInMarketWatch(NCExchange.ScripInMarketWatch);
                ClearScripInMarketWatch(NFExchange.ScripInMarketWatch);
                ClearScripInMarketWatch(RNExchange.ScripInMarketWatch);
                ClearScripInMarketWatch(BCExchange.ScripInMarketWatch);
                ClearScripInMarketWatch(MXExchange.ScripInMarketWatch);
                ClearScripInMarketWatch(RMExchange.ScripInMarketWatch);
                ClearScripInMarketWatch(NXExchange.ScripInMarketWatch);
                ClearScripInMarketWatch(BFExchange.ScripInMarketWatch);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteError(Constants.LogMessages.CLEAR_SUBSCRIPTION_ERROR + exception.Message);
            }
        }

        private void GenExchange_OnWsAccountDetails(object o, WorldIndice response)
        {
            try
            {
                // The login indices view is updated only if it exists and the new indices layout
                // is on; the world indices below are refreshed either way.
                if ((UDPFederationProxy.GetInstance().CIFloginWorldIndices != null))
                {
                    if (Constants.IsMarketIndicesNew)
                    {
                        UDPFederationProxy.GetInstance().CIFloginWorldIndices.Update(response);
                    }
                }

                // Invoke blocks the feed thread until the UI thread has updated the world indices,
                // unlike the queued calls elsewhere. If the UI thread is busy, feed handling
                // stalls here.
                MainWindow.Reference.Dispatcher.Invoke(new Action(() =>
                                        {
                                            Utils.UpdateWorldIndices(response);
                                        }),
                                        DispatcherPriority.Normal
                                    );
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteError(Constants.LogMessages.WS_ACC_UPDATE_ERROR + exception);
            }
        }

        private void WebSocketP2PServer_OnWebSocketError(object sender, string data)
        {
            try
            {
                bool showAutoDisconnectMsgBox = Utils.ReadBoolProperty(UDPFederationProxy.GetInstance(), "ShowAutoDisconnectMsgBox", false);

                GeneralEvents.Reference.WriteLog(Constants.LogMessages.WEB_SOCKET_ERROR +
                        (Constants.IsLDAvailable == false ? Constants.ServerName : Constants.LDFeedServerName) + Constants.LogMessages.TRYING_RECONNECT);

                // data is the close code from the socket error. A non-numeric value throws here
                // before the rebuild, so nothing below runs and only the error is logged.
                FederationProxy.GetInstance().PrimClient.CloseConnection(Convert.ToInt32(data));
                FederationProxy.GetInstance().ReBuildConnection();

                // Blocks this thread for one second after the rebuild before
                // Constants.IsValidDisconnection is read.
                Thread.Sleep(1000);
                if (Constants.IsValidDisconnection)
                {
                    // The prompt's wording follows the user's feed reconnect preference: reconnect
                    // when enabled, otherwise logoff.
                    Utils.ShowMyMessageBoxReConnect(Constants.Messages.LOST_SERVER_CONNECTIVITY + Constants.CompanyName + (Utils.GetUserPreferences().FeedReConnection == Constants.FEED_RECONNECT_ENABLED ? Constants.Messages.PROCEED_WITH_RECONNECT : Constants.Messages.PROCEED_WITH_LOGOFF), Utils.GetApplicationTitle());
                }

                Utils.DisplayOLMonitoringInfo();
                Utils.ResetClearList();
                FederationProxy.GetInstance().SetDefaultLayout();

                Utils.UpdateTouchLineContinuously(FederationProxy.GetInstance());

                // Dashboard panels are reopened only after the layout reset and touchline restart
                // above.
                OpenServicesOnDisconnection(data);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteError(Constants.LogMessages.EXCHNG_LOGOFF_ERROR + exception);
            }
        }

        private void OpenServicesOnDisconnection(string sReason)
        {
            Utils.OpenDBGainersNLosersGraphPnWithLogin(FederationProxy.GetInstance());
            Utils.OpenDBGainersNLosersGraphPanWithLogin(FederationProxy.GetInstance());

            if (Constants.CurrentUserType == Constants.UserType.B3Commodity)
            {
                Utils.OpenDBMcxGainersNLosersGraphPanWithLogin(FederationProxy.GetInstance());
            }

            // A stored panel option is parsed as an integer; a non-numeric value throws out of
            // this method. A missing or empty option falls back to 505.
            if (UserInfo.dicUserOption.ContainsKey(Constants.GAINERS_LOSERS_PAN21_OPTION))
            {
                if (!string.IsNullOrEmpty(UserInfo.dicUserOption[Constants.GAINERS_LOSERS_PAN21_OPTION]))
                {
                    Utils.OpenDBGainersNLosersGraphPan21WithLogin(Convert.ToInt32(UserInfo.dicUserOption[Constants.GAINERS_LOSERS_PAN21_OPTION].ToString()));
                }
                else
                {
                    Utils.OpenDBGainersNLosersGraphPan21WithLogin(505);
                }
            }
            else
            {
                Utils.OpenDBGainersNLosersGraphPan21WithLogin(505);
            }

            // Same rule as the panel above, but the fallback is 0.
            if (UserInfo.dicUserOption.ContainsKey(Constants.GAINERS_LOSERS_PAN22_OPTION))
            {
                if (!string.IsNullOrEmpty(UserInfo.dicUserOption[Constants.GAINERS_LOSERS_PAN22_OPTION]))
                {
                    Utils.OpenDBGainersNLosersGraphPan22WithLogin(Convert.ToInt32(UserInfo.dicUserOption[Constants.GAINERS_LOSERS_PAN22_OPTION].ToString()));
                }
                else
                {
                    Utils.OpenDBGainersNLosersGraphPan22WithLogin(0);
                }
            }
            else
            {
                Utils.OpenDBGainersNLosersGraphPan22WithLogin(0);
            }

            // ContextIdle puts the panel refresh behind pending normal-priority work on the UI
            // thread, including the panels opened above.
            DispatcherOperation dispatcherOperation = MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle,
                                                        (ThreadStart)delegate()
                                                        {
                                                            Utils.RefreshOpenPanels();
                                                        }
                                                    );

            // For B3Trade users the configuration file is restored here; the logoff handler backs
            // it up with UpdateAndBackupProperty.
            if (Constants.CurrentUserType == Constants.UserType.B3Trade)
            {
                bool isRestored = ConfigurationManager.RestoreProperty(Constants.B3NonCurDirectory + @"Configuration.XML");
            }
        }

        private static void EODReport()
        {
            try
            {
                // The new report path builds the reference report, and the TY report only when the
                // new F&O report is off. The older path builds only the raw TY report.
                if (Constants.IsNewReport)
                {
                    EODReports.ReportRefFormulation.ReportNewRefFormulation(ReportServices.NSEEOD.GetNSEEODRefValues());
                    if (!Constants.IsNewFOReport)
                    {
                        EODReports.TYReportFormulation.ReportNewTYFormulation(ReportServices.NSERPT.GetNSERPTRefValues());
                    }
                }
                else
                {
                    EODReports.TYReportFormulation.ReportTYFormulationRaw(ReportServices.NSERPT.GetNSERPTRefValues());
                }
            }
            catch (Exception p)
            {
                // The message and stack trace are both logged; the error is not rethrown.
                GeneralEvents.Reference.WriteError(Constants.LogMessages.EOD_REPORT_FAILED + p.Message + Constants.LogMessages.STACK_TRACE_SEPARATOR + p.StackTrace);
            }
        }
    }
}
