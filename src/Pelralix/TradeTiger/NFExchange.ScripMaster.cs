using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    public partial class NFExchange
    {
        /// <summary>
        /// The NSE derivatives scrip master by scrip code, as FeedServerExchanges, the client and the
        /// windows read it (TradeTigerClient.UpdateValidExchanges among them) and hand it
        /// to MarketData.NFScripmaster; the feed's scrip master (ParseScripMasterData) or its saved file fills it.
        /// </summary>
        public Dictionary<string, DerScripMaster> DicScripMaster = new Dictionary<string, DerScripMaster>();
    }
}
