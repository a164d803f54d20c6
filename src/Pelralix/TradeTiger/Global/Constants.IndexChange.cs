using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The index tiles' change: the close each index last came with, and the change of the last value from it.
    /// </summary>
    public partial class Constants
    {
        private static readonly Dictionary<string, float> indexClosePrices = new Dictionary<string, float>();

        /// <summary>
        /// Keeps the close an index comes with; an update that comes without one (0) takes the close last kept for
        /// that index, so the change is still measured from the previous close.
        /// </summary>
        public static void SetIndexClosePrice(MarketIndex mk)
        {
            if (mk == null || mk.IndexName == null)
                return;
            lock (indexClosePrices)
            {
                float close;
                if (mk.ClosePrice != 0)
                    indexClosePrices[mk.IndexName] = mk.ClosePrice;
                else if (indexClosePrices.TryGetValue(mk.IndexName, out close))
                    mk.ClosePrice = close;
            }
        }

        /// <summary>
        /// The index's change: its last value less its close (as IndicesControl.UpdateChangeInd computes it).
        /// </summary>
        public static float CalculateIndexChangeValue(MarketIndex mk)
        {
            return mk.LTP - mk.ClosePrice;
        }
    }
}
