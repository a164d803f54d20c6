using System.Collections.Generic;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Client state that the client's members read.
    /// </summary>
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// The strategy market depth windows' keys by leg token (TradeTigerClient.InvokeStgyMarketDepth locks it, clears it, and sets
        /// each leg's token to its window key).
        /// </summary>
        private Dictionary<string, string> dicStgyDepthKey = new Dictionary<string, string>();
    }
}
