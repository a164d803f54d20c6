using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.Global
{
    public static partial class MarketData
    {
        /// <summary>
        /// The codes of the cash indices of the index master (the keys NCIndexMaster is filled under).
        /// </summary>
        public static List<string> GetCashIndices()
        {
            return NCIndexMaster.Keys.ToList();
        }
    }
}
