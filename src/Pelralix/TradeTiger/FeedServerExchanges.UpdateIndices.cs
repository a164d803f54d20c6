using System.Collections;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        /// <summary>
        /// Keeps an index's latest tick in the index table, by its scrip code (NCExchange_OnMarketWatch); a tick
        /// without a current tick is skipped.
        /// </summary>
        private void UpdateIndices(MarketWatchVO indices, Hashtable indexTable)
        {
            if (indices != null && indices.CurrentTick != null)
            {
                indexTable[indices.CurrentTick.ScripCode] = indices;
            }
        }
    }
}
