/*
 * Declares the callback signatures that subscribers of the abstract partial FeedExchange class
 * must match to receive feed events: logon and logoff, market watch and depth updates, index and
 * summary results, scanner replies, master-file progress, graph data, open-interest data and news.
 * No delegate here holds state or logic. Each one only fixes the parameter list a handler
 * receives, and many pass the raising object first as sender. Because they are nested types,
 * outside code names them through the class, for example FeedExchange.OnMarketWatchHandler.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Net.Sockets;
using System.Timers;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Chart;
namespace Pelralix.TradeTiger.TraderLibrary
{
    #region FeedExchnage : Class 
    public abstract partial class FeedExchange
    {
        #region Delegates

        /// <summary>
        /// Takes no arguments, so a handler learns only that an error occurred, not its text or its
        /// source.
        /// </summary>
        public delegate void OnErrorMessageHandler();

        //For Logon Succesfull
        public delegate void OnLogonSuccessfullHandler(object sender, string primID);

        //For Logoff Succesfull
        public delegate void OnLogoffSuccessfullHandler(object sender);

        //For Logger message
        public delegate void OnLoggerHandler(object sender, string s);
        //For feed server message
        public delegate void OnFeedServerMessageHandler(object sender, string message);
        //For market watch message
        public delegate void OnMarketWatchHandler(object sender, MarketWatchVO e);
        /// <summary>
        /// Has the same parameters as OnMarketWatchHandler but is a separate delegate type. One
        /// method can be attached to both, yet an instance of one cannot be assigned to a variable
        /// of the other without wrapping it.
        /// </summary>
        public delegate void OnMarketWatchCopyHandler(object sender, MarketWatchVO e);

        public delegate void OnMarketDepthHandler(object sender, MarketDepthVO e);

        /// <summary>
        /// The status arrives as free text tied to an exchange code, so handlers compare strings
        /// rather than enum values.
        /// </summary>
        public delegate void OnMarketStatusChangeHandler(object sender, Constants.ExCode code, string status);

        public delegate void OnIndicesCompleteHandler(object sender, MarketIndex e);

        public delegate void OnIndicesCompleteCURRHandler(object sender, MarketIndex e);

        /// <summary>
        /// Shares its exact parameter list with OnBasicMarketSummaryCompletedHandler, so the same
        /// handler method fits either event.
        /// </summary>
        public delegate void OnMarketSummaryCompletedHandler(object sender, Constants.MarketSummaryType type, List<MarketSummaryData> lstSummary);

        public delegate void OnADSCompleteHandler(object sender, MarketADS e);
        /// <summary>
        /// Its parameters match OnADSCompleteHandler; only the type name tells the two events
        /// apart.
        /// </summary>
        public delegate void OnAdvADSCompleteHandler(object sender, MarketADS e);

        public delegate void OnAdvIndicesCompleteHandler(object sender, MarketIndex e);

        /// <summary>
        /// Delivers raw string fields with no summary type. The Byte variant below adds a request
        /// id and a last-updated date and carries object arrays instead.
        /// </summary>
        public delegate void OnAdvMarketSummaryCompletedHandler(object sender, string[] data);

        public delegate void OnBasicMarketSummaryCompletedHandler(object sender, Constants.MarketSummaryType type, List<MarketSummaryData> lstSummary);

        public delegate void OnWorldIndicesCompletedHanlder(object sender, WorldIndice e);

        public delegate void OnScannerResponseHandler(string scannerData);

        public delegate void OnActionWatchdHandler(object sender, ActionWatchItem e);

        /// <summary>
        /// The request id and the integer request type let a handler match a reply to the request
        /// that produced it. The Byte variant keeps both and swaps the raw strings for typed
        /// RSIDataSelective items.
        /// </summary>
        public delegate void OnRelativeStrengthHandler(object sender, string[] data, string reqID, int reqType);

        public delegate void OnRohitScannerResponseHandler(string scanData, List<string[]> lstScripCodes);

        public delegate void OnIgniteScannerRegResponseHandler(string[] data);

        /// <summary>
        /// Delivers a run result as a status string, an update time, the scan id, a message and the
        /// matching items as a string array.
        /// </summary>
        public delegate void OnIgniteScannerRunResponseHandler(string status, DateTime updateTime, string scanID, string message, string[] items);

        public delegate void OnIgniteScannerListResponseHandler(List<string> datatpart);

        public delegate void OnMasterProgressHandler(object sender, string precentage);

        /// <summary>
        /// The char parameter tells handlers which source loaded the master. The count and the
        /// error numbers string report how many entries loaded and which failed.
        /// </summary>
        public delegate void OnMasterCompletedHandler(object sender, Char source, int count, string errorNos);


        /// <summary>
        /// The percentage comes as a string, so a handler that needs a number must parse it.
        /// </summary>
        public delegate void OnLMasterProgressHandler(object sender, string precentage);

        public delegate void OnLMasterCompletedHandler(object sender, string errorNos);

        public delegate void OnLoadAlertToListHandler(object sender, string[] lstAlert);

        public delegate void OnRaiseNewsHanlder(string[] data);

        public delegate void OnInvalidLogProcessHandler(object sender);

        
        public delegate void OnHotListResponseHandler(string reqID, string hotListData);

        public delegate void OnScripMasterVersionUpdateHandler(object sender, Constants.ExCode code, long ver);

        public delegate void OnOIDataUpdateHandler(object sender,OIUpdateData obj);

        public delegate void OnPCRDataUpdateHandler(object sender, PCRUpdateData obj);

        public delegate void OnIgniteWndwOpenHandler();

        public delegate void OnMasterVersionHandler(object sender, string[] inData);

        public delegate void OnMFMarketWatchHandler(object sender, MFTick e);

        public delegate void OnSubGraphCompletedHandler(object sender, string scrip,WinFormChartConstant.GraphType  type);

        public delegate void OnGraphStoreDataProgressHandler(object sender, GraphKey graphKey, string percent);

        public delegate void OnGraphStoreDataCompleteHandler(object sender, GraphKey graphKey);
        /// <summary>
        /// Has no sender and names the data by graph type plus scrip code and exchange strings, not
        /// by a GraphKey like the other graph-store delegates.
        /// </summary>
        public delegate void OnGraphStoreDataClearHandler(Constants.GraphDataType type, string scripcode, string exchange);

        /// <summary>
        /// Passes the intraday and the daily item together, so one call updates both views of the
        /// same GraphKey.
        /// </summary>
        public delegate void OnGraphStoreDataAddHandler(object sender, GraphKey graphKey, GraphDataItem gdiIntraDay, GraphDataItem gdiDaily);

        public delegate void OnGraphProgressHandler(object sender, string scrip, Constants.GraphDataType type, string precentage);
        public delegate void OnGraphIntradayRequestHandler(object sender, string scripCode);

        public delegate void OnFundamentalonMarketWatchHandler(object sender, Fundamental e);

        /// <summary>
        /// Same shape as OnMasterCompletedHandler. char and Char are both System.Char.
        /// </summary>
        public delegate void OnMasterCompletedFromFileHandler(object sender, char source, int count, string errorNos);

        public delegate void OnAllScripMarketWatchHandler(ExportToExcelFeedList lstMW);

        public delegate void OnTotalOIDataAddedHandler(List<TotalOIData> lst);

        /// <summary>
        /// Adds a unique id to the list that OnTotalOIDataAddedHandler carries, so a handler can
        /// tell which request finished.
        /// </summary>
        public delegate void OnTotalOIDataCompletedHandler(List<TotalOIData> lst, string uniqueID);

        public delegate void OnOISRDataCompletedHandler(List<OISRStudyData> lst);

        public delegate void OnDOCFCompletedHandler(object sender, string[] data);
        
        public delegate void OnAggregateOIResponseHandler(string[] data);

        public delegate void OnFOBigTradeDataHanlder(Tick tick);

        public delegate void OnBasicMarketSummaryCompletedHandlerByte(object sender, string reqId, string lastUpdatedDate, List<MarketSummaryData> lstSummary);
       
        public delegate void OnAdvMarketSummaryCompletedHandlerByte(object sender, string reqId, string lastUpdatedDate, List<object[]> objData);

        public delegate void OnIVTickDataUpdationHandler(object sender, IVTickData e);

        public delegate void OnRelativeStrengthHandlerByte(object sender, List<RSIDataSelective> lirsDataSelective, string reqID, int reqType);

        public delegate void OnGraphHeadDataHanlder(object sender, Tick tick);
        public delegate void OnFOCircuitDataHanlder(Tick tick);

        public delegate void OnAlertToTradeHandler(object sender, string[] data, string reqId, string transCode);
        
        public delegate void OnMCDEXPredefinedScripsHandler();

        /// <summary>
        /// Both master arguments are typed as object, so handlers must cast them to their actual
        /// types before use.
        /// </summary>
        public delegate void OnAllDFTServerResponseCompletedHandler(object arrDFTScripMaster, object arrDFTSCompanyScripMaster,string exchange);

        public delegate void OnTimeUpdateHandler(object sender,Constants.ExCode exchange);

        public delegate void OnHeckylDataUpdatedHandler(List<NewsDataStore> newsStore);

        public delegate void OnHeckylUpdateInMwHandler(Tick newsStore);

        public delegate void OnExchangeMessageHanlder(object sender, ExchMessage exchMessage);

        public delegate void OnSecondaryDisconnectedHanlder(string inData);

        public delegate void OnTickQueryDataHandler(object sender, TickQueryData e);

        /// <summary>
        /// The bool lets the caller say whether the added master item should be shown.
        /// </summary>
        public delegate void OnAddInMasterWindowHandler(object sender, MasterDateItem masterDateItem, bool isVisible);
        #endregion
    }
    #endregion
}
