using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite.Model;
using System.Linq;

namespace Pelralix.TradeTiger.Ignite
{
    /// <summary>
    /// The chart's light copy of an Ignite call: what a chart tab needs to open the call's scrip
    /// at its time frame.
    /// </summary>
    public class IgniteCallTemp
    {
        public int IgniteCallID { get; set; }
        public int ScripCode { get; set; }
        public string ScripName { get; set; }
        public string Exchange { get; set; }
        public string ChartType { get; set; }
        public string TimeFrame { get; set; }
        public byte TradeID { get; set; }
        public int ModuleID { get; set; }

        // The call's fields the Ignite business objects copy into a chart row
        // (GetIgniteCallTradeWise), under the call's own names.
        public string LongShort { get; set; }
        public string ShortLong { get; set; }
        public string EntryPrice { get; set; }
        public float ModifyTargetPrice { get; set; }
        public float StopLoss { get; set; }
        public float DDSLPrice { get; set; }
        public string ChannelType { get; set; }
        public string TransactionType { get; set; }
        public string Product { get; set; }
        public string ScripType { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string CallOpenPriceSuggested { get; set; }
        public float TargetOne { get; set; }
        public bool AlertFlag { get; set; }
        public int BuyingPositionSize { get; set; }
        public int SellingPositionSize { get; set; }
        public DateTime ModifiedOn { get; set; }
        public float ClosedPrice { get; set; }
        public int Quantity { get; set; }
        public float PML { get; set; }
        public int GraphQty { get; set; }
        public int PendingQty { get; set; }
        public int ClosedQty { get; set; }
        public bool IsDeleted { get; set; }
        public string TerminalId { get; set; }
        public int ParentId { get; set; }
        public ObservableCollectionEx<IgniteTradeLog> LstTradeLog { get; set; }

        // The hit list's fields copied into a chart row (GetIgniteHtiListTradeWise).
        public int HitListID { get; set; }
        public float Level { get; set; }
        public float UserDepthLossValueRS { get; set; }
        public float UserDepthLossValuePT { get; set; }
        public string LatestRemark { get; set; }
        public bool ShowInHotCall { get; set; }
        public string ExchangeCode { get; set; }
        public string ExchangeSegment { get; set; }
        public float Ltp { get; set; }
        public string TradeLevel { get; set; }
        public string Stock_ETFValue { get; set; }
        public float DSBuyRange_H { get; set; }
        public float DSBuyRange_L { get; set; }
        public float DSSellRange_H { get; set; }
        public float DSSellRange_L { get; set; }
        public int HitListListAlertTypeId { get; set; }
    }

    /// <summary>
    /// The calls and the hit list the Ignite screens last loaded, which the chart's Ignite menus
    /// read.
    /// </summary>
    public class Ignite
    {
        public static List<IgniteCall> _LstCalls = new List<IgniteCall>();
        public static IgniteHitList _AllHitList;

        /// <summary>
        /// The chart copies of the calls of one trade type (the menu column), newest first; with a
        /// module id only that module's calls are taken.
        /// </summary>
        public static List<IgniteCallTemp> CreateIgniteCallTemp(List<IgniteCall> lstCalls, int tradeTypeId, int moduleId = 0)
        {
            if (lstCalls == null) return new List<IgniteCallTemp>();
            return lstCalls.Where(c => c.TradeID == tradeTypeId && (moduleId == 0 || c.ModuleID == moduleId))
                .OrderByDescending(c => c.UpdDateTime)
                .Select(c => new IgniteCallTemp { IgniteCallID = c.IgniteCallID, ScripCode = c.ScripCode, ScripName = c.ScripName, Exchange = c.Exchange, ChartType = c.ChartType, TimeFrame = c.TimeFrame, TradeID = c.TradeID, ModuleID = c.ModuleID })
                .ToList();
        }
    }
}
