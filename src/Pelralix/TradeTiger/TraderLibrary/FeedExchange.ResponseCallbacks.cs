/*
 * Turns internal notifications into public events, empties the instance's work queues after
 * log-off, swaps the temporary master collections under a lock, and routes incoming byte packets
 * into queues by their transaction code. Most forwarding methods check that their event has
 * subscribers and then pass their arguments on unchanged. The tick and graph raisers also catch
 * and report any exception a handler throws. Incoming packets flow through FeedByteEnqueu into
 * messageByteQueue or responseChangeFeed, and ClearQueuAfterLogOff later drains those same queues
 * in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using static Pelralix.TradeTiger.Global.Constants.RequestTranCode;
using FeedStructures;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.TraderLibrary
{
    public abstract partial class FeedExchange
    {
        /// <summary>
        /// The null check is needed because an event field stays null until a handler is attached.
        /// No try block surrounds the call, so an exception thrown by a handler reaches the caller.
        /// The same holds for every forwarder here except Tick and the graph raisers.
        /// </summary>
        void OnMBResponseReceived(string Response, List<string[]> FileDownloadListToReturn)
        {
            if (OnMBDataResponse != null)
            {
                OnMBDataResponse(Response, FileDownloadListToReturn);
            }
        }
        /// <summary>
        /// This method fires on response of the query data.
        /// </summary>
        /// <param name="expiryDates"></param>
        void OnQueryResponseReceived(string[] expiryDates)
        {
            // The array is passed by reference, so handlers receive the caller's own array and not
            // a copy.
            if (OnExpiryDatesResponse != null)
            {
                OnExpiryDatesResponse(expiryDates);
            }
        }
        /// <summary>
        /// The list received as CallOption is raised as OnSelectedOptionScrips, and the same list
        /// instance reaches every handler.
        /// </summary>
        void OnBSEUCOMSFetchedMLT(List<string> CallOption)
        {
            if (OnSelectedOptionScrips != null)
            {
                OnSelectedOptionScrips(CallOption);
            }
        }
        /// <summary>
        /// All five arguments reach OnHistoricResponse in the same order, including the original
        /// request time and the scrips that were subscribed.
        /// </summary>
        void OnHistoricalResponseReceived(string response, DateTime requestDateTime, string httpCallType, string commodityName, string[] subscribedScrips)
        {
            if (OnHistoricResponse != null)
            {
                OnHistoricResponse(response, requestDateTime, httpCallType, commodityName, subscribedScrips);
            }
        }
        /// <summary>
        /// Raises a parameterless event, so handlers get no data, only the signal.
        /// </summary>
        private void IgniteWndwOpen()
        {
            if (OnIgniteWndwOpen != null)
            {
                OnIgniteWndwOpen();
            }
        }
        /// <summary>
        /// sender and e are forwarded as they came, together with userActionCode, so handlers can
        /// tell which user action finished.
        /// </summary>
        private void AllDftServerResponseCompleted(object sender, object e, string userActionCode)
        {
            if (OnAllDFTServerResponseCompleted != null)
            {
                OnAllDFTServerResponseCompleted(sender, e, userActionCode);
            }
        }

        /// <summary>
        /// Like the other events, these nullable event fields are null until a handler is attached.
        /// </summary>
        public event OnAggregateOIResponseHandler? OnAggregateOIResponse;
        public event OnTotalOIDataCompletedHandler? OnTotalOIDataAdded;
        public event OnScannerResponseHandler? OnScannerResponse;
        private void OnScannerRequest(string RequestType)
        {
            if (OnScannerResponse != null)
            {
                OnScannerResponse(RequestType);
            }
        }
        /// <summary>
        /// Both the request type and the raw data string go to OnHotListResponse unchanged.
        /// </summary>
        private void OnHotListFetch(string RequestType, string Data)
        {
            if (OnHotListResponse != null)
            {
                OnHotListResponse(RequestType, Data);
            }
        }
        public event OnPCRDataUpdateHandler? OnPCRDataUpdate;
        void SecondaryDisconnected(string errorMessage)
        {
            if (OnSecondaryDisconnected != null)
                OnSecondaryDisconnected(errorMessage);
        }
        /// <summary>
        /// this is passed as the sender, so a subscriber to several FeedExchange instances can tell
        /// which one raised the message.
        /// </summary>
        void ExchMessage(Pelralix.TradeTiger.Global.ExchMessage exchMessage)
        {
            if (OnExchMessage != null)
                OnExchMessage(this, exchMessage);
        }

        void SystemMessage(string systemMessage)
        {
            if (OnSystemMessage != null)
                OnSystemMessage(this, systemMessage);
        }

        /// <summary>
        /// Unlike the plain forwarders, a handler exception here is caught and reported, so a
        /// failing subscriber does not break the code that delivers ticks. Handlers attached after
        /// a failing one in the invocation list are still skipped for that tick.
        /// </summary>
        void Tick(DataModel.Tick newTick)
        {
            try
            {
                // The ! operator only silences the nullable warning. A null tick would still be
                // passed to handlers as it is.
                if (OnTick != null) { OnTick(this, newTick!); }
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.ReportError(MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// The exchange code is raised with this as the sender, matching ExchMessage and
        /// SystemMessage.
        /// </summary>
        void ExCodeError(Pelralix.TradeTiger.Global.Constants.ExCode exCode)
        {
            if (this.OnExCodeError != null)
                this.OnExCodeError(this, exCode);
        }

        void OnNewScanned(string[] subset)
        {
            if (this.OnNewScans != null)
            {
                this.OnNewScans(this, subset);
            }
        }
        private void AllScripMarketWatch(ExportToExcelFeedList updatedExportList)
        {
            if (OnAllScripMarketWatch != null)
                OnAllScripMarketWatch(updatedExportList);
        }

        /// <summary>
        /// Each queue is emptied in place rather than replaced, so any other code holding a
        /// reference to the same queue object sees it empty. A null queue is skipped. One try block
        /// covers all of them, so an exception while draining one queue stops the later queues from
        /// being drained and is only reported.
        /// </summary>
        public void ClearQueuAfterLogOff()
        {
            try
            {
                if (this.messageByteQueue != null)
                {
                    // The local copy keeps the loop working on one queue instance even if the
                    // field is reassigned while draining. The loop runs until Count() is zero, so
                    // items enqueued during the drain are removed too.
                    CQueue<string[]> tempClientRequestCommandQueue = this.messageByteQueue;
                    while (tempClientRequestCommandQueue.Count() > 0)
                    {
                        tempClientRequestCommandQueue.Dequeue();//Remove queueu item
                    }
                }

                // MarketFeeds is read through its property, which returns the marketFeeds field.
                if (this.MarketFeeds != null)
                {
                    CQueue<string[]> tempClientRequestCommandQueue = this.MarketFeeds;
                    while (tempClientRequestCommandQueue.Count() > 0)
                    {
                        tempClientRequestCommandQueue.Dequeue();//Remove queueu item
                    }
                }

                if (this.clientRequesCommandQueue != null)
                {
                    CQueue<RequestInfo> tempClientRequestCommandQueue = this.clientRequesCommandQueue;
                    while (tempClientRequestCommandQueue.Count() > 0)
                    {
                        tempClientRequestCommandQueue.Dequeue();//Remove queueu item
                    }
                }
                if (this.responseChangeFeed != null)
                {
                    CQueue<string[]> tempClientRequestCommandQueue = this.responseChangeFeed;
                    while (tempClientRequestCommandQueue.Count() > 0)
                    {
                        tempClientRequestCommandQueue.Dequeue();//Remove queueu item
                    }
                }
                if (this.sfClientResponseQueue != null)
                {
                    CQueue<string[]> tempClientRequestCommandQueue = this.sfClientResponseQueue;
                    while (tempClientRequestCommandQueue.Count() > 0)
                    {
                        tempClientRequestCommandQueue.Dequeue();//Remove queueu item
                    }
                }
                if (this.sfQueueFeedBuild != null)
                {
                    CQueue<string[]> tempClientRequestCommandQueue = this.sfQueueFeedBuild;
                    while (tempClientRequestCommandQueue.Count() > 0)
                    {
                        tempClientRequestCommandQueue.Dequeue();//Remove queueu item
                    }
                }
                if (this.sfQueueScannerFeed != null)
                {
                    CQueue<string[]> tempClientRequestCommandQueue = this.sfQueueScannerFeed;
                    while (tempClientRequestCommandQueue.Count() > 0)
                    {
                        tempClientRequestCommandQueue.Dequeue();//Remove queueu item
                    }
                }
                if (this.scannerOutputQueue != null)
                {
                    CQueue<string[]> tempClientRequestCommandQueue = this.scannerOutputQueue;
                    while (tempClientRequestCommandQueue.Count() > 0)
                    {
                        tempClientRequestCommandQueue.Dequeue();//Remove queueu item
                    }
                }
                if (this.EODMasterSecondLastDayFeed != null)
                {
                    CQueue<string[]> tempClientRequestCommandQueue = this.EODMasterSecondLastDayFeed;
                    while (tempClientRequestCommandQueue.Count() > 0)
                    {
                        tempClientRequestCommandQueue.Dequeue();//Remove queueu item
                    }
                }
                if (this.sfFeedOutputQueue != null)
                {
                    CQueue<string[]> tempClientRequestCommandQueue = this.sfFeedOutputQueue;
                    while (tempClientRequestCommandQueue.Count() > 0)
                    {
                        tempClientRequestCommandQueue.Dequeue();//Remove queueu item
                    }
                }
                // This queue holds ExchMessage objects rather than string arrays, but it is
                // drained the same way.
                if (this.eXMessage != null)
                {
                    CQueue<ExchMessage> tempClientRequestCommandQueue = this.eXMessage;
                    while (tempClientRequestCommandQueue.Count() > 0)
                    {
                        tempClientRequestCommandQueue.Dequeue();//Remove queueu item
                    }
                }
                if (this.sfQueueCalendar != null)
                {
                    CQueue<string[]> tempClientRequestCommandQueue = this.sfQueueCalendar;
                    while (tempClientRequestCommandQueue.Count() > 0)
                    {
                        tempClientRequestCommandQueue.Dequeue();//Remove queueu item
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are reported with the current method, and the method then returns
                // normally.
                GeneralEvents.Reference.ReportError(MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Like Tick, the graph raisers catch handler exceptions and report them, so the caller
        /// keeps running.
        /// </summary>
        private void FireOnGraphDataReceived(GraphKey graphKey, string responseStr)
        {
            try
            {
                if (OnGraphDataReceived != null) { OnGraphDataReceived(this, graphKey, responseStr); }
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.ReportError(MethodBase.GetCurrentMethod(), ex);
            }
        }
        private void FireOnNewGraphsDeltaUpdated(GraphKey graphKey)
        {
            try
            {
                if (OnNewGraphDataFound != null) { OnNewGraphDataFound(this, graphKey); }
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.ReportError(MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Handlers receive both the new and the previous GraphDataItem, so they can compare the
        /// two values.
        /// </summary>
        private void FireOnNewGraphsItemUpdatedEventHandler(GraphKey graphKey, GraphDataItem graphDataItem, GraphDataItem preGraphDataItem)
        {
            try
            {
                if (OnNewGraphsItemUpdated != null) { OnNewGraphsItemUpdated(this, graphKey, graphDataItem, preGraphDataItem); }
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.ReportError(MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// This method resets the temporary scrip masters.
        /// </summary>
        public void ClearTempMaster()
        {
            // Creating the dictionaries when they are null guarantees there is an object to lock
            // on below, because Monitor.Enter on null would throw.
            if (tempExchMaster == null)
            {
                tempExchMaster = new Dictionary<string, Global.ScripMaster>();
            }
            if (tickSymbolWiseTickTimeWise == null)
            {
                tickSymbolWiseTickTimeWise = new Dictionary<string, Global.ScripMaster>();
            }
            // The lock is taken on the current dictionary instance, not on the field. Code that
            // locks the same old instance is serialized with this swap, but once the field is
            // reassigned, later lockers use the new empty dictionary.
            Dictionary<string, Global.ScripMaster> tempExchMasterCopy = tempExchMaster;
            bool checkIfLocked = false;
            try
            {
                // Passing checkIfLocked by ref lets the finally block call Exit only if the lock
                // was really taken, even if Enter itself fails.
                System.Threading.Monitor.Enter(tempExchMasterCopy, ref checkIfLocked);
                // Replacing the dictionary, rather than clearing it, leaves the old entries intact
                // for anyone still holding the old reference.
                tempExchMaster = new Dictionary<string, Global.ScripMaster>();
            }
            finally
            {
                if (checkIfLocked)
                {
                    System.Threading.Monitor.Exit(tempExchMasterCopy);
                }
            }
            // The same variable is reused for the second dictionary, and checkIfLocked must go
            // back to false because Monitor.Enter throws if the flag is already true when called.
            tempExchMasterCopy = tickSymbolWiseTickTimeWise;
            checkIfLocked = false;
            try
            {
                System.Threading.Monitor.Enter(tempExchMasterCopy, ref checkIfLocked);
                tickSymbolWiseTickTimeWise = new Dictionary<string, Global.ScripMaster>();
            }
            finally
            {
                if (checkIfLocked)
                {
                    System.Threading.Monitor.Exit(tempExchMasterCopy);
                }
            }
        }
        /// <summary>
        /// This method resets the temporary token list.
        /// </summary>
        public void ClearTempHMaster()
        {
            // Lazy creation again gives the lock a non-null object.
            if (tempHexch_Token == null)
            {
                tempHexch_Token = new List<int>();
            }
            // As in ClearTempMaster, the lock belongs to the old list instance, and the field is
            // reassigned while that lock is held.
            List<int> tempExchMasterCopy = tempHexch_Token;
            bool checkIfLocked = false;
            try
            {
                System.Threading.Monitor.Enter(tempExchMasterCopy, ref checkIfLocked);
                tempHexch_Token = new List<int>();
                // The packet counter is reset inside the same lock as the token list, so code that
                // locks that list instance never sees a new empty list paired with an old sequence
                // number.
                expSeqnoPacketNo = 0;
            }
            finally
            {
                if (checkIfLocked)
                {
                    System.Threading.Monitor.Exit(tempExchMasterCopy);
                }
            }
        }

        /// <summary>
        /// The setter replaces the queue object itself. After that, ClearQueuAfterLogOff drains the
        /// new instance, while holders of the old reference keep the old queue.
        /// </summary>
        public CQueue<string[]> MarketFeeds
        {
            get { return this.marketFeeds; }
            set { this.marketFeeds = value; }
        }
        /// <summary>
        /// A plain accessor for mktTick, with no locking or null handling.
        /// </summary>
        public CQueue<string[]> MktTick
        {
            get { return this.mktTick; }
            set { this.mktTick = value; }
        }
        /// <summary>
        /// There is no null check, so messageByteQueue must exist before this is called, or a
        /// NullReferenceException is thrown.
        /// </summary>
        public void FeedEnQueue(string[] data)
        {
            messageByteQueue.EnqueueItem(data);
        }
        /// <summary>
        /// The header decides the destination, and bInData is enqueued unchanged. Packets are never
        /// parsed here, and codes not listed are dropped silently. messageByteQueue and
        /// responseChangeFeed are used without a null check, so both must exist before packets
        /// arrive.
        /// </summary>
        public void FeedByteEnqueu(byte[] bInData, Header dataHeader)
        {
            // A new NetworkEncoder is created for each packet to read the response type from the
            // header, and the result is cast to RequestTranCode so it can be matched against the
            // imported TC_ constants.
            switch ((Pelralix.TradeTiger.Global.Constants.RequestTranCode)new NetworkEncoder().GetFeedResponseType(dataHeader))
            {
                // Order placement, modification, cancellation, funds and holdings responses across
                // the listed segments all go to messageByteQueue.
                case TC_ASTRADE_BUY:
                case TC_ASTRADE_SELL:
                case TC_EXBSSTAR_BUY:
                case TC_EXBSSTAR_SELL:
                case TC_AS_MBMFEQ_BUYCANCEL:
                case TC_AS_MBMFEQ_MOD:
                case TC_AS_MBMFEQ_STATUS:
                case TC_GET_FUNDS:
                case TC_GET_HOLDING_1:
                case TC_GET_HOLDING_2:
                case TC_GET_HOLDING_3:
                case TC_GET_HOLDING_4:
                case TC_GET_HOLDING_5:
                case TC_GET_HOLDING_6:
                case TC_GET_HOLDING_7:
                case TC_GET_HOLDING_8:
                case TC_GET_HOLDING_9:
                case TC_GET_HOLDING_10:
                case TC_GET_HOLDING_11:
                case TC_AS_BRREQ_SELL:
                case TC_AS_BRREQ_BUY:
                case TC_ASTRADECOVBO_BUY:
                case TC_ASTRADECOVBO_SELL:
                case TC_EXTRADE_BUY:
                case TC_EXTRADE_SELL:
                case TC_EXBSSTAR_TQS2BUY:
                case TC_EXBSSTAR_TQS2SELL:
                case TC_BRREQ_QUERY:
                case TC_BRREQCOVERQUERY:
                case TC_AS_MBMFEQ_HLBUYCANCEL:
                case TC_AS_MBMFEQ_HLMOD:
                case TC_AS_MBMFEQ_HLSTATUS:
                case TC_AS_BROFSO_MODIFY:
                case TC_AS_MODIFY_LIMIT:
                case TC_COMMAND_USD_BUY_TRADE:
                case TC_COMMAND_USD_SELL_TRADE:
                case TC_USD_FO_MODIFY_QUERY:
                case TC_AS_MODIFY_FO_QUERY:
                case TC_AS_COMMONBSE_MODIFYEMOUT:
                case TC_COMMAND_COMM_SQ_FF:
                case TC_COMMAND_COMM_SQ_CF:
                case TC_COMMAND_COMM_BUY_CF:
                case TC_COMMAND_COMM_SELL_CF:
                case TC_COMMAND_COMM_BUY_FF:
                case TC_COMMAND_COMM_SELL_FF:
                case TC_COMMCOM_MINIMOD:
                case TC_NEW_USTAR_BUY_SELL_MODIFY:
                case TC_NEW_USTAR_BUY_SELL_MINIMODIFY:
                case TC_CURR_BUY_SQ_TRADE:
                case TC_CURR_SELL_SQ_TRADE:
                case TC_CURR_BUY_TRADE:
                case TC_CURR_SELL_TRADE:
                case TC_CURR_BUY_SQ_MINIMODIFY:
                case TC_CURR_SEL_SQ_MINIMODIFY:
                case TC_CURR_MODIFY_MINIMODIFY:
                case TC_CURR_MINIMODIFY:
                case TC_CURR_BUY_SQ_MODIFY:
                case TC_CURR_SELL_SQ_MODIFY:
                case TC_CURR_MODIFY_MODIFY:
                case TC_CURR_MODIFY:
                case TC_FO_BUY_MB_SQ:
                case TC_FO_BUY_MB:
                case TC_TQS2COMMCOM_BUY:
                case TC_TQS2COMMCOM_SELL:
                case TC_ASCOMMBUYSELL_BUY:
                case TC_ASCOMMBUYSELL_SELL:
                case TC_COMMCOM_MODIFY:
                case TC_AS_USD_CANCEL:
                case TC_USD_CANCEL_REQ:
                case TC_AS_MODIFY_FOOFFLINE_REQUEST:
                case TC_AS_MODIFY_CURR_BUYSELL_T:
                case TC_AS_MODIFY_CUR_BUYSELELTOAMAGI:
                case TC_CURRENCY_DTCVSQMODIFY:
                case TC_CURRENCY_MODIFYTOSQQUERY:
                case TC_BROFSO_STRAD_ZEROIRSL_BUY:
                case TC_BROFSO_STRAD_SGT_BUYSELL:
                case TC_BROFSO_STRAD_SGT_SQBUYSELL:
                case TC_BROFSO_STRADZEROIRSL_TQS2BUY:
                case TC_BROFSO_STRADZEROIRSL_TQS2SELL:
                case TC_BROFSO_STRAD_SGT_MODIFY:
                case TC_BROFSO_STRAD_ZEROSL_MODIFY:
                case TC_BROFSO_STRAD_TO_SGT_MODIFY:
                case TC_BROFSO_STRAD_TO_ZEROSL_MODIFY:
                case TC_CURR_BUY_SQ_MODIFY_MODIFY:
                case TC_CURR_SELL_SQ_MODIFY_MODIFY:
                case TC_CURR_BUY_MODIFY_MODIFY:
                case TC_CURR_SELL_MODIFY_MODIFY:
                case TC_CURR_BUY_SQ_MINIMODIFY_MODIFY:
                case TC_CURR_SEL_SQ_MINIMODIFY_MODIFY:
                case TC_CURR_BUY_MINIMODIFY_MODIFY:
                case TC_CURR_SEL_MINIMODIFY_MODIFY:
                case TC_EQOFFLINEMODIFY_REQUEST:
                case TC_MCXSXBRF_MODIFY_QUERY:
                case TC_MCXSX_MODIFYMF:
                case TC_USD_FO_TRADE_BUY:
                case TC_USD_FO_TRADE_SELL:
                case TC_NEW_SQBRF_FO_BUYZEROSL:
                case TC_NEW_SQBRF_FOZEROSL_MODIFY:
                case TC_MCX_LEGA_LEGB_BUY:
                case TC_MCX_SPECIAL_LEGA_LEGB_BUY:
                case TC_MCX_SPECIAL_MODIFY:
                case TC_MCX_MULTIORDER_EO:
                case TC_MCX_MULTIORDER_MODIFY_QUERY:
                case TC_MCX_SPECIAL_LEGA_LEGB_MODIFY:
                case TC_FO_BRF_BUYZSL:
                case TC_FOSQZERO_MODIFYQUERY:
                case TC_FONEW_BO_SELLZIRSL:
                case TC_FONEW_ZIRSL_MODIFY:
                case TC_FO_BRF_BUYZSL_DUPLICATE:
                case TC_FO_BRF_BUYZSL_NOTADDINMB:
                case TC_COMMISSION_BUY:
                case TC_COMMISSION_SELL:
                case TC_COMMISSION_MODIFY:
                case TC_CITIUSD_MODIFY:
                case TC_USD_BO_MODIFY:
                case TC_CITIUSD_MODIFY_NOTEXIST:
                case TC_CITIUSD_MODIFY_WITHMODIFY:
                case TC_CITIUSD_MODIFY_INVLAID:
                    {
                        messageByteQueue.EnqueueItem(bInData);
                        break;
                    }
                // This group has the same effect as the order group above. Its cases are kept
                // separate, but moving a code between any of the messageByteQueue groups does not
                // change where its packets go.
                case TC_AS_MBMFEQ_ADDITION:
                case TC_AS_MBMFEQ_DELETION:
                case TC_TQS2_BUY:
                case TC_TQS2_SELL:
                case TC_COMMTQS2_BUY:
                case TC_COMMTQS2_SELL:
                    {
                        messageByteQueue.EnqueueItem(bInData);
                        break;
                    }
                // The hot-list byte code and the add/delete codes also go to messageByteQueue.
                case TC_BRF_ADDDELETION:
                case TC_HOTLISTBYTECODE:
                    {
                        messageByteQueue.EnqueueItem(bInData);
                        break;
                    }
                // Initial and update data responses share the message queue with the order
                // traffic, so their relative arrival order in that queue is kept.
                case TC_MB_INIT_DATA_RESPONSE:
                case TC_MB_UPDATE_DATA_RESPONSE:
                    {
                        messageByteQueue.EnqueueItem(bInData);
                        break;
                    }
                // Query responses go to messageByteQueue as well.
                case TC_OR_QUERY_RESPONSE:
                case TC_MB_QUERY_RESPONSE://For Query Data Response
                    {
                        messageByteQueue.EnqueueItem(bInData);
                        break;
                    }
                // Only these two response types go to responseChangeFeed. For example, a header
                // that decodes to TC_SR_QUERY_RESPONSE is queued there and not in
                // messageByteQueue.
                case TC_AGGREGATE_OI_DATA_RESPONSE:
                case TC_SR_QUERY_RESPONSE:
                    {
                        this.responseChangeFeed.EnqueueItem(bInData);
                        break;
                    }
                // A heartbeat packet is not queued at all. Its only effect is resetting the shared
                // static counter Constants.CounterFSHeartBeat to zero.
                case TC_HEARB_BEAT://Heart Ping from Server
                    {
                        Constants.CounterFSHeartBeat = 0;
                        break;
                    }
                // Any other transaction code, including one that does not match a named constant,
                // is ignored without error.
                default:
                    break;
            }
        }

    }
}
