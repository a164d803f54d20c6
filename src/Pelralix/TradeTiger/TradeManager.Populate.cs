using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The trade state the order window keeps across orders (PopulateOrder): the last order price of each
    /// exchange.
    /// </summary>
    public sealed class TradeManager
    {
        private static readonly TradeManager instance = new TradeManager();

        /// <summary>
        /// The last order price of each exchange an order was opened on.
        /// </summary>
        public Dictionary<Exchange, decimal> LastOrderPrice { get; } = new Dictionary<Exchange, decimal>();

        /// <summary>
        /// The one trade manager of the program.
        /// </summary>
        public static TradeManager GetInstance()
        {
            return instance;
        }
    }
}
