using System;
using ConvertLib;
using Pelralix.TradeTiger.Data.DataModel;
using System.Data;
using Pelralix.TradeTiger.Data.Domain;
using Pelralix.TradeTiger.Data.Core;
using System.Management;
using Pelralix.TradeTiger.TraderLibrary.DataStructures;
using TraderLibrary.Misc.CommonServices;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Data.Enums;
using TraderLibrary.TradingSystems;
using Pelralix.TradeTiger.Data.DataModel.OPTION;
using Pelralix.TradeTiger.Data.DataModel.RealtimeData;
using Pelralix.TradeTiger.Data.DataModel.MarketData;
using Pelralix.TradeTiger.Data.DataModel.FundamentalData;
using Pelralix.TradeTiger.Data.DataModel.MarketSummary;
using Pelralix.TradeTiger.Data.DataModel.ADS;
using Pelralix.TradeTiger.Data.DataModel.ActionWatch;
using Pelralix.TradeTiger.Data.DataModel.News;
using Pelralix.TradeTiger.Data.DataModel.DummyGraph;
using Pelralix.TradeTiger.Data.DataModel.Indices;
using Pelralix.TradeTiger.Data.DataModel.Alert;


namespace Pelralix.TradeTiger.TraderLibrary
{
    public abstract partial class FeedExchange
    {
        #region EVENTHANDLERS
        /// <summary>
        /// These events are field-like, so each stays null until a handler subscribes. Code in this
        /// partial class that raises one must copy it to a local and check for null, or the call
        /// throws with no subscribers.
        /// </summary>
        public delegate void OnAdvIndicesCompleteHandler(object sender, EventArgs e);
        public event OnAdvIndicesCompleteHandler OnAdvIndicesComplete;

        public delegate void OnAdvADSCompleteHandler(object sender, EventArgs e);
        public event OnAdvADSCompleteHandler OnAdvADSComplete;

        public delegate void OnRaiseNewsHanlder(object sender, NewsArg newsArg);
        public event OnRaiseNewsHanlder OnRaiseNews;

        public delegate void OnRelativeStrengthHandler(object sender, EResultArgs result);
        public event OnRelativeStrengthHandler OnRelativeStrengthCompleted;

        /// <summary>
        /// This pairs with OnRelativeStrengthCompleted but carries EResultArgsByte instead of
        /// EResultArgs. Subscribers to one never receive the other.
        /// </summary>
        public delegate void OnRelativeStrengthHandlerByte(object sender, EResultArgsByte result);
        public event OnRelativeStrengthHandlerByte OnRelativeStrengthCompletedByte;

        public delegate void OnAlertToTradeHandler(object sender, TradeAlertArg args);
        public event OnAlertToTradeHandler OnAlertToTrade;

        public delegate void OnLoadAlertToListHandler(object sender, AlertMessage args);
        public event OnLoadAlertToListHandler OnLoadAlertToList;

        /// <summary>
        /// This takes plain EventArgs, so it only signals completion. Handlers must read the loaded
        /// data from elsewhere.
        /// </summary>
        public delegate void OnADSCompleteHandler(object sender, EventArgs e);
        public event OnADSCompleteHandler OnADSComplete;

        public delegate void OnSubGraphCompletedHandler(object sender, EResultArgs result);
        public event OnSubGraphCompletedHandler OnSubGraphCompleted;

        public delegate void OnGraphProgressHandler(object sender, EResultArgs result);
        public event OnGraphProgressHandler OnGraphProgress;

        public delegate void OnIndicesCompleteHandler(object sender, EventArgs e);
        public event OnIndicesCompleteHandler OnIndicesComplete;

        /// <summary>
        /// Unlike OnIndicesComplete, this passes a ResultArgs, so subscribers get a result with the
        /// notification.
        /// </summary>
        public delegate void OnIndicesCompleteCURRHandler(object sender, ResultArgs result);
        public event OnIndicesCompleteCURRHandler OnIndicesCompleteCURR;

        public delegate void OnWorldIndicesCompletedHanlder(object sender, EventArgs e);
        public event OnWorldIndicesCompletedHanlder OnWorldIndicesCompleted;

        public delegate void OnLoggerHandler(object sender, ResultArgs args);
        public event OnLoggerHandler OnLogger;

        public delegate void OnMarketDepthHandler(object sender, TickInfo args);
        public event OnMarketDepthHandler OnMarketDepth;

        public delegate void OnMarketStatusChangeHandler(object sender, EventArgs e);
        public event OnMarketStatusChangeHandler OnMarketStatusChange;

        /// <summary>
        /// The shared TTEventArgs type lets one handler method serve both the plain and the Adv
        /// summary events.
        /// </summary>
        public delegate void OnMarketSummaryCompletedHandler(object sender ,TTEventArgs args );
        public event OnMarketSummaryCompletedHandler OnMarketSummaryCompleted;

        public delegate void OnAdvMarketSummaryCompletedHandler(object sender, TTEventArgs args);
        public event OnAdvMarketSummaryCompletedHandler OnAdvMarketSummaryCompleted;

        /// <summary>
        /// The result arrives as a raw DataTable rather than an EventArgs subclass. Handlers depend
        /// on its column layout.
        /// </summary>
        public delegate void OnDOCFCompletedHandler(object sender, DataTable result);
        public event OnDOCFCompletedHandler OnDOCFCompleted;

        public delegate void OnActionWatchdHandler(object sender, TTEventArgs args);
        public event OnActionWatchdHandler OnActionWatch;

        public delegate void OnMarketWatchHandler(object sender, MarketWatchEventArgs args);

        public event OnMarketWatchHandler OnMarketWatch;

        public delegate void OnIVTickDataUpdationHandler(object sender, IVEventArgs args);

        public event OnIVTickDataUpdationHandler OnIVTickDataUpdation;


        /// <summary>
        /// This shares MarketWatchEventArgs with OnMarketWatch but is a separate delegate and
        /// event. A handler must subscribe to each one to receive both.
        /// </summary>
        public delegate void OnMarketWatchCopyHandler(object sender, MarketWatchEventArgs args);

        public event OnMarketWatchCopyHandler OnMarketWatchCopy;


        public delegate void OnMFMarketWatchHandler(object sender, MFMarketWatchEventArgs args);
        public event OnMFMarketWatchHandler OnMFMarketWatch;

        public delegate void OnFundamentalonMarketWatchHandler(object sender, FundamentalOnMarketWatch args);
        public event OnFundamentalonMarketWatchHandler OnFundamentalonMarketWatch;

        /// <summary>
        /// This carries no payload, so subscribers can only learn that master data finished
        /// loading, not what it contained.
        /// </summary>
        public delegate void OnMasterCompletedHandler(object sender, EventArgs args);
        public event OnMasterCompletedHandler OnMasterCompleted;
        #endregion
    }
}
