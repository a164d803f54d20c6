/*
 * Pairs a news type id with its name, both required by the only constructor.
 */
using System;


namespace Pelralix.TradeTiger.StockBoard
{
    [Serializable]
    public class NewsTypeMaster
    {
        public NewsTypeMaster(int newsTypeId, string newsTypeName)
        {
            NewsTypeId = newsTypeId;
            NewsTypeName = newsTypeName;
        }

        public int NewsTypeId { get; set; }
        public string NewsTypeName { get; set; }
    }
}
