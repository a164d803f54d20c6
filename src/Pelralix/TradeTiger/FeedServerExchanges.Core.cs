using System.Collections.Generic;
using System.Text;
using System.Threading;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The plain state of the feed exchanges: counters, the exchange switches and the feed threads.
    /// </summary>
    public partial class FeedServerExchanges
    {
        public int HeatmapCount;
        private int counter;
        private List<Thread> listThreads = new List<Thread>();
        private bool isNCEnabled = true;
        private bool isBCEnabled = true;
        private bool isNFEnabled = true;
        private bool isNREnabled = true;
        private bool isBFEnabled = true;
        private bool isMXEnabled = true;
        private bool isRMEnabled = true;
        private bool isNXEnabled = true;
        private bool isMFEnabled = true;
        private StringBuilder requestBuilder = new StringBuilder();
        private int lastSelectedIndex = -1;
    }
}
