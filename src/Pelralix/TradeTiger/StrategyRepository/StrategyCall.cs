using System;

namespace Pelralix.TradeTiger.StrategyRepository
{
    /// <summary>
    /// One call of a strategy as the call feed sends it (see StrategyMasterDatas.AddStrategycall),
    /// with the values the repository derives for it.
    /// </summary>
    [Serializable]
    public class StrategyCall
    {
        public long StrategyCallId { get; set; }
        public long StrategyOrderID { get; set; }
        public int StrategyId { get; set; }
        public int ProductId { get; set; }
        public int TradeId { get; set; }
        public int TokenId { get; set; }
        public int ExchangeId { get; set; }
        public int ScripCode { get; set; }
        public int Order { get; set; }
        public int Status { get; set; }
        public int Stage { get; set; }
        public int CallStatus { get; set; }
        public int Version { get; set; }
        public int VersionHigh { get; set; }
        public int VersionModify { get; set; }
        public string UniqueKey { get; set; }
        public string CallRefNumber { get; set; }
        public int LastModified { get; set; }
        public DateTime AlertTime { get; set; }
        public DateTime AutoOrderTime { get; set; }
        public DateTime ProjectedOn { get; set; }
        public DateTime ValidUpto { get; set; }
        public DateTime DateTimeOfUpdate { get; set; }
        public DateTime ClosingOn { get; set; }
        public DateTime MarketDateTime { get; set; }
        public DateTime ServerDateTime { get; set; }
        public string Remarks { get; set; }
        public double DiscloseQty { get; set; }
        public int PositionSize { get; set; }
        public int FacedPrice { get; set; }
        public double ReferenceCMP { get; set; }
        public double Underlying { get; set; }
        public DateTime BookedQty { get; set; }
        public string RefIdSource { get; set; }
        public string SignalRemarks { get; set; }
        public int BookedPL { get; set; }
        public int PositionValue { get; set; }
        public bool IsActed { get; set; }
        public TradeMaster StrategyTrade { get; set; }
        public string StrategyTradeName { get; set; }
        public StrategyCallHistory CallHistory { get; set; }
        /// <summary>The call's segment category ("Index", "Index Future", "Index Option" …), read by StrategyPopup.CanOpenPopCall.</summary>
        public string SubCategory { get; set; }
        /// <summary>The call's category, one of Constants.CallCategory, read by StrategyPopup.CanOpenPopCall.</summary>
        public string SubCallCategory { get; set; }
        public int StrategyCode { get; set; }
        /// <summary>StrategyPopup shows Exit for a call above 2 that is published (PublishBy above 0).</summary>
        public int StatusID { get; set; }
        public int PublishBy { get; set; }

        /// <summary>
        /// The values the call held before the last update of an already subscribed call.
        /// </summary>
        public StrategyCall OldValue { get; private set; }

        public void SetOldValue(StrategyCall oldCall)
        {
            OldValue = oldCall;
        }

        /// <summary>
        /// Takes the trade and its name again from the repository's core data (after the core data
        /// changed).
        /// </summary>
        public void UpdateStrategyDataByCoreData()
        {
            StrategyTrade = StrategyMasterDatas.Reference.GetTradeMaster(TradeId);
            StrategyTradeName = StrategyMasterDatas.Reference.GetTradeName(TradeId);
        }
    }

    /// <summary>
    /// The last history entry the feed sent for a call.
    /// </summary>
    [Serializable]
    public class StrategyCallHistory
    {
        public DateTime CreatedTime { get; set; }
        public string Remarks { get; set; }
        public string Status { get; set; }
        public string UserId { get; set; }
        public int Version { get; set; }
    }
}
