/*
 * Declares the public field-like events of the abstract FeedExchange partial class, through which
 * outside code attaches handlers; each event's delegate type fixes the arguments its handlers
 * receive.
 */
using System;
using System.Data;
using System.Management;
using Pelralix.TradeTiger.Data;


namespace Pelralix.TradeTiger.TraderLibrary
{
    public abstract partial class FeedExchange
    {
        #region EVENTHANDLERS
        /// <summary>
        /// Each field-like event holds a null delegate until a handler is added, so code raising it
        /// must check for null or use ?.Invoke; outside code can only use += and -=.
        /// </summary>
        public event OnAdvIndicesCompleteHandler OnAdvIndicesComplete;
        public event OnAdvADSCompleteHandler OnAdvADSComplete;
        public event OnRaiseNewsHanlder OnRaiseNews;
        public event OnRelativeStrengthHandler OnRelativeStrength;
        /// <summary>
        /// Shares the relative-strength name with the event above but uses a separate delegate
        /// type, so a handler written for one cannot be attached to the other.
        /// </summary>
        public event OnRelativeStrengthHandlerByte OnRelativeStrengthByte;
        public event OnAlertToTradeHandler OnAlertToTrade;
        public event OnLoadAlertToListHandler OnLoadAlertToList;
        public event OnADSCompleteHandler OnADSComplete;
        public event OnSubGraphCompletedHandler OnSubGraphCompleted;
        public event OnGraphProgressHandler OnGraphProgress;
        public event OnIndicesCompleteHandler OnIndicesComplete;
        public event OnIndicesCompleteCURRHandler OnIndicesCompleteCURR;
        public event OnWorldIndicesCompletedHanlder OnWorldIndicesCompleted;
        public event OnLoggerHandler OnLogger;
        public event OnMarketDepthHandler OnMarketDepth;
        public event OnMarketStatusChangeHandler OnMarketStatusChange;
        public event OnMarketSummaryCompletedHandler OnMarketSummaryCompleted;
        public event OnAdvMarketSummaryCompletedHandler OnAdvMarketSummaryCompleted;
        public event OnDOCFCompletedHandler OnDOCFCompleted;
        public event OnActionWatchdHandler OnActionWatch;
        public event OnMarketWatchHandler OnMarketWatch;
        public event OnIVTickDataUpdationHandler OnIVTickDataUpdation;
        public event OnMarketWatchCopyHandler OnMarketWatchCopy;
        public event OnMFMarketWatchHandler OnMFMarketWatch;
        public event OnFundamentalonMarketWatchHandler OnFundamentalonMarketWatch;
        /// <summary>
        /// Only code in FeedExchange itself can invoke these field-like events; derived classes
        /// cannot raise them directly.
        /// </summary>
        public event OnMasterCompletedHandler OnMasterCompleted;
        #endregion
    }
}
