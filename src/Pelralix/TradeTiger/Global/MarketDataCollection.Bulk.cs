using System.Collections.Concurrent;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The last tick of each scrip that the feed has passed on.
    /// </summary>
    public static class MarketDataCollection
    {
        private static readonly ConcurrentDictionary<string, Tick> lastTicks = new ConcurrentDictionary<string, Tick>();

        /// <summary>Keeps the tick as the last one of its scrip.</summary>
        public static void OnTick(Tick tick)
        {
            if (tick != null && tick.ScripCode != null)
            {
                lastTicks[tick.ScripCode] = tick;
            }
        }

        /// <summary>The last tick of the scrip, or null when none came.</summary>
        public static Tick GetTick(string scripCode)
        {
            Tick tick;
            return scripCode != null && lastTicks.TryGetValue(scripCode, out tick) ? tick : null;
        }
    }
}
