/*
 * Pairs a trend id with its name, both required by the only constructor.
 */
using System;

namespace Pelralix.TradeTiger.StockBoard
{
    [Serializable]
    public class TrendMaster
    {
        public TrendMaster(int trendId, string trendName)
        {
            TrendId = trendId;
            TrendName = trendName;
        }

        public int TrendId { get; set; }
        public string TrendName { get; set; }
    }
}
