/*
 * Declares the callback signatures that strategy-call code raises for history downloads, order
 * windows, call changes, subscription requests, graphs and download completion, plus a price
 * interface, a status enum and two plain data structs. None of these types holds logic of its own;
 * behaviour comes from whatever code raises and handles the delegates.
 */
using System;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.DataModel;
using System.Collections.Generic;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.StrategyRepository
{
    public delegate void OnHistoryDownloadHandler(Int64 strategyCallID);

    public delegate void OnOrderIconClickedHandler(Int64 strategyCallID);

    /// <summary>
    /// The eCRUD value tells the handler what kind of change applied to strategyCall, so one
    /// signature serves every kind of change.
    /// </summary>
    public delegate void OnStrategyCallAddUpdateArgs(eCRUD crud, StrategyCall strategyCall);

    public delegate void OnStrategyCallRefreshArgs();

    public delegate void OnShowOrderWindow(Global.OrderInfo orderInfo);

    public delegate void OnShowOrderWindowNew(IOrder orderInfo, Pelralix.TradeTiger.DataModel.Tick tick);

    public delegate void OnStrategyMyActivityHanlder(int ID, List<string> data);

    public delegate void OnActedCallsAddRemoved(Global.Constants.eCRUD crud, StrategyCall call);

    public delegate void OnCMPrequestHandler(bool isSubscribe,List<StrategyCall> calls);

    public delegate void OnInvokeGraphHandler(StrategyCall strategyCall);

    public delegate void OnAlertwatchLoadedHandler(StrategyCall[] calls);

    /// <summary>
    /// Implementers keep both the latest and the prior price, but nothing here copies LTPrice into
    /// PreviousLTPrice, so each implementation must do that itself before overwriting.
    /// </summary>
    public interface ICMP
    {
        float LTPrice { get; set; }
        float PreviousLTPrice { get; set; }
    }

    public enum Status
    {
        [System.ComponentModel.Description("Open")] Open = 1,
        /// <summary>
        /// Pending has its own value, so it never compares equal to Open, and converting a value
        /// back to a name or description yields a single member.
        /// </summary>
        [System.ComponentModel.Description("Pending")] Pending = 2,
        /// <summary>
        /// TargetOneAchieved is 0, so an unset Status field or default(Status) reads as
        /// TargetOneAchieved rather than Open.
        /// </summary>
        [System.ComponentModel.Description("Target 1 Achieved")] TargetOneAchieved = 0
    } 

    /// <summary>
    /// As structs, these are copied on assignment, so changing a field on a copy leaves the source
    /// unchanged, and unset fields default to zero, false or null.
    /// </summary>
    public struct StrategyRequest
    {
        public Int32 ProductId;
        public Int32 RequestVersion;
    }

    public struct StrategyData
    {
        public Int32 StrategyId;
        public string StrategyName;
        public string StrategyShortName;
        public Int32 TradeId;
        public Int32 ProductId;
        public string Interval;
        public bool IsGraphBase;
        public string StudyParam;
        public bool IsMultiple;
        public bool IsGroupClosing;
        public string ChannelCode;
        public Int32 StrategyOrder;
        public Int32 StrategyVersion;
        public bool IsActive;
        public string PlotPattern;
        /// <summary>
        /// Int16 caps this count at 32767.
        /// </summary>
        public Int16 PlotNoofCandle;
    }

    public delegate void OnSaveSubscriptionCompletedArgs();

    public delegate void OnStrategySendDeltaDownloadArgs();
        
    public delegate void OnDeltaDownloadCompletedHandler(bool showPopup);
        
    public delegate void OnStrategyInfoCompletedArgs();
        
    public delegate void OnStrategyCoreCompletedArgs();
        
    public delegate void OnStrategyCallSaveArgs(string selectedScrips, int totalRecordCount, string fullDownloadRequest);

    public delegate void OnSelectionChangedArgs(StrategyGroup strategyGrp, bool raiseFromStrategy);
}
