using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    public partial class NFExchange
    {
        /// <summary>
        /// The NSE derivatives scrip master by scrip code, as the feed pieces, the client and the
        /// windows read it (FeedServerExchanges.9/.11/.15/.21/.28, TradeTigerClient.11/.23) and hand it
        /// to MarketData.NFScripmaster; the feed's scrip master (ParseScripMasterData) or its saved file fills it.
        /// </summary>
        public Dictionary<string, DerScripMaster> DicScripMaster = new Dictionary<string, DerScripMaster>();
    }
}
