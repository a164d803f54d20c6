using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    public partial class BFExchange
    {
        /// <summary>
        /// The BSE derivatives scrip master by scrip code, as FeedServerExchanges, the client and the
        /// windows read it (TradeTigerClient.UpdateValidExchanges among them) and hand it
        /// to MarketData.BFScripmaster; the callers fill and clear it.
        /// </summary>
        public Dictionary<string, DerScripMaster> DicScripMaster = new Dictionary<string, DerScripMaster>();
    }
}
