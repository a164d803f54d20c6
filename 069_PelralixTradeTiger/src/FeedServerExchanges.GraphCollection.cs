using System.Collections.Generic;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The open charts by key (moved here unchanged from FeedServerExchanges.cs, which reads another version's
    /// feed layer and does not build yet).
    /// </summary>
    public partial class FeedServerExchanges
    {
        public Dictionary<string, Chart.GraphContainer> DicGraphCollection = new Dictionary<string, Chart.GraphContainer>();
    }
}
