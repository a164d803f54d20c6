using System.Collections.Generic;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The chart settings the client's chart opener (TradeTigerClient.InvokeGraph) reads: the open interest mode
    /// (which charts reload their trending open interest study) and the scrips of the chart book.
    /// </summary>
    public partial class ChartSettings
    {
        /// <summary>The open interest mode: all charts, the selected ones, or (any other value) the recent chart only.</summary>
        public string OIMode { get; set; }

        /// <summary>The scrip codes of the chart book.</summary>
        public List<string> ChartBookScrips { get; set; } = new List<string>();
    }
}
