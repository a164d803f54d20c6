using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite.Model;

namespace Pelralix.TradeTiger.Ignite
{
    /// <summary>
    /// One Ignite trade idea (call) as held by the Ignite business objects, the chart and the
    /// alert windows; its shape is IIgniteCallBase, with the fields the order, copy and chart code
    /// read beside it.
    /// </summary>
    public partial class IgniteCall : IIgniteCallBase
    {
        private readonly ObservableCollectionEx<IgniteDSZoneDetail> lstIgniteDSDetail = new ObservableCollectionEx<IgniteDSZoneDetail>();
        private readonly ObservableCollectionEx<IgniteTradeLog> lstTradeLog = new ObservableCollectionEx<IgniteTradeLog>();

        public int IgniteCallID { get; set; }
        public byte AssetID { get; set; }
        public byte TradeID { get; set; }
        public byte DetailStatusID { get; set; }
        public byte CallStatusID { get; set; }
        public string Exchange { get; set; }
        public int ScripCode { get; set; }
        public string ScripName { get; set; }
        public byte RecoID { get; set; }
        public float CMP { get; set; }
        public float PreviousCMP { get; set; }
        public string RecoPrice { get; set; }
        public float TargetOne { get; set; }
        public float TargetTwo { get; set; }
        public float StopLoss { get; set; }
        public string ChartType { get; set; }
        public string TimeFrame { get; set; }
        public DateTime InitDateTime { get; set; }
        public DateTime UpdDateTime { get; set; }
        public int InitDate { get; set; }
        public int UpdDate { get; set; }
        public float ExitPrice { get; set; }
        public string InitiatedBy { get; set; }
        public string UpdatedBy { get; set; }
        public string Msg { get; set; }
        public string EntryType { get; set; }
        public string UserName { get; set; }
        public int ModuleID { get; set; }
        public string FOScripName { get; set; }
        public string OddEnhancer { get; set; }
        public DateTime EntryDateTime { get; set; }
        public DateTime TOneDateTime { get; set; }
        public DateTime? TTwoDateTime { get; set; }
        public DateTime SLDateTime { get; set; }
        public byte ParentUpdatedFlag { get; set; }
        public ObservableCollectionEx<IgniteDSZoneDetail> LstIgniteDSDetail { get { return lstIgniteDSDetail; } }
        public ObservableCollectionEx<IgniteTradeLog> LstTradeLog { get { return lstTradeLog; } }

        // Read beside the call by the copy, order, alert and chart code.
        public string ExchangeCode { get; set; }
        public string ExchangeSegment { get; set; }
        public string Symbol { get; set; }
        public string Token { get; set; }
        public byte FeedToken { get; set; }
        public string ScripType { get; set; }
        public string Product { get; set; }
        public string ChannelType { get; set; }
        public string TransactionType { get; set; }
        public string LongShort { get; set; }
        public string ShortLong { get; set; }
        public string InCall_Type { get; set; }
        public string Signal { get; set; }
        public string Interval { get; set; }
        public string DisplayInterval { get; set; }
        public string EntryPrice { get; set; }
        public string EntryPriceHidden { get; set; }
        public string LimitPrice { get; set; }
        public string Price { get; set; }
        public string Price1 { get; set; }
        public string CallOpenPriceSuggested { get; set; }
        public string CallActionType { get; set; }
        public List<string> CallActions { get; set; } = new List<string>();
        public float CallPrice { get; set; }
        public float ModifyTargetPrice { get; set; }
        public float DDSLPrice { get; set; }
        public float TriggerPrice { get; set; }
        public float ClosedPrice { get; set; }
        public float StrikePrice { get; set; }
        public float Stop { get; set; }
        public float TargetSL { get; set; }
        public double OptionDelta { get; set; }
        public int TriggerDir { get; set; }
        public int BuySell { get; set; }
        public int ActionTypeCode { get; set; }
        public int AlertStatusTypeCode { get; set; }
        public int ClientCode { get; set; }
        public int CallEnabled { get; set; }
        public int IsHitsOrder { get; set; }
        public int Hits { get; set; }
        public int FUT { get; set; }
        public long OrderId { get; set; }
        public int Quantity { get; set; }
        public int GraphQty { get; set; }
        public int PendingQty { get; set; }
        public int ClosedQty { get; set; }
        public int BuyingPositionSize { get; set; }
        public int SellingPositionSize { get; set; }
        public float PML { get; set; }
        public bool AlertFlag { get; set; }
        public bool IsDeleted { get; set; }
        public int ParentId { get; set; }
        public string TerminalId { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime ModifiedOn { get; set; }
        public DateTime CallDateTime { get; set; }
        public DateTime ExitDateTime { get; set; }
        public string StrGroupName { get; set; }
        public string StrStockName { get; set; }
        public string nCallNumber { get; set; }
        public DateTime nTimeOfCall { get; set; }

        // The call's state (its eCallState name), where it is shown (hot call, tab, strike index)
        // and whether it is open or a favourite, as the business objects read them.
        public string sCallState { get; set; }
        public bool ShowInHotCall { get; set; }
        public int Tab { get; set; }
        public int StrikeIndex { get; set; }
        public bool IsOpenCall { get; set; }
        public bool IsFavorite { get; set; }

        /// <summary>
        /// The trade plan types that the performance chart offers, from the configured comma-separated
        /// list, as the client summary reads it.
        /// </summary>
        public static string[] GetTradePlanType()
        {
            return Constants.TradePlanType.Split(Convert.ToChar(Constants.Comma));
        }
    }
}
