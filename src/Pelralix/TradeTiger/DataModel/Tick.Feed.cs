using System;

namespace Pelralix.TradeTiger.DataModel
{
    /// <summary>
    /// The quote values the commodity ticks (NCTick, MXTick) fill that no member of Tick holds:
    /// the reason code, the deeper bid and offer levels with their order
    /// counts, the last price change parts, the best bid and offer times and the yearly high/low
    /// details. They are set by the ticks' parsers only.
    /// </summary>
    public abstract partial class Tick
    {
        /// <summary>The reason code field of the record.</summary>
        public string strReasonCode;

        public long Bid1;
        public long Bid2;
        public long Bid3;
        public long Bid4;
        public long Offer1;
        public long Offer2;

        public string Bid1Orders;
        public string Bid2Orders;
        public string Bid3Orders;
        public string Bid4Orders;

        /// <summary>The last price change: per, value and percent parts.</summary>
        protected long _ltpChgPer;
        protected long _ltpChgValue;
        protected long _ltpChgPercent;

        /// <summary>The best bid time text and the best offer time.</summary>
        public string BestBidTime;
        public long BestOfferTime;

        protected string _yearlyHighTime;
        protected long _yearlyHighDate;
        protected long _yearlyHighQty;
        protected long _yearlyLowDate;
        protected long _yearlyLowQty;

        // The BSE ticks (BCTick, BFTick, RMTick): the record time text, the scheme, the change
        // indicator and net change, the swing ranges, the tick colouring, the base price and
        // VIX, and the prices in exchange format with the feed sequence numbers.
        public string LastTradeTime;
        protected string _strScheme;
        public int NetChangeIndicator;
        public int NetChange;
        public string Precision;
        public string AboveUpSwingRange;
        public string BelowLowSwingRange;
        public string HighPriceRange;
        public int TickDirection;
        public int Threshold;
        public string StrValue;
        public float BasePriceIndex;
        public float BasePrice;
        public float VIX;
        public string S2LTP;
        public decimal LTPExFormat;
        public decimal BFormat;
        public decimal SFormat;
        /// <summary>No feed sets it.</summary>
        public float Multiplier;
        public int FeedSeqNo;
        public int InstrumentSeqNo;
        public float Executable;
        /// <summary>The traded value in lakhs the currency tick (RMTick) reads from its record.</summary>
        public float ValueInLakhs;
    }
}
