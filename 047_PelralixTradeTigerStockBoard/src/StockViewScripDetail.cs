using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>The price details of a scrip shown on the stock board.</summary>
    [Serializable]
    public class StockViewScripDetail
    {
        public string ScripCode { get; set; }
        public string Source { get; set; }
        public string TickerSymbol { get; set; }
        public long TotalBuyQty { get; set; }
        public double Price { get; set; }
        public double DayHigh { get; set; }
        public double DayLow { get; set; }
        public double DayClose { get; set; }
        public long ExchangeTimeLong { get; set; }
        public int IndicatorIsUpdate { get; set; }
        public float LastTradeRate { get; set; }
    }

    /// <summary>The price details of all scrips, one per scrip code.</summary>
    [Serializable]
    public class StockViewScripDetails : List<StockViewScripDetail>
    {
        /// <summary>Adds the detail, or replaces the one already held for its scrip code.</summary>
        public void MarketWatchPrice(StockViewScripDetail detail)
        {
            int index = FindIndex(e => e.ScripCode == detail.ScripCode);
            if (index < 0)
                Add(detail);
            else
                this[index] = detail;
        }
    }
}
