using System.Collections.Generic;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The open charts by key.
    /// </summary>
    public partial class FeedServerExchanges
    {
        public Dictionary<string, Chart.GraphContainer> DicGraphCollection = new Dictionary<string, Chart.GraphContainer>();
    }
}
