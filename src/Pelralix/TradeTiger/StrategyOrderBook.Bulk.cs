using System.Collections.Concurrent;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The strategy order book: the last tick of each scrip of its orders.
    /// </summary>
    public class StrategyOrderBook
    {
        private readonly ConcurrentDictionary<string, Tick> prices = new ConcurrentDictionary<string, Tick>();

        /// <summary>Updates the book's price of the tick's scrip.</summary>
        public void UpdateBook(Tick tick)
        {
            if (tick != null && tick.ScripCode != null)
            {
                prices[tick.ScripCode] = tick;
            }
        }
    }
}
