using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OptionChain
{
    /// <summary>
    /// One side of a strike in the option sheet, call or put (or the underlying, or the future):
    /// the contract, its touchline, open interest and greeks, and the predicted move.
    /// </summary>
    public partial class CallsNPuts : Notifier
    {
        private float lTP, netChange, bidPrice, askPrice;
        private long openInterest, changeInOpenInterest;
        private decimal impliedVolatility;
        private CallPutPerformance performance;

        public int Token { get; set; }
        public string ScripCode { get; set; }
        public string Name { get; set; }
        public string InstrumentName { get; set; }
        public string OptionType { get; set; }
        public float LTP { get { return lTP; } set { NotifyPropertyChanged("LTP", ref lTP, value); } }
        public float NetChange { get { return netChange; } set { NotifyPropertyChanged("NetChange", ref netChange, value); } }
        public float NetChangePerc { get; set; }
        public float Change { get; set; }
        public float ChangePercentage { get; set; }
        public float BidPrice { get { return bidPrice; } set { NotifyPropertyChanged("BidPrice", ref bidPrice, value); } }
        public long BidQty { get; set; }
        public float AskPrice { get { return askPrice; } set { NotifyPropertyChanged("AskPrice", ref askPrice, value); } }
        public long AskQty { get; set; }
        public float AvgTradePrice { get; set; }
        public long LTQ { get; set; }
        public long TotalQtyTraded { get; set; }
        public long Volume { get; set; }
        public decimal Turnover { get; set; }
        public long OpenInterest { get { return openInterest; } set { NotifyPropertyChanged("OpenInterest", ref openInterest, value); } }
        public long ChangeInOpenInterest { get { return changeInOpenInterest; } set { NotifyPropertyChanged("ChangeInOpenInterest", ref changeInOpenInterest, value); } }
        public float PercentChangeInOi { get; set; }
        public decimal ImpliedVolatility { get { return impliedVolatility; } set { NotifyPropertyChanged("ImpliedVolatility", ref impliedVolatility, value); } }
        public double Delta { get; set; }
        public double Gamma { get; set; }
        public double Theta { get; set; }
        public double Vega { get; set; }
        public double Rho { get; set; }
        public float Predict { get; set; }
        public float IV { get; set; }
        public float Reward { get; set; }
        public CallPutPerformance Performance { get { return performance; } set { NotifyPropertyChanged("Performance", ref performance, value); } }

        /// <summary>The contract as a market watch item, for feed requests.</summary>
        public MarketWatchItem ToMarketWatchItem()
        {
            return new MarketWatchItem { ScripCode = ScripCode, ScripName = Name };
        }
    }
}
