using System;

namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// The range and interval of a trending open interest study, with which the client's chart opener
    /// (TradeTigerClient.InvokeGraph) reloads the study on every chart that carries one.
    /// </summary>
    public partial class TrendingOI
    {
        /// <summary>The first and last day of the study's data.</summary>
        public DateTime FromDate { get; set; }

        public DateTime ToDate { get; set; }

        /// <summary>The interval of the study's data, in minutes.</summary>
        public int Interval { get; set; }
    }
}
