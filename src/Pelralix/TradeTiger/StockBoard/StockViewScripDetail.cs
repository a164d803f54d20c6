using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>
    /// The price details of a scrip shown on the stock board; the company details screen binds them, so a change is
    /// told (Notifier).
    /// </summary>
    [Serializable]
    public class StockViewScripDetail : Notifier
    {
        private string scripName, tickerSymbol;
        private double price, dayHigh, dayLow, dayClose;
        private long exchangeTimeLong;

        public string ScripCode { get; set; }
        public string Source { get; set; }
        public long TotalBuyQty { get; set; }
        public int IndicatorIsUpdate { get; set; }
        public float LastTradeRate { get; set; }

        /// <summary>The name the scrip is shown under.</summary>
        public string ScripName { get { return scripName; } set { NotifyPropertyChanged(nameof(ScripName), ref scripName, value); } }
        public string TickerSymbol { get { return tickerSymbol; } set { NotifyPropertyChanged(nameof(TickerSymbol), ref tickerSymbol, value); } }
        public double Price { get { return price; } set { NotifyPropertyChanged(nameof(Price), ref price, value); } }
        public double DayHigh { get { return dayHigh; } set { NotifyPropertyChanged(nameof(DayHigh), ref dayHigh, value); } }
        public double DayLow { get { return dayLow; } set { NotifyPropertyChanged(nameof(DayLow), ref dayLow, value); } }
        public double DayClose { get { return dayClose; } set { NotifyPropertyChanged(nameof(DayClose), ref dayClose, value); } }
        public long ExchangeTimeLong { get { return exchangeTimeLong; } set { NotifyPropertyChanged(nameof(ExchangeTimeLong), ref exchangeTimeLong, value); } }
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
