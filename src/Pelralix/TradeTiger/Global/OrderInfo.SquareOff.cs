using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// What the research close alert (ClosedCallPopup) fills on a square-off order.
    /// </summary>
    public partial class OrderInfo
    {
        /// <summary>The login that places the order.</summary>
        public string Userid { get; set; }

        /// <summary>The trade type's name ("BUY", "SELL").</summary>
        public string StockType { get; set; }

        /// <summary>The watch the order comes from.</summary>
        public string MarketWatchName { get; set; }

        /// <summary>When the call that the order squares off was made.</summary>
        public DateTime ChartCallingDate { get; set; }

        /// <summary>The call's message.</summary>
        public string ChartCallingMsg { get; set; }
    }
}
