/*
 * Resets per-session client state at logout and runs individual steps once login has completed,
 * and it also frames and sends requests to the server. The Clear methods set static flags in
 * Constants back to false, release each window's pin entry in LinkDataStorage and drop references
 * to research, stock-view, ignite and order-report windows. Where a method may be called from a
 * worker thread, it hands the reference clearing to the WPF dispatcher. RequestforCMSData builds a
 * header, appends the caller's body and a field delimiter, and sends the result through
 * NetworkController; SendEnrichmentReq supplies it with a delimited enrichment string. Most of the
 * remaining Init, Show and Open methods each wrap one step so that an exception is logged instead
 * of propagated.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Interop;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.OrderServices;
using System.Net.Sockets;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Links;
using System.Windows.Threading;
using System.Windows.Documents;
using System.Xml.Serialization;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Tigers core component. All major components are initialized from this class.
    /// </summary>
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Resets the research module for logout. It marks research calls as uninitialised, refills
        /// the research tree with defaults, and queues logout notices to the research child window.
        /// Then, for each research control still referenced, it clears that control's pin key and
        /// drops the reference. Every step shares one try block, so an exception partway through is
        /// logged and every later step is skipped.
        /// </summary>
        public void ClearResearchCallsData()
        {
            try
            {
                // Cleared first, so the flag is already false even if a later step throws and the
                // catch ends the method.
                Constants.IsReserchCallsInitialized = false;

                // All five tree sections are restored to defaults before any window is touched, so
                // the tree is reset even when no research window is open.
                ResearchTreeRef.GetInstance().AddTreeMasterDefaultValue();
                ResearchTreeRef.GetInstance().AddTreeCallsDefaultValue();
                ResearchTreeRef.GetInstance().AddTreeHistoryDefaultValue();
                ResearchTreeRef.GetInstance().AddTreeSubscriptionDefaultValue();
                ResearchTreeRef.GetInstance().AddTreeWatchlistDefaultValue();
                // Only runs when the research child window exists. Enqueueing two single-element
                // object arrays does not call anything here; nothing in this method waits for the
                // window to handle them.
                if (dictTradeTigerChildWndInstances[(int)Constants.TTModules.Research] != null)
                {
                    dictTradeTigerChildWndInstances[(int)Constants.TTModules.Research].queue.Enqueue(new object[] { "RRV.RR_usrControl.OnUserLogOut" });
                    dictTradeTigerChildWndInstances[(int)Constants.TTModules.Research].queue.Enqueue(new object[] { "RRV.res_UsrControl.OnUserLogOut" });
                }

                // The open flag and pin key are reset here, but the UCTodaysCall reference itself
                // is kept until the end of the method, after every other control block has run.
                if (UCTodaysCall != null)
                {
                    Constants.IsTodCallOpen = false;
                    bool blnPinProcessStatus = LinkDataStorage.SetLinkWindowInstance(Constants.TTModules.Research, "IsUcTodayCallPin", false);
                }

                if (UCTodaysCallStatement != null)
                {
                    bool blnPinProcessStatus = LinkDataStorage.SetLinkWindowInstance(Constants.TTModules.Research, "IsUcTodayStatementPin", false);
                    // CheckAccess returns false when the caller is not on the dispatcher's thread.
                    // Invoke then runs the delegate on the UI thread and blocks until it finishes,
                    // so the field is already null when this method continues.
                    if (this.Dispatcher.CheckAccess() == false)
                    {
                        Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate ()
                       {
                           UCTodaysCallStatement = null;
                       });
                    }
                    else
                    {
                        UCTodaysCallStatement = null;
                    }
                }

                // In this block and the performance block, the open flag is reset on both the
                // UI-thread path and the dispatcher path.
                if (UCResearchWatch != null)
                {
                    // The pin key is cleared on the calling thread, and only the reference and
                    // open flag go through the dispatcher.
                    bool blnPinProcessStatus = LinkDataStorage.SetLinkWindowInstance(Constants.TTModules.Research, "IsUcResearchCallPin", false);
                    if (this.Dispatcher.CheckAccess() == false)
                    {
                        Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate ()
                        {
                            UCResearchWatch = null;
                            Constants.IsResCallOpen = false;
                        });
                    }
                    else
                    {
                        UCResearchWatch = null;
                        Constants.IsResCallOpen = false;
                    }
                }
                // Same pattern as the blocks above: the pin key is released first, then the open
                // flag and reference are cleared on the UI thread.
                if (UCCommWat != null)
                {
                    bool blnPinProcessStatus = LinkDataStorage.SetLinkWindowInstance(Constants.TTModules.Research, "IsUcCommCallPin", false);
                    if (this.Dispatcher.CheckAccess() == false)
                    {
                        Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate ()
                        {
                            Constants.IsCommCallOpen = false;
                            UCCommWat = null;
                        });
                    }
                    else
                    {
                        Constants.IsCommCallOpen = false;
                        UCCommWat = null;
                    }
                }
                // The strategy control follows the same sequence, with IsStratCallOpen as its open
                // flag.
                if (UCStrategyWat != null)
                {
                    bool blnPinProcessStatus = LinkDataStorage.SetLinkWindowInstance(Constants.TTModules.Research, "IsUcStrategyCallPin", false);
                    if (this.Dispatcher.CheckAccess() == false)
                    {
                        Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate ()
                        {
                            Constants.IsStratCallOpen = false;
                            UCStrategyWat = null;
                        });
                    }
                    else
                    {
                        Constants.IsStratCallOpen = false;
                        UCStrategyWat = null;
                    }
                }
                if (UCResearchPerform != null)
                {
                    bool blnPinProcessStatus = LinkDataStorage.SetLinkWindowInstance(Constants.TTModules.Research, "IsUcResPerformPin", false);
                    if (this.Dispatcher.CheckAccess() == false)
                    {
                        Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate ()
                        {
                            UCResearchPerform = null;
                            Constants.IsPerformanceCallOpen = false;
                        });
                    }
                    else
                    {
                        UCResearchPerform = null;
                        Constants.IsPerformanceCallOpen = false;
                    }
                }
                // The stock idea control has two pin keys, one for the pin and one for whether it
                // was opened for history or the next call. Both are cleared, and two flags are
                // reset on the UI thread.
                if (UCStockIdeas != null)
                {
                    bool blnPinProcessStatus = LinkDataStorage.SetLinkWindowInstance(Constants.TTModules.Research, "IsStockIdeaPin", false);
                    bool blnPinProcessStatusForNextOrHistory = LinkDataStorage.SetLinkWindowInstance(Constants.TTModules.Research, "IsStockIdeaOpenedForHistoryOrNextCall", false);
                    if (this.Dispatcher.CheckAccess() == false)
                    {
                        Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate ()
                        {
                            UCStockIdeas = null;
                            Constants.IsStockIdeaOpen = false;
                            // IsTwdStockIdeaCreated is reset only when a stock idea control
                            // existed; otherwise it keeps its current value.
                            Constants.IsTwdStockIdeaCreated = false;
                        });
                    }
                    else
                    {
                        UCStockIdeas = null;
                        Constants.IsStockIdeaOpen = false;
                        Constants.IsTwdStockIdeaCreated = false;
                    }
                }
                // The currency fund and currency technical controls below repeat the same release,
                // marshal and clear sequence with their own keys and flags.
                if (UCCurrFundWatch != null)
                {
                    bool blnPinProcessStatus = LinkDataStorage.SetLinkWindowInstance(Constants.TTModules.Research, "IsCurrencyFundPin", false);
                    if (this.Dispatcher.CheckAccess() == false)
                    {
                        Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate ()
                        {
                            Constants.IsCurrencyCallOpen = false;
                            UCCurrFundWatch = null;
                        });
                    }
                    else
                    {
                        Constants.IsCurrencyCallOpen = false;
                        UCCurrFundWatch = null;
                    }
                }
                if (UCCurrTechWatch != null)
                {
                    bool blnPinProcessStatus = LinkDataStorage.SetLinkWindowInstance(Constants.TTModules.Research, "IsCurrencyTechCallPin", false);
                    if (this.Dispatcher.CheckAccess() == false)
                    {
                        Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate ()
                        {
                            UCCurrTechWatch = null;
                            Constants.IsCurrencyTechCallOpen = false;
                        });
                    }
                    else
                    {
                        UCCurrTechWatch = null;
                        Constants.IsCurrencyTechCallOpen = false;
                    }
                }

                // Runs after every control block whether or not any control existed, and is passed
                // this client instance.
                RemoveFromCurrentTTModuleClientCollection(this);
                UCTodaysCall = null;
                // Reset last, after the tree defaults were restored at the start of the method.
                ResearchTreeRef.GetInstance().IsSyncRequestSend = false;
            }
            catch (Exception exc)
            {
                GlobalLogger.GetInstance().LogException((exc.StackTrace + exc.Message));
            }
        }

        /// <summary>
        /// Resets the stock-view module. The four flags are cleared before any window check, so
        /// they end up false even when no stock-view window was open. Each window's pin key is
        /// released and its reference cleared on the UI thread. The research connector and master
        /// reader caches are cleared at the end. All of this shares one try block.
        /// </summary>
        private void ClearStockViewCalls()
        {
            try
            {
                Constants.IsStockViewDashBoardOpen = false;
                Constants.IsStockViewDeltaDownloaded = false;
                Constants.IsCompanyDetailsViewOpen = false;
                Constants.IsProcessStockViewRequest = false;

                if (UcStockViewDashBoard != null)
                {   
                    bool blnPinProcessStatus = LinkDataStorage.SetLinkWindowInstance(Constants.TTModules.StockView, "UcStockViewDashBoard", false);
                    // The dashboard reference is cleared synchronously through Invoke when the
                    // caller is off the UI thread, matching the research blocks.
                    if (this.Dispatcher.CheckAccess() == false)
                    {
                        Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate ()
                        {
                            UcStockViewDashBoard = null;
                        });
                    }
                    else
                    {
                        UcStockViewDashBoard = null;
                    }
                }
                if (UCStockViewCompanyDetails != null)
                {
                    bool blnPinProcessStatus = LinkDataStorage.SetLinkWindowInstance(Constants.TTModules.StockView, "UcCompanyDetails", false);
                    if (this.Dispatcher.CheckAccess() == false)
                    {
                        Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate ()
                        {
                            // ClearSelectedNode receives the control before the reference is set
                            // to null. Swapping these two lines would pass null to the tree
                            // loader.
                            StockViewTreeLoader.GetInstance().ClearSelectedNode(UCStockViewCompanyDetails);
                            UCStockViewCompanyDetails = null;
                        });
                    }
                    else
                    {
                        StockViewTreeLoader.GetInstance().ClearSelectedNode(UCStockViewCompanyDetails);
                        UCStockViewCompanyDetails = null;
                    }
                }

                // Both data caches are cleared unconditionally, after the window references are
                // gone.
                StockViewResearchConnector.GetInstance().ClearData();
                StockViewMasterReader.GetInstance().ClearData();
            }
            catch (Exception ex)
            {
                GlobalLogger.GetInstance().Log(ex);
            }
        }

        /// <summary>
        /// Resets the ignite and trade hunter state. Unlike the research and stock-view methods, it
        /// has no dispatcher marshalling, so every field is cleared on whichever thread calls it.
        /// For each ignite view that is set, the matching pin key is released before the field is
        /// nulled. The trade hunter and scanner fields are only nulled, with no pin key.
        /// </summary>
        [Modifications("2013-12-24", "Take care Seralization in clearIgniteCalls", "2.4.0.7")]
        private void ClearIgniteCalls()
        {
            try
            {
                // Reset before the validation call, so the flag is false whatever the validation
                // result.
                Constants.IsCallCompleted = false;

                // Both branches call GetIgniteCallData with the same object; a failed validation
                // only adds a log entry first.
                if (IgniteClearCallsValidate.Instance.ValidateComplete(Constants.oIgniteCallsValidate))
                {
                    IgniteClearCalls.Instance().GetIgniteCallData(Constants.oIgniteCallsValidate);
                }
                else
                {
                    GlobalLogger.GetInstance().LogException("Error occurred on closing the ignite calls");
                    IgniteClearCalls.Instance().GetIgniteCallData(Constants.oIgniteCallsValidate);
                }

                // The view model gates both fields: igniteCallWatch is cleared only when
                // igniteCallsVM was non-null.
                if (igniteCallsVM != null)
                {
                    bool blnPinProcessStatus = LinkDataStorage.SetLinkWindowInstance(Constants.TTModules.Ignite, "IsUcIgniteCallPin", false);
                    igniteCallsVM = null;
                    igniteCallWatch = null;
                }

                if (IgnCallGenerate != null)
                {
                    bool blnPinProcessStatus = LinkDataStorage.SetLinkWindowInstance(Constants.TTModules.Ignite, "IsIgniteCallGeneratorPin", false);
                    IgnCallGenerate = null;
                }

                if (ignitePopupDistributor != null)
                {
                    // Bookmarks are cleared through the distributor while it is still referenced,
                    // then the field is dropped.
                    LogoutHandler.ClearIgniteBookMarked(ignitePopupDistributor);
                    ignitePopupDistributor = null;
                }

                if (igniteCallAlert != null)
                {
                    bool blnPinProcessStatus = LinkDataStorage.SetLinkWindowInstance(Constants.TTModules.Ignite, "IsIgniteCallAlertPin", false);
                    igniteCallAlert = null;
                }
                // Reset unconditionally, before checking the performance view model that may or
                // may not exist.
                Constants.IsIgPerformanceOpen = false;

                if (igniteCallPerformsVM != null)
                {
                    bool blnPinProcessStatus = LinkDataStorage.SetLinkWindowInstance(Constants.TTModules.Ignite, "IsUcIgnitePerformPin", false);
                    igniteCallPerformsVM = null;
                }

                if (IgniteOddEnhance != null)
                {
                    bool blnPinProcessStatus = LinkDataStorage.SetLinkWindowInstance(Constants.TTModules.Ignite, "IsUcIgniteOddEnhancePin", false);
                    IgniteOddEnhance = null;
                }

                if (UcIgniteHitListGenerate != null)
                {
                    bool blnPinProcessStatus = LinkDataStorage.SetLinkWindowInstance(Constants.TTModules.Ignite, "IsUcIgniteListGeneratePin", false);
                    UcIgniteHitListGenerate = null;
                }

                if (UcIgniteHitListUpdateVM != null)
                {
                    bool blnPinProcessStatus = LinkDataStorage.SetLinkWindowInstance(Constants.TTModules.Ignite, "IsUcIgniteListUpdatePin", false);
                    UcIgniteHitListUpdateVM = null;
                }

                // Same pairing as the calls view: the hit watch is cleared only when its view
                // model was set.
                if (igniteHitsVM != null)
                {
                    bool blnPinProcessStatus = LinkDataStorage.SetLinkWindowInstance(Constants.TTModules.Ignite, "IsUcIgniteHitWatchPin", false);
                    igniteHitsVM = null;
                    igniteHitListWatch = null;
                }

                if (igniteHitsAlert != null)
                {
                    bool blnPinProcessStatus = LinkDataStorage.SetLinkWindowInstance(Constants.TTModules.Ignite, "IsIgniteListAlertPin", false);
                    igniteHitsAlert = null;
                }

                // These null checks guard only an assignment of null, so the outcome is the same
                // as assigning null directly.
                if (tradehunterCalls != null)
                {
                    tradehunterCalls = null;
                }

                if (tradehunterPerformance != null)
                {
                    tradehunterPerformance = null;
                }

                if (tradehunterLevelWatch != null)
                {
                    tradehunterLevelWatch = null;
                }

                if (thCeveatScanner != null)
                {
                    thCeveatScanner = null;
                }

                if (thDatrScanner != null)
                {
                    thDatrScanner = null;
                }
            }
            catch (Exception exc)
            {
                GlobalLogger.GetInstance().Log(exc);
            }
        }

        /// <summary>
        /// Runs the order-report cleanup on the UI thread. When called from another thread it uses
        /// BeginInvoke, which queues the handler and returns at once, unlike the synchronous Invoke
        /// used by the research cleanup. On return from a worker thread, the order windows may
        /// therefore still be referenced. An exception inside the queued handler is caught by the
        /// handler's own try block, not by this one.
        /// </summary>
        private void ClearOrderReportCalls()
        {
            try
            {
                if (this.Dispatcher.CheckAccess() == false)
                {
                    // The returned DispatcherOperation is kept in a local and never waited on, so
                    // the caller does not block.
                    DispatcherOperation tradeInfoDetail = Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate ()
                    {
                        ClearOrderReportCallsHandler();
                    });
                }
                else
                {
                    ClearOrderReportCallsHandler();
                }
            }
            catch (Exception exc)
            {
                GlobalLogger.GetInstance().Log(exc);
            }
        }

        /// <summary>
        /// Releases the order-related windows and controls in a fixed order. The admin report is
        /// unsubscribed and dropped, then the order window and its confirmation window. Next the
        /// order report controls are unloaded, the MF order report and bulk order controls are
        /// passed to LogoutHandler, and open advanced bulk orders are closed. The ignite dictionary
        /// is handed over last.
        /// </summary>
        private void ClearOrderReportCallsHandler()
        {
            try
            {
                if (AdminReportWindow != null)
                {
                    // Unsubscribed while the window reference is still available; after the null
                    // assignment there would be nothing to unsubscribe from.
                    UnsubscribeOnAdminImageChanged(AdminReportWindow);
                    AdminReportWindow = null;
                }

                if (this.OrderWindow != null)
                {
                    // The nested confirmation window reference is cleared before the order window
                    // itself is dropped.
                    if (this.OrderWindow.orderConfirmationWindow != null)
                    {
                        this.OrderWindow.orderConfirmationWindow = null;
                    }
                    this.OrderWindow = null;
                }

                // Runs whether or not any order window existed.
                OrderReportControls.GetInstance().UnloadOrderControl();

                if (this.oMFOrderReportControl != null)
                {
                    LogoutHandler.OnClearOrderReportControl(this.oMFOrderReportControl);
                }

                if (this.BulkOrderControl != null)
                {
                    LogoutHandler.ClearBulkOrderControl(this.BulkOrderControl);
                }

                if (this.AdvanceBulkOrderWindow != null)
                {
                    AdvanceBulkOrderWindow.CloseAllAdvBulkOrder();
                }

                // Runs last, so it takes place even when none of the guarded controls above were
                // set.
                LogoutHandler.SetDicIgniteValues(EquityTrader.GetInstance().DicIgniteValues);
            }
            catch (Exception exc)
            {
                GlobalLogger.GetInstance().Log(exc);
            }
        }

        /// <summary>
        /// To request scrip data after the market watch has been sorted
        /// </summary>
        /// <param name="qry">Scrip name</param>
        public void RequestForScripAfterMWSorting(string qry)
        {
            // Passes the query unchanged to the NetworkController instance bound to this client.
            NetworkController.GetInstance(this).TODDataDownload(qry, false);
        }

        /// <summary>
        /// Used to send request to CMS
        /// </summary>
        /// <param name="transCode">Transaction code to send request</param>
        /// <param name="actualData">actual request</param>
        /// <param name="noofRecords">Number of records being sent</param>
        /// <param name="totalrecord">Total number of records</param>
        public void RequestforCMSData(bool isTradingServerRequest, Constants.TradeRequestTranCode transCode, string actualData, int noofRecords = 1, int totalrecord = 1)
        {
            // Builds one outgoing message and sends it. The order report header is always filled.
            // For a trading-server request, the message is the header text, then actualData, then
            // MessageInfo.FieldDelimiter. Otherwise that header is nested inside a
            // MessengerHeader, which adds transaction and record-count fields. Either way the text
            // goes to sendOrderOnTBT. For example, with actualData "X", the trading-server message
            // is the header text followed by "X" and the delimiter.
            try
            {
                string AppendedString = string.Empty;
                #region "Sending Request to Server"
                OrderReportHeader orderReportHeader = new OrderReportHeader();
                orderReportHeader.SessionID = Constants.SessionID.ToString();
                // The transaction code is sent as the enum's numeric value in decimal text, not as
                // its name.
                orderReportHeader.TransactionCode = ((int)transCode).ToString();
                orderReportHeader.ApplUserID = YesBankUserId;
                orderReportHeader.Ver = "1.0";
                orderReportHeader.ExchangeType = "A";
                orderReportHeader.BodyType = "A";
                orderReportHeader.CheckSum = string.Empty;
                orderReportHeader.OriginatingByStaff = "A"; //B-- Physical , A-External
                // The order report header is built before this branch, so both wire formats share
                // the same session, transaction code and user fields.
                if (isTradingServerRequest)
                {
                    AppendedString = orderReportHeader.ToString();
                    AppendedString = AppendedString + actualData + MessageInfo.FieldDelimiter;
                    NetworkController.GetInstance(this).sendOrderOnTBT(AppendedString, false);
                    // Only the trading-server branch logs the request, and only when IsLogReqRes
                    // is set; the CMS branch never logs here.
                    if (Constants.IsLogReqRes)
                    {
                        GlobalLogger.GetInstance().Log("Request:" + AppendedString);                        
                    }
                    // Returning here stops the MessengerHeader from being built or sent a second
                    // time.
                    return;
                }
                MessengerHeader headerToCMS = new MessengerHeader();
                //Sending Header to the server
                headerToCMS.gCommToBSHeader = orderReportHeader;
                headerToCMS.StrtoCMSType = Constants.ORDER_REPORT_REQUEST_OBJECT;
                headerToCMS.RecordType = SBI_USERID;
                headerToCMS.TimeStamp = SBI_USERID;
                headerToCMS.TransactionID = Constants.TrnasactionID;
                // The record counts are used only in this branch. With the defaults they are sent
                // as "1" and "1". A trading-server request ignores both parameters.
                headerToCMS.NumOfRecords = noofRecords.ToString();
                headerToCMS.TotalRecords = totalrecord.ToString();
                headerToCMS.UserCode = String.Empty;
                headerToCMS.Alert1 = MessageInfo.Alert1;
                headerToCMS.Alert2 = MessageInfo.Alert2;
                headerToCMS.Alert3 = MessageInfo.Alert3;
                headerToCMS.FutureUse1 = MessageInfo.FutureUse;
                headerToCMS.FutureUse2 = MessageInfo.FutureUse;
                headerToCMS.SystemIdentifier = String.Empty;
                headerToCMS.jvmSession = string.Empty;
                AppendedString = headerToCMS.ToString();
                AppendedString = AppendedString + actualData + MessageInfo.FieldDelimiter;
                // Same send call as the trading-server branch; only the framing differs.
                NetworkController.GetInstance(this).sendOrderOnTBT(AppendedString, false);
                #endregion  
            }
            catch (Exception exc)
            {
                // Exceptions are logged and swallowed, so callers get no signal that the send
                // failed.
                GlobalLogger.GetInstance().Log("****** RequestforCMSData() :", exc);
            }
        }

        /// <summary>
        /// To generate enrichment request
        /// </summary>
        private string GenerateEnrichmentRequest()
        {
            // Concatenates the user ID, the user ID field marker, and the session ID converted by
            // NatesConverter into its string form.
            string pipeRequestString = string.Empty;

            string sessionIDStr = TradeTigerClient.SBI_USERID + MessageCreator.UserIDField;
            // The session ID is copied into a local, so passing it by ref lets the converter touch
            // only this copy, not the LoginControl value.
            long sessionID = LoginControl.GetInstance().SessionID;
            pipeRequestString = sessionIDStr + NatesConverter.GetInstance().ToNatesUINT64ByteData(ref sessionID);

            return pipeRequestString;
        }

        /// <summary>
        /// Builds four delimited fields: two user IDs and the two parts of the BSE stock enrichment
        /// tuple. A null or empty tuple part is replaced by Constants.INT_DEFAULT_STRING. For
        /// example, with user IDs A and B, tuple ("", "7"), default D and delimiter ';', the
        /// builder holds "A;B;D;7;" and the method returns "A;B;D;7". A null tuple throws at Item1,
        /// which SendEnrichmentReq catches and logs.
        /// </summary>
        private string GenerateStockAlertEnrich()
        {
            StringBuilder sbEnrichment = new StringBuilder();
            Tuple<string, string> tupleEnrichment;
            char seperator;

            sbEnrichment.Append(YesBankUserId);
            seperator = MessageCreator.DelimiterField;
            sbEnrichment.Append(seperator).Append(SBI_USERID);

            sbEnrichment.Append(seperator);
            tupleEnrichment = ExchangePriceConversion.GetInstance().GetIgBseStkEnrich();
            // This test and the one for Item2 are written in opposite order but behave the same:
            // null or empty gives the default string.
            sbEnrichment.Append((!string.IsNullOrEmpty(tupleEnrichment.Item1) ? tupleEnrichment.Item1 : Constants.INT_DEFAULT_STRING));

            sbEnrichment.Append(seperator);
            sbEnrichment.Append((string.IsNullOrEmpty(tupleEnrichment.Item2) ? Constants.INT_DEFAULT_STRING : tupleEnrichment.Item2));

            sbEnrichment.Append(seperator);

            // TrimEnd strips every trailing delimiter, not only the one appended just above. If
            // Item2 itself ends with delimiter characters, those are removed too.
            return sbEnrichment.ToString().TrimEnd(new char[] { seperator });
        }

        /// <summary>
        /// To send enrichment request
        /// </summary>
        private void SendEnrichmentReq()
        {
            try
            {
                string enrichmentRequest = GenerateStockAlertEnrich();
                // Sent on the CMS path (false), as a single record out of a total of one.
                RequestforCMSData(false, Constants.TradeRequestTranCode.IgniteEnrichmentRequest, enrichmentRequest, 1, 1);
            }
            catch (Exception exc)
            {
                GlobalLogger.GetInstance().LogException(exc.ToString());
            }
        }

        /// <summary>
        /// To send market watch updates
        /// </summary>
        /// <param name="scripCode"></param>
        /// <param name="exchange"></param>
        internal void SendMarketWatchUpdate(string scripCode, string exchange, Constants.TTModules eModuleType)
        {
            // Looks up the research tick for the scrip. If there is none, it only marks the market
            // watch link as set and returns. Otherwise it pushes a one-item list with last traded
            // price and quantity, total traded volume and open interest to the market watch
            // connector. It then marks the link as set and recolours the price alert from the
            // tick's previous close.
            try
            {
                Tick objTick = GetTickFromResearch(scripCode, exchange);
                if (objTick == null)
                {
                    bool blnDataSetstatus = LinkDataStorage.SetLinkWindowInstance(Constants.TTModules.MarketWatch, MessageInfo.MarketWatchWindowName, true);
                    return;
                }

                // Only these four tick fields are copied into the item; every other
                // MarketWatchItem property keeps its default.
                List<MarketWatchItem> ocMarketWatch = new List<MarketWatchItem>();
                ocMarketWatch.Add(new MarketWatchItem()
                {
                    LTP = objTick.LTP,
                    LTQ = objTick.LTQ,
                    TotalTradedVolume = objTick.TotalTradedVolume,
                    OpenInterest = objTick.OpenInterest
                });

                UpdateModuleConnector(MessageInfo.MarketWatchWindowName, ocMarketWatch);

                LinkDataStorage.GetLinkWindowInstance(Constants.TTModules.MarketWatch, MessageInfo.MarketWatchWindowName, null);
                bool blnLinkDataSetStatus = LinkDataStorage.SetLinkWindowInstance(Constants.TTModules.MarketWatch, MessageInfo.MarketWatchWindowName, true);
                PriceAlertControl priceAlertControl = GetPriceAlertControl();
                float fltPriceAlertPreviousClose = GetTickPrevClose(objTick);
                // The float is converted with ToString() and the current culture, so the decimal
                // separator follows the machine's settings.
                priceAlertControl.ChangeAlertBackGroundColor(fltPriceAlertPreviousClose.ToString());
            }
            catch (Exception exc)
            {
                GlobalLogger.GetInstance().Log(exc);
            }
        }

        /// <summary>
        /// To initialize user controls
        /// </summary>
        private void InitUserControls()
        {
            // Creates each window only when its reference or lookup is still null, so a second
            // call does not recreate windows that already exist. SimulatorController and
            // InitEquityTrader run on every call. Because all steps share one try block, an
            // exception in one Show call skips every step after it. The log entry records only the
            // stack trace, not the exception message.
            try
            {
                PopulateAppIDEnums();
                if (AddScripWindow == null)
                {
                    ShowAddScrip();
                }
                if (this.AddStgyScripWindow == null)
                {
                    ShowAddStgyScrip();
                }
                if (this.StgySettingWindow == null)
                {
                    ShowStgySetting();
                }
                if (this.SheruAmiSettingWindow == null)
                {
                    ShowSheruAmiSetting();
                }
                if (LogoutHandler.GetStockIdeaViewWindow(this) == null)
                {
                    LogoutHandler.ShowStockIdeaView(this);
                }
                if (this.MFAddScripWindow == null)
                {
                    LogoutHandler.ShowMFAddScrip(this);
                }
                SimulatorController();

                InitEquityTrader();
            }
            catch (Exception exc)
            {
                GlobalLogger.GetInstance().LogException("Error on InitUserControls " + exc.StackTrace);
            }
        }

        /// <summary>
        /// To initialize trader leder
        /// </summary>
        private void InitTraderLedger()
        {
            try
            {
                // Only the one user type checked here gets a client list. For every other type,
                // oClientList and its handlers are left untouched.
                if (Constants.User_Type == Constants.User.IIFLCMS)
                {
                    oClientList = ClientListHandler.GetInstance();
                    oClientList.OnTransactionReply(new OnTransactionRepHandler(OnTransactionReply));
                    // This is a plain assignment, so it replaces any dashboard callback set
                    // earlier instead of adding another.
                    oClientList.OnEMFDashBoard = this.OnEMFDashBoard;
                }
            }
            catch (Exception exc)
            {
                GlobalLogger.GetInstance().Log(exc);
            }
        }

        /// <summary>
        /// To initialize welcome screen
        /// </summary>
        private void InitWelcomeScreen()
        {
            // A new welcome screen is created on each call and its two handlers are wired to it.
            // There is no try block, so exceptions reach the caller.
            SimWelcomeScrn = new WelcomeScreen();
            SimWelcomeScrn.OnSimulatorAddScripWnd(new OnSimulatorAddScripWnd(ShowAddScrip));
            SimWelcomeScrn.OnCCBRequest(new OnCCBRequestHandler(CCBRequestClick));
        }

        private void InitStockIdeaView()
        {
            // The link key is set before the data source. GetStockIdeaViewWindow must return a
            // window here, which InitUserControls ensures by calling ShowStockIdeaView when it is
            // null; nothing here catches a failure.
            SetStockIdeaLinkKey(MessageInfo.StockIdeaViewKey);
            LogoutHandler.GetStockIdeaViewWindow(this).SetDataSource(StockIdeaDataProvider.GetInstance());
        }

        /// <summary>
        /// Handles TradeHunter Scanner to control exchange selection
        /// </summary>
        private void GetExchangeForTradeHunterScanner()
        {
            try
            {
                // The exchange list is loaded only when it is empty, so later calls reuse the list
                // already filled.
                if (Constants.lstVExchange.Count() == 0)
                {
                    GetScripExchange();
                }

                // For every DOCF view, the combo box is filled, each setting is applied with the
                // NSE-only restriction, and the second tab (index 1) is selected.
                foreach (DOCFView objDocfView in oDOCFViewDictionary.DOCFCollection.Values)
                {
                    Utils.FillComboBox(((DOCFViewModel)(objDocfView.VMItemSource)).DOCFDataObj, objDocfView.FileName);
                    foreach (DOCFSetting settings in ((DOCFViewModel)objDocfView.VMItemSource).DOCFSettings)
                    {
                        Utils.SetValueToComboBox(objDocfView, settings, objDocfView.TTModule, Pelralix.TradeTiger.Global.MessageInfo.OnlyNSE);
                    }
                    objDocfView.DOCFTabControl.SelectedIndex = 1;
                }
            }
            catch (Exception exc)
            {
                GlobalLogger.GetInstance().LogException(exc.StackTrace + "::" + exc.Message);
            }
        }

        private void ShowClientDDPIStatus()
        {
            try
            {
                // Wraps the status call so that a failure is logged and does not stop the caller's
                // login sequence.
                ClientDDPIStatus();
            }
            catch (Exception exc)
            {
                GlobalLogger.GetInstance().Log(exc);
            }
        }

        private void InvokeLoginCompletion()
        {
            try
            {
                // Same wrapper pattern: an exception from the login-completed step is logged and
                // not propagated.
                OnLoginCompleted();
            }
            catch (Exception exc)
            {
                GlobalLogger.GetInstance().Log(exc);
            }
        }

        private void ShowCommOptionMessage()
        {
            try
            {
                // A prompt appears only for the ignite scanner app when the option status equals
                // the enabled value. The first button gets focus, and the window opens only on
                // Yes.
                if (Constants.AppID == Constants.AppIDs.IGNITE_SCANNER_APP)
                {
                    if (Constants.CommOptionStatus == MessageInfo.CommOptionEnabled)
                    {
                        if (CustomMessageBox.CustomMessageBox.Show(WebLinks.CommOptionMsg, MessageInfo.CommOptionTitle,
                            CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo,
                            CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question,
                            CustomMessageBox.CustomMessageBox.SetButtonFocus.First) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                        {
                            OpenCommOptionWindow();
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                GlobalLogger.GetInstance().LogException("ShowCommOptionMessage-->" + exc.StackTrace + exc.Message);
            }
        }

        /// <summary>
        /// To open kyc window
        /// </summary>
        private void OpenKYCStatus()
        {
            try
            {
                // The KYC status window is shown only when all four conditions hold: the status is
                // not Received, more than a message is required, the user type is EBroker, and
                // CheckIsSpecificDialogIsOpen returns true for the dialog key.
                Constants.KYCIndicator eKycStatus = ClientPermission.GetKYCIndicatorStatus(YesBankUserId);
                if (eKycStatus != Constants.KYCIndicator.Received)
                {
                    if (!ClientPermission.IsOnlyMessageRequired(eKycStatus))
                    {
                        if (Constants.User_Type == Constants.User.EBroker)
                        {
                            if (MTiger.CheckIsSpecificDialogIsOpen(ClientPermission.GetKYCDialogKey(YesBankUserId, false, null)))
                            {
                                MTiger.GetKYCStatusWindow_Show(this, null);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                GlobalLogger.GetInstance().LogException("OpenKYCStatus-->" + exc?.ToString());
            }
        }

        /// <summary>
        /// To show clint trans monitor
        /// </summary>
        private void ShowClintTransMonitor()
        {
            try
            {
                ClientTransMonitor.ClientTransMgmt_Show(this);
            }
            catch (Exception exc)
            {
                GlobalLogger.GetInstance().LogException("ShowClintTransMonitor-->" + exc?.ToString());
            }
        }

        /// <summary>
        /// To open message panel
        /// </summary>
        private void OpenMessagePanel()
        {
            try
            {
                MessageClosed();
            }
            catch (Exception exc)
            {
                GlobalLogger.GetInstance().LogException("OpenMessagePanel-->" + exc?.ToString());
            }
        }

        /// <summary>
        /// To open DDPI window
        /// </summary>
        private void OpenDDPIWindow()
        {
            try
            {
                // When the terminal is locked, the unlock window is shown instead. When it is
                // unlocked, only Pro users continue, and all other user types do nothing.
                if (Constants.IsTerminalLocked == false)
                    {
                    if (Constants.Login_UserType == Constants.UserType.Pro)
                    {
                        // The tuple carries a success flag, the URL in Item2 and a message code in
                        // Item3. Item2 is used on success and Item3 on failure.
                        Tuple<bool, string, string> output = WebLinkConstructor.GetSSOForDDPIForPro(SBI_USERID, YesBankUserId, WebLinks.DDPILink);
                        if (ServerLinkConnector.IsServerConnected(output))
                        {
                            // Height is 25% of FullWindowHeight and Width is 83% of
                            // FullWindowWidth. Left is 53% of FullWindowHeight. For example, a
                            // 1000 by 1200 window gives Height 250, Width 996 and Left 530.
                            BrowserOptions objPPcBrowser = new BrowserOptions
                            {
                                NavigateUrl = output.Item2,
                                Title = MessageInfo.DDPITitle,
                                Height = (FullWindowHeight) - (FullWindowHeight * .75),
                                Width = (FullWindowWidth) - (FullWindowWidth * .17),
                                Left = (FullWindowHeight) - (FullWindowHeight * .47),
                                StartPosition = WindowStartupLocation.CenterOwner,
                            };
                            // The header key and value are assigned before the options are
                            // applied, so the browser is opened with that header already set.
                            objPPcBrowser.AssignProperties(WebLinks.CommHeaderkey, WebLinks.DDPIHeaderValue);
                            SetBrowserProperties(objPPcBrowser);
                        }
                        else
                        {
                            // On failure, the returned message code is shown in the message grid
                            // and the same text is written to the log.
                            MessageNoHandler.GetMessageCode(output.Item3, Constants.Message_Grid);
                            GlobalLogger.GetInstance().Log(output.Item3);
                        }
                    }
                }
                else
                {
                    ShowUnlockWindow(this, MessageInfo.TerminalLocked);
                }
            }
            catch (Exception exc)
            {
                GlobalLogger.GetInstance().LogException("ObtainDDPIStatus-->" + exc?.ToString());
            }
        }

        /// <summary>
        /// To start research allocation
        /// </summary>
        private void InitResearchAllocation()
        {
            // Direct pass-through with no try block, so exceptions reach the caller.
            StartResearchAllocation();
        }

        /// <summary>
        /// To load resaerch os
        /// </summary>
        private void LoadResearchOS()
        {
            // Passes this client to the loader, with no exception handling here.
            ResearchOSLoader.GetInstance().LoadResearchOS(this);
        }

        private void TBDPIndicatorBlinkingOperations()
        {
            // Called before the try block, so an exception from the timer setup is not caught by
            // this method. The tbdpAlert indicator is made visible for every app except the ignite
            // scanner app.
            tbDPIBlinkingTimer();
            try
            {
                if (Constants.AppID != Constants.AppIDs.IGNITE_SCANNER_APP)
                {
                    akr.tbdpAlert.Visibility = System.Windows.Visibility.Visible;
                }
            }
            catch (Exception exc)
            {
                GlobalLogger.GetInstance().LogException("TBDPIndicatorBlinkingOperations():" + exc?.ToString());
            }
        }
    }
}
