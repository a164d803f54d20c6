using System;

namespace Pelralix.TradeTiger.OrderServices
{  
    /// <summary>
    /// Maximum quantities allowed per order for one instrument on one exchange, with separate
    /// limits for futures and options orders.
    /// </summary>
    [Serializable]
    public class MaxOrderLimit
    {
        public MaxOrderLimit()
        {

        }
        public string ScripName { get; set; }
        public int MolVersion { get; set; }
        public string Exchange { get; set; }
        public int FutureQty { get; set; }
        public int OptionQty { get; set; }
        /// <summary>
        /// One freeze-quantity row as the limits packet gives it: scrip code, lot size, freeze quantity
        /// and the packet part it came in.
        /// </summary>
        public string Code { get; set; }
        public int LotSize { get; set; }
        public int FreezQty { get; set; }
        public int Part { get; set; }
    }

}
