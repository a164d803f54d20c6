using System.Collections.Generic;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public partial class ResultSet
    {
        /// <summary>The row's scrip (its trading symbol, as the CPR matches of DOCFView.UpdateAIOforScrip carry it).</summary>
        public string ScripCode { get; set; }

        /// <summary>The row's exchange segment (NSEFO, BSEFO, MCX or the instrument identifier).</summary>
        public string ExchangeCode { get; set; }

        /// <summary>The single-value conditions the row waits on, by condition key (the underlying or the search's first letter).</summary>
        public Dictionary<string, string> CondtionSingleValue { get; set; }
    }
}
